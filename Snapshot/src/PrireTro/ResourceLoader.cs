/*
 * Localizes the screenshot form's captions, tooltips and messages from string resources in a DLL
 * next to the executable. Load loads that assembly and finds a type in it only to locate the
 * assembly for a ResourceManager. It then copies each keyed string onto a named control or string
 * field of the form. The resource base name is kept in a field that setLanguageFile and
 * getLanguageFile also write and read. Any failure inside the try block is written to the console
 * and reported as false.
 */
using System;
using System.Windows.Forms;
using System.Data;
using ScreenShot;
using System.Reflection;
using System.IO;   // For path information.


namespace PrireTro
{
    public class ResourceLoader:INormalResourceLoader
    {

        public System.Reflection.Assembly m_AboutDlgAsm = null;
        /// <summary>
        /// Default resource base name, used until Load or setLanguageFile replaces it.
        /// </summary>
        private string CurrentlanguageFile = "AboutDlgP1.Strings-snapshot-en";

        public ResourceLoader(string languageFileRes)
        {

        }
      
        public void setLanguageFile(string languageFile)
        {
            CurrentlanguageFile = languageFile;
        }

        public string getLanguageFile()
        {
            return CurrentlanguageFile;
        }
        public bool Load(Form in_Form1, string newLanguageFile)
        {
            // The cast sits outside the try block, so a form of another type throws instead of
            // returning false.
            ScreenShot.ScreenShot form = (ScreenShot.ScreenShot)in_Form1;

            try
            {
                // The name is stored before any loading, so it is kept even when Load later fails.
                CurrentlanguageFile = newLanguageFile;

                string strPath = System.Windows.Forms.Application.StartupPath;
                strPath += "\\AboutDlgP1.dll";

                m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(strPath);
                // If the type is missing, GetType returns null and the GetAssembly call below
                // throws, which the catch turns into false.
                Type formDisplyType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");

                CurrentlanguageFile = newLanguageFile;
                // The base name must match a resource embedded in that assembly, and strings are
                // looked up for the current UI culture.
                System.Resources.ResourceManager resman = new System.Resources.ResourceManager(CurrentlanguageFile,
                System.Reflection.Assembly.GetAssembly(formDisplyType));


                // Displayed stings
                form.Text = resman.GetString("AppName");

                form.menuButtonItemSelectLanguageRoot.Text = resman.GetString("ToolsMenu");
                form.menuButtonItemSelectLanguage.Text = resman.GetString("SelectLanguage");

                form.dropDownMenuItemHelp.Text = resman.GetString("HelpMenu");
                
                form.menuButtonItemHelp.Text = resman.GetString("HelpContents");
                form.menuButtonItemAbout.Text = resman.GetString("AboutMenu");

                form.buttonItemClose.Text = resman.GetString("Close");

                form.penTooltip = resman.GetString("penTooltip");
                
                form.markerTooltip = resman.GetString("markerTooltip");
                
                form.eraserTooltip = resman.GetString("eraserTooltip");

                // The same key feeds both this menu tooltip and the colorTooltip field below.
                form.dropDownMenuItemColors2.ToolTipText = resman.GetString("ColorsToolTip");

                form.colorTooltip = resman.GetString("ColorsToolTip");

                form.undoTooltip = resman.GetString("undoTooltip");

                form.redoTooltip = resman.GetString("redoTooltip");

                form.bCrop.ToolTipText = resman.GetString("selectedArea");

                form.buttonPrint.ToolTipText = resman.GetString("printTooltip");

                form.emailTooltip = resman.GetString("emailTooltip");
                
                form.captureTooltip = resman.GetString("captureTooltip");
                
                form.closeTooltip = resman.GetString("closeTooltip");

                form.printTooltip = resman.GetString("printTooltip");

                form.saveToolTipText = resman.GetString("SaveFile");

                form.helpTooltip = resman.GetString("HelpMenu");

                form.Copy.ToolTipText = resman.GetString("CopyContext");

                form.messageInstallPDF = resman.GetString("messageInstallPDF");

                form.messageCloseApp = resman.GetString("messageboxCloseApplication");

                form.strSavePicture = resman.GetString("messageboxSavePicture");

                form.strSaveAs = resman.GetString("SaveFile");

                form.messageboxfileDoesNotExsit = resman.GetString("messageboxfileDoesNotExsit");

                // Lookups after this call still work because the manager reloads resource sets on
                // demand.
                resman.ReleaseAllResources();

                form.copyItemIT.Text = resman.GetString("CopyContext");

                form.saveAsIT.Text = resman.GetString("SaveFile");

                form.emailIT.Text = resman.GetString("emailTooltip");

                form.PrintIT.Text = resman.GetString("printTooltip");
 
            }

            catch (Exception e)
            {
                // Strings assigned before the failure stay on the form, and the caller only sees
                // false.
                Console.WriteLine(e.ToString());
                return false;
            }

            return true;
        }

    }
}
