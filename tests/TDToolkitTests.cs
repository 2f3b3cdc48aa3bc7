using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TD.SandBar;
using TD.SandDock;
using Xunit;
using ToolBar = TD.SandBar.ToolBar;

// Real mouse and keyboard input through the X server's XTest extension (Xvfb has it): it reaches the controls as a user's does.
internal static class XInput
{
    internal const int Control_L = 0xffe3, F3 = 0xffc0;

    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
    [DllImport("libX11.so.6")] static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
    [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);
    [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

    static readonly IntPtr display = XOpenDisplay(IntPtr.Zero);

    internal static void Pump(int milliseconds = 200)
    {
        for (int i = 0; i < milliseconds / 10; i++)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    internal static bool Until(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Pump(30);
        return condition();
    }

    internal static void Move(Control control, Point p)
    {
        p = control.PointToScreen(p);
        XTestFakeMotionEvent(display, -1, p.X, p.Y, IntPtr.Zero);
        XFlush(display);
        Pump();
    }

    internal static void Click(Control control, Point p, uint button = 1)
    {
        Move(control, p);
        XTestFakeButtonEvent(display, button, true, IntPtr.Zero);
        XFlush(display);
        Pump(100);
        XTestFakeButtonEvent(display, button, false, IntPtr.Zero);
        XFlush(display);
        Pump();
    }

    internal static void Click(Control control, Rectangle r, uint button = 1) { Click(control, new Point(r.X + r.Width / 2, r.Y + r.Height / 2), button); }

    internal static void Key(int keysym, int modifier = 0)
    {
        uint mod = modifier == 0 ? 0u : XKeysymToKeycode(display, (IntPtr)modifier), key = XKeysymToKeycode(display, (IntPtr)keysym);
        if (mod != 0)
            XTestFakeKeyEvent(display, mod, true, IntPtr.Zero);
        XTestFakeKeyEvent(display, key, true, IntPtr.Zero);
        XTestFakeKeyEvent(display, key, false, IntPtr.Zero);
        if (mod != 0)
            XTestFakeKeyEvent(display, mod, false, IntPtr.Zero);
        XFlush(display);
        Pump();
    }

    internal static Color Pixel(Control control, Point p)
    {
        using (var bitmap = new Bitmap(1, 1))
        {
            using (Graphics g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(control.PointToScreen(p), Point.Empty, new Size(1, 1));
            return bitmap.GetPixel(0, 0);
        }
    }

    internal static Image Swatch(Color color)
    {
        var image = new Bitmap(16, 16);
        using (Graphics g = Graphics.FromImage(image))
            g.Clear(color);
        return image;
    }
}

// A form built the way the editor's InitializeComponent builds its bars: a manager, a top container, a menu bar and a toolbar.
public abstract class BarFormTests : IDisposable
{
    protected readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(40, 40), ClientSize = new Size(500, 320) };
    protected readonly Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
    protected readonly ToolBarContainer top = new ToolBarContainer { Dock = DockStyle.Top };
    protected readonly MenuBar menuBar = new MenuBar();
    protected readonly ToolBar toolBar = new ToolBar { DockLine = 1 };

    protected BarFormTests()
    {
        var manager = new SandBarManager(new Container()) { OwnerForm = form, Renderer = new Office2002Renderer() };
        top.Manager = manager;
        top.Controls.Add(menuBar);
        top.Controls.Add(toolBar);
        menuBar.OwnerForm = form;
        form.Controls.Add(page);
        form.Controls.Add(top);
    }

    protected void Show()
    {
        form.Show();
        XInput.Pump(300);
    }

    public void Dispose() { form.Dispose(); }
}

public class TDToolkitTests : BarFormTests
{
    [Fact]
    public void MenuItemRaisesActivateOnClickAndOnItsShortcut()
    {
        var file = new MenuBarItem { Text = "&File" };
        var newFile = new MenuButtonItem("&New") { Shortcut = Shortcut.CtrlN };
        file.Items.AddRange(new ToolbarItemBase[] { newFile });
        menuBar.Items.AddRange(new ToolbarItemBase[] { file });
        int activated = 0;
        newFile.Activate += (s, e) => activated++;
        Show();

        XInput.Click(menuBar, file.Bounds);
        Assert.True(XInput.Until(() => file.OpenPopup?.Visible == true));
        XInput.Click(file.OpenPopup, newFile.ButtonBounds);
        Assert.Equal(1, activated);
        Assert.Null(file.OpenPopup);

        XInput.Click(page, new Point(20, 20));
        XInput.Key('n', XInput.Control_L);
        Assert.Equal(2, activated);
    }

    [Fact]
    public void ShortcutGoesToTheFirstEnabledItemAndOnlyInItsForm()
    {
        var edit = new MenuBarItem { Text = "&Edit" };
        var findNext = new MenuButtonItem("Find Next") { Shortcut = Shortcut.F3, Enabled = false };
        var context = new ContextMenuBarItem();
        var contextFindNext = new MenuButtonItem("Find Next") { Shortcut = Shortcut.F3 };
        edit.Items.Add(findNext);
        context.Items.Add(contextFindNext);
        menuBar.Items.AddRange(new ToolbarItemBase[] { edit, context });
        int menu = 0, contextMenu = 0;
        findNext.Activate += (s, e) => menu++;
        contextFindNext.Activate += (s, e) => contextMenu++;
        Show();

        XInput.Click(page, new Point(20, 20));
        XInput.Key(XInput.F3);
        Assert.Equal((0, 1), (menu, contextMenu));

        using (var other = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(600, 40), Size = new Size(200, 200) })
        {
            other.Show();
            XInput.Click(other, new Point(50, 50));
            XInput.Key(XInput.F3);
        }
        Assert.Equal((0, 1), (menu, contextMenu));
    }

    [Fact]
    public void ButtonShowsCheckedAndDisabledAndKeepsThem()
    {
        var renderer = new WhidbeyRenderer();
        var bold = new ButtonItem { Image = XInput.Swatch(Color.Black), Checked = true };
        var plain = new ButtonItem { Image = XInput.Swatch(Color.Black) };
        var save = new ButtonItem { Image = XInput.Swatch(Color.Black), Enabled = false };
        toolBar.Renderer = renderer;
        toolBar.Items.AddRange(new ToolbarItemBase[] { bold, plain, save });
        int boldClicks = 0, saveClicks = 0, barClicks = 0;
        bold.Activate += (s, e) => boldClicks++;
        save.Activate += (s, e) => saveClicks++;
        toolBar.ButtonClick += (s, e) => barClicks++;
        Show();
        XInput.Move(page, new Point(200, 200));

        Point corner(ToolbarItemBase item) => new Point(item.Bounds.X + 2, item.Bounds.Y + 2);
        Assert.Equal(renderer.CheckedFill.ToArgb(), XInput.Pixel(toolBar, corner(bold)).ToArgb());
        Assert.NotEqual(renderer.CheckedFill.ToArgb(), XInput.Pixel(toolBar, corner(plain)).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), XInput.Pixel(toolBar, Center(plain.Bounds)).ToArgb());
        Assert.NotEqual(Color.Black.ToArgb(), XInput.Pixel(toolBar, Center(save.Bounds)).ToArgb());

        XInput.Click(toolBar, save.Bounds);
        XInput.Click(toolBar, bold.Bounds);
        XInput.Move(page, new Point(200, 200));
        Assert.Equal((1, 0, 1), (boldClicks, saveClicks, barClicks));
        Assert.True(bold.Checked);
        Assert.Equal(renderer.CheckedFill.ToArgb(), XInput.Pixel(toolBar, corner(bold)).ToArgb());

        save.Enabled = true;
        XInput.Click(toolBar, save.Bounds);
        Assert.Equal(1, saveClicks);
    }

