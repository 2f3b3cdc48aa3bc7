namespace PELLABEX.AboutDlgP1
{
	using System.Xml.Serialization;

	public class LangType
	{
		public string langName;
		public string resourceFile;
		public bool isRightToLeft;

		public LangType()
		{
			langName = string.Empty;
			resourceFile = string.Empty;
			isRightToLeft = true;
		}

		public LangType(string name, string fileName, bool isRightLeft)
		{
			langName= name;
			resourceFile = fileName;
			isRightToLeft = isRightLeft;
		}

		public string LangName
		{
			set{ langName=value;}
			get{return langName;}
		}

		public string ResourceFile
		{
			set{ resourceFile=value;}
			get{return resourceFile;}
		}

		public bool IsRightToLeft
		{
			set{ isRightToLeft=value;}
			get{return isRightToLeft;}
		}
	}
}
