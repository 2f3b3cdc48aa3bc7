// Stand-in for Divelements' TD.SandBar bars: ToolBar, MenuBar, StatusBar, ToolBarContainer, SandBarManager, SandBarLanguage.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TD.SandBar
{
    public class ToolBar : Control, IPopupMenuHost
    {
        const int Separator = 6, Arrow = 11, ImageSize = 16;
        internal static readonly IPopupMenuHost DefaultHost = new ToolBar();
        static readonly RendererBase DefaultRenderer = new WhidbeyRenderer();
        RendererBase renderer;
        ToolbarItemBase hot, pressed;
        ItemTip tip;
        ToolBarTextAlign textAlign;
        int dockLine;
        bool shown = true;

        public delegate void ButtonClickEventHandler(object sender, ToolBarItemEventArgs e);

        public event ButtonClickEventHandler ButtonClick;

        public ToolBar()
        {
            Items = new ToolbarItemBaseCollection(this);
            Dock = DockStyle.Top;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        public ToolbarItemBaseCollection Items { get; }
        public bool AllowHorizontalDock { get; set; } = true;
        public bool AllowVerticalDock { get; set; } = true;
        public Guid Guid { get; set; }
        public Form OwnerForm { get; set; }
        public TopLevelMenuItemBase.MenuAnimation MenuAnimation { get; set; }

        public ToolBarTextAlign TextAlign { get { return textAlign; } set { textAlign = value; ItemsChanged(true); } }

        public int DockLine { get { return dockLine; } set { dockLine = value; Parent?.PerformLayout(); } }

        public RendererBase Renderer
        {
            get { return renderer ?? (Parent as ToolBarContainer)?.Manager?.Renderer ?? DefaultRenderer; }
            set { renderer = value; Invalidate(); }
        }

        bool IPopupMenuHost.RightToLeft => RightToLeft == RightToLeft.Yes;

        internal bool Vertical => Parent is ToolBarContainer c && (c.Dock == DockStyle.Left || c.Dock == DockStyle.Right);

        internal bool Shown => shown;

        protected override void SetVisibleCore(bool value)
        {
            shown = value;
            base.SetVisibleCore(value);
            Parent?.PerformLayout();
        }

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            ItemsChanged(true);
        }

        static bool IsShown(ToolbarItemBase item) => item.Visible && !(item is ContextMenuBarItem);

        internal void ItemsChanged(bool layout)
        {
            if (layout)
            {
                foreach (ComboBoxItem item in Items.OfType<ComboBoxItem>())
                    if (item.ComboBox.Parent != this)
                        Controls.Add(item.ComboBox);
                foreach (Control c in Controls.Cast<Control>().Where(c => !Items.OfType<ComboBoxItem>().Any(i => i.ComboBox == c)).ToList())
                    Controls.Remove(c);
                PerformLayout();
                Parent?.PerformLayout();
            }
            Invalidate();
        }

        Size MeasureItem(ToolbarItemBase item, bool vertical)
        {
            if (item is ComboBoxItem combo)
                return new Size(combo.MinimumControlWidth + 4, combo.ControlHeight + 4);
            Size text = item.Text.Length == 0 ? Size.Empty : TextRenderer.MeasureText(item.Text, Font);
            if (item is StatusBarItem)
                return new Size(text.Width + 12, Math.Max(text.Height, Font.Height) + 6);
            Image image = item.DisplayImage;
            Size size;
            if (image == null)
                size = new Size(text.Width + (this is MenuBar ? 14 : 10), text.Height + 8);
            else if (text.IsEmpty || vertical)
                size = new Size(ImageSize + 7, ImageSize + 6);
            else if (textAlign == ToolBarTextAlign.Right)
                size = new Size(ImageSize + 11 + text.Width, Math.Max(ImageSize, text.Height) + 6);
            else
                size = new Size(Math.Max(ImageSize, text.Width) + 8, ImageSize + text.Height + 8);
            if (item is DropDownMenuItem)
                size.Width += Arrow;
            return size;
        }

        internal Size Measure(bool vertical)
        {
            int along = 4, across = this is MenuBar || this is StatusBar ? 14 : 19;
            foreach (ToolbarItemBase item in Items.Cast<ToolbarItemBase>().Where(IsShown))
            {
                Size s = MeasureItem(item, vertical);
                along += (item.BeginGroup && along > 4 ? Separator : 0) + (vertical ? s.Height : s.Width);
                across = Math.Max(across, vertical ? s.Width : s.Height);
            }
            across += 4;
            return vertical ? new Size(across, along) : new Size(along, across);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            bool vertical = Vertical;
            if (!(Parent is ToolBarContainer) && (Dock == DockStyle.Top || Dock == DockStyle.Bottom))
            {
                int height = Measure(false).Height;
                if (Height != height)
                    Height = height;
            }
            var shownItems = Items.Cast<ToolbarItemBase>().Where(IsShown).ToList();
            int stretched = shownItems.Count(i => (i as StatusBarItem)?.Stretch == true);
            int extra = stretched == 0 ? 0 : Math.Max(0, (Width - Measure(false).Width) / stretched);
            int pos = 2, across = vertical ? Width : Height;
            foreach (ToolbarItemBase item in shownItems)
            {
                Size s = MeasureItem(item, vertical);
                if ((item as StatusBarItem)?.Stretch == true)
                    s.Width += extra;
                if (item.BeginGroup && pos > 2)
                    pos += Separator;
                item.Bounds = vertical ? new Rectangle((across - s.Width) / 2, pos, s.Width, s.Height)
                                       : new Rectangle(RightToLeft == RightToLeft.Yes ? Width - pos - s.Width : pos, (across - s.Height) / 2, s.Width, s.Height);
                pos += vertical ? s.Height : s.Width;
            }
            if (tip == null)
                tip = new ItemTip(this);
            foreach (ComboBoxItem item in Items.OfType<ComboBoxItem>())
            {
                Rectangle b = item.Bounds;
                item.ComboBox.Visible = item.Visible;
                item.ComboBox.Enabled = item.Enabled;
                item.ComboBox.SetBounds(b.X + 2, b.Y + (b.Height - item.ComboBox.Height) / 2, b.Width - 4, 0, BoundsSpecified.Location | BoundsSpecified.Width);
                tip.SetToolTip(item.ComboBox, item.ToolTipText);
            }
        }

        internal static void DrawItemImage(Graphics g, Image image, Rectangle box, bool enabled, Color back)
        {
            var at = new Point(box.X + (box.Width - ImageSize) / 2, box.Y + (box.Height - ImageSize) / 2);
            if (enabled)
                g.DrawImage(image, new Rectangle(at, new Size(ImageSize, ImageSize)));
            else
                using (var small = new Bitmap(image, ImageSize, ImageSize))
                    ControlPaint.DrawImageDisabled(g, small, at.X, at.Y, back);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            RendererBase r = Renderer;
            bool vertical = Vertical;
            r.DrawBar(g, ClientRectangle, vertical);
            bool first = true;
            foreach (ToolbarItemBase item in Items.Cast<ToolbarItemBase>().Where(IsShown))
            {
                Rectangle b = item.Bounds;
                if (item.BeginGroup && !first)
                {
                    if (vertical)
                        g.DrawLine(SystemPens.ControlDark, b.Left + 3, b.Top - Separator / 2, b.Right - 3, b.Top - Separator / 2);
                    else
                        g.DrawLine(SystemPens.ControlDark, b.Left - Separator / 2, b.Top + 3, b.Left - Separator / 2, b.Bottom - 3);
                }
                first = false;
                Color color = item.Enabled ? ForeColor : SystemColors.GrayText;
                if (item is ComboBoxItem)
                    continue;
                if (item is StatusBarItem)
                {
                    ControlPaint.DrawBorder3D(g, b, Border3DStyle.SunkenOuter);
                    TextRenderer.DrawText(g, item.Text, Font, Rectangle.Inflate(b, -4, 0), color,
                                          TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
                    continue;
                }
                DrawItemState state = item.Enabled ? DrawItemState.Default : DrawItemState.Disabled;
                if (item == hot && item.Enabled)
                    state |= DrawItemState.HotLight;
                if (item.Checked)
                    state |= DrawItemState.Checked;
                bool open = (item as MenuItemBase)?.OpenPopup != null;
                r.Highlight(g, b, state, item.Enabled && (open || (item == pressed && item == hot)));
                if (item is DropDownMenuItem)
                {
                    if (item.HasActivateHandlers && (state & DrawItemState.HotLight) != 0)
                        g.DrawLine(SystemPens.ControlDark, b.Right - Arrow, b.Top + 1, b.Right - Arrow, b.Bottom - 2);
                    int x = b.Right - Arrow / 2 - 1, y = b.Top + b.Height / 2;
                    using (var arrow = new SolidBrush(color))
                        g.FillPolygon(arrow, new[] { new Point(x - 3, y - 1), new Point(x + 4, y - 1), new Point(x, y + 3) });
                    b.Width -= Arrow;
                }
                Image image = item.DisplayImage;
                Rectangle text = b;
                if (image != null)
                {
                    bool beside = textAlign == ToolBarTextAlign.Right || item.Text.Length == 0 || vertical;
                    Rectangle box = beside ? new Rectangle(b.X + 2, b.Y, ImageSize + 4, b.Height) : new Rectangle(b.X, b.Y + 2, b.Width, ImageSize + 4);
                    DrawItemImage(g, image, item.Text.Length == 0 || vertical ? b : box, item.Enabled, BackColor);
                    text = vertical ? Rectangle.Empty : beside ? Rectangle.FromLTRB(box.Right, b.Top, b.Right, b.Bottom) : Rectangle.FromLTRB(b.Left, box.Bottom, b.Right, b.Bottom);
                }
                if (!text.IsEmpty)
                    TextRenderer.DrawText(g, item.Text, Font, text, color, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }
        }

        ToolbarItemBase HitTest(Point p) =>
            Items.Cast<ToolbarItemBase>().FirstOrDefault(i => IsShown(i) && !(i is ComboBoxItem) && i.Bounds.Contains(p));

        void OpenMenu(MenuItemBase menu)
        {
            menu.ShowPopup(this, RectangleToScreen(menu.Bounds), Vertical, OwnerForm ?? FindForm(), null, this);
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ToolbarItemBase item = HitTest(e.Location);
            if (item == hot)
                return;
            hot = item;
            Invalidate();
            tip?.Show(item, item == null ? Rectangle.Empty : item.Bounds);
            if (PopupTracker.Bar == this && item is MenuBarItem menu && menu.Enabled && menu.OpenPopup == null)
                OpenMenu(menu);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hot = null;
            tip?.Hide();
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ToolbarItemBase item = HitTest(e.Location);
            tip?.Hide();
            if (e.Button != MouseButtons.Left || item == null || !item.Enabled)
                return;
            if (item is TopLevelMenuItemBase menu && (!(menu is DropDownMenuItem) || !menu.HasActivateHandlers || e.X >= item.Bounds.Right - Arrow))
            {
                if (menu.OpenPopup != null)
                    PopupTracker.CloseAll();
                else
                    OpenMenu(menu);
                return;
            }
            PopupTracker.CloseAll();
            pressed = item;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            ToolbarItemBase item = pressed;
            pressed = null;
            Invalidate();
            if (item == null || item != HitTest(e.Location))
                return;
            item.PerformActivate();
            ButtonClick?.Invoke(this, new ToolBarItemEventArgs());
        }
    }

    public class MenuBar : ToolBar, IMessageFilter
    {
        public void SetSandBarMenu(Control control, ContextMenuBarItem menu)
        {
            control.MouseUp += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    menu.Show(control, e.Location);
            };
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Application.AddMessageFilter(this);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnHandleDestroyed(e);
        }

        // The shortcuts of the menus work wherever the focus is in the form.
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x100 && m.Msg != 0x104)
                return false;
            Form form = Control.FromChildHandle(m.HWnd)?.FindForm();
            if (form is PopupMenu)
                form = form.Owner;
            if (form == null || form != (OwnerForm ?? FindForm()))
                return false;
            MenuButtonItem item = FindShortcut(Items, (Shortcut)(((Keys)(int)m.WParam & Keys.KeyCode) | ModifierKeys));
            if (item == null)
                return false;
            PopupTracker.CloseAll();
            item.PerformActivate();
            return true;
        }

        static MenuButtonItem FindShortcut(ToolbarItemBaseCollection items, Shortcut shortcut)
        {
            foreach (ToolbarItemBase item in items)
            {
                if (!item.Enabled || !(item is MenuItemBase menu))
                    continue;
                if (menu is MenuButtonItem button && button.Shortcut == shortcut)
                    return button;
                MenuButtonItem found = FindShortcut(menu.Items, shortcut);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public class StatusBar : ToolBar { }

    public class ToolBarContainer : Control
    {
        public Guid Guid { get; set; }
        public SandBarManager Manager { get; set; }

        bool laidRightToLeft;

        protected override void OnRightToLeftChanged(EventArgs e)
        {
            base.OnRightToLeftChanged(e);
            PerformLayout();
        }

        // Bars of one DockLine share a row (a column when docked left or right), in the order of their positions
        // (from the right when right to left).
        protected override void OnLayout(LayoutEventArgs e)
        {
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            bool rtl = RightToLeft == RightToLeft.Yes && !vertical;
            int offset = 0;
            foreach (var line in Controls.OfType<ToolBar>().Where(b => b.Shown).GroupBy(b => b.DockLine).OrderBy(l => l.Key))
            {
                int pos = 0, thickness = 0;
                foreach (ToolBar bar in line.OrderBy(b => vertical ? b.Top : laidRightToLeft ? Width - b.Right : b.Left).ToList())
                {
                    Size s = bar.Measure(vertical);
                    if (bar is MenuBar)
                        s = vertical ? new Size(s.Width, Height) : new Size(Width, s.Height);
                    bar.Bounds = vertical ? new Rectangle(offset, pos, s.Width, s.Height) : new Rectangle(rtl ? Width - pos - s.Width : pos, offset, s.Width, s.Height);
                    pos += vertical ? s.Height : s.Width;
                    thickness = Math.Max(thickness, vertical ? s.Width : s.Height);
                }
                offset += thickness;
            }
            laidRightToLeft = rtl;
            if (vertical && Width != offset)
                Width = offset;
            else if (!vertical && Height != offset)
                Height = offset;
        }
    }

    public class SandBarManager : Component
    {
        public SandBarManager(IContainer container) { container.Add(this); }

        public Form OwnerForm { get; set; }
        public RendererBase Renderer { get; set; }
    }

    public static class SandBarLanguage
    {
        public static string AddRemoveButtonsText { get; set; } = "Add or Remove Buttons";
        public static string ToolbarOptionsText { get; set; } = "Toolbar Options";
    }
}