    static Point Center(Rectangle r) => new Point(r.X + r.Width / 2, r.Y + r.Height / 2);

    [Fact]
    public void DropDownOpensItsItemsFromItsArrow()
    {
        var pen = new DropDownMenuItem { Image = XInput.Swatch(Color.Blue) };
        var thin = new MenuButtonItem("Thin");
        var thick = new MenuButtonItem("Thick");
        pen.Items.Add(thin);
        toolBar.Items.Add(pen);
        int penTool = 0, popups = 0, thickChosen = 0;
        pen.Activate += (s, e) => penTool++;
        pen.BeforePopup += (s, e) => popups++;
        thick.Activate += (s, e) => thickChosen++;
        Show();

        XInput.Click(toolBar, new Point(pen.Bounds.X + 5, pen.Bounds.Y + 5));
        Assert.Equal((1, 0), (penTool, popups));
        Assert.Null(pen.OpenPopup);

        pen.Items.Clear();
        pen.Items.Add(thick);
        XInput.Click(toolBar, new Point(pen.Bounds.Right - 4, pen.Bounds.Y + pen.Bounds.Height / 2));
        Assert.True(XInput.Until(() => pen.OpenPopup?.Visible == true));
        Assert.Equal(1, popups);
        Assert.Equal(1, thick.ButtonBounds.Top);
        Assert.Equal(pen.OpenPopup.Left, toolBar.PointToScreen(new Point(pen.Bounds.Left, 0)).X);
        XInput.Click(pen.OpenPopup, thick.ButtonBounds);
        Assert.Equal((1, 1), (penTool, thickChosen));
    }

