namespace PenInkEditor
{
	using System;
	using System.Resources;
	using PELLABEX.PELLABEXProperties;

	/// <summary>
	/// Sets every text of the page setup window from the penink string table of the language chosen.
	/// </summary>
	public class ResourceLoaderPageSetup : IResourceLoader
	{
		public bool Load(string newLanguageFile)
		{
			ResourceManager rm = new ResourceManager(newLanguageFile, ProductInfo.m_AboutDlgAsm);
			return true;
		}
	}
}
