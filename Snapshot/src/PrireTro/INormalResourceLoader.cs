/*
 * Defines how a form gets its text from a named language resource, and a two-integer struct.
 */
using System.Windows.Forms;
using System.IO;   // For path information.


namespace PrireTro
{
	public interface INormalResourceLoader
	{
        void setLanguageFile(string languageFile);
        string getLanguageFile();
        bool Load(Form in_Form, string langaugeFile);

	}

	public struct SIZE {
		public int cx;
		public int cy;
	}
}
