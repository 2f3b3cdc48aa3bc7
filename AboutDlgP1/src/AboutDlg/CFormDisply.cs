/*
 * Shows a modal About dialog whose texts come from embedded string resources, and lists the
 * language resource sets for each application key. A caller can get LangType entries from
 * getLanguagesArray, each pairing a display name with a resource base name. It then passes one of
 * those base names to ShowAboutForm, which fills the single frmAbout instance with version, URL,
 * title and icon and shows it modally. The language list is a static ArrayList shared by all
 * instances, so each constructor call or getLanguagesArray call replaces it.
 */
namespace PELLABEX.AboutDlgP1
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;

    public class CFormDisply
    {
        /// <summary>
        /// Created once in the constructor and reused by every ShowAboutForm call, so texts set by
        /// an earlier call remain unless a later load overwrites them.
        /// </summary>
        private frmAbout m_form;
        private string languageFile;
        /// <summary>
        /// Static, so every CFormDisply instance reads and replaces the same list.
        /// </summary>
        public static ArrayList languagesArray;

        public CFormDisply()
        {
            this.m_form = new frmAbout();
            languagesArray = new ArrayList();
            // Snapshot English base name kept as a default; ShowAboutForm takes its base name from
            // its argument instead.
            this.languageFile = "AboutDlgP1.Strings-snapshot-en";
        }

        /// <summary>
        /// Always returns a new list. Keys are matched after lower-casing, so "PenInk" gives the
        /// penink entries. "service", an unknown key or a null key gives an empty list, because
        /// FillLanguages catches the exception that ToLower throws on null.
        /// </summary>
        public ArrayList getLanguagesArray(string strApplication)
        {
            languagesArray = new ArrayList();
            this.FillLanguages(strApplication);
            return languagesArray;
        }

        /// <summary>
        /// Matches the key case-insensitively; only "penink" yields an image, read as
        /// "pen_ink_splash" from the SplashPictures resource set, and every other key returns null.
        /// </summary>
        public Image getSplashImage(string strApplication)
        {
            string application = strApplication.ToLower();
            if (application != null)
            {
                if (!(application == "penink"))
                {
                    return null;
                }
                ResourceManager manager = new ResourceManager("AboutDlgP1.SplashPictures", Assembly.GetExecutingAssembly());
                return (Image) manager.GetObject("pen_ink_splash");
            }
            return null;
        }

        private Stream getImage(string imageFile)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            // The resource name is "AboutDlg." plus the given file name; if no such resource
            // exists, an attached debugger is stopped and null is still returned.
            Stream manifestResourceStream = executingAssembly.GetManifestResourceStream("AboutDlg." + imageFile);
            if (manifestResourceStream != null)
            {
                return manifestResourceStream;
            }
            Debugger.Break();
            return manifestResourceStream;
        }

        /// <summary>
        /// Reads the keys VersionNumber, URL and AppName from the named resource set. Any exception
        /// is caught and ignored, so assignments made before the failure stay and later ones are
        /// skipped. For example, a missing icon stream leaves the new texts in place and the
        /// previous icon unchanged.
        /// </summary>
        private void LoadEmbeddedResources(string LangaugeFileToLoad, string strApplication)
        {
            try
            {
                ResourceManager manager = new ResourceManager(LangaugeFileToLoad, Assembly.GetExecutingAssembly());
                this.m_form.labelVersion.Text = manager.GetString("VersionNumber");
                this.m_form.linkLabelPellabex.Text = manager.GetString("URL");
                this.m_form.Text = manager.GetString("AppName");
                // The icon comes from this class's assembly and does not depend on the chosen
                // language.
                System.IO.Stream manifestResourceStream = this.GetType().Assembly.GetManifestResourceStream("PELLABEX.AboutDlgP1.pellabex.ico");
                this.m_form.Icon = new Icon(manifestResourceStream);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends to the current static list without clearing it, which is why getLanguagesArray
        /// resets the list first. Each recognized key adds eight entries in the same language
        /// order, with base names "AboutDlgP1.Strings-&lt;key&gt;-&lt;suffix&gt;". Only the Arabic
        /// entry gets true as the third argument.
        /// </summary>
        private void FillLanguages(string strApplication)
        {
            try
            {
                string application = strApplication.ToLower();
                if (application != null)
                {
                    // The "service" key adds nothing, the same as an unrecognized key.
                    if (!(application == "service"))
                    {
                        if (application == "penink")
                        {
                            languagesArray.Add(new LangType("Arabic", "AboutDlgP1.Strings-penink-ar", true));
                            languagesArray.Add(new LangType("Chinese", "AboutDlgP1.Strings-penink-ch", false));
                            languagesArray.Add(new LangType("English", "AboutDlgP1.Strings-penink-en", false));
                            languagesArray.Add(new LangType("Japanese", "AboutDlgP1.Strings-penink-jap", false));
                            languagesArray.Add(new LangType("Korean", "AboutDlgP1.Strings-penink-kor", false));
                            languagesArray.Add(new LangType("Portuguese ", "AboutDlgP1.Strings-penink-pt", false));
                            languagesArray.Add(new LangType("Russian", "AboutDlgP1.Strings-penink-ru", false));
                            languagesArray.Add(new LangType("Spanish", "AboutDlgP1.Strings-penink-es", false));
                        }
                        else if (application == "snapshot")
                        {
                            languagesArray.Add(new LangType("Arabic", "AboutDlgP1.Strings-snapshot-ar", true));
                            languagesArray.Add(new LangType("Chinese", "AboutDlgP1.Strings-snapshot-ch", false));
                            languagesArray.Add(new LangType("English", "AboutDlgP1.Strings-snapshot-en", false));
                            languagesArray.Add(new LangType("Japanese", "AboutDlgP1.Strings-snapshot-jap", false));
                            languagesArray.Add(new LangType("Korean", "AboutDlgP1.Strings-snapshot-kor", false));
                            languagesArray.Add(new LangType("Portuguese", "AboutDlgP1.Strings-snapshot-pt", false));
                            languagesArray.Add(new LangType("Russian", "AboutDlgP1.Strings-snapshot-ru", false));
                            languagesArray.Add(new LangType("Spanish", "AboutDlgP1.Strings-snapshot-es", false));
                        }
                        else if (application == "properties")
                        {
                            languagesArray.Add(new LangType("Arabic", "AboutDlgP1.Strings-properties-ar", true));
                            languagesArray.Add(new LangType("Chinese", "AboutDlgP1.Strings-properties-ch", false));
                            languagesArray.Add(new LangType("English", "AboutDlgP1.Strings-properties-en", false));
                            languagesArray.Add(new LangType("Japanese", "AboutDlgP1.Strings-properties-jap", false));
                            languagesArray.Add(new LangType("Korean", "AboutDlgP1.Strings-properties-kor", false));
                            languagesArray.Add(new LangType("Portuguese", "AboutDlgP1.Strings-properties-pt", false));
                            languagesArray.Add(new LangType("Russian", "AboutDlgP1.Strings-properties-ru", false));
                            languagesArray.Add(new LangType("Spanish", "AboutDlgP1.Strings-properties-es", false));
                        }
                        else if (application == "garlalia")
                        {
                            languagesArray.Add(new LangType("Arabic", "AboutDlgP1.Strings-garlalia-ar", true));
                            languagesArray.Add(new LangType("Chinese", "AboutDlgP1.Strings-garlalia-ch", false));
                            languagesArray.Add(new LangType("English", "AboutDlgP1.Strings-garlalia-en", false));
                            languagesArray.Add(new LangType("Japanese", "AboutDlgP1.Strings-garlalia-jap", false));
                            languagesArray.Add(new LangType("Korean", "AboutDlgP1.Strings-garlalia-kor", false));
                            languagesArray.Add(new LangType("Portuguese", "AboutDlgP1.Strings-garlalia-pt", false));
                            languagesArray.Add(new LangType("Russian", "AboutDlgP1.Strings-garlalia-ru", false));
                            languagesArray.Add(new LangType("Spanish", "AboutDlgP1.Strings-garlalia-es", false));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// LangaugeFileToLoad is a resource base name such as "AboutDlgP1.Strings-snapshot-en" from
        /// getLanguagesArray. ShowDialog blocks until the dialog is closed.
        /// </summary>
        public void ShowAboutForm(IWin32Window parentWindow, bool persist, string LangaugeFileToLoad, string strApplication)
        {
            this.LoadEmbeddedResources(LangaugeFileToLoad, strApplication);
            this.m_form.ShowDialog(parentWindow);
        }
    }
}
