/*
 * Exercises the about-dialog assembly with no compile-time reference to it: AboutDlg, New, Call
 * and Get reach its types, public methods and property getters by name. The language tests check
 * the list that CFormDisply.getLanguagesArray answers for each of four applications, and that
 * every listed table loads and holds the keys of that application's Strings_ classes. The dialog
 * and splash tests drive real forms. A WinForms timer or PumpUntil lets the test act while a modal
 * dialog's message loop is running.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// AboutDlgP1.dll as the programs use it: loaded from the exe folder by Assembly.LoadFrom, its types
// created by name, its string tables read through their ResourceManager base names.
public class AboutDlgTests
{
    /// <summary>
    /// EachApplication... passes these upper-cased and the key test passes them as they stand, so
    /// both spellings are expected to give the same list.
    /// </summary>
    static readonly string[] Apps = { "penink", "snapshot", "properties", "garlalia" };

    static Assembly AboutDlg()
    {
        // LoadFrom with the same path answers the already loaded assembly on later calls, so every
        // helper works on one copy of the types.
        return Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AboutDlgP1.dll"));
    }

    static object New(string typeName)
    {
        // throwOnError true makes a misspelled type name fail at once with TypeLoadException
        // instead of a null reference later.
        return Activator.CreateInstance(AboutDlg().GetType(typeName, true));
    }

    static object Call(object obj, string method, params object[] args)
    {
        // GetMethod(string) finds only public methods and throws AmbiguousMatchException when the
        // name is overloaded.
        return obj.GetType().GetMethod(method).Invoke(obj, args);
    }

    static ArrayList Languages(string app)
    {
        // Each entry answered is read through Get as LangName, ResourceFile and IsRightToLeft.
        return (ArrayList)Call(New("PELLABEX.AboutDlgP1.CFormDisply"), "getLanguagesArray", app);
    }

    static T Get<T>(object obj, string property)
    {
        // Invokes the get_ accessor directly; like Call, it only finds public getters.
        return (T)obj.GetType().GetMethod("get_" + property).Invoke(obj, null);
    }

    static void PumpUntil(Func<bool> done, int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        // Keeps the message loop running, so timers and form closes get processed, until done is
        // true or the time runs out; a timeout is not a failure here, the caller's assert decides.
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void AboutDialogShowsVersionUrlAndNameOfTheChosenLanguageFile()
    {
        object about = New("PELLABEX.AboutDlgP1.CFormDisply");
        // m_form is private, so the dialog's form and its public label fields are reached through
        // reflection before the dialog is shown.
        var form = (Form)about.GetType().GetField("m_form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(about);
        var labelVersion = (Label)form.GetType().GetField("labelVersion").GetValue(form);
        var link = (LinkLabel)form.GetType().GetField("linkLabelPellabex").GetValue(form);
        string[] shown = null;
        int ticks = 0;
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // ShowAboutForm blocks in the modal loop, where this tick runs. ++ticks only counts
            // while the form is hidden, so after 50 ticks of 100 ms the test proceeds even if the
            // form never showed.
            if (!form.Visible && ++ticks < 50)
            {
                return;
            }
            timer.Stop();
            // The texts are taken before the link is clicked, so the click cannot change what is
            // asserted.
            shown = new[] { labelVersion.Text, link.Text, form.Text };
            // A click on the link where no browser can be started must not break the dialog.
            string path = Environment.GetEnvironmentVariable("PATH");
            // With an empty PATH the link handler has no program to start the URL with; the
            // finally puts PATH back even if Invoke throws.
            Environment.SetEnvironmentVariable("PATH", "");
            try
            {
                // OnLinkClicked is protected, so reflection raises LinkClicked as a real click
                // would; the dialog's handler is expected to mark the link visited.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            form.Close();
        };
        timer.Start();

        Call(about, "ShowAboutForm", null, true, "AboutDlgP1.Strings-penink-ru", "penink");

        // shown stays null if the timer never ran, which fails this assert.
        Assert.Equal(new[] { "Версия 1.0", "http://www.pellabex.com", "Редактор Pen&Ink" }, shown);
        Assert.True(link.LinkVisited);
        Assert.NotNull(form.Icon);
    }

    [Fact]
    public void EachApplicationListsItsEightLanguagesWithArabicRightToLeft()
    {
        foreach (string app in Apps)
        {
            ArrayList languages = Languages(app.ToUpper());
            Assert.Equal(new[] { "Arabic", "Chinese", "English", "Japanese", "Korean", "Portuguese", "Russian", "Spanish" },
                languages.Cast<object>().Select(l => Get<string>(l, "LangName").Trim()).ToArray());
            Assert.Equal(new[] { "ar", "ch", "en", "jap", "kor", "pt", "ru", "es" }.Select(c => "AboutDlgP1.Strings-" + app + "-" + c).ToArray(),
                languages.Cast<object>().Select(l => Get<string>(l, "ResourceFile")).ToArray());
            // Only the first entry, Arabic, reads right to left.
            Assert.Equal(new[] { true, false, false, false, false, false, false, false },
                languages.Cast<object>().Select(l => Get<bool>(l, "IsRightToLeft")).ToArray());
        }
        // An application with no tables answers an empty list, not null or an exception.
        Assert.Empty(Languages("service"));
        Assert.Empty(Languages("paint"));
    }

    [Fact]
    public void StringTableIsReadThroughItsBaseNameInTheChosenLanguage()
    {
        Assembly asm = AboutDlg().GetType("PELLABEX.AboutDlgP1.CFormDisply").Assembly;
        var english = new ResourceManager("AboutDlgP1.Strings-snapshot-en", asm);
        var russian = new ResourceManager("AboutDlgP1.Strings-snapshot-ru", asm);
        Assert.Equal("Close", english.GetString("closeTooltip"));
        Assert.Equal("Закрыть", russian.GetString("closeTooltip"));
        Assert.Equal("Do you really want to close this application?", english.GetString("messageboxCloseApplication"));
        Assert.Equal("Вы действительно хотите закрыть это приложение?", russian.GetString("messageboxCloseApplication"));
        Assert.Equal("Restoring the default settings...\nStopping the driver process.",
            new ResourceManager("AboutDlgP1.Strings-properties-en", asm).GetString("messageRestoring"));
    }

    // The language menus rest on this: whichever language is chosen, its table answers every key
    // that the application's Strings_* classes name (and the About dialog's three).
    [Fact]
    public void EveryListedTableHoldsTheKeysOfItsApplicationsStringsClasses()
    {
        Assembly asm = AboutDlg();
        foreach (string app in Apps)
        {
            // Gathers the non-public static string properties of every Strings_<app>_ class, one
            // per resource key; Distinct drops names that several classes share.
            string[] keys = asm.GetTypes()
                .Where(t => t.Namespace == "AboutDlgP1" && t.Name.StartsWith("Strings_" + app + "_"))
                .SelectMany(t => t.GetProperties(BindingFlags.Static | BindingFlags.NonPublic))
                .Where(p => p.PropertyType == typeof(string))
                .Select(p => p.Name).Distinct().ToArray();
            Assert.Contains("VersionNumber", keys);
            foreach (object language in Languages(app))
            {
                string table = Get<string>(language, "ResourceFile");
                // createIfNotExists true loads the neutral table, and tryParents false keeps a
                // parent from supplying keys the table itself lacks.
                ResourceSet set = new ResourceManager(table, asm).GetResourceSet(CultureInfo.InvariantCulture, true, false);
                Assert.True(set != null, table + " does not load");
                string[] missing = keys.Where(k => set.GetString(k) == null).ToArray();
                Assert.True(missing.Length == 0, table + " lacks " + string.Join(", ", missing));
                // A null AppName would already be listed as missing above; this also rejects an
                // empty one.
                Assert.NotEqual("", set.GetString("AppName"));
            }
        }
    }

    [Fact]
    public void PenInkSplashShowsThePictureUntilAnyInstanceClosesIt()
    {
        object opener = New("PELLABEX.SplashScreen.SplashScreenPenInk");
        Call(opener, "ShowSplashScreen");
        var splash = Get<Form>(opener, "SplashForm");
        try
        {
            Assert.True(splash.Visible);
            Assert.Equal(FormBorderStyle.None, splash.FormBorderStyle);
            Assert.NotNull(splash.BackgroundImage);
            Assert.Equal(splash.BackgroundImage.Size, splash.ClientSize);

            object closer = New("PELLABEX.SplashScreen.SplashScreenPenInk");
            // A second instance closes the splash that the first one opened, so the splash form is
            // shared across instances; the Form argument is a fresh one that has nothing to do
            // with the splash.
            Call(closer, "CloseForm", new Form());
            Assert.True(splash.IsDisposed);
            Assert.Null(Get<Form>(opener, "SplashForm"));
        }
        finally
        {
            // Disposing an already disposed form does nothing, so this only matters when an assert
            // above fails and the splash is still open.
            splash.Dispose();
        }
    }

    [Fact]
    public void SnapShotSplashShowsWhenCreatedAndClosesItself()
    {
        New("PELLABEX.SplashScreen.SplashScreenSnapShot");
        // The splash has no handle in the test, so it is found among the open forms by its title.
        Func<Form> splash = () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Pellabex SnapShot");
        Assert.NotNull(splash());
        // Pumps messages for up to 6 seconds so the splash's own timer can close it.
        PumpUntil(() => splash() == null, 6000);
        Assert.Null(splash());
    }
}
