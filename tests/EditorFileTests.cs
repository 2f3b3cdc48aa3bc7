/*
 * Provides EditorInput, the helpers every editor test uses to wait on the message loop, read
 * private form fields, and feed mouse, key, character and stroke input to the page. It also tests
 * the File menu, export, printing, drag and drop, and start-up. EditorFileTests writes its .ant,
 * .eli and picture files into one fixed temp folder, which its Dispose empties after each test.
 * Each test runs inside RunMain's callback, queues answers to the dialogs a command opens before
 * activating the command, and afterwards checks the document, the title, the written files or the
 * registry. One test instead starts the editor as a separate mono process and closes it through
 * X11.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Agilix.Ink.Scribble;
using Microsoft.Win32;
using PenInkEditor;
using TD.SandBar;
using Xunit;

/// <summary>Input to the editor's page and waits, as the File, Edit and Drawing tests give them.</summary>
static class EditorInput
{
    /// <summary>Runs the message loop (going idle between messages, as Application.Run does) until done.</summary>
    public static bool WaitFor(Func<bool> done, int ms = 5000)
    {
        // Checks done every 10 ms while pumping messages and idle events, so timers, dialogs and
        // idle handlers get to run; the result is one final check, so a condition met right at the
        // deadline still counts. The default waits up to 5 seconds.
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Application.RaiseIdle(EventArgs.Empty);
            Thread.Sleep(10);
        }
        return done();
    }

    public static T Field<T>(Form1 form, string name)
    {
        // Looks only at non-public instance fields of Form1; a misspelt name makes GetField return
        // null, and then GetValue throws.
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>Waits until the editor has done its first load (it opens the command line's file, then starts clean).</summary>
    public static void Loaded(Form1 form)
    {
        // Done when the first-load timer has switched itself off; after the 5-second default the
        // test goes on either way.
        WaitFor(() => !Field<System.Windows.Forms.Timer>(form, "timerFirstLoad").Enabled);
    }

    public static void Raise(Control control, string method, EventArgs e)
    {
        // Calls the protected On* handler whose single parameter is exactly the runtime type of e,
        // so the args must be of the declared type, for example MouseEventArgs for OnMouseDown.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }

    /// <summary>The mouse on the page: pressed at the first point, moved through the others, released at the last.</summary>
    public static void Drag(Form1 form, params Point[] points)
    {
        // A single point gives a press and a release at the same spot, which is a click, as Type
        // uses; an empty array throws on the first index.
        Raise(form.m_scribble, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, points[0].X, points[0].Y, 0));
        foreach (Point point in points.Skip(1))
            Raise(form.m_scribble, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, point.X, point.Y, 0));
        Point last = points[points.Length - 1];
        Raise(form.m_scribble, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, last.X, last.Y, 0));
    }

    /// <summary>A stroke, as the pen or the raw-file reader hands one to the page.</summary>
    public static void Draw(Form1 form)
    {
        // The points are in ink space, not pixels; the red stroke of width 200 is handed to the
        // page's overlay method as a stroke from the pen would be.
        Microsoft.Ink.Stroke stroke = form.m_scribble.Ink.CreateStroke(new[] { new Point(1000, 1000), new Point(3000, 2000), new Point(5000, 1500) });
        stroke.DrawingAttributes.Color = Color.Red;
        stroke.DrawingAttributes.Width = stroke.DrawingAttributes.Height = 200;
        form.m_scribble.OnOverlayStrokeAdded(stroke);
    }

    /// <summary>Types text at a click on the page, in the Edit (mouse) tool.</summary>
    public static void Type(Form1 form, string text, int x = 60, int y = 120)
    {
        // Switches to the Edit tool first, then makes the click with a single-point Drag; by
        // default the click lands at (60, 120).
        form.buttonItemMouseMode.PerformActivate();
        Drag(form, new Point(x, y));
        Chars(form, text);
    }

    /// <summary>Types text at the caret, each character as the message loop hands it on.</summary>
    public static void Chars(Form1 form, string text)
    {
        foreach (char c in text)
        {
            // Each character goes first to PreProcessMessage, as the message loop would send it;
            // OnKeyPress is raised with the same character only when PreProcessMessage does not
            // consume it.
            Message message = Message.Create(form.m_scribble.Handle, 0x102 /* WM_CHAR */, (IntPtr)c, IntPtr.Zero);
            if (!form.m_scribble.PreProcessMessage(ref message))
                Raise(form.m_scribble, "OnKeyPress", new KeyPressEventArgs(c));
        }
    }

    public static void AddPages(Form1 form, int pages)
    {
        for (int i = 0; i < pages; i++)
            form.menuButtonItemInsertPage.PerformActivate();
    }

    public static void Key(Form1 form, Keys key)
    {
        // Only key down is raised, with no matching key up or character.
        Raise(form.m_scribble, "OnKeyDown", new KeyEventArgs(key));
    }

    public static DrawElement[] Elements(Page page)
    {
        // Copies the page's drawing elements into a fresh array so LINQ can filter and count them.
        DrawElement[] elements = new DrawElement[page.DrawElements.Count];
        page.DrawElements.CopyTo(elements, 0);
        return elements;
    }

    public static string Text(Form1 form)
    {
        // Joins the plain text of every text element on the current page, in element order, with
        // no separator; a page without text gives an empty string.
        return string.Concat(Elements(form.m_scribble.Page).OfType<TextElement>().Select(t => t.GetPlainText()));
    }
}

