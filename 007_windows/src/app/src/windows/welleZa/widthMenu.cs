namespace welleZa
{
    using TD.SandBar;

    /// <summary>
    /// This is the toolbar button that drops down a Line Width Menu.
    /// </summary>
    public class WidthMenu : DropDownMenuItem
    {
        public WidthMenu() : 
            base() { }

        protected override PopupMenu CreatePopup(IPopupMenuHost host)
        {
            return new WidthMenuPopup(this, host);
        }

        // the chosen width is the checked one
        protected override void OnItemActivate(MenuItemBase item)
        {
            foreach (MenuButtonItem widthItem in Items)
            {
                widthItem.Checked = widthItem == item;
            }
            base.OnItemActivate(item);
        }
    }
}
