// Stand-in for Divelements' TD.SandDock: dockable windows in a dock container, with caption, close and collapse buttons and a splitter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandDock
{
    public class SandDockManager : Component
    {
        public Control DockSystemContainer { get; set; }
        public Form OwnerForm { get; set; }
    }

    public abstract class LayoutSystemBase
    {
        internal abstract IEnumerable<ControlLayoutSystem> Panels { get; }
    }

    public class SplitLayoutSystem : LayoutSystemBase
    {
        readonly LayoutSystemBase[] children;
        internal readonly Orientation Orientation;

        public SplitLayoutSystem(int width, int height, Orientation orientation, LayoutSystemBase[] children)
        {
            Orientation = orientation;
            this.children = children;
        }

        internal override IEnumerable<ControlLayoutSystem> Panels => children.SelectMany(c => c.Panels);
    }

    // A panel of tabbed windows: the selected one shows while it is open.
    public class ControlLayoutSystem : LayoutSystemBase
    {
        readonly DockControl[] controls;
        readonly DockableWindow selected;

        public ControlLayoutSystem(int width, int height, DockControl[] controls, DockableWindow selectedControl)
        {
            this.controls = controls;
            selected = selectedControl;
        }

        internal override IEnumerable<ControlLayoutSystem> Panels => new[] { this };

        internal IEnumerable<DockableWindow> Windows => new DockControl[] { selected }.Concat(controls).OfType<DockableWindow>().Distinct();
    }

    public class DockControlClosingEventArgs : EventArgs { }

    public delegate void DockControlClosingEventHandler(object sender, DockControlClosingEventArgs e);

    public class DockControl : ContainerControl { }

    public class DockableWindow : DockControl
    {
        bool open = true, collapsed;

        public event DockControlClosingEventHandler Closing;

        public bool AllowFloat { get; set; } = true;
        public Guid Guid { get; set; }
        public bool ShowOptions { get; set; } = true;
        public bool IsOpen => open;

        public bool Collapsed
        {
            get { return collapsed; }
            set { collapsed = value; (Parent as DockContainer)?.WindowsChanged(); }
        }

        public void Open()
        {
            open = true;
            (Parent as DockContainer)?.WindowsChanged();
        }

        public void Close()
        {
            Closing?.Invoke(this, new DockControlClosingEventArgs());
            open = false;
            (Parent as DockContainer)?.WindowsChanged();
        }

        // the container paints the caption
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Parent?.Invalidate();
        }
    }

    public class DockContainer : ContainerControl
    {
        const int Caption = 18, Splitter = 4, Strip = 22;
        SplitLayoutSystem layoutSystem;
        int expanded = -1, dragFrom = -1;
        readonly List<KeyValuePair<Rectangle, DockableWindow>> captions = new List<KeyValuePair<Rectangle, DockableWindow>>();
        Rectangle strip;

        public DockContainer()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public SandDockManager Manager { get; set; }

        public SplitLayoutSystem LayoutSystem
        {
            get { return layoutSystem; }
            set { layoutSystem = value; PerformLayout(); }
        }

        bool Across => Dock == DockStyle.Left || Dock == DockStyle.Right;
        bool Outer => Dock == DockStyle.Left || Dock == DockStyle.Top;

        IEnumerable<DockableWindow> OpenWindows =>
            (layoutSystem == null ? Controls.OfType<DockableWindow>() : layoutSystem.Panels.SelectMany(p => p.Windows))
            .Where(w => w.IsOpen && w.Parent == this);

        // The window each panel shows: the first open one of its tabs, unless it is collapsed.
        List<DockableWindow> Shown =>
            (layoutSystem == null ? OpenWindows.Select(w => new[] { w }.AsEnumerable()) : layoutSystem.Panels.Select(p => p.Windows.Where(w => w.IsOpen && w.Parent == this)))
            .Select(ws => ws.FirstOrDefault()).Where(w => w != null && !w.Collapsed).ToList();

        internal void WindowsChanged()
        {
            Visible = OpenWindows.Any();
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            if (expanded < 0)
                expanded = Across ? Width : Height;
            List<DockableWindow> shown = Shown;
            bool anyCollapsed = OpenWindows.Any(w => w.Collapsed);
            int size = (anyCollapsed ? Strip : 0) + (shown.Count > 0 ? expanded : 0);
            if (Across && Width != size)
                Width = size;
            else if (!Across && Height != size)
                Height = size;
            Rectangle area = ClientRectangle;
            strip = Rectangle.Empty;
            if (anyCollapsed)
            {
                strip = Across ? new Rectangle(Outer ? 0 : area.Right - Strip, 0, Strip, area.Height) : new Rectangle(0, Outer ? 0 : area.Bottom - Strip, area.Width, Strip);
                area = Across ? Rectangle.FromLTRB(Outer ? Strip : 0, 0, Outer ? area.Right : area.Right - Strip, area.Bottom)
                              : Rectangle.FromLTRB(0, Outer ? Strip : 0, area.Right, Outer ? area.Bottom : area.Bottom - Strip);
            }
            area = Across ? Rectangle.FromLTRB(area.Left + (Outer ? 0 : Splitter), area.Top, area.Right - (Outer ? Splitter : 0), area.Bottom)
                          : Rectangle.FromLTRB(area.Left, area.Top + (Outer ? 0 : Splitter), area.Right, area.Bottom - (Outer ? Splitter : 0));
            bool stacked = (layoutSystem?.Orientation ?? Orientation.Horizontal) == Orientation.Horizontal;
            captions.Clear();
            for (int i = 0; i < shown.Count; i++)
            {
                Rectangle panel = stacked
                    ? Rectangle.FromLTRB(area.Left, area.Top + area.Height * i / shown.Count, area.Right, area.Top + area.Height * (i + 1) / shown.Count)
                    : Rectangle.FromLTRB(area.Left + area.Width * i / shown.Count, area.Top, area.Left + area.Width * (i + 1) / shown.Count, area.Bottom);
                captions.Add(new KeyValuePair<Rectangle, DockableWindow>(new Rectangle(panel.X, panel.Y, panel.Width, Caption), shown[i]));
                shown[i].Bounds = Rectangle.FromLTRB(panel.Left, panel.Top + Caption, panel.Right, panel.Bottom);
            }
            foreach (DockableWindow w in Controls.OfType<DockableWindow>())
                w.Visible = shown.Contains(w);
        }

        static Rectangle CloseButton(Rectangle caption) => new Rectangle(caption.Right - 16, caption.Y + 2, 14, 14);
        static Rectangle CollapseButton(Rectangle caption) => new Rectangle(caption.Right - 32, caption.Y + 2, 14, 14);

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            foreach (var caption in captions)
            {
                Rectangle c = caption.Key;
                g.FillRectangle(SystemBrushes.InactiveCaption, c);
                TextRenderer.DrawText(g, caption.Value.Text, Font, Rectangle.FromLTRB(c.Left + 3, c.Top, c.Right - 34, c.Bottom), SystemColors.InactiveCaptionText,
                                      TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                Rectangle x = CloseButton(c), m = CollapseButton(c);
                g.DrawLine(SystemPens.InactiveCaptionText, x.Left + 3, x.Top + 3, x.Right - 4, x.Bottom - 4);
                g.DrawLine(SystemPens.InactiveCaptionText, x.Left + 3, x.Bottom - 4, x.Right - 4, x.Top + 3);
                g.DrawRectangle(SystemPens.InactiveCaptionText, m.Left + 3, m.Top + 5, m.Width - 7, m.Height - 10);
            }
            if (strip.IsEmpty)
                return;
            g.FillRectangle(SystemBrushes.Control, strip);
            int pos = 4;
            foreach (DockableWindow w in OpenWindows.Where(w => w.Collapsed))
            {
                int length = TextRenderer.MeasureText(w.Text, Font).Width + 12;
                Rectangle tab = Across ? new Rectangle(strip.X + 2, strip.Y + pos, strip.Width - 4, length) : new Rectangle(strip.X + pos, strip.Y + 2, length, strip.Height - 4);
                g.FillRectangle(SystemBrushes.InactiveCaption, tab);
                var state = g.Save();
                g.TranslateTransform(tab.X, tab.Y);
                if (Across)
                    g.RotateTransform(90);
                TextRenderer.DrawText(g, w.Text, Font, Across ? new Rectangle(0, -tab.Width, tab.Height, tab.Width) : new Rectangle(Point.Empty, tab.Size),
                                      SystemColors.InactiveCaptionText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                g.Restore(state);
                pos += length + 4;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (var caption in captions)
            {
                if (CloseButton(caption.Key).Contains(e.Location))
                    caption.Value.Close();
                else if (CollapseButton(caption.Key).Contains(e.Location))
                    caption.Value.Collapsed = true;
                else
                    continue;
                return;
            }
            if (strip.Contains(e.Location))
            {
                foreach (DockableWindow w in OpenWindows.Where(w => w.Collapsed).ToList())
                    w.Collapsed = false;
                return;
            }
            if (Cursor == (Across ? Cursors.VSplit : Cursors.HSplit))
                dragFrom = Across ? e.X : e.Y;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int at = Across ? e.X : e.Y, edge = Outer ? (Across ? Width : Height) - Splitter : 0;
            if (dragFrom >= 0)
            {
                expanded = Math.Max(Caption + Splitter, expanded + (at - dragFrom) * (Outer ? 1 : -1));
                if (Outer)
                    dragFrom = at;
                PerformLayout();
                return;
            }
            bool onSplitter = Shown.Count > 0 && at >= edge && at < edge + Splitter;
            Cursor = onSplitter ? (Across ? Cursors.VSplit : Cursors.HSplit) : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragFrom = -1;
        }
    }
}

namespace TD.SandDock.Rendering
{
    // The editor imports this namespace of SandDock's renderers but uses none of them.
    internal static class RenderingNamespace { }
}

namespace TD.SandStatusBar
{
    // The editor imports this namespace of SandBar's status bar but uses none of it: its StatusBar is TD.SandBar.StatusBar.
    internal static class SandStatusBarNamespace { }
}