public class EditorFileTests : EditorTestBase, IDisposable
{
    // the folder stays, emptied: Mono's file dialogs go on showing the folder they showed last
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PenInkEditorTests")).FullName;

    void IDisposable.Dispose()
    {
        // Removes every file and subfolder inside the shared folder but keeps the folder itself,
        // then calls the inherited parameterless Dispose.
        foreach (string entry in Directory.GetFileSystemEntries(dir))
        {
            if (Directory.Exists(entry))
                Directory.Delete(entry, true);
            else
                File.Delete(entry);
        }
        Dispose();
    }

    /// <summary>An .ant document of strokes strokes on its page, as the editor saves one.</summary>
    string AntFile(string name, int strokes)
    {
        // Stroke i runs from (1000, 1000 + 500 i) to (4000, 1200 + 500 i) in ink space; for
        // example, the second stroke runs from (1000, 1500) to (4000, 1700), so the strokes stack
        // without touching.
        string file = Path.Combine(dir, name);
        Document document = new Document();
        for (int i = 0; i < strokes; i++)
            document.Pages[0].Ink.CreateStroke(new[] { new Point(1000, 1000 + 500 * i), new Point(4000, 1200 + 500 * i) });
        using (FileStream stream = File.Create(file))
            document.Save(stream, false);
        return file;
    }

    static int StrokesIn(string file)
    {
        // Loads the file into a fresh document and counts the strokes over all its pages, not only
        // the first.
        Document document = new Document();
        using (FileStream stream = File.OpenRead(file))
            document.Load(stream);
        return document.Pages.Cast<Page>().Sum(page => page.Ink.Strokes.Count);
    }

    static void AnswerAccept()
    {
        // Clicks the accept button of the first dialog that has one; dialogs without an accept
        // button are declined with false.
        Answer(dialog =>
        {
            if (dialog.AcceptButton == null)
                return false;
            ((Button)dialog.AcceptButton).PerformClick();
            return true;
        });
    }

