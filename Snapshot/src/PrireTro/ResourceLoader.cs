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
            ScreenShot.ScreenShot m_Form1 = (ScreenShot.ScreenShot)in_Form1;

            try
            {
                CurrentlanguageFile = newLanguageFile;

                string strPath = System.Windows.Forms.Application.StartupPath;
                strPath += "\\AboutDlgP1.dll";

                m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(strPath);
                Type oType1 = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");

                CurrentlanguageFile = newLanguageFile;
                System.Resources.ResourceManager resman = new System.Resources.ResourceManager(CurrentlanguageFile,
                System.Reflection.Assembly.GetAssembly(oType1));


                // Displayed stings
                m_Form1.Text = resman.GetString("AppName");

                m_Form1.menuButtonItemSelectLanguageRoot.Text = resman.GetString("ToolsMenu");
                m_Form1.menuButtonItemSelectLanguage.Text = resman.GetString("SelectLanguage");

                m_Form1.dropDownMenuItemHelp.Text = resman.GetString("HelpMenu");
                
                m_Form1.menuButtonItemHelp.Text = resman.GetString("HelpContents");
                m_Form1.menuButtonItemAbout.Text = resman.GetString("AboutMenu");

                m_Form1.buttonItemClose.Text = resman.GetString("Close");

                m_Form1.penTooltip = resman.GetString("penTooltip");
                
                m_Form1.markerTooltip = resman.GetString("markerTooltip");
                
                m_Form1.eraserTooltip = resman.GetString("eraserTooltip");

                m_Form1.dropDownMenuItemColors2.ToolTipText = resman.GetString("ColorsToolTip");

                m_Form1.colorTooltip = resman.GetString("ColorsToolTip");

                m_Form1.undoTooltip = resman.GetString("undoTooltip");

                m_Form1.redoTooltip = resman.GetString("redoTooltip");

                m_Form1.bCrop.ToolTipText = resman.GetString("selectedArea");

                m_Form1.buttonPrint.ToolTipText = resman.GetString("printTooltip");

                m_Form1.emailTooltip = resman.GetString("emailTooltip");
                
                m_Form1.captureTooltip = resman.GetString("captureTooltip");
                
                m_Form1.closeTooltip = resman.GetString("closeTooltip");

                m_Form1.printTooltip = resman.GetString("printTooltip");

                m_Form1.saveToolTipText = resman.GetString("SaveFile");

                m_Form1.helpTooltip = resman.GetString("HelpMenu");

                m_Form1.Copy.ToolTipText = resman.GetString("CopyContext");

                m_Form1.messageInstallPDF = resman.GetString("messageInstallPDF");

                m_Form1.messageCloseApp = resman.GetString("messageboxCloseApplication");

                m_Form1.strSavePicture = resman.GetString("messageboxSavePicture");

                m_Form1.strSaveAs = resman.GetString("SaveFile");

                m_Form1.messageboxfileDoesNotExsit = resman.GetString("messageboxfileDoesNotExsit");

                resman.ReleaseAllResources();

                m_Form1.copyItemIT.Text = resman.GetString("CopyContext");

                m_Form1.saveAsIT.Text = resman.GetString("SaveFile");

                m_Form1.emailIT.Text = resman.GetString("emailTooltip");

                m_Form1.PrintIT.Text = resman.GetString("printTooltip");
 
            }

            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return false;
            }

            return true;
        }

    }
}
