namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// Sets every text of a form from the string table that the language file names.
	/// </summary>
	public interface IResourceLoader
	{
		/// <summary>
		/// newLanguageFile names the file whose string table supplies the form's texts.
		/// </summary>
		bool Load(string newLanguageFile);
	}
}