    [Fact]
    public void NewAsksToSaveTheChangesThenStartsAnEmptyDocument()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            bool asked = false;
            // The handler's result is whether the dialog's title is the application name, so it
            // claims only such a dialog and marks it asked; AnswerButton then answers with No, so
            // the drawn stroke is discarded.
            Answer(dialog => asked = dialog.Text == Form1.appName);
            AnswerButton(DialogResult.No);
            form.menuItemNewFile.PerformActivate();
            Assert.True(asked);
            // After New there is one page, no strokes, and no pending modification.
            Assert.Equal(1, form.m_scribble.Document.Pages.Count);
            Assert.Equal(0, form.m_scribble.Ink.Strokes.Count);
            Assert.False(form.m_scribble.Modified);
        });
    }

    [Fact]
    public void OpenReadsAnAntDocument()
    {
        string file = AntFile("two.ant", 2);
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            AnswerFileDialog(file);
            form.menuItemOpen.PerformActivate();
            Assert.Equal(2, form.m_scribble.Ink.Strokes.Count);
            Assert.Equal(file + " - " + Form1.appName, form.Text);
        });
    }

    [Fact]
    public void OpenReadsAnEliFileFromThePensDriveUnderTheProgressDialog()
    {
        string eli = Path.Combine(dir, "pen.eli");
        // Writes records of three shorts (x, y and a type) in the byte order BitConverter gives.
        // Each page is a type-2 record followed by three strokes of 150 type-0 points, each stroke
        // closed by a type-1 record: 908 records of 6 bytes in all.
        using (BinaryWriter writer = new BinaryWriter(File.Create(eli)))
        {
            // two pages (type 2) of three strokes (points of type 0, each stroke ended by type 1)
            for (int page = 0; page < 2; page++)
            {
                writer.Write(new short[] { 0, 0, 2 }.SelectMany(BitConverter.GetBytes).ToArray());
                for (int stroke = 0; stroke < 3; stroke++)
                {
                    for (int i = 0; i < 150; i++)
                        writer.Write(new short[] { (short)(-500 + 5 * i), (short)(500 + 400 * stroke + i), 0 }.SelectMany(BitConverter.GetBytes).ToArray());
                    writer.Write(new short[] { 0, 0, 1 }.SelectMany(BitConverter.GetBytes).ToArray());
                }
            }
        }
        // The same product and first-start values that Product2 sets in the drawing tests, written
        // before the editor starts.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Pellabex Technologies"))
            key.SetValue("Product", 1, RegistryValueKind.DWord);
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Pellabex Technologies\PenInkEditorP2"))
        {
            key.SetValue("First Time", 1, RegistryValueKind.DWord);
            key.SetValue("Maximize", 1, RegistryValueKind.DWord);
        }
        // Names the temp folder as the pen's drive; the Open dialog must start in that folder.
        Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", dir);
        try
        {
            RunMain(new string[0], form =>
            {
                EditorInput.Loaded(form);
                string folder = null;
                int strokesUnderProgress = 0;
                // Claims forms that have a private owner field and records the initial folder of
                // the file dialog they hold; other forms keep the last recorded folder and are
                // declined.
                Answer(dialog =>
                {
                    FieldInfo owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                    folder = owner == null ? folder : ((FileDialog)owner.GetValue(dialog)).InitialDirectory;
                    return owner != null;
                });
                // On each point the filter reports while a Progress window is visible, this stores
                // the stroke total over all pages, so the last value shows how much ink arrived
                // while the progress window was up.
                EditorInput.Field<AxTPDFilterLib.AxTPDFilter>(form, "axTPDFilter1").TPDPoint += delegate
                {
                    if (Application.OpenForms.OfType<Progress>().Any(progress => progress.Visible))
                        strokesUnderProgress = form.m_scribble.Document.Pages.Cast<Page>().Sum(page => page.Ink.Strokes.Count);
                };
                AnswerFileDialog(eli);
                form.menuItemOpen.PerformActivate();
                // Backslashes become slashes and a trailing slash is trimmed before the folder is
                // compared.
                Assert.Equal(dir, Path.GetFullPath(folder.Replace('\\', '/')).TrimEnd('/'));
                // At least five of the six strokes must have arrived while the progress window was
                // shown; the document must end with two pages, three strokes on the second, and no
                // progress window left.
                Assert.True(strokesUnderProgress >= 5);
                Assert.Equal(2, form.m_scribble.Document.Pages.Count);
                Assert.Equal(3, form.m_scribble.Document.Pages[1].Ink.Strokes.Count);
                Assert.Empty(Application.OpenForms.OfType<Progress>());
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_PEN_DRIVE", null);
        }
    }

    [Fact]
    public void RecentFilesListReopensADocument()
    {
        string file = AntFile("recent.ant", 1);
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            AnswerFileDialog(file);
            form.menuItemOpen.PerformActivate();
            form.menuItemNewFile.PerformActivate();
            Assert.Equal(0, form.m_scribble.Ink.Strokes.Count);
            // After the open and New, the first recent item names the file, and activating it
            // reopens its one stroke.
            ToolbarItemBase recent = (ToolbarItemBase)form.menuButtonItemRecentFiles.Items[0];
            Assert.Equal(file, recent.Text);
            recent.PerformActivate();
            Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
        });
        // After the editor closes, the product key holds the path as File1.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductInfo.EPOSKEY))
            Assert.Equal(file, key.GetValue("File1"));
    }

    [Fact]
    public void SaveAsWritesTheDocumentUnderTheNameGiven()
    {
        string file = Path.Combine(dir, "note.ant");
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            AnswerFileDialog(file);
            form.menuItemSaveAs.PerformActivate();
            Assert.Equal(1, StrokesIn(file));
            Assert.Equal(file + " - " + Form1.appName, form.Text);
            Assert.False(form.m_scribble.Modified);
        });
    }

    [Fact]
    public void SaveWritesTheOpenDocumentToItsFile()
    {
        string file = AntFile("saved.ant", 1);
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            AnswerFileDialog(file);
            form.menuItemOpen.PerformActivate();
            EditorInput.Draw(form);
            // Save writes to the opened file, so the file now holds the original stroke plus the
            // drawn one.
            form.menuItemSave.PerformActivate();
            Assert.Equal(2, StrokesIn(file));
            Assert.False(form.m_scribble.Modified);
        });
    }

    [Fact]
    public void ClosingAModifiedDocumentAsksToSaveIt()
    {
        string file = Path.Combine(dir, "closed.ant");
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            // Both answers are queued before Exit: Yes at the save prompt, then the file name for
            // the save dialog; the file must hold the stroke and the form must be disposed.
            AnswerButton(DialogResult.Yes);
            AnswerFileDialog(file);
            form.menuItem_Exit.PerformActivate();
            Assert.Equal(1, StrokesIn(file));
            Assert.True(form.IsDisposed);
        });
    }

    [Fact]
    public void CancelAtTheSavePromptKeepsTheDocument()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            // Cancel stops the exit, so the form stays open and the stroke is kept.
            AnswerButton(DialogResult.Cancel);
            form.menuItem_Exit.PerformActivate();
            Assert.False(form.IsDisposed);
            Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
        });
    }

    [Theory]
    [InlineData(1, "%PDF")]
    [InlineData(2, @"{\rtf")]
    [InlineData(3, "hello pen")]
    public void ExportWritesPdfRtfOrText(int filter, string begins)
    {
        // The filter index picks the extension: 1 is .pdf, 2 is .rtf and 3 is .txt; no row uses
        // index 0.
        string file = Path.Combine(dir, "export" + new[] { "", ".pdf", ".rtf", ".txt" }[filter]);
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "hello pen");
            AnswerFileDialog(file, filter);
            form.menuButtonItemExport.PerformActivate();
        });
        string written = File.ReadAllText(file);
        Assert.StartsWith(begins, written);
        // The typed words are searched for only in the RTF and text files; a PDF is checked by its
        // header alone.
        if (filter > 1)
            Assert.Contains("hello pen", written);
    }

    [Fact]
    public void SavePageAsWritesThePageAsAPicture()
    {
        string file = Path.Combine(dir, "page.png");
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            AnswerFileDialog(file, 3);
            form.smenuButtonItemSavePageAs.PerformActivate();
        });
        using (Bitmap page = new Bitmap(file))
        {
            // the red stroke crosses the page's top left part
            bool red = false;
            // Scans the left third and top fifth of the saved page for an exactly red pixel, where
            // the drawn stroke from (1000, 1000) to (5000, 1500) is expected.
            for (int x = 0; x < page.Width / 3; x++)
                for (int y = 0; y < page.Height / 5; y++)
                    red |= page.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
            Assert.True(red);
        }
    }

    [Fact]
    public void SavePageAsWhereNoFileCanBeMadeSaysSoAndShowsTheDeadZoneAgain()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            bool told = false;
            // Answers only the error box titled with the form's save-error text, closing it with
            // OK.
            Answer(dialog =>
            {
                if (dialog.Text != form.messageboxErrorSavingFile)
                    return false;
                told = true;
                dialog.DialogResult = DialogResult.OK;
                return true;
            });
            // a folder where no file can be made, whoever the user is
            AnswerFileDialog("/proc/page.png", 3);
            form.smenuButtonItemSavePageAs.PerformActivate();
            Assert.True(told);
            // After the failed save, the first page's stationery background transparency must be
            // back at 1.
            Assert.Equal(1f, form.m_scribble.Document.Pages[0].Stationery.BackgroundImageTransparency);
        });
    }

    [Fact]
    public void EmailAsPdfHandsThePdfToTheMailClient()
    {
        string outbox = Path.Combine(dir, "outbox");
        // The variable names the folder the editor hands mail to; the attached Temp.pdf is read
        // there after the editor has closed.
        Environment.SetEnvironmentVariable("PELLABEX_MAIL_OUTBOX", outbox);
        try
        {
            RunMain(new string[0], form =>
            {
                EditorInput.Loaded(form);
                EditorInput.Draw(form);
                form.menuButtonItemSendasPDF.PerformActivate();
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_MAIL_OUTBOX", null);
        }
        Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(outbox, "Temp.pdf")));
    }

    [Fact]
    public void PrintSendsThePagesToThePrinter()
    {
        // the printer is CUPS-PDF: each job becomes a PDF in the user's ~/PDF (or its spool folder)
        string[] outputs = { Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"), "/var/spool/cups-pdf" };
        // Lists every PDF under whichever output folders exist; the list taken before the run lets
        // the new job be told apart from older ones.
        Func<string[]> printed = () => outputs.Where(Directory.Exists).SelectMany(folder => Directory.GetFiles(folder, "*.pdf", SearchOption.AllDirectories)).ToArray();
        string[] before = printed();
        string page = Path.Combine(dir, "page.png"), sheet = Path.Combine(dir, "sheet");
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // Adds a second page, on which the stroke and the words go, and that page is also
            // exported as a PNG to compare with the printed sheet.
            EditorInput.AddPages(form, 1);
            EditorInput.Draw(form);
            EditorInput.Type(form, "printed words", 60, 200);
            using (FileStream stream = File.Create(page))
                Agilix.Ink.Converters.Image.ExportPage(form.m_scribble.Document, 1, stream);
            AnswerAccept();
            form.menuItemPrint.PerformActivate();
        });
        // Waits up to 30 seconds for a new PDF, then up to 10 seconds for its end marker, since
        // the job can still be being written; the regex counts page objects, and \b keeps /Pages
        // out of the count.
        Assert.True(EditorInput.WaitFor(() => printed().Except(before).Any(), 30000), "no job reached the printer");
        string job = printed().Except(before).First();
        Assert.True(EditorInput.WaitFor(() => File.ReadAllText(job).Contains("%%EOF"), 10000));
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(job), @"/Type\s*/Page\b").Count);

        // the second sheet (Debian's poppler-utils draws it) has the words where the page has them, beside its ink
        Process.Start(new ProcessStartInfo("pdftoppm", "-r 96 -f 2 -l 2 -singlefile -png \"" + job + "\" \"" + sheet + "\"") { UseShellExecute = false }).WaitForExit();
        File.Delete(job);
        // Ink pixels are strongly red; word pixels are any pixels whose channels sum to under 200.
        Func<Color, bool> ink = c => c.R > 150 && c.G < 100 && c.B < 100, words = c => c.R + c.G + c.B < 200;
        using (Bitmap onPage = new Bitmap(page), onSheet = new Bitmap(sheet + ".png"))
        {
            Rectangle pageInk = Box(onPage, ink), sheetInk = Box(onSheet, ink), pageWords = Box(onPage, words), sheetWords = Box(onSheet, words);
            // The scale is the sheet's ink width over the page's ink width, and the words' offset
            // from the ink on the sheet must equal the page's offset times the scale within 5
            // pixels; for example, a scale of 0.5 and a page offset of 40 allow 15 to 25.
            float scale = sheetInk.Width / (float)pageInk.Width;
            Assert.InRange(sheetWords.X - sheetInk.X, scale * (pageWords.X - pageInk.X) - 5, scale * (pageWords.X - pageInk.X) + 5);
            Assert.InRange(sheetWords.Y - sheetInk.Y, scale * (pageWords.Y - pageInk.Y) - 5, scale * (pageWords.Y - pageInk.Y) + 5);
        }
    }

    // The smallest rectangle that holds the pixels of the picture that are which.
    static Rectangle Box(Bitmap picture, Func<Color, bool> which)
    {
        // The bounds start inverted so the first match sets every edge; the +1 on right and bottom
        // makes them exclusive, so matches at x 3 to 7 give X 3 and Width 5. With no match, the
        // result has a negative width.
        int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
        for (int y = 0; y < picture.Height; y++)
            for (int x = 0; x < picture.Width; x++)
                if (which(picture.GetPixel(x, y)))
                {
                    left = Math.Min(left, x);
                    top = Math.Min(top, y);
                    right = Math.Max(right, x);
                    bottom = Math.Max(bottom, y);
                }
        return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
    }

    [Fact]
    public void PreferencesApplyPageSizeOrientationUnitsAndColourAndKeepThem()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            Answer(dialog =>
            {
                // Letter at index 1 in landscape is 279.4 by 215.9 mm, a width-to-height ratio of
                // about 1.294, checked to two decimals; the settings are applied with Apply.
                pageSetupForm setup = dialog as pageSetupForm;
                if (setup == null)
                    return false;
                setup.radioButtonInches.Checked = true;
                setup.comboBoxPageSize.SelectedIndex = 1;   // Letter
                setup.radioButtonLandscape.Checked = true;
                setup.colorPicker1.SelectedText = "LightYellow";
                setup.buttonApply.PerformClick();
                return true;
            });
            form.menuButtonItemPreferences.PerformActivate();
            Size size = form.m_scribble.Document.Pages[0].Size;
            Assert.Equal(279.4 / 215.9, size.Width / (double)size.Height, 2);
            Assert.Equal(Color.LightYellow.ToArgb(), form.m_scribble.Document.Pages[0].Stationery.BackgroundColor.ToArgb());
        });
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductInfo.EPOSKEY))
        {
            // The registry keeps the size in tenths of a millimetre (2794 by 2159), units as 1 for
            // the inches button, and the colour by its name.
            Assert.Equal(2794, key.GetValue("PageWidth"));
            Assert.Equal(2159, key.GetValue("PageHeight"));
            Assert.Equal(1, key.GetValue("Units"));
            Assert.Equal("LightYellow", key.GetValue("Page_Color"));
        }
    }

    [Fact]
    public void ExitClosesTheEditorAndKeepsItsSettings()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            form.menuItem_Exit.PerformActivate();
            Assert.True(form.IsDisposed);
        });
        // On exit the zoom, 100 here, is written to the product key.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ProductInfo.EPOSKEY))
            Assert.Equal(100, key.GetValue("Zoom"));
    }

    /// <summary>
    /// Xlib calls used to find the editor's top-level window and send it a close request.
    /// </summary>
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
    [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr window, out string name);
    [DllImport("libX11.so.6")] static extern int XGetGeometry(IntPtr display, IntPtr window, out IntPtr root, out int x, out int y, out int width, out int height, out int border, out int depth);
    [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
    [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);

    [Fact]
    public void TheEditorStartedAsItsUsersStartItEndsWithExitCodeZero()
    {
        // Starts the built editor under mono as a separate process; the finally block kills it if
        // it is still running.
        using (Process editor = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PenInkEditor.exe")) { UseShellExecute = false }))
        try
        {
            // its window (not the splash screen of the same name) closed as a window manager closes it: WM_DELETE_WINDOW
            IntPtr display = XOpenDisplay(IntPtr.Zero), window = IntPtr.Zero;
            // A window matches when its name is the editor's title and it is wider than 500
            // pixels, which keeps the splash screen of the same name out.
            Func<IntPtr, bool> isEditor = w =>
            {
                IntPtr root;
                int x, y, width, height, border, depth;
                string name;
                XFetchName(display, w, out name);
                XGetGeometry(display, w, out root, out x, out y, out width, out height, out border, out depth);
                return name == "Pen&Ink Editor" && width > 500;
            };
            // On each poll, for up to a minute, lists the root window's children by reading the
            // returned array of window ids.
            Assert.True(EditorInput.WaitFor(() =>
            {
                IntPtr root, parent, children;
                int count;
                XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
                window = Enumerable.Range(0, count).Select(i => Marshal.ReadIntPtr(children, i * IntPtr.Size)).FirstOrDefault(isEditor);
                return window != IntPtr.Zero;
            }, 60000));
            Thread.Sleep(3000);
            // 24 longs make up the size of an XEvent, laid out as an XClientMessageEvent with each
            // field in an 8-byte slot: type, serial, send_event, display, the window at index 4,
            // the WM_PROTOCOLS message type, format 32, and then the first data long,
            // WM_DELETE_WINDOW.
            long[] close = new long[24];
            close[0] = 33; // ClientMessage
            close[4] = (long)window;
            close[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
            close[6] = 32;
            close[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
            XSendEvent(display, window, false, IntPtr.Zero, close);
            XFlush(display);
            // The process must exit within a minute, with exit code zero.
            Assert.True(editor.WaitForExit(60000));
            Assert.Equal(0, editor.ExitCode);
        }
        finally
        {
            if (!editor.HasExited)
                editor.Kill();
        }
    }

    [Fact]
    public void FileNamedOnTheCommandLineOpensAtStart()
    {
        string file = AntFile("start.ant", 2);
        // The path passed as the argument is opened during the first load, giving two strokes and
        // the file name in the title.
        RunMain(new[] { file }, form =>
        {
            EditorInput.Loaded(form);
            Assert.Equal(2, form.m_scribble.Ink.Strokes.Count);
            Assert.Equal(file + " - " + Form1.appName, form.Text);
        });
    }

    [Fact]
    public void AFileNamedOnTheCommandLineThatIsNotThereLeavesTheEmptyPage()
    {
        RunMain(new[] { Path.Combine(dir, "missing.ant") }, form =>
        {
            // the editor says that the file is not there: answered when it comes, unless RunMain answered it first
            using (System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 100 })
            {
                ok.Tick += delegate
                {
                    // Every 100 ms, clicks the accept button of any visible modal form, so the
                    // missing-file message is answered while Loaded waits.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.AcceptButton != null);
                    if (box != null)
                        ((Button)box.AcceptButton).PerformClick();
                };
                ok.Start();
                EditorInput.Loaded(form);
            }
            // The document still has one page, and that page takes typed text.
            Assert.Equal(1, form.m_scribble.Document.Pages.Count);
            EditorInput.Type(form, "kept");
            Assert.Equal("kept", EditorInput.Text(form));
        });
    }

    [Fact]
    public void FileDroppedOnTheWindowOpens()
    {
        string file = AntFile("dropped.ant", 3);
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // what Mono's drag and drop hands over for a file from another program: "FileName" is one string
            DataObject data = new DataObject();
            data.SetData(DataFormats.FileDrop, new[] { file });
            data.SetData("FileName", file);
            // The drag carries key state 0 at (100, 100) and allows copy or move; drag enter must
            // choose Copy, and the same args then go to drag drop, which opens the three-stroke
            // file.
            DragEventArgs drag = new DragEventArgs(data, 0, 100, 100, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            EditorInput.Raise(form, "OnDragEnter", drag);
            Assert.Equal(DragDropEffects.Copy, drag.Effect);
            EditorInput.Raise(form, "OnDragDrop", drag);
            Assert.Equal(3, form.m_scribble.Ink.Strokes.Count);
        });
    }
}
