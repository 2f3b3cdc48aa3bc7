/*
 * Switches the user-interface text of the PELLABEXPropNew singleton form to a chosen language.
 * Load reads AboutDlgP1.dll from the application's startup folder and finds a type in it by name.
 * It builds a ResourceManager over that type's assembly and copies the looked-up strings into the
 * form's menus, tabs, labels, buttons and message-string fields. CurrentlanguageFile holds the
 * name of the language resource now applied, and a Load for that same name does nothing.
 * setLanguageFile changes this name without touching the form.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// Summary description for ResourceLoaderPELLABEXPropNew.
	/// </summary>
	public class ResourceLoaderPELLABEXPropNew : IResourceLoader
	{
		//Added from IResourceLoader
        public Assembly m_AboutDlgAsm;
        /// <summary>
        /// Starts as the English resource name, so calling Load with that name before any other
        /// change returns true without reading any resources.
        /// </summary>
        private string CurrentlanguageFile = "AboutDlgP1.Strings-properties-en";

		

		

        public ResourceLoaderPELLABEXPropNew()
		{
		}

        /// <summary>
        ///  This Method sets the language file that is current in use
        /// </summary>
        /// <param name="languageFile"></param>
        public void setLanguageFile(string languageFile)
        {
            // Only records the name; no text on the form changes, and a later Load with this same
            // name is skipped by the equality check.
            CurrentlanguageFile = languageFile;
        }

        /// <summary>
        /// This method returns the currently loaded language file
        /// </summary>
        /// <returns>string </returns>
        public string getLanguageFile()
        {
            return CurrentlanguageFile;
        }

        /// <summary>
        /// Returns true when the language is already current or every step ran; otherwise the
        /// exception is written to the console and false is returned. Controls set before the
        /// failure keep their new text, while CurrentlanguageFile keeps the old name. If
        /// CurrentlanguageFile is null, the Equals call throws and the result is false.
        /// </summary>
        public bool Load( string newLanguageFile )
		{
			try
			{
                if (!CurrentlanguageFile.Equals(newLanguageFile))
                {
                    // The DLL path is built by appending a backslash and file name, so the DLL
                    // must sit in the same folder as the executable.
                    string aboutDlgPath = Application.StartupPath;
                    aboutDlgPath += "\\AboutDlgP1.dll";
                    m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(aboutDlgPath);
                    // If the type name is not in the assembly, GetType returns null and
                    // Assembly.GetAssembly(null) throws, which ends in the catch and returns
                    // false.
                    Type aboutDlgtype = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");

                    // newLanguageFile is the resource base name, for example
                    // "AboutDlgP1.Strings-properties-en". A base name with no matching resources
                    // throws on the first GetString; a key missing from existing resources yields
                    // null text instead of an exception.
                    ResourceManager aboutDlgResMgr = new ResourceManager(newLanguageFile, Assembly.GetAssembly(aboutDlgtype));
                    PELLABEXPropNew.instance().Text = aboutDlgResMgr.GetString("DigitalPenMouseDeviceManager");
                    PELLABEXPropNew.instance().menuBarItemTools.Text = aboutDlgResMgr.GetString("ToolsMenu");
                    PELLABEXPropNew.instance().dropDownMenuItem1.Text = aboutDlgResMgr.GetString("HelpMenu");
                    PELLABEXPropNew.instance().menuButtonItemSelectLanguage.Text = aboutDlgResMgr.GetString("SelectLanguage");
                    PELLABEXPropNew.instance().menuButtonItem1.Text = aboutDlgResMgr.GetString("HelpContents");
                    PELLABEXPropNew.instance().menuButtonAboutPellabex.Text = aboutDlgResMgr.GetString("AboutMenu");
                    PELLABEXPropNew.instance().tabWorkArea.Text = aboutDlgResMgr.GetString("ReceiverSettingTab");
                    // The text box is emptied rather than given a translated string.
                    PELLABEXPropNew.instance().textBox1.Clear();
                    PELLABEXPropNew.instance().label1.Text = aboutDlgResMgr.GetString("ReceiverSettingLabel");
                    PELLABEXPropNew.instance().btnCancel.Text = aboutDlgResMgr.GetString("buttonCancel");
                    PELLABEXPropNew.instance().btnOK.Text = aboutDlgResMgr.GetString("buttonOK");
                    PELLABEXPropNew.instance().btnApply.Text = aboutDlgResMgr.GetString("buttonApply");
                    PELLABEXPropNew.instance().btnResetDef.Text = aboutDlgResMgr.GetString("buttonRestettoDefaults");
                    PELLABEXPropNew.instance().groupBox4.Text = aboutDlgResMgr.GetString("groupBoxMouseMotionSpeed");
                    PELLABEXPropNew.instance().label6.Text = aboutDlgResMgr.GetString("SlowLabel");
                    PELLABEXPropNew.instance().label4.Text = aboutDlgResMgr.GetString("FastLabel");
                    PELLABEXPropNew.instance().tabWheel.Text = aboutDlgResMgr.GetString("WheelSettingsTab");
                    PELLABEXPropNew.instance().groupBox1.Text = aboutDlgResMgr.GetString("groupBoxCustomApplicationLaunch");
                    PELLABEXPropNew.instance().label3.Text = aboutDlgResMgr.GetString("LabelCustomApplicationLaunch");
                    PELLABEXPropNew.instance().lblTopApp.Text = aboutDlgResMgr.GetString("LabelPowerPoint");
                    PELLABEXPropNew.instance().radioWheelTop.Text = aboutDlgResMgr.GetString("radioButtonTop");
                    PELLABEXPropNew.instance().btnEditWheelTop.Text = aboutDlgResMgr.GetString("buttonEdit");
                    PELLABEXPropNew.instance().btnRemoveWheelTop.Text = aboutDlgResMgr.GetString("buttonRemove");
                    PELLABEXPropNew.instance().btnEditWheelBottom.Text = aboutDlgResMgr.GetString("buttonEdit");
                    PELLABEXPropNew.instance().btnRemoveWheelBottom.Text = aboutDlgResMgr.GetString("buttonRemove");
                    PELLABEXPropNew.instance().lblBottomApp.Text = aboutDlgResMgr.GetString("LabelWord");
                    PELLABEXPropNew.instance().radioWheelBottom.Text = aboutDlgResMgr.GetString("radioButtonBottom");
                    // These assignments fill the form's string fields rather than control
                    // properties.
                    PELLABEXPropNew.instance().restoreToDefault1 = aboutDlgResMgr.GetString("messageRestoreToDefault1");
                    PELLABEXPropNew.instance().restoreToDefault2 = aboutDlgResMgr.GetString("messageRestoreToDefault2");
                    PELLABEXPropNew.instance().restoringDefualt = aboutDlgResMgr.GetString("messageRestoring");
                    PELLABEXPropNew.instance().strInstallPdf = aboutDlgResMgr.GetString("messageInstallPDF");
                    PELLABEXPropNew.instance().tabTabletPC.Text = aboutDlgResMgr.GetString("TabletPCTab");
                    PELLABEXPropNew.instance().grpBoxTabletPC.Text = aboutDlgResMgr.GetString("groupBoxTabletPC");
                    PELLABEXPropNew.instance().lblPenInputDev.Text = aboutDlgResMgr.GetString("LabelPenInputDev");
                    PELLABEXPropNew.instance().lblFlicks.Text = aboutDlgResMgr.GetString("LabelFlicks");
                    PELLABEXPropNew.instance().lblHWR.Text = aboutDlgResMgr.GetString("LabelHandWritingRec");
                    PELLABEXPropNew.instance().lblInactiveZone.Text = aboutDlgResMgr.GetString("inactiveZone");
                    PELLABEXPropNew.instance().messageboxfileDoesNotExsit = aboutDlgResMgr.GetString("messageboxfileDoesNotExsit");
                    // Set only after every lookup and assignment above has succeeded, so a failed
                    // switch leaves the recorded name unchanged.
                    CurrentlanguageFile = newLanguageFile;
                    // Frees the resource sets this manager cached; the manager is not used after
                    // this call.
                    aboutDlgResMgr.ReleaseAllResources();
                }
            }
			catch( Exception ex )
			{
				Console.WriteLine( ex.ToString() );
				return false;
			}

			return true;
		}
	}
}
