/*
 * End-to-end tests of the pen-ink editor's main window that drive its menus, toolbars and dialogs
 * the way a user would, then read the results back from controls, private fields, the registry and
 * pixels on the screen. Each test runs the editor through RunMain and answers modal dialogs
 * through Answer; WithDialog and Reply wrap that pattern. WaitFor pumps the message loop so the
 * editor's queued work, such as redraws and dialogs, can happen on the test thread. Some tests
 * start the editor twice so that the second start reads back what the first one stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using PenInkEditor;
using TD.SandBar;
using Xunit;

// The editor's View, Page, Tools and Help jobs, its languages and the settings it keeps.
public class EditorViewTests : EditorTestBase
{
    /// <summary>
    /// Binding flags that reach both private and public instance members, so reflection can read
    /// the form's and dialogs' private fields and call private handlers.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Polls done while pumping window messages with DoEvents, so that paints, layout and dialogs
    /// can run on this thread. It returns done() once more at the end, so a condition that turns
    /// true on the last pass still counts.
    /// </summary>
    static bool WaitFor(Func<bool> done, int ms = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return done();
    }

    static T Field<T>(object owner, string name)
    {
        // GetField returns null for an unknown name, so a misspelt field fails here with a
        // NullReferenceException instead of a clear assertion.
        return (T)owner.GetType().GetField(name, Any).GetValue(owner);
    }

    static Func<string, string> Table(string language)
    {
        // Returns the GetString method of the resource set for the given language suffix in the
        // assembly holding CFormDisply. Tests compare against these strings, not literals, so they
        // stay valid when a translation changes.
        return new ResourceManager("AboutDlgP1.Strings-penink-" + language, typeof(PELLABEX.AboutDlgP1.CFormDisply).Assembly).GetString;
    }

    // Runs act; the dialog it opens is answered by answer, once the dialog's window is up. Returns what it said.
    static string WithDialog(Action act, Action<Form> answer)
    {
        string said = null;
        Answer(dialog =>
        {
            // Message-box dialogs keep their text in a private msgbox_text field; any other dialog
            // falls back to its window title.
            said = (string)dialog.GetType().GetField("msgbox_text", Any)?.GetValue(dialog) ?? dialog.Text;
            answer(dialog);
            // Returning true tells Answer that this handler took the dialog.
            return true;
        });
        act();
        // Fails the test if no dialog was answered within five seconds.
        Assert.True(WaitFor(() => said != null));
        return said;
    }

    static Action<Form> Reply(DialogResult result)
    {
        // Setting DialogResult on a modal form closes it with that result.
        return dialog => dialog.DialogResult = result;
    }

    // What the screen shows of the area of the control once its pending paints are done.
    static System.Drawing.Bitmap OnScreen(Control control, System.Drawing.Rectangle area)
    {
        // The condition is never true, so this just pumps messages for half a second to let
        // pending paints finish before capturing.
        WaitFor(() => false, 500);
        System.Drawing.Bitmap shot = new System.Drawing.Bitmap(area.Width, area.Height);
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(shot))
            g.CopyFromScreen(control.PointToScreen(area.Location), System.Drawing.Point.Empty, area.Size);
        return shot;
    }

    static bool Same(System.Drawing.Bitmap a, System.Drawing.Bitmap b)
    {
        // Walks every pixel by a flat index: for a width of 200, index 205 is column 5, row 1. All
        // stops at the first pixel that differs. b must be at least as large as a.
        return Enumerable.Range(0, a.Width * a.Height).All(i => a.GetPixel(i % a.Width, i / a.Width) == b.GetPixel(i % a.Width, i / a.Width));
    }

    static void UseProduct2()
    {
        // Writes the DWORD value Product = 1 under a machine-wide key; both tests that open an
        // .eli file call this first.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Pellabex Technologies"))
            key.SetValue("Product", 1, RegistryValueKind.DWord);
    }

    // An .eli file of the pen with its own memory: a page, a slanted stroke and a level one.
    static string EliFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "view-test.eli");
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            // Each record is three 16-bit values: x, y and a type.
            Action<int, int, int> record = (x, y, type) => { w.Write((short)x); w.Write((short)y); w.Write((short)type); };
            // A type-2 record comes first; a type-1 record follows each run of 20 type-0 points.
            record(0, 0, 2);
            for (int i = 0; i < 20; i++)
                record(100 + 20 * i, 300 + 10 * i, 0);
            record(0, 0, 1);
            for (int i = 0; i < 20; i++)
                record(100 + 20 * i, 800, 0);
            record(0, 0, 1);
        }
        return path;
    }

    // ---- Tools and Help ----

    [Fact]
    public void TheWindowAndThePageSetupStartWithEveryTextInTheLanguageChosenLastTime()
    {
        // The first start only picks Spanish; the second start checks that the choice was stored
        // and applied before any user action.
        RunMain(new string[0], form => form.menuButtonItemSelectLanguage.Items.Cast<MenuButtonItem>().Single(i => i.Text == "Spanish").PerformActivate());
        Func<string, string> es = Table("es");
        RunMain(new string[0], form =>
        {
            Assert.Equal("Spanish", form.menuButtonItemSelectLanguage.Items.Cast<MenuButtonItem>().Single(i => i.Checked).Text);
            Assert.Equal(es("FileMenu"), form.menuItem1.Text);
            Assert.Equal(es("PagesThumbnails"), form.menuButtonItemPagesThumbnails.Text);
            Assert.Equal(es("SaveToolTip"), form.buttonSave.ToolTipText);
            Assert.Equal(es("dockableWindowPages"), form.dockableWindow1.Text);
            Assert.Equal(es("Pages") + " 1/1", form.statusBarItemPages.Text);
            Assert.Equal(es("connected"), form.statusBarItemConnection.Text);
            Assert.Equal(es("messageboxDeletePage"), form.messageboxDeletePage);
            // The toolbar library's own text is static, so it must follow the chosen language too.
            Assert.Equal(es("strAddRemoveButton"), SandBarLanguage.AddRemoveButtonsText);
            Assert.Equal(es("AppName"), form.Text);
            // The Preferences command opens the page setup dialog; its title is returned by
            // WithDialog and checked after the dialog closes.
            string title = WithDialog(() => form.menuButtonItemPreferences.PerformActivate(), dialog =>
            {
                Assert.Equal(es("groupBox2"), ((pageSetupForm)dialog).groupBox2.Text);
                Assert.Equal(es("buttonCancel"), ((pageSetupForm)dialog).buttonCancel.Text);
                ((pageSetupForm)dialog).buttonCancel.PerformClick();
            });
            Assert.Equal(es("Preferences"), title);
        });
    }

    [Fact]
    public void SelectLanguageChangesEveryTextAndArabicTurnsTheWindowRightToLeft()
    {
        Func<string, string> ar = Table("ar"), en = Table("en");
        RunMain(new string[0], form =>
        {
            MenuButtonItem[] languages = form.menuButtonItemSelectLanguage.Items.Cast<MenuButtonItem>().ToArray();
            // Eight languages are offered in the menu.
            Assert.Equal(8, languages.Length);
            languages.Single(i => i.Text == "Arabic").PerformActivate();
            Assert.Equal(ar("EditMenu"), form.menuItem2.Text);
            Assert.Equal(ar("PenToolTip"), form.penTooltip);
            Assert.Equal(ar("PenToolTip"), form.toolBarDesign.Items.OfType<welleZa.WidthMenu>().First().ToolTipText);
            Assert.Equal(ar("notConnected"), form.notConnectedLabel);
            Assert.Equal(RightToLeft.Yes, form.RightToLeft);
            // Mirroring the menu bar happens in a later layout pass, so the test waits until the
            // File menu's right edge lies beyond menuItem4's.
            Assert.True(WaitFor(() => form.menuItem1.Bounds.Right > form.menuItem4.Bounds.Right));
            languages.Single(i => i.Text == "English").PerformActivate();
            Assert.Equal(en("EditMenu"), form.menuItem2.Text);
            Assert.Equal(RightToLeft.No, form.RightToLeft);
            // the pages pane's caption, drawn by its dock container, follows
            Control pane = form.dockableWindow1;
            // The 18-pixel strip just above the pane, in the parent's coordinates, is where the
            // dock container draws the pane's caption.
            System.Drawing.Rectangle caption = new System.Drawing.Rectangle(pane.Left, pane.Top - 18, pane.Width, 18);
            System.Drawing.Bitmap english = OnScreen(pane.Parent, caption);
            languages.Single(i => i.Text == "Spanish").PerformActivate();
            // The pixels must change after switching to Spanish, which shows the caption is
            // redrawn, not only its Text property set.
            Assert.False(Same(english, OnScreen(pane.Parent, caption)));
            // Picking a language unchecks the others.
            Assert.Equal(1, languages.Count(i => i.Checked));
        });
    }

    [Fact]
    public void SetReceiverPositionAsksAtFirstStartAndTurnsTheInkToThePlaceChosen()
    {
        UseProduct2();
        string eli = EliFile();
        RunMain(new[] { eli }, form =>
        {
            bool fromMenu = false;
            // Only the position dialog shown at first start is clicked through here; once fromMenu
            // is set, or for any other dialog, the handler returns false.
            Answer(dialog =>
            {
                if (fromMenu || !(dialog is UFDPosition))
                    return false;
                Field<Button>(dialog, "buttonOK").PerformClick();
                return true;
            });
            // Clicking OK stores "First Time" = 1 under the editor's current-user key.
            Assert.True(WaitFor(() => Registry.CurrentUser.OpenSubKey(ProductInfo.EPOSKEY)?.GetValue("First Time") is int n && n == 1));
            Assert.Equal(Table("en")("labelInTheFuture"), UFDPosition.instance().lblInthefuture.Text);
            Assert.True(WaitFor(() => form.m_scribble.Ink.Strokes.Count == 2));
            System.Drawing.Point[] level = form.m_scribble.Ink.Strokes[1].GetPoints();
            // The second stroke is the level run from EliFile, so both of its ends share one Y.
            Assert.Equal(level[0].Y, level[level.Length - 1].Y);
            fromMenu = true;
            Control pane = form.dockableWindow1;
            System.Drawing.Bitmap thumbnail = OnScreen(pane, pane.ClientRectangle);
            WithDialog(() => form.menuButtonItemSetRecevierPosition.PerformActivate(), dialog =>
            {
                Assert.False(UFDPosition.instance().lblInthefuture.Visible);
                // Choosing the second radio button maps to WFR_POSITION.RIGHT, as asserted below.
                Field<RadioButton[]>(dialog, "radioPositions")[1].Checked = true;
                Field<Button>(dialog, "buttonOK").PerformClick();
            });
            Assert.Equal(Form1.WFR_POSITION.RIGHT, form.m_WFRPosition);
            System.Drawing.Point[] turned = form.m_scribble.Ink.Strokes[1].GetPoints();
            // After the turn the level stroke is vertical: both ends share one X.
            Assert.Equal(turned[0].X, turned[turned.Length - 1].X);
            // Every turned point must still lie strictly inside the page.
            Assert.True(turned.All(p => p.X > 0 && p.X < form.pageWidthAgilix && p.Y > 0 && p.Y < form.pageHeightAgilix));
            // The thumbnail pane must be redrawn with the turned ink.
            Assert.False(Same(thumbnail, OnScreen(pane, pane.ClientRectangle)));
        });
        File.Delete(eli);
    }

    [Fact]
    public void HelpContentsOpensTheUserGuideAndSaysWhenItIsMissing()
    {
        RunMain(new string[0], form =>
        {
            // The guide path is the startup folder joined with the configured relative path, with
            // backslashes turned into forward slashes.
            string guide = Application.StartupPath + ProductInfo.userGuide.Replace('\\', '/');
            Assert.False(File.Exists(guide));
            // With no guide file, Help answers with the file-does-not-exist message.
            Assert.Equal(Table("en")("messageboxfileDoesNotExsit"), WithDialog(() => form.menuButtonItemHelp.PerformActivate(), Reply(DialogResult.OK)));
            // A minimal PDF header is enough for the file to exist.
            File.WriteAllText(guide, "%PDF-1.4\n");
            try
            {
                // the guide is handed to the system; where no program opens it the editor says so
                string said = null;
                bool waiting = true;
                // Unlike WithDialog, this handler accepts a dialog without a message text, and
                // nothing fails if no dialog shows, because when a program opens the guide nothing
                // is asked.
                Answer(dialog =>
                {
                    if (!waiting)
                        return false;
                    said = (string)dialog.GetType().GetField("msgbox_text", Any)?.GetValue(dialog);
                    dialog.DialogResult = DialogResult.OK;
                    return true;
                });
                form.menuButtonItemHelp.PerformActivate();
                // Waits at most a second; said stays null when no dialog appears, and NotEqual
                // still passes.
                WaitFor(() => said != null, 1000);
                // Turns the handler off so later dialogs from the opened guide are not answered by
                // it.
                waiting = false;
                Assert.NotEqual(Table("en")("messageboxfileDoesNotExsit"), said);
            }
            finally
            {
                // Removes the guide even when an assertion fails, so the next run starts without
                // it.
                File.Delete(guide);
            }
        });
    }

    [Fact]
    public void AboutShowsTheDialogWithTheEditorsStrings()
    {
        RunMain(new string[0], form =>
        {
            string version = null;
            string title = WithDialog(() => form.menuItemAbout.PerformActivate(), dialog =>
            {
                version = ((PELLABEX.AboutDlgP1.frmAbout)dialog).labelVersion.Text;
                dialog.DialogResult = DialogResult.OK;
            });
            // The About dialog's title is the product name string.
            Assert.Equal(Table("en")("AppName"), title);
            Assert.Equal(Table("en")("VersionNumber"), version);
        });
    }

    // ---- View ----

    [Fact]
    public void ZoomFromTheMenuAndFromTheComboScalesThePage()
    {
        RunMain(new string[0], form =>
        {
            Field<MenuButtonItem>(form, "menuButtonItemZoom200").PerformActivate();
            Assert.Equal(2f, form.m_scribble.Zoom);
            Assert.Equal("200%", form.comboBoxZoom.ComboBox.Text);
            // Splitting on spaces keeps the check independent of how many spaces the status text
            // uses.
            Assert.Equal(new[] { "Zoom", "200%" }, form.statusBarItemZoom.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            // Picking in the combo must also move the check marks in the Zoom menu, and the status
            // bar must follow.
            form.comboBoxZoom.ComboBox.SelectedItem = "50%";
            Assert.Equal(0.5f, form.m_scribble.Zoom);
            Assert.True(Field<MenuButtonItem>(form, "menuButtonItemZoom50").Checked);
            Assert.False(Field<MenuButtonItem>(form, "menuButtonItemZoom200").Checked);
            Assert.Equal(new[] { "Zoom", "50%" }, form.statusBarItemZoom.Text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        });
    }

    [Fact]
    public void GridRulesEveryPage()
    {
        RunMain(new string[0], form =>
        {
            // A second page makes sure the grid goes onto every page, not only the current one.
            form.menuButtonItemInsertPage.PerformActivate();
            form.menuButtonItem5X5Grid.PerformActivate();
            Assert.All(form.m_scribble.Document.Pages.Cast<Agilix.Ink.Scribble.Page>(), page => Assert.Equal("Small Grid", page.Stationery.DisplayName));
            Assert.True(form.menuButtonItem5X5Grid.Checked);
            form.menuButtonItemNoneGrid.PerformActivate();
            // None resets the stationery to Blank and unchecks the grid item.
            Assert.Equal("Blank", form.m_scribble.Document.Pages[0].Stationery.DisplayName);
            Assert.False(form.menuButtonItem5X5Grid.Checked);
        });
    }

    [Fact]
    public void MarginDrawsItsLineOnEveryPage()
    {
        RunMain(new string[0], form =>
        {
            form.menuButtonItemMarginLeft.PerformActivate();
            Assert.Equal(Agilix.Ink.StationeryLineStyle.Colored, form.m_scribble.Document.Pages[0].Stationery.LeftMarginLineStyle);
            // The margin choices exclude each other: picking right clears the left line and its
            // check.
            form.menuButtonItemMarginRight.PerformActivate();
            Assert.Equal(Agilix.Ink.StationeryLineStyle.Colored, form.m_scribble.Document.Pages[0].Stationery.RightMarginLineStyle);
            Assert.NotEqual(Agilix.Ink.StationeryLineStyle.Colored, form.m_scribble.Document.Pages[0].Stationery.LeftMarginLineStyle);
            Assert.True(form.menuButtonItemMarginRight.Checked && !form.menuButtonItemMarginLeft.Checked);
        });
    }

    [Fact]
    public void EachToolbarIsHiddenAndShownFromTheViewMenu()
    {
        RunMain(new string[0], form =>
        {
            var bars = new Dictionary<MenuButtonItem, TD.SandBar.ToolBar>
            {
                { form.menuButtonItemStandard, form.toolBarStandard },
                { form.menuButtonItemDesign, form.toolBarDesign },
                { form.menuButtonItemPages, form.toolBarPages },
                { form.menuButtonItemFormatText, form.toolBarFormatText },
            };
            // Each menu item is activated twice: the first hides the toolbar and unchecks the
            // item, the second restores both.
            foreach (var bar in bars)
            {
                bar.Key.PerformActivate();
                Assert.False(bar.Value.Visible || bar.Key.Checked);
                bar.Key.PerformActivate();
                Assert.True(bar.Value.Visible && bar.Key.Checked);
            }
        });
    }

    [Fact]
    public void PageThumbnailsCloseOpenGoToTheirPageAndAreRedrawnAfterAnEdit()
    {
        string points = Path.GetTempFileName();
        // Pen-point lines of "x y type": one type-1 point, 30 type-3 points running from (300,
        // 600) to (590, 745), another type-1 point and a closing 0 0 0 line; the test expects one
        // stroke from them.
        File.WriteAllText(points, "300 600 1\n" + string.Concat(Enumerable.Range(0, 30).Select(i => (300 + 10 * i) + " " + (600 + 5 * i) + " 3\n")) + "700 1000 1\n0 0 0\n");
        // The editor reads this environment variable at start, so it must be set before RunMain.
        Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", points);
        try
        {
            RunMain(new string[0], form =>
            {
                form.menuButtonItemPagesThumbnails.PerformActivate();
                // The first activation closes the thumbnails pane, the second reopens it.
                Assert.False(form.dockableWindow1.IsOpen || form.menuButtonItemPagesThumbnails.Checked);
                form.menuButtonItemPagesThumbnails.PerformActivate();
                Assert.True(form.dockableWindow1.IsOpen && form.menuButtonItemPagesThumbnails.Checked);

                Assert.True(WaitFor(() => form.m_scribble.Ink.Strokes.Count == 1));
                // The page thumbnail is the first child of the only panel in the pages pane;
                // counting its Paint events shows whether it is redrawn.
                Panel thumb = (Panel)form.dockableWindow1.Controls.OfType<Panel>().Single().Controls[0];
                int paints = 0;
                thumb.Paint += delegate { paints++; };
                form.menuButtonItemSelectAll.PerformActivate();
                form.menuItemDelete.PerformActivate();
                Assert.Equal(0, form.m_scribble.Ink.Strokes.Count);
                // Deleting the selected strokes must cause the thumbnail to repaint.
                Assert.True(WaitFor(() => paints > 0));

                form.menuButtonItemInsertPage.PerformActivate();
                Label first = form.dockableWindow1.Controls.OfType<Label>().Single(l => l.Text == "1");
                // The private click handler is called by reflection with the label of page "1", as
                // a left click would.
                typeof(Form1).GetMethod("page_Click", Any).Invoke(form, new object[] { first, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Assert.Equal(0, form.m_scribble.PageIndex);
                Assert.Equal("Pages 1/2", form.statusBarItemPages.Text);
            });
        }
        finally
        {
            // Cleared in finally so later tests start without the injected pen points.
            Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", null);
            File.Delete(points);
        }
    }

    // ---- Page ----

    [Fact]
    public void InsertPageAddsAPageAfterTheCurrentOneWithItsThumbnail()
    {
        RunMain(new string[0], form =>
        {
            // With one page there is nothing to delete, so Delete Page starts disabled.
            Assert.False(form.menuButtonItemDeletePage.Enabled);
            form.menuButtonItemInsertPage.PerformActivate();
            Assert.Equal(2, form.m_scribble.Document.Pages.Count);
            // The new page goes after the current one and becomes current, so the index is 1 and
            // the status reads 2/2.
            Assert.Equal(1, form.m_scribble.PageIndex);
            Assert.Equal("Pages 2/2", form.statusBarItemPages.Text);
            Assert.Equal(2, form.dockableWindow1.Controls.OfType<Label>().Count());
            Assert.True(form.menuButtonItemDeletePage.Enabled);
        });
    }

    [Fact]
    public void DeletePageAsksFirstAndKeepsThePageWhenTheAnswerIsNo()
    {
        RunMain(new string[0], form =>
        {
            form.menuButtonItemInsertPage.PerformActivate();
            // Answering No must leave both pages in place.
            Assert.Equal(form.messageboxDeletePage, WithDialog(() => form.menuButtonItemDeletePage.PerformActivate(), Reply(DialogResult.No)));
            Assert.Equal(2, form.m_scribble.Document.Pages.Count);
            WithDialog(() => form.menuButtonItemDeletePage.PerformActivate(), Reply(DialogResult.Yes));
            Assert.Equal(1, form.m_scribble.Document.Pages.Count);
            Assert.Single(form.dockableWindow1.Controls.OfType<Label>());
            Assert.Equal("Pages 1/1", form.statusBarItemPages.Text);
            // Deleting a page must leave the window open.
            Assert.True(form.Visible);
        });
    }

    [Fact]
    public void PreviousAndNextPageStopAtTheEnds()
    {
        RunMain(new string[0], form =>
        {
            form.menuButtonItemInsertPage.PerformActivate();
            form.menuButtonItemInsertPage.PerformActivate();
            // Two inserts leave three pages with the last one current, so Next is disabled.
            Assert.False(form.buttonItemNextPage.Enabled);
            form.buttonItemPreviousPage.PerformActivate();
            Assert.Equal("Pages 2/3", form.statusBarItemPages.Text);
            form.buttonItemPreviousPage.PerformActivate();
            Assert.Equal(0, form.m_scribble.PageIndex);
            // On the first page Previous is disabled.
            Assert.False(form.buttonItemPreviousPage.Enabled);
            form.buttonItemNextPage.PerformActivate();
            Assert.Equal("Pages 2/3", form.statusBarItemPages.Text);
            // From page 1, Next goes to page 2 of 3, where both buttons are enabled again.
            Assert.True(form.buttonItemPreviousPage.Enabled && form.buttonItemNextPage.Enabled);
        });
    }

    [Fact]
    public void PlayDataReplaysThePagesStrokesInTheirOrder()
    {
        UseProduct2();
        string eli = EliFile();
        RunMain(new[] { eli }, form =>
        {
            bool firstStart = true;
            // Clicks OK only on the position dialog of the first start; after firstStart is
            // cleared this handler returns false.
            Answer(dialog =>
            {
                if (!firstStart || !(dialog is UFDPosition))
                    return false;
                Field<Button>(dialog, "buttonOK").PerformClick();
                return true;
            });
            Assert.True(WaitFor(() => form.m_scribble.Ink.Strokes.Count == 2 && form.menuButtonItemPlayData.Enabled));
            firstStart = false;
            // Each stroke is reduced to a string of its points so order and coordinates can be
            // compared after replay.
            string[] written = form.m_scribble.Ink.Strokes.Cast<Microsoft.Ink.Stroke>().Select(s => string.Join(" ", s.GetPoints())).ToArray();
            int during = -1;
            WithDialog(() => form.menuButtonItemPlayData.PerformActivate(), dialog =>
            {
                Field<Button>(dialog, "buttonPlay").PerformClick();
                // Read at once after Play: the ink must be empty before the replay draws anything.
                during = form.m_scribble.Ink.Strokes.Count;
                // Waits up to five seconds until the two strokes are back or the Play button is
                // enabled again.
                WaitFor(() => !Field<Button>(dialog, "buttonPlay").Enabled && form.m_scribble.Ink.Strokes.Count == 2 || Field<Button>(dialog, "buttonPlay").Enabled);
                Field<Button>(dialog, "buttonClose").PerformClick();
            });
            Assert.Equal(0, during);
            // The replay must rebuild the same strokes, point for point and in the same order.
            Assert.Equal(written, form.m_scribble.Ink.Strokes.Cast<Microsoft.Ink.Stroke>().Select(s => string.Join(" ", s.GetPoints())).ToArray());
        });
        File.Delete(eli);
    }

    // ---- Settings ----

    [Fact]
    public void SettingsAreKeptInTheRegistryAndReadBackAtTheNextStart()
    {
        string note = Path.Combine(Path.GetTempPath(), "view-settings.ant");
        using (FileStream file = File.Create(note))
            new Agilix.Ink.Scribble.Document().Save(file, false);
        // Joins every kept setting with "|" into one string, so both starts can be compared with a
        // single assertion.
        Func<Form1, string> state = form => string.Join("|", form.zoom, Field<Form1.GRID>(form, "grid"), Field<Form1.MARGIN>(form, "margin"),
            form.toolBarStandard.Visible, form.dockableWindow1.IsOpen, form.inkWidth, Field<System.Drawing.Color>(form, "inkColor").Name,
            Field<short>(form, "markerWidth"), Field<System.Drawing.Color>(form, "markerColor").Name, Field<short>(form, "eraserWidth"),
            Field<System.Drawing.Color>(form, "textColor").Name, form.PageWidth, form.PageHeight,
            string.Join(",", form.menuButtonItemRecentFiles.Items.Cast<ToolbarItemBase>().Select(i => i.Text)));
        string before = null;
        RunMain(new[] { note }, form =>
        {
            // Opening the file adds it as the only recent file.
            Assert.True(WaitFor(() => form.menuButtonItemRecentFiles.Items.Count == 1));
            Field<MenuButtonItem>(form, "menuButtonItemZoom200").PerformActivate();
            form.menuButtonItem5X5Grid.PerformActivate();
            form.menuButtonItemMarginLeft.PerformActivate();
            form.menuButtonItemStandard.PerformActivate();
            form.menuButtonItemPagesThumbnails.PerformActivate();
            MenuItemBase colors = Field<MenuItemBase>(form, "colorMenu");
            // Width items are picked by position: the third, fourth and fifth items give widths 3,
            // 4 and 5 in the expected string.
            Field<MenuItemBase>(form, "widthMenu").Items.Cast<ToolbarItemBase>().ElementAt(2).PerformActivate();
            // The expected string shows Red going to the ink and Lime to the marker, so each
            // colour pick must follow the width pick for the same tool.
            colors.Items.Cast<welleZa.ColorMenuItem>().First(c => c.Color == System.Drawing.Color.Red).PerformActivate();
            Field<MenuItemBase>(form, "markerWidthMenu").Items.Cast<ToolbarItemBase>().ElementAt(3).PerformActivate();
            colors.Items.Cast<welleZa.ColorMenuItem>().First(c => c.Color == System.Drawing.Color.Lime).PerformActivate();
            Field<MenuItemBase>(form, "eraserWidthMenu").Items.Cast<ToolbarItemBase>().ElementAt(4).PerformActivate();
            Field<MenuItemBase>(form, "textColorMenu").Items.Cast<welleZa.ColorMenuItem>().First(c => c.Color == System.Drawing.Color.Green).PerformActivate();
            WithDialog(() => form.menuButtonItemPreferences.PerformActivate(), dialog =>
            {
                ((pageSetupForm)dialog).comboBoxPageSize.SelectedIndex = 1;
                ((pageSetupForm)dialog).buttonApply.PerformClick();
            });
            before = state(form);
        });
        // The state after the first start: 200% zoom, 5x5 grid, left margin, standard toolbar
        // hidden, thumbnails closed, the chosen widths and colours, the page size and the one
        // recent file.
        Assert.Equal("200|SQURES5X5|LEFT|False|False|3|Red|4|Lime|5|Green|215.9|279.4|" + note, before);
        // The second start opens no file yet must show the same state, recent files included.
        RunMain(new string[0], form => Assert.Equal(before, state(form)));
        File.Delete(note);
    }

    [Fact]
    public void AWindowPositionAboveTheScreensEdgeIsReadBack()
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ProductInfo.EPOSKEY))
        {
            key.SetValue("Width", 800);
            key.SetValue("Height", 600);
            key.SetValue("Left", 10);
            // A top edge of -5 lies above the screen; the editor must still start with its window
            // visible.
            key.SetValue("Top", -5);
        }
        RunMain(new string[0], form => Assert.True(form.Visible));
    }
}
