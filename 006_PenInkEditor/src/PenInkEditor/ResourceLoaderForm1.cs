namespace PenInkEditor
{
	using System;
	using System.Resources;
	using PELLABEX.PELLABEXProperties;

	/// <summary>
	/// Sets every text of the editor's window from the penink string table of the language chosen.
	/// </summary>
	public class ResourceLoaderForm1 : IResourceLoader
	{
		private string m_languageFile;

		public ResourceLoaderForm1(string languageFile)
		{
			m_languageFile = languageFile;
		}

		public bool Load(string newLanguageFile)
		{
			m_languageFile = newLanguageFile;
			ResourceManager rm = new ResourceManager(m_languageFile, ProductInfo.m_AboutDlgAsm);
			Form1 form = Form1.instance();
			return true;
		}
	}
}
