/*
 * Drives the Snapshot screen-capture program in-process under an X server, with real mouse and key
 * events sent through XTest. XInput turns control-relative points into screen input and pumps the
 * message loop so each event is handled before the next. SnapshotTests builds the ScreenShot form
 * (or runs Program.Main), reads its private fields and methods by reflection, and answers its
 * modal dialogs from timers that tick inside those dialogs' own message loops. Each test instance
 * gets a fresh settings key, a unique temp folder and a list of owned windows and timers, all
 * removed in Dispose. The constructor must set the process's main arguments before any form
 * exists, so the program finds its own folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Microsoft.Win32;
using TD.SandBar;
using welleZa;
using Xunit;
using SnapshotForm = ScreenShot.ScreenShot;

// Real mouse and keyboard input through the X server's XTest extension (Xvfb has it): it reaches the controls as a user's does.
internal static class XInput
{
    internal const int Control_L = 0xffe3;

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
    [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
    [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);
    [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

    /// <summary>
    /// One display connection, opened when the class is first used and shared by every call; a null
    /// name makes Xlib use the DISPLAY environment variable.
    /// </summary>
    static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

    /// <summary>
    /// Runs pending messages in 10 ms rounds, e.g. 200 ms gives 20 rounds; below 10 ms the integer
    /// division gives no rounds at all.
    /// </summary>
    internal static void Pump(int milliseconds = 200)
    {
        for (int i = 0; i < milliseconds / 10; i++)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Polls at most 100 times with 30 ms of pumping between checks, then returns one last
    /// evaluation so the caller can assert on it.
    /// </summary>
    internal static bool Until(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Pump(30);
        return condition();
    }

    internal static void Move(Control control, Point p)
    {
        // XTest motion with screen -1 takes absolute coordinates on the current screen, so client
        // points are first made screen points.
        p = control.PointToScreen(p);
        XTestFakeMotionEvent(display, -1, p.X, p.Y, IntPtr.Zero);
        XFlush(display);
        Pump();
    }

    // The left button pressed or let go where the mouse is.
    internal static void Button(bool press)
    {
        // Button 1 is the left button; nothing is pumped here, so callers pump or move afterwards
        // to let the press or release arrive.
        XTestFakeButtonEvent(display, 1, press, IntPtr.Zero);
        XFlush(display);
    }

    internal static void Key(int keysym, int modifier = 0)
    {
        // A modifier of 0 means none; keysyms are turned into this display's keycodes, and a
        // modifier with no keycode (0) is skipped.
        uint mod = modifier == 0 ? 0u : XKeysymToKeycode(display, (IntPtr)modifier), key = XKeysymToKeycode(display, (IntPtr)keysym);
        // The modifier goes down before the key and up after it, so the key is seen with the
        // modifier held.
        if (mod != 0)
            XTestFakeKeyEvent(display, mod, true, IntPtr.Zero);
        XTestFakeKeyEvent(display, key, true, IntPtr.Zero);
        XTestFakeKeyEvent(display, key, false, IntPtr.Zero);
        if (mod != 0)
            XTestFakeKeyEvent(display, mod, false, IntPtr.Zero);
        XFlush(display);
        Pump();
    }
}

// Snapshot as its Main starts it: the ScreenShot form, shown; its toolbar items activated, the mouse and keys through X.
public class SnapshotTests : IDisposable
{
    /// <summary>
    /// Snapshot's settings key, deleted before and after each test so every test starts from
    /// defaults and a restarted form reads only what that test wrote.
    /// </summary>
    const string KEY = @"Software\Pellabex Technologies\Snapshot";
    /// <summary>
    /// Includes private and static members, which most reflected fields here are.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Windows and timers disposed in Dispose, so no leftover timer answers a dialog of a later
    /// test.
    /// </summary>
    readonly List<IDisposable> owned = new List<IDisposable>();
    /// <summary>
    /// A unique folder per test instance for saved and mailed pictures.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "snapshot-tests-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The form under test; set by Start, or by the timer in the test that runs Main.
    /// </summary>
    SnapshotForm snapshot;

    // Application.StartupPath is the folder of the process's program: make it Snapshot.exe's, as when it is started.
    [DllImport("__Internal")] static extern int mono_runtime_set_main_args(int argc, string[] argv);
    static readonly string[] hostArgs = Environment.GetCommandLineArgs();
    /// <summary>
    /// The tests' base folder, where Snapshot.exe and its user guide are looked for.
    /// </summary>
    static readonly string exeFolder = AppDomain.CurrentDomain.BaseDirectory;

    public SnapshotTests()
    {
        // Done before any form is created so Application.StartupPath resolves to Snapshot.exe's
        // folder.
        mono_runtime_set_main_args(1, new[] { Path.Combine(exeFolder, "Snapshot.exe") });
        Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        foreach (IDisposable item in owned)
            item.Dispose();
        Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
        Directory.Delete(dir, true);
        // Restores the host's own arguments once the test's forms are gone.
        mono_runtime_set_main_args(hostArgs.Length, hostArgs);
    }

    // Presses the left button at from, moves to to and lets go there (points of control).
    static void Drag(Control control, Point from, Point to)
    {
        XInput.Move(control, from);
        XInput.Button(true);
        // Ten equal steps in integer arithmetic, e.g. from (100,100) to (300,200) step 5 is
        // (200,150) and step 10 lands exactly on the end point.
        for (int i = 1; i <= 10; i++)
            XInput.Move(control, new Point(from.X + (to.X - from.X) * i / 10, from.Y + (to.Y - from.Y) * i / 10));
        XInput.Button(false);
        // Gives the control time to finish the stroke or crop after the release.
        XInput.Pump(300);
    }

    // A plain window of one colour on the screen, to be captured.
    void Show(Color color, Rectangle bounds)
    {
        // Manual placement and no border make bounds exact screen coordinates, so the colour fills
        // that rectangle in a capture.
        var form = new Form { StartPosition = FormStartPosition.Manual, FormBorderStyle = FormBorderStyle.None, BackColor = color, Bounds = bounds };
        owned.Add(form);
        form.Show();
        // Lets the window paint before anything captures the screen.
        XInput.Pump(300);
    }

    void Start()
    {
        // Built directly rather than through Main, so no caller process is involved.
        snapshot = new SnapshotForm();
        owned.Add(snapshot);
        snapshot.Show();
        // Fails unless, within Until's limit, no open form has that title any more.
        Assert.True(XInput.Until(() => !Application.OpenForms.Cast<Form>().Any(f => f.Text == "Pellabex SnapShot")));
    }

    T Get<T>(string field)
    {
        // Reads the named field of the current snapshot afresh; a missing field throws, and so
        // does a value of another type.
        return (T)typeof(SnapshotForm).GetField(field, Any).GetValue(snapshot);
    }

    /// <summary>
    /// These read afresh on each use, so after a capture or crop Picture gives the new bitmap.
    /// </summary>
    Scribble Scribble => Get<Scribble>("SnapShotScribble");
    Bitmap Picture => Get<Bitmap>("picture");
    Microsoft.Ink.Strokes Strokes => Scribble.Document.Pages[0].Ink.Strokes;
    /// <summary>
    /// Each use calls GetScribbleImage again and yields a new bitmap, so before and after images
    /// can be compared.
    /// </summary>
    Bitmap PageImage => (Bitmap)typeof(SnapshotForm).GetMethod("GetScribbleImage", Any).Invoke(snapshot, null);
    /// <summary>
    /// Throws when the key has not been written yet.
    /// </summary>
    object Setting(string name) => Registry.CurrentUser.OpenSubKey(KEY).GetValue(name);

    static T Item<T>(MenuItemBase menu, Func<T, bool> which) where T : ToolbarItemBase
    {
        // The first item of type T that matches; First throws if there is none.
        return menu.Items.Cast<ToolbarItemBase>().OfType<T>().First(which);
    }

    static ResourceManager Strings(string language)
    {
        // e.g. "es" gives the base name AboutDlgP1.Strings-snapshot-es, the same name the language
        // test expects in the settings.
        return new ResourceManager("AboutDlgP1.Strings-snapshot-" + language, typeof(PELLABEX.AboutDlgP1.CFormDisply).Assembly);
    }

    // Answers the modal dialogs that show next, one answer each in turn; returns what each said (a message box's text, else the title).
    List<string> Answer(params Action<Form>[] answers)
    {
        var answered = new List<Form>();
        var said = new List<string>();
        var timer = new Timer { Interval = 100 };
        owned.Add(timer);
        timer.Tick += (s, e) =>
        {
            // Takes the most recently opened unanswered modal form, so a dialog opened from
            // another is answered first.
            Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.Contains(f));
            // Once every answer is used the timer keeps ticking but does nothing until it is
            // disposed.
            if (dialog == null || answered.Count == answers.Length)
                return;
            answered.Add(dialog);
            // Mono's message box keeps its text in msgbox_text; for any other dialog the field is
            // absent and its title is recorded.
            said.Add((string)dialog.GetType().GetField("msgbox_text", Any)?.GetValue(dialog) ?? dialog.Text);
            // Answers go in order: the nth dialog seen gets the nth action.
            answers[answered.Count - 1](dialog);
        };
        timer.Start();
        // The list fills while the triggering call's modal loops run the timer, so callers read it
        // after that call returns.
        return said;
    }

    static Action<Form> Press(string button)
    {
        // Matches the exact button text; First throws when no button has it.
        return dialog => dialog.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
    }

    // Fills in the save dialog: the file type (0 JPEG, 1 BMP) and the name, then Save.
    static Action<Form> SaveAs(string path, int type)
    {
        return dialog =>
        {
            // Only controls of exactly ComboBox, leaving out combo boxes of derived types in the
            // dialog.
            ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToArray();
            // The file type box is the one with two entries, so type 1 picks the second, BMP.
            ComboBox typeBox = boxes.First(c => c.Items.Count == 2);
            typeBox.SelectedIndex = type;
            boxes.First(c => c != typeBox).Text = path;
            Press("Save")(dialog);
        };
    }

    static byte[] Head(string path)
    {
        // The first two bytes: 0xFF 0xD8 starts a JPEG, "BM" a BMP.
        return File.ReadAllBytes(path).Take(2).ToArray();
    }

    [Fact]
    public void StartCapturesTheScreenToAnnotateAndClosesTheCallingProgram()
    {
        // Its centre, (200,225), is checked in the capture.
        Show(Color.Lime, new Rectangle(100, 150, 200, 150));
        // A process whose id is passed with -p; the test expects it ended once Snapshot has
        // started.
        Process caller = Process.Start("sleep", "60");
        bool shown = false;
        var timer = new Timer { Interval = 200 };
        owned.Add(timer);
        timer.Tick += (s, e) =>
        {
            // The timer ticks inside Main's message loop, since Main blocks until the form closes.
            snapshot = Application.OpenForms.OfType<SnapshotForm>().FirstOrDefault(f => f.Visible);
            if (snapshot == null || Application.OpenForms.Cast<Form>().Any(f => f.Text == "Pellabex SnapShot"))
                return;
            timer.Stop();
            // Checked here because the form is closed, and its fields gone, by the time Main
            // returns.
            shown = Picture.Size == Screen.PrimaryScreen.Bounds.Size && Picture.GetPixel(200, 225).ToArgb() == Color.Lime.ToArgb()
                && Scribble.Visible && Scribble.Enabled && Scribble.StylusMode is PenMode
                && Scribble.Document.Pages[0].Stationery.BackgroundImage == Picture;
            // OK to the close confirmation, No to saving.
            Answer(Press("OK"), Press("No"));
            snapshot.Close();
        };
        timer.Start();
        try
        {
            typeof(ScreenShot.Program).GetMethod("Main", Any).Invoke(null, new object[] { new[] { "-p" + caller.Id } });
            Assert.True(shown);
            Assert.True(caller.WaitForExit(2000));
        }
        finally
        {
            // Resets the static caller id so later tests do not see it.
            ScreenShot.Program.m_CallerProcessID = 0;
            if (!caller.HasExited)
                caller.Kill();
        }
    }

    [Fact]
    public void CaptureTakesTheWholeScreenAgainOnAFreshPage()
    {
        Start();
        // A stroke, so the fresh page can be seen to drop it.
        Drag(Scribble, new Point(100, 100), new Point(300, 200));
        Bitmap first = Picture;
        Show(Color.Magenta, new Rectangle(700, 150, 200, 150));

        // PerformActivate runs the handler synchronously, so the new capture is in place on the
        // next line.
        Get<ButtonItem>("bFullScreen").PerformActivate();

        Assert.NotSame(first, Picture);
        Assert.Equal(Screen.PrimaryScreen.Bounds.Size, Picture.Size);
        // (800,225) is the centre of the magenta window.
        Assert.Equal(Color.Magenta.ToArgb(), Picture.GetPixel(800, 225).ToArgb());
        Assert.Same(Picture, Scribble.Document.Pages[0].Stationery.BackgroundImage);
        // A fresh page: no strokes and nothing to undo.
        Assert.Equal(0, Strokes.Count);
        Assert.False(Scribble.CanUndo());
    }

    [Fact]
    public void PenMarkerAndEraserWorkWithTheWidthsAndColoursOfTheirMenus()
    {
        Start();
        var colors = Get<ColorMenu>("colorMenu");
        // Pen width 5 gives a stroke width of 125, 25 per step, as in the close test where 4 gives
        // 100.
        Item<WidthMenuItem>(Get<WidthMenu>("widthMenu"), i => i.Width == 5).PerformActivate();
        Item<ColorMenuItem>(colors, i => i.Color == Color.Red).PerformActivate();
        Drag(Scribble, new Point(100, 100), new Point(300, 100));
        // Marker width 3 gives width 150 and height 450, i.e. 50 and 150 per step.
        Item<WidthMenuItem>(Get<WidthMenu>("markerWidthMenu"), i => i.Width == 3).PerformActivate();
        Item<ColorMenuItem>(colors, i => i.Color == Color.Blue).PerformActivate();
        Drag(Scribble, new Point(100, 300), new Point(300, 300));

        Assert.Equal(2, Strokes.Count);
        Assert.Equal(new object[] { Color.Red.ToArgb(), 125 }, new object[] { Strokes[0].DrawingAttributes.Color.ToArgb(), Strokes[0].DrawingAttributes.Width });
        Assert.Equal(new object[] { Color.Blue.ToArgb(), 150, 450 }, new object[] { Strokes[1].DrawingAttributes.Color.ToArgb(), Strokes[1].DrawingAttributes.Width, Strokes[1].DrawingAttributes.Height });

        // Eraser width 7 gives size 1050, 150 per step; 3 gives 450 in the close test.
        Item<WidthMenuItem>(Get<WidthMenu>("eraserWidthMenu"), i => i.Width == 7).PerformActivate();
        // The colour menu has no meaning for the eraser and is disabled.
        Assert.False(colors.Enabled);
        Assert.Equal(1050, ((EraserMode)Scribble.StylusMode).Size);
        // The x and y scale factors of the view transform; dividing a control point by them gives
        // the page image pixel under it.
        float xs = Scribble.Overlay.ViewTransform.Elements[0], ys = Scribble.Overlay.ViewTransform.Elements[3];
        Point pen = Point.Round(new PointF(200 / xs, 100 / ys)), marker = Point.Round(new PointF(200 / xs, 300 / ys));
        Bitmap before = PageImage;
        // A vertical drag at x 200 crosses both the pen and the marker stroke.
        Drag(Scribble, new Point(200, 50), new Point(200, 350));
        Bitmap after = PageImage;
        Assert.Equal(Color.Red.ToArgb(), before.GetPixel(pen.X, pen.Y).ToArgb());
        Assert.NotEqual(Color.Red.ToArgb(), after.GetPixel(pen.X, pen.Y).ToArgb());
        Assert.NotEqual(before.GetPixel(marker.X, marker.Y), after.GetPixel(marker.X, marker.Y));
    }

    [Fact]
    public void UndoAndRedoButtonsFollowWhatCanBeUndone()
    {
        Start();
        var undo = Get<ButtonItem>("UndoBTN");
        var redo = Get<ButtonItem>("RedoBTN");
        // Until, because the buttons may change only after further messages are handled.
        Assert.True(XInput.Until(() => !undo.Enabled && !redo.Enabled));

        Drag(Scribble, new Point(100, 100), new Point(300, 200));
        Assert.True(XInput.Until(() => undo.Enabled && !redo.Enabled));

        undo.PerformActivate();
        Assert.Equal(0, Strokes.Count);
        Assert.False(undo.Enabled);
        Assert.True(redo.Enabled);

        redo.PerformActivate();
        Assert.Equal(1, Strokes.Count);
        Assert.True(undo.Enabled);
        Assert.False(redo.Enabled);
    }

    [Fact]
    public void UndoTakesBackAnEraseThenTheStrokesBeforeItAndRedoRepeatsThem()
    {
        Start();
        var undo = Get<ButtonItem>("UndoBTN");
        var redo = Get<ButtonItem>("RedoBTN");
        Drag(Scribble, new Point(100, 100), new Point(300, 100));
        Drag(Scribble, new Point(100, 300), new Point(300, 300));
        Item<WidthMenuItem>(Get<WidthMenu>("eraserWidthMenu"), i => i.Width == 7).PerformActivate();
        // Crosses only the upper stroke, which erasing removes or splits, so the count is no
        // longer 2.
        Drag(Scribble, new Point(200, 50), new Point(200, 150));
        int erased = Strokes.Count;
        Assert.NotEqual(2, erased);

        // The first undo takes back the erase (2 strokes), the second the last stroke drawn (1);
        // two redos restore the erased state.
        undo.PerformActivate();
        Assert.Equal(2, Strokes.Count);
        undo.PerformActivate();
        Assert.Equal(1, Strokes.Count);
        Assert.True(undo.Enabled);
        redo.PerformActivate();
        redo.PerformActivate();
        Assert.Equal(erased, Strokes.Count);
        Assert.False(redo.Enabled);
    }

    [Fact]
    public void CropKeepsTheDraggedRectangle()
    {
        Show(Color.Lime, new Rectangle(100, 150, 200, 150));
        // Covers the lower right quarter of the green window, so the green area's bottom right
        // corner shows red.
        Show(Color.Red, new Rectangle(200, 225, 100, 75));
        Start();
        Get<ButtonItem>("bCrop").PerformActivate();
        var panel = Get<Panel>("backPanel");
        Assert.True(panel.Visible && !Scribble.Visible);
        // the green and red windows as the picture to drag on shows them
        var shown = (Bitmap)panel.BackgroundImage;
        // Scans every pixel for lime to find the green window as shown, whatever the scale.
        var green = Enumerable.Range(0, shown.Width * shown.Height).Select(i => new Point(i % shown.Width, i / shown.Width))
            .Where(p => shown.GetPixel(p.X, p.Y).ToArgb() == Color.Lime.ToArgb()).ToList();
        var area = Rectangle.FromLTRB(green.Min(p => p.X), green.Min(p => p.Y), green.Max(p => p.X), green.Max(p => p.Y));
        // Shrinks by 4 on each side so the drag starts on green and ends on red, away from edges
        // blurred by scaling.
        area.Inflate(-4, -4);
        // The y scale, used to turn the dragged height back into picture pixels; the ±2 below
        // allows for rounding.
        float scale = Scribble.Overlay.ViewTransform.Elements[3];

        Drag(panel, area.Location, new Point(area.Right, area.Bottom));

        Assert.True(Scribble.Visible && !panel.Visible);
        Assert.InRange(Picture.Height, area.Height / scale - 2, area.Height / scale + 2);
        Assert.Equal(Color.Lime.ToArgb(), Picture.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.Red.ToArgb(), Picture.GetPixel(Picture.Width - 1, Picture.Height - 1).ToArgb());
        Bitmap page = PageImage;
        // The page image may be one pixel smaller than the picture.
        Assert.InRange(page.Width, Picture.Width - 1, Picture.Width);
        Assert.InRange(page.Height, Picture.Height - 1, Picture.Height);
        Assert.Equal(Color.Red.ToArgb(), page.GetPixel(page.Width - 2, page.Height - 2).ToArgb());
    }

    [Fact]
    public void CropByAClickWithoutDraggingLeavesThePicture()
    {
        Start();
        var panel = Get<Panel>("backPanel");
        Get<ButtonItem>("bCrop").PerformActivate();
        // A first crop, so the picture is no longer screen-sized and a second one could be told
        // apart.
        Drag(panel, new Point(100, 100), new Point(panel.Width - 100, panel.Height - 100));
        Bitmap cropped = Picture;
        Assert.NotEqual(Screen.PrimaryScreen.Bounds.Size, cropped.Size);

        Get<ButtonItem>("bCrop").PerformActivate();
        // Press and release at one point, with no movement between.
        XInput.Move(panel, new Point(panel.Width / 2, panel.Height / 2));
        XInput.Button(true);
        XInput.Button(false);
        XInput.Pump(300);

        Assert.True(Scribble.Visible && !panel.Visible);
        // The very same bitmap is kept, not a copy.
        Assert.Same(cropped, Picture);
    }

    [Fact]
    public void SavesThePictureAsJpegOrBmp()
    {
        Start();
        string jpeg = Path.Combine(dir, "picture.jpg"), bmp = Path.Combine(dir, "picture.bmp");
        // Answers are set up before the button, since the save dialog blocks inside
        // PerformActivate.
        Answer(SaveAs(jpeg, 0));
        Get<ButtonItem>("bSave").PerformActivate();
        Answer(SaveAs(bmp, 1));
        Get<ButtonItem>("bSave").PerformActivate();

        Assert.Equal(new byte[] { 0xFF, 0xD8 }, Head(jpeg));
        Assert.Equal(new byte[] { (byte)'B', (byte)'M' }, Head(bmp));
        using (Image image = Image.FromFile(bmp))
            Assert.Equal(PageImage.Size, image.Size);
    }

    [Fact]
    public void CopiesThePictureToTheClipboardByButtonAndCtrlC()
    {
        Start();
        // Text first, so an image afterwards can only come from the copy.
        Clipboard.SetText("text");
        Get<ButtonItem>("Copy").PerformActivate();
        Assert.True(Clipboard.ContainsImage());

        Clipboard.SetText("text");
        XInput.Move(Scribble, new Point(50, 50));
        // The keysym of lowercase c is its character code, held with the left Control key.
        XInput.Key('c', XInput.Control_L);
        Assert.True(Clipboard.ContainsImage());
    }

    [Fact]
    public void PrintOpensThePrintDialogForTheDocumentsPages()
    {
        Start();
        string[] range = null;
        List<string> said = Answer(dialog =>
        {
            // The text boxes in the dialog's group boxes hold the page range, first and last.
            range = dialog.Controls.OfType<GroupBox>().SelectMany(g => g.Controls.OfType<TextBox>()).Select(t => t.Text).ToArray();
            Press("Cancel")(dialog);
        });

        Get<ButtonItem>("buttonPrint").PerformActivate();

        Assert.Equal(new[] { "Print" }, said);
        Assert.Equal(new[] { "1", Scribble.Document.Pages.Count.ToString() }, range);
    }

    [Fact]
    public void EmailHandsTheSavedPictureToTheMailClient()
    {
        Start();
        string outbox = Path.Combine(dir, "outbox");
        // Set only around the send and cleared in finally, so no other test sees it.
        Environment.SetEnvironmentVariable("PELLABEX_MAIL_OUTBOX", outbox);
        try
        {
            Get<ButtonItem>("SendMail").PerformActivate();
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_MAIL_OUTBOX", null);
        }

        // Exactly one file, else Single throws.
        string sent = Directory.GetFiles(outbox).Single();
        // nothing is left in the temp folder, under that name or another that ends in it
        Assert.DoesNotContain(Directory.GetFiles(Path.GetTempPath()), file => file.EndsWith(Path.GetFileName(sent)));
        Assert.Matches(@"^Snapshot_\d+_\d+_\d{4}_\d\d_\d\d_\d\d\.jpg$", Path.GetFileName(sent));
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, Head(sent));
        using (Image image = Image.FromFile(sent))
            Assert.Equal(PageImage.Size, image.Size);
    }

    [Fact]
    public void SelectedLanguageChangesTheTextsAndIsKeptForTheNextStart()
    {
        Start();
        ResourceManager spanish = Strings("es");
        var languages = Get<MenuButtonItem>("menuButtonItemSelectLanguage");
        Item<MenuButtonItem>(languages, i => i.Text == "Spanish").PerformActivate();

        Assert.Equal(spanish.GetString("Close"), snapshot.buttonItemClose.Text);
        Assert.Equal(spanish.GetString("HelpContents"), snapshot.menuButtonItemHelp.Text);
        Assert.Equal(spanish.GetString("ToolsMenu"), snapshot.menuButtonItemSelectLanguageRoot.Text);
        // Only Spanish stays checked among the languages.
        Assert.Equal(new[] { "Spanish" }, languages.Items.Cast<MenuButtonItem>().Where(i => i.Checked).Select(i => i.Text));

        // OK to closing, No to saving, so closing writes the settings.
        Answer(Press("OK"), Press("No"));
        snapshot.buttonItemClose.PerformActivate();
        Assert.Equal("Spanish", Setting("Language"));
        Assert.Equal("AboutDlgP1.Strings-snapshot-es", Setting("LanguageFile"));

        // A new form reads the settings the closed one wrote.
        Start();
        Assert.Equal(spanish.GetString("Close"), snapshot.buttonItemClose.Text);
        Assert.True(Item<MenuButtonItem>(Get<MenuButtonItem>("menuButtonItemSelectLanguage"), i => i.Text == "Spanish").Checked);
    }

    [Fact]
    public void HelpSaysTheUserGuideIsMissing()
    {
        Start();
        List<string> said = Answer(Press("OK"));
        snapshot.menuButtonItemHelp.PerformActivate();
        Assert.Equal(new[] { Strings("en").GetString("messageboxfileDoesNotExsit") }, said);
    }

    [Fact]
    public void HelpAsksForAPdfViewerWhenTheGuideCannotBeOpened()
    {
        // A tiny file with a PDF header, so the guide exists but cannot be opened here.
        string guide = Path.Combine(exeFolder, "Digital_PenMouse_UserGuide.pdf");
        File.WriteAllText(guide, "%PDF-1.4");
        try
        {
            Start();
            List<string> said = Answer(Press("OK"));
            snapshot.menuButtonItemHelp.PerformActivate();
            Assert.Equal(new[] { Strings("en").GetString("messageInstallPDF") }, said);
        }
        finally
        {
            File.Delete(guide);
        }
    }

    [Fact]
    public void AboutShowsTheAboutDialog()
    {
        Start();
        Form about = null;
        // Keeps the dialog to inspect it and closes it so the call returns.
        Answer(dialog => { about = dialog; dialog.Close(); });
        snapshot.menuButtonItemAbout.PerformActivate();
        Assert.Equal("frmAbout", about.GetType().Name);
        Assert.Equal(Strings("en").GetString("AppName"), about.Text);
        Assert.Same(snapshot, about.Owner);
    }

    [Fact]
    public void CloseAsksOffersToSaveAndKeepsTheSettingsForTheNextStart()
    {
        Start();
        var colors = Get<ColorMenu>("colorMenu");
        Item<WidthMenuItem>(Get<WidthMenu>("widthMenu"), i => i.Width == 4).PerformActivate();
        Item<ColorMenuItem>(colors, i => i.Color == Color.Red).PerformActivate();
        Item<WidthMenuItem>(Get<WidthMenu>("markerWidthMenu"), i => i.Width == 6).PerformActivate();
        Item<ColorMenuItem>(colors, i => i.Color == Color.Blue).PerformActivate();
        Item<WidthMenuItem>(Get<WidthMenu>("eraserWidthMenu"), i => i.Width == 3).PerformActivate();
        string saved = Path.Combine(dir, "closing.jpg");
        // OK to close, Yes to save, then the save dialog with a JPEG name.
        List<string> said = Answer(Press("OK"), Press("Yes"), SaveAs(saved, 0));

        snapshot.buttonItemClose.PerformActivate();

        ResourceManager english = Strings("en");
        // Only the first two, as the third entry is the save dialog's title.
        Assert.Equal(new[] { english.GetString("messageboxCloseApplication"), english.GetString("messageboxSavePicture") }, said.Take(2));
        Assert.True(snapshot.IsDisposed);
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, Head(saved));
        // Widths are stored as numbers and colours by their names.
        Assert.Equal(new object[] { 4, "Red", 6, "Blue", 3, "English" },
            new[] { "Line Thickness", "Line_Color", "Marker Thickness", "Marker_Color", "Eraser Thickness", "Language" }.Select(Setting));

        Start();
        var pen = (PenMode)Scribble.StylusMode;
        Assert.Equal(new object[] { Color.Red.ToArgb(), 100 }, new object[] { pen.Attributes.Color.ToArgb(), pen.Attributes.Width });
        // Activating the marker menu switches the stylus to highlighter mode with its stored
        // settings.
        Get<WidthMenu>("markerWidthMenu").PerformActivate();
        var marker = (HighlighterMode)Scribble.StylusMode;
        Assert.Equal(new object[] { Color.Blue.ToArgb(), 300 }, new object[] { marker.Attributes.Color.ToArgb(), marker.Attributes.Width });
        Get<WidthMenu>("eraserWidthMenu").PerformActivate();
        Assert.Equal(450, ((EraserMode)Scribble.StylusMode).Size);
    }

    [Fact]
    public void CloseAsksOnlyWhileThePictureHasUnsavedChanges()
    {
        Start();
        // A freshly captured picture already counts as unsaved, so closing asks; Cancel keeps the
        // form open.
        List<string> said = Answer(Press("Cancel"));
        snapshot.buttonItemClose.PerformActivate();
        Assert.Single(said);
        Assert.True(snapshot.Visible);

        Answer(SaveAs(Path.Combine(dir, "first.jpg"), 0));
        Get<ButtonItem>("bSave").PerformActivate();
        // A stroke after saving makes the picture unsaved again.
        Drag(Scribble, new Point(100, 100), new Point(300, 200));
        said = Answer(Press("Cancel"));
        snapshot.buttonItemClose.PerformActivate();
        Assert.Single(said);
        Assert.True(snapshot.Visible);

        Answer(SaveAs(Path.Combine(dir, "second.jpg"), 0));
        Get<ButtonItem>("bSave").PerformActivate();
        // Saved with no later change, so closing asks nothing and the form is disposed.
        said = Answer(Press("Cancel"));
        snapshot.buttonItemClose.PerformActivate();
        Assert.Empty(said);
        Assert.True(snapshot.IsDisposed);
    }
}
