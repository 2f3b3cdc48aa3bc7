/*
 * Drives the two forms of DeviceProperties.exe through their public controls and checks what they
 * show and what they write. PELLABEX_SAProp covers the clock file on the pen drive and the
 * language choice; PELLABEXPropNew covers mouse speed, wheel applications and defaults in the
 * registry. Start clears each form's cached singleton so every start reads the registry afresh.
 * WithDialogs runs an action while a timer answers the modal dialogs it opens and records their
 * texts. Defaults and UserValues seed the machine and user keys, and Shown and Saved read back the
 * controls and the user key. The constructor and Dispose give each test no pen drive, an empty
 * temp folder and no device keys, which holds only because the tests run one at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using PELLABEX.PELLABEXProperties;
using TD.SandBar;
using Utility;
using Xunit;

// DeviceProperties.exe: its two forms created as its start creates them (instance()), used through their
// buttons and menu items; the message boxes and dialogs they open are answered from a timer.
public class DevicePropertiesTests : IDisposable
{
    /// <summary>
    /// The clock form keeps LanguageFile and Language under this key in the current user's hive;
    /// Dispose deletes the whole tree.
    /// </summary>
    const string CLOCK_KEY = "Software\\Pellabex Technologies\\DevicePropertiesP2";
    /// <summary>
    /// The three device keys that the device manager reads and writes; Dispose removes them under
    /// the user, machine and DynData roots.
    /// </summary>
    static readonly string[] DeviceKeys = { GlobalDefines.PELLABEX_CHIPSET_KEY, GlobalDefines.PELLABEX_MOUSE_KEY, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW };
    readonly clsRegistry reg = new clsRegistry();
    readonly string temp = Path.Combine(Path.GetTempPath(), "DevicePropertiesTests");
    Form form;

    // Application.StartupPath is the folder of the process's program: DeviceProperties.exe's, as when it is started.
    [DllImport("__Internal")] static extern int mono_runtime_set_main_args(int argc, string[] argv);
    /// <summary>
    /// A static initializer runs before the first constructor replaces the runtime's arguments, so
    /// this keeps the host's own arguments for Dispose to restore.
    /// </summary>
    static readonly string[] hostArgs = Environment.GetCommandLineArgs();

    public DevicePropertiesTests()
    {
        mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceProperties.exe") });
        Directory.CreateDirectory(temp);
        // With no pen drive set, GetDriveLetterByHW_ID answers "", so a test gets the pen drive
        // only when it sets this itself.
        Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", null);
    }

    public void Dispose()
    {
        form?.Dispose();
        Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", null);
        Directory.Delete(temp, true);
        mono_runtime_set_main_args(hostArgs.Length, hostArgs);
        Registry.CurrentUser.DeleteSubKeyTree(CLOCK_KEY, false);
        // Apply may write under LocalMachine or DynData as well as the user hive, so all three
        // roots are cleared.
        foreach (RegistryKey root in new[] { Registry.CurrentUser, Registry.LocalMachine, Registry.DynData })
        {
            foreach (string key in DeviceKeys)
                root.DeleteSubKeyTree(key, false);
            // The company key is removed only when the device trees were all that it held; any
            // other content keeps it.
            DeleteIfEmpty(root, "Software\\Pellabex Technologies");
        }
        // DynData's Software key exists only because of writes made during the tests, so it is
        // removed once it is empty.
        DeleteIfEmpty(Registry.DynData, "Software");
    }

    static void DeleteIfEmpty(RegistryKey root, string name)
    {
        // The using covers only the check, so the key is closed before DeleteSubKey runs;
        // DeleteSubKey would throw on a key that still has subkeys.
        using (RegistryKey key = root.OpenSubKey(name))
            if (key == null || key.SubKeyCount + key.ValueCount > 0)
                return;
        root.DeleteSubKey(name);
    }

    T Start<T>() where T : Form
    {
        // instance() answers a cached form. Clearing m_instance makes it build a new form that
        // reads the registry afresh, not one that an earlier start closed or disposed.
        typeof(T).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        form?.Dispose();
        form = (T)typeof(T).GetMethod("instance").Invoke(null, null);
        form.Show();
        // Lets the form's Load and first paint run before the test reads its controls.
        Application.DoEvents();
        return (T)form;
    }

    // Runs act; each modal form that opens meanwhile is answered by the next step. Answers the texts they showed.
    static List<string> WithDialogs(Action act, params Action<Form>[] steps)
    {
        var shown = new List<string>();
        Form current = null;
        // A WinForms timer, so its ticks run inside the modal loop of the MessageBox or ShowDialog
        // that act is blocked in.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            // The last modal, visible form is taken as the newest dialog. current keeps a dialog
            // that takes several ticks to close from being answered twice.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (dialog == null || dialog == current)
                return;
            current = dialog;
            // Forms with a private msgbox_text field have that text recorded; any other dialog has
            // its title recorded instead.
            FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            shown.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
            // Dialogs beyond the given steps are recorded and closed, so an unexpected one cannot
            // hang the test. Example: with one step, a second dialog makes the list two long and
            // is simply closed.
            if (shown.Count <= steps.Length)
                steps[shown.Count - 1](dialog);
            else
                dialog.Close();
        };
        timer.Start();
        try
        {
            act();
        }
        finally
        {
            // Disposing stops the timer even when act throws, so it cannot answer dialogs in a
            // later test.
            timer.Dispose();
        }
        return shown;
    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it with that result.
    /// </summary>
    static Action<Form> Answer(DialogResult result) => f => f.DialogResult = result;

    /// <summary>
    /// PerformActivate raises the item's activation as a menu click would.
    /// </summary>
    static void Activate(ToolbarItemBase item) => item.PerformActivate();

    /// <summary>
    /// Single throws when no item, or more than one, has that text.
    /// </summary>
    static void ChooseLanguage(MenuButtonItem selectLanguage, string name) =>
        Activate(selectLanguage.Items.Cast<MenuButtonItem>().Single(b => b.Text == name));

    static Func<string, string> Table(string language)
    {
        // Same base name and assembly as the forms use, so the expected texts come from the very
        // table the form reads.
        var rm = new ResourceManager("AboutDlgP1.Strings-properties-" + language, typeof(PELLABEX.AboutDlgP1.CFormDisply).Assembly) { IgnoreCase = true };
        return rm.GetString;
    }

    string NewFile(string name)
    {
        string path = Path.Combine(temp, name);
        // The manager rejects paths that do not exist, so an empty file is enough to stand as an
        // application.
        File.WriteAllText(path, "");
        return path;
    }

    // ---- PELLABEX_SAProp: the pen's clock ----

    [Fact]
    public void SetClockWritesPellabexCfgWithTheChosenDateAndTimeToThePenDrive()
    {
        Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", temp);
        var clock = Start<PELLABEX_SAProp>();
        clock.dateTimeClock.Value = new DateTime(2031, 7, 4, 13, 45, 56);

        // The success message box is expected to be the only dialog, answered with OK.
        var shown = WithDialogs(clock.btnSetClock.PerformClick, Answer(DialogResult.OK));

        Assert.Equal(new[] { clock.messageSuccessfully }, shown);
        // The expected file is 204 bytes long, holding the listed bytes at its start and zeros
        // after them.
        byte[] expected = new byte[204];
        new byte[] { 7, 0, 0, 0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 9, (byte)'1', 31, 7, 4, 56, 45, 13 }.CopyTo(expected, 0);
        Assert.Equal(expected, File.ReadAllBytes(Path.Combine(temp, "Pellabex.cfg")));
    }

    [Fact]
    public void SetClockWithoutThePenDriveAsksToConnectTheReceiver()
    {
        var clock = Start<PELLABEX_SAProp>();

        // The pen drive is unset, so the drive lookup answers "" and the form asks for the
        // receiver instead of writing.
        var shown = WithDialogs(clock.btnSetClock.PerformClick, Answer(DialogResult.OK));

        Assert.Equal(new[] { "Please connect the Receiver to your computer and try again." }, shown);
        // Nothing may be written when the drive is missing.
        Assert.Empty(Directory.GetFiles(temp));
    }

    [Fact]
    public void SetClockReadsAHardwareListWithoutWhitespaceAndSaysWhenTheListCannotBeRead()
    {
        // The clock form reads this list from the test folder, so the test replaces it and
        // restores it in the finally.
        string list = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HardwareID.xml");
        string kept = File.ReadAllText(list);
        Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", temp);
        try
        {
            // The whole list on one line, with no whitespace between elements, must still be read
            // and give a success.
            File.WriteAllText(list, "<HardwareIDs><HID id=\"USB\\VID_0E20&amp;PID_0101\"/></HardwareIDs>");
            var clock = Start<PELLABEX_SAProp>();
            Assert.Equal(new[] { clock.messageSuccessfully }, WithDialogs(clock.btnSetClock.PerformClick, Answer(DialogResult.OK)));
            Assert.True(File.Exists(Path.Combine(temp, "Pellabex.cfg")));

            File.Delete(list);
            var shown = WithDialogs(clock.btnSetClock.PerformClick, Answer(DialogResult.OK));
            // StartsWith because the form may add detail after the fixed message.
            Assert.StartsWith(clock.messageNotSuccessfully, Assert.Single(shown));
        }
        finally
        {
            File.WriteAllText(list, kept);
        }
    }

    [Fact]
    public void TheLanguageIsKeptOnOkCancelAndCloseAndReadBackAtTheNextStart()
    {
        var clock = Start<PELLABEX_SAProp>();
        ChooseLanguage(clock.menuButtonItemSelectLanguage, "Spanish");
        // OK closes the form and stores the chosen table's base name under LanguageFile.
        clock.btnOK.PerformClick();
        Assert.True(clock.IsDisposed);
        Assert.Equal("AboutDlgP1.Strings-properties-es", reg.GetStringValue(Registry.CurrentUser, CLOCK_KEY, "LanguageFile"));

        // The next start reads that base name back, so its title comes from the Spanish table.
        clock = Start<PELLABEX_SAProp>();
        Assert.Equal(Table("es")("AppName"), clock.Text);
        ChooseLanguage(clock.menuButtonItemSelectLanguage, "Russian");
        // Cancel still stores the language name, here Russian, which the next start shows.
        clock.btnCancel.PerformClick();
        Assert.Equal("Russian", reg.GetStringValue(Registry.CurrentUser, CLOCK_KEY, "Language"));

        clock = Start<PELLABEX_SAProp>();
        Assert.Equal(Table("ru")("buttonSetClock"), clock.btnSetClock.Text);
        ChooseLanguage(clock.menuButtonItemSelectLanguage, "English");
        // Closing the window stores the language the same way that OK and Cancel do.
        clock.Close();
        Assert.Equal("English", reg.GetStringValue(Registry.CurrentUser, CLOCK_KEY, "Language"));
    }

    [Fact]
    public void SelectLanguageChangesEveryTextAndArabicReadsRightToLeft()
    {
        var clock = Start<PELLABEX_SAProp>();
        // The texts are listed in the same order as keys, so the two are compared position by
        // position.
        Func<string[]> texts = () => new[] { clock.Text, clock.menuBarItemTools.Text, clock.menuButtonItemSelectLanguage.Text,
            clock.dropDownMenuItem1.Text, clock.menuButtonAboutPellabex.Text, clock.tabRealTimeClock.Text, clock.groupBox2.Text,
            clock.lblSetClockExplanation.Text, clock.lbl1.Text, clock.lbl2.Text, clock.lbl3.Text, clock.lbl4.Text, clock.btnSetClock.Text,
            clock.btnOK.Text, clock.btnCancel.Text, clock.messageSuccessfully, clock.messageboxConnectRecevier, clock.messageNotSuccessfully };
        string[] keys = { "AppName", "toolsMenu", "selectLanguage", "helpMenu", "about", "tabRealTimeClock", "setDateTime", "labelHeading",
            "label1", "label2", "label3", "label4", "buttonSetClock", "buttonOK", "buttonCancel", "messageSuccessfully", "messageConnectReceiver", "messageNotSuccessfully" };

        ChooseLanguage(clock.menuButtonItemSelectLanguage, "Arabic");
        // keys.Select(Table("ar")) maps every key through the Arabic table, giving the texts that
        // every control and message must now show.
        Assert.Equal(keys.Select(Table("ar")), texts());
        Assert.Equal(RightToLeft.Yes, clock.RightToLeft);
        // Exactly one language item stays checked, the chosen one.
        Assert.Equal("Arabic", clock.menuButtonItemSelectLanguage.Items.Cast<MenuButtonItem>().Single(b => b.Checked).Text);

        ChooseLanguage(clock.menuButtonItemSelectLanguage, "English");
        Assert.Equal(keys.Select(Table("en")), texts());
        Assert.Equal(RightToLeft.No, clock.RightToLeft);
    }

    [Fact]
    public void HelpAboutShowsTheAboutDialogOfTheProperties()
    {
        var clock = Start<PELLABEX_SAProp>();

        var shown = WithDialogs(() => Activate(clock.menuButtonAboutPellabex), Answer(DialogResult.OK));

        // The About dialog is the only modal form, and its title is the properties table's
        // AppName.
        Assert.Equal(new[] { Table("en")("AppName") }, shown);
    }

    // ---- PELLABEXPropNew: the device manager ----

    void Defaults(int speed, int defaultApp, string top, string bottom)
    {
        // Defaults live under LocalMachine, with DefMouseSensitivity as the speed; the user's
        // speed is MouseSensitivity. The value names 4 and 5 hold the top and bottom wheel
        // applications, and DefaultApp 4 or 5 selects the top or bottom radio button.
        reg.SetDWORDValue(Registry.LocalMachine, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefMouseSensitivity", speed);
        reg.SetDWORDValue(Registry.LocalMachine, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp", defaultApp);
        reg.SetMultiStringValue(Registry.LocalMachine, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", new ArrayList { top });
        reg.SetMultiStringValue(Registry.LocalMachine, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", new ArrayList { bottom });
    }

    void UserValues(int speed, int defaultApp, string top, string bottom)
    {
        reg.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "MouseSensitivity", speed);
        reg.SetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp", defaultApp);
        reg.SetMultiStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", new ArrayList { top });
        reg.SetMultiStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", new ArrayList { bottom });
    }

    /// <summary>
    /// Order: speed, top checked, bottom checked, top application, bottom application.
    /// </summary>
    object[] Shown(PELLABEXPropNew manager) =>
        new object[] { manager.trackBarSpeed.Value, manager.radioWheelTop.Checked, manager.radioWheelBottom.Checked, manager.txtTopApp.Text, manager.txtBottomApp.Text };

    object[] Saved()
    {
        var top = new ArrayList();
        var bottom = new ArrayList();
        reg.GetMultiStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "4", top);
        reg.GetMultiStringValue(Registry.CurrentUser, GlobalDefines.PELLABEX_APPLICATIONS_KEY_NEW, "5", bottom);
        // The DWORDs come back unsigned, hence the 60u and similar in the asserts; each
        // application list is joined with "|".
        return new object[] { reg.GetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "MouseSensitivity"),
            reg.GetDWORDValue(Registry.CurrentUser, GlobalDefines.PELLABEX_CHIPSET_KEY, "DefaultApp"), string.Join("|", top.ToArray()), string.Join("|", bottom.ToArray()) };
    }

    [Fact]
    public void TheDeviceManagerShowsTheUsersValuesElseTheDefaults()
    {
        string word = NewFile("winword.exe"), powerpnt = NewFile("powerpnt.exe"), notes = NewFile("notes.exe");
        Defaults(60, 5, powerpnt, word);
        // With no user values the defaults show: speed 60, DefaultApp 5 checks the bottom button,
        // and both applications appear.
        Assert.Equal(new object[] { 60, false, true, powerpnt, word }, Shown(Start<PELLABEXPropNew>()));

        UserValues(20, 4, notes, "");
        var manager = Start<PELLABEXPropNew>();
        // The user's values win over the defaults, and an empty bottom application is shown as "".
        Assert.Equal(new object[] { 20, true, false, notes, "" }, Shown(manager));
        Assert.Equal(new[] { manager.tabWorkArea, manager.tabWheel, manager.tabTabletPC }, manager.tabMainProps.TabPages.Cast<TabPage>());
    }

    [Fact]
    public void ApplyAndOkWriteTheControlsToTheUsersValuesAndCancelDoesNot()
    {
        string word = NewFile("winword.exe"), powerpnt = NewFile("powerpnt.exe");
        Defaults(40, 5, powerpnt, word);
        var manager = Start<PELLABEXPropNew>();

        manager.trackBarSpeed.Value = 60;
        manager.radioWheelTop.Checked = true;
        manager.btnApply.PerformClick();
        // Apply writes the user key: 60 for speed, 4 because the top button is checked, and the
        // applications the controls took from the defaults. DynData must stay untouched.
        Assert.Equal(new object[] { 60u, 4u, powerpnt, word }, Saved());
        Assert.Null(Registry.DynData.OpenSubKey(GlobalDefines.PELLABEX_CHIPSET_KEY));

        manager.trackBarSpeed.Value = 50;
        manager.btnCancel.PerformClick();
        Assert.True(manager.IsDisposed);
        // Cancel closes without writing, so the 60 from Apply remains.
        Assert.Equal(60u, Saved()[0]);

        manager = Start<PELLABEXPropNew>();
        manager.trackBarSpeed.Value = 20;
        manager.radioWheelBottom.Checked = true;
        manager.btnOK.PerformClick();
        Assert.True(manager.IsDisposed);
        // OK writes as Apply does and closes; bottom checked gives DefaultApp 5.
        Assert.Equal(new object[] { 20u, 5u, powerpnt, word }, Saved());
    }

    [Fact]
    public void ApplyWritesTheUsersValuesWhereTheMachinesKeysMayNotBeWritten()
    {
        // HKEY_DYN_DATA, which Windows NT does not have, cannot be written: under Mono a file stands where its key would be
        string blocked = "/etc/mono/registry/DynData/software";
        Directory.CreateDirectory(Path.GetDirectoryName(blocked));
        File.WriteAllText(blocked, "");
        try
        {
            var manager = Start<PELLABEXPropNew>();
            manager.trackBarSpeed.Value = 60;
            manager.btnApply.PerformClick();
            // Apply must still reach the user key even though creating the blocked key fails.
            Assert.Equal(60u, Saved()[0]);
        }
        finally
        {
            File.Delete(blocked);
        }
    }

    [Fact]
    public void RestoreDefaultsAsksAndPutsTheDefaultsBack()
    {
        string word = NewFile("winword.exe"), powerpnt = NewFile("powerpnt.exe"), notes = NewFile("notes.exe");
        Defaults(60, 5, powerpnt, word);
        UserValues(20, 4, notes, notes);
        var manager = Start<PELLABEXPropNew>();

        // Answering No to the question leaves both the controls and the user's values as they
        // were.
        var shown = WithDialogs(manager.btnResetDef.PerformClick, Answer(DialogResult.No));
        Assert.Equal(new[] { manager.restoreToDefault1 }, shown);
        Assert.Equal(new object[] { 20, true, false, notes, notes }, Shown(manager));

        // Yes is followed by an information box answered OK; the controls and the user key then
        // take the machine defaults.
        shown = WithDialogs(manager.btnResetDef.PerformClick, Answer(DialogResult.Yes), Answer(DialogResult.OK));
        Assert.Equal(new[] { manager.restoreToDefault1, manager.restoringDefualt }, shown);
        Assert.Equal(new object[] { 60, false, true, powerpnt, word }, Shown(manager));
        Assert.Equal(new object[] { 60u, 5u, powerpnt, word }, Saved());
    }

    [Fact]
    public void WheelApplicationsAreBrowsedEditedAndRemoved()
    {
        string word = NewFile("winword.exe"), powerpnt = NewFile("powerpnt.exe"), notes = NewFile("notes.exe");
        Defaults(40, 5, powerpnt, word);
        var manager = Start<PELLABEXPropNew>();
        // Fills the open dialog's private file-name box and presses its private Open button, since
        // the dialog cannot be typed into from the test.
        Action<Form> choose = f =>
        {
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager.openFileDialog1)).Text = notes;
            ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager.openFileDialog1)).PerformClick();
        };

        manager.tabMainProps.SelectedTab = manager.tabWheel;
        // Browsing must open exactly one dialog, the file dialog.
        Assert.Single(WithDialogs(manager.btnBrowseWheelTop.PerformClick, choose));
        Assert.Equal(notes, manager.txtTopApp.Text);

        // Edit makes the bottom box writable so a path can be typed into it.
        manager.btnEditWheelBottom.PerformClick();
        Assert.False(manager.txtBottomApp.ReadOnly);
        manager.txtBottomApp.Text = Path.Combine(temp, "missing.exe");
        // A path that does not exist is reported and Apply writes nothing; the 0 below shows no
        // speed was ever written to the user key.
        var shown = WithDialogs(manager.btnApply.PerformClick, Answer(DialogResult.OK));
        Assert.Equal(new[] { manager.messageboxfileDoesNotExsit }, shown);
        Assert.Equal(0u, Saved()[0]);

        manager.txtBottomApp.Text = powerpnt;
        // Remove clears the top box, so Apply stores "" for the top and the typed path for the
        // bottom.
        manager.btnRemoveWheelTop.PerformClick();
        manager.btnApply.PerformClick();
        Assert.Equal(new object[] { "", powerpnt }, Saved().Skip(2));
    }

    [Fact]
    public void SelectLanguageSetsTheTextsOfTheChosenLanguage()
    {
        var manager = Start<PELLABEXPropNew>();

        ChooseLanguage(manager.menuButtonItemSelectLanguage, "Japanese");

        var jap = Table("jap");
        // Keys and controls are paired by position: each text must equal the Japanese table's
        // value for its key.
        Assert.Equal(new[] { "DigitalPenMouseDeviceManager", "ToolsMenu", "HelpContents", "ReceiverSettingTab", "groupBoxMouseMotionSpeed", "SlowLabel",
                "WheelSettingsTab", "radioButtonBottom", "buttonRemove", "TabletPCTab", "inactiveZone", "buttonRestettoDefaults", "messageRestoring" }.Select(jap),
            new[] { manager.Text, manager.menuBarItemTools.Text, manager.menuButtonItem1.Text, manager.tabWorkArea.Text, manager.groupBox4.Text, manager.label6.Text,
                manager.tabWheel.Text, manager.radioWheelBottom.Text, manager.btnRemoveWheelBottom.Text, manager.tabTabletPC.Text, manager.lblInactiveZone.Text,
                manager.btnResetDef.Text, manager.restoringDefualt });
        Assert.Equal(RightToLeft.No, manager.RightToLeft);

        ChooseLanguage(manager.menuButtonItemSelectLanguage, "Arabic");
        Assert.Equal(Table("ar")("buttonApply"), manager.btnApply.Text);
        // Arabic also turns the whole form right to left, unlike Japanese above.
        Assert.Equal(RightToLeft.Yes, manager.RightToLeft);
    }

    [Fact]
    public void HelpContentsWithoutTheUserGuideSaysSoAndAboutShowsTheAboutDialog()
    {
        var manager = Start<PELLABEXPropNew>();

        // With no user guide beside the program, Help Contents reports the same missing-file
        // message as the wheel check.
        var shown = WithDialogs(() => Activate(manager.menuButtonItem1), Answer(DialogResult.OK));
        shown.AddRange(WithDialogs(() => Activate(manager.menuButtonAboutPellabex), Answer(DialogResult.OK)));

        Assert.Equal(new[] { manager.messageboxfileDoesNotExsit, Table("en")("AppName") }, shown);
    }
}