    [Fact]
    public void ContextMenuShowsOnRightClickAndClosesOnAClickOutside()
    {
        var context = new ContextMenuBarItem();
        var selectAll = new MenuButtonItem("Select All");
        context.Items.Add(selectAll);
        menuBar.Items.Add(context);
        menuBar.SetSandBarMenu(page, context);
        int selected = 0;
        selectAll.Activate += (s, e) => selected++;
        Show();

        XInput.Click(page, new Point(60, 40));
        Assert.Null(context.Popup);
        XInput.Click(page, new Point(60, 40), 3);
        Assert.True(XInput.Until(() => context.Popup?.Visible == true));
        Assert.Equal(page.PointToScreen(new Point(60, 40)), context.Popup.Location);
        XInput.Click(page, new Point(300, 200));
        Assert.Null(context.Popup);

        XInput.Click(page, new Point(60, 40), 3);
        XInput.Click(context.Popup, selectAll.ButtonBounds);
        Assert.Equal(1, selected);
    }

    [Fact]
    public void ContainerLaysBarsByDockLineAndClosesTheGapOfAHiddenBar()
    {
        var second = new ToolBar { DockLine = 1, Location = new Point(300, 30) };
        toolBar.Items.Add(new ButtonItem { Image = XInput.Swatch(Color.Red) });
        second.Items.Add(new ButtonItem { Image = XInput.Swatch(Color.Green) });
        top.Controls.Add(second);
        Show();

        Assert.Equal(new Point(0, 0), menuBar.Location);
        Assert.Equal(top.Width, menuBar.Width);
        Assert.Equal(new Point(toolBar.Right, menuBar.Bottom), second.Location);
        Assert.Equal(menuBar.Height + toolBar.Height, top.Height);

        toolBar.Visible = false;
        XInput.Pump();
        Assert.Equal(new Point(0, menuBar.Bottom), second.Location);
        second.Visible = false;
        XInput.Pump();
        Assert.Equal(menuBar.Height, top.Height);
    }

    [Fact]
    public void DockableWindowClosesFromItsCaptionAndCollapsesToAStrip()
    {
        var window = new DockableWindow { Text = "Pages" };
        var container = new DockContainer { Dock = DockStyle.Left, Size = new Size(150, 200) };
        container.Controls.Add(window);
        container.LayoutSystem = new SplitLayoutSystem(146, 200, Orientation.Horizontal, new LayoutSystemBase[] {
            new ControlLayoutSystem(146, 200, new DockControl[] { window }, window) });
        form.Controls.Add(container);
        int closing = 0;
        window.Closing += (s, e) => closing++;
        Show();
        Assert.True(window.Visible);

        XInput.Click(container, new Point(container.Width - 4 - 9, 9));
        Assert.Equal(1, closing);
        Assert.False(window.IsOpen);
        Assert.False(container.Visible);

        window.Open();
        window.Collapsed = true;
        XInput.Pump();
        Assert.True(container.Visible);
        Assert.True(container.Width < 30);
        XInput.Click(container, new Point(8, 30));
        Assert.False(window.Collapsed);
        Assert.Equal(150, container.Width);
        Assert.True(window.Visible);
    }
}
