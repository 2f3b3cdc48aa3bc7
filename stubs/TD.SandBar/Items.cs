// Stand-in for Divelements' TD.SandBar items (buttons, menus, combo boxes, status panels) and their collection.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Pellabex.Tests")]

namespace TD.SandBar
{
    public enum ItemImportance { Normal, Infrequent }

    public enum ToolBarTextAlign { Underneath, Right }

    public class MenuPopupEventArgs : EventArgs { }

    public class ToolBarItemEventArgs : EventArgs { }

    public class ToolbarItemBase : Component
    {
        string text = "", toolTipText = "";
        bool isChecked, enabled = true, visible = true, beginGroup;
        Icon icon;
        Image image, iconImage;
        internal ToolbarItemBaseCollection Collection;
        internal Rectangle Bounds { get; set; }

        public event EventHandler Activate;

        public string Text { get { return text; } set { text = value ?? ""; Changed(true); } }
        public bool Checked { get { return isChecked; } set { isChecked = value; Changed(false); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(false); } }
        public bool Visible { get { return visible; } set { visible = value; Changed(true); } }
        public bool BeginGroup { get { return beginGroup; } set { beginGroup = value; Changed(true); } }
        public virtual string ToolTipText { get { return toolTipText; } set { toolTipText = value ?? ""; Changed(true); } }
        public int ImageIndex { get; set; } = -1;
        public Image Image { get { return image; } set { image = value; Changed(true); } }

        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                iconImage = value == null ? null : new Icon(value, 16, 16).ToBitmap();
                Changed(true);
            }
        }

        internal Image DisplayImage => image ?? iconImage;
        internal bool HasActivateHandlers => Activate != null;

        public void Invalidate() { Changed(false); }

        internal void Changed(bool layout) { Collection?.ItemChanged(layout); }

        internal void PerformActivate() { Activate?.Invoke(this, EventArgs.Empty); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Collection?.Remove(this);
            base.Dispose(disposing);
        }
    }

    public class ToolbarItemBaseCollection : CollectionBase
    {
        internal readonly object Parent;

        internal ToolbarItemBaseCollection(object parent) { Parent = parent; }

        internal ToolbarItemBase this[int index] => (ToolbarItemBase)List[index];

        public void Add(ToolbarItemBase item) { List.Add(item); }
        public void Insert(int index, ToolbarItemBase item) { List.Insert(index, item); }
        public void Remove(ToolbarItemBase item) { List.Remove(item); }
        public int IndexOf(ToolbarItemBase item) { return List.IndexOf(item); }

        public void AddRange(ToolbarItemBase[] items)
        {
            foreach (ToolbarItemBase item in items)
                Add(item);
        }

        protected override void OnInsert(int index, object value)
        {
            ToolbarItemBase item = (ToolbarItemBase)value;
            if (item.Collection != null && item.Collection != this)
                item.Collection.Remove(item);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((ToolbarItemBase)value).Collection = this;
            ItemChanged(true);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((ToolbarItemBase)value).Collection = null;
            ItemChanged(true);
        }

        protected override void OnClear()
        {
            foreach (ToolbarItemBase item in List)
                item.Collection = null;
        }

        protected override void OnClearComplete() { ItemChanged(true); }

        internal void ItemChanged(bool layout)
        {
            if (Parent is ToolBar bar)
                bar.ItemsChanged(layout);
            else
                ((MenuItemBase)Parent).OpenPopup?.ItemsChanged(layout);
        }
    }

    public class ButtonItemBase : ToolbarItemBase { }

    public class ButtonItem : ButtonItemBase
    {
        public ItemImportance ItemImportance { get; set; }
    }

    public class MenuItemBase : ToolbarItemBase
    {
        public delegate void BeforePopupEventHandler(object sender, MenuPopupEventArgs e);

        public event BeforePopupEventHandler BeforePopup;

        public MenuItemBase() { Items = new ToolbarItemBaseCollection(this); }

        public ToolbarItemBaseCollection Items { get; }

        internal PopupMenu OpenPopup;

        protected virtual PopupMenu CreatePopup(IPopupMenuHost host) { return new PopupMenu(this, host); }

        internal void ShowPopup(IPopupMenuHost host, Rectangle anchor, bool beside, Form owner, PopupMenu parent, Control bar)
        {
            PopupTracker.CloseAfter(parent);
            BeforePopup?.Invoke(this, new MenuPopupEventArgs());
            if (!Items.Cast<ToolbarItemBase>().Any(i => i.Visible))
                return;
            if (parent == null)
                PopupTracker.Bar = bar;
            OpenPopup = CreatePopup(host);
            OpenPopup.Open(anchor, beside, owner, parent);
        }
    }

    public class TopLevelMenuItemBase : MenuItemBase
    {
        public enum MenuAnimation { None, Slide }
    }

    public class DropDownMenuItem : TopLevelMenuItemBase { }

    public class MenuBarItem : TopLevelMenuItemBase
    {
        public bool MdiWindowList { get; set; }
    }

    public class ContextMenuBarItem : MenuBarItem
    {
        public PopupMenu Popup => OpenPopup;

        public void Show(Control control, Point position)
        {
            IPopupMenuHost host = Collection?.Parent as ToolBar ?? ToolBar.DefaultHost;
            ShowPopup(host, new Rectangle(control.PointToScreen(position), Size.Empty), false, control.FindForm(), null, null);
        }
    }

    public class MenuButtonItem : MenuItemBase
    {
        Shortcut shortcut;
        internal Rectangle ImageBounds, TextBounds;
        internal bool RightToLeft;

        public MenuButtonItem() { }

        public MenuButtonItem(string text) { Text = text; }

        public Shortcut Shortcut { get { return shortcut; } set { shortcut = value; Changed(true); } }

        public Rectangle ButtonBounds { get; set; }

        public void ApplyLayout(Rectangle bounds, Graphics graphics, bool vertical, bool rightToLeft)
        {
            ButtonBounds = bounds;
            RightToLeft = rightToLeft;
            if (vertical)
            {
                ImageBounds = new Rectangle(bounds.X + (bounds.Width - 20) / 2, bounds.Y + 2, 20, 20);
                TextBounds = Rectangle.FromLTRB(bounds.X + 2, ImageBounds.Bottom, bounds.Right - 2, bounds.Bottom);
            }
            else
            {
                ImageBounds = new Rectangle(rightToLeft ? bounds.Right - 22 : bounds.X + 2, bounds.Y + (bounds.Height - 20) / 2, 20, 20);
                TextBounds = rightToLeft ? Rectangle.FromLTRB(bounds.X + 18, bounds.Y, ImageBounds.Left - 6, bounds.Bottom)
                                         : Rectangle.FromLTRB(ImageBounds.Right + 6, bounds.Y, bounds.Right - 18, bounds.Bottom);
            }
        }

        internal string ShortcutText => shortcut == Shortcut.None ? "" : TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)shortcut);
    }

    public class ComboBoxItem : ToolbarItemBase
    {
        int controlHeight = 21, minimumControlWidth = 100;

        public ComboBox ComboBox { get; } = new ComboBox();

        public ComboBox.ObjectCollection Items => ComboBox.Items;

        public int ControlHeight { get { return controlHeight; } set { controlHeight = value; Changed(true); } }
        public int MinimumControlWidth { get { return minimumControlWidth; } set { minimumControlWidth = value; Changed(true); } }
        public ComboBoxStyle DropDownStyle { get { return ComboBox.DropDownStyle; } set { ComboBox.DropDownStyle = value; } }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                ComboBox.Dispose();
        }
    }

    public class StatusBarItem : ToolbarItemBase
    {
        bool stretch;

        public bool Stretch { get { return stretch; } set { stretch = value; Changed(true); } }
    }
}
