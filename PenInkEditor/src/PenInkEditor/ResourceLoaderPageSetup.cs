/*
 * Fills in the captions of the one shared page setup window from the string table named by the
 * language file. It also copies the main window's reading direction, and returns false if any step
 * throws.
 */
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
			try
			{
				// The language file is used as the base name of a resource set in the assembly
				// held by ProductInfo.m_AboutDlgAsm.
				ResourceManager rm = new ResourceManager(newLanguageFile, ProductInfo.m_AboutDlgAsm);
				pageSetupForm form = pageSetupForm.instance();
				form.Text = rm.GetString("Preferences");
				form.groupBox1.Text = rm.GetString("groupBox1");
				form.groupBox2.Text = rm.GetString("groupBox2");
				form.groupBox3.Text = rm.GetString("groupBox3");
				form.groupBox4.Text = rm.GetString("groupBox4");
				form.labelWidth.Text = rm.GetString("labelWidth");
				form.labelHeight.Text = rm.GetString("labelHeight");
				form.radioButtonMillimiters.Text = rm.GetString("radioButtonMillimiters");
				form.radioButtonInches.Text = rm.GetString("radioButtonInches");
				form.radioButtonPortrait.Text = rm.GetString("radioButtonPortrait");
				form.radioButtonLandscape.Text = rm.GetString("radioButtonLandscape");
				form.labelNote.Text = rm.GetString("Note");
				form.buttonRestoreDefault.Text = rm.GetString("buttonRestoreDefault");
				// The apply button takes the table's general OK caption.
				form.buttonApply.Text = rm.GetString("buttonOK");
				form.buttonCancel.Text = rm.GetString("buttonCancel");
				form.RightToLeft = Form1.instance().RightToLeft;
				rm.ReleaseAllResources();
			}
			catch (Exception ex)
			{
				// A failure stops the assignments part way: captions already set keep the new
				// text, the rest keep the old, and the resources are not released.
				Console.WriteLine(ex.ToString());
				return false;
			}
			return true;
		}
	}
}
