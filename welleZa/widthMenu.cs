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

        /// <summary>
        /// Supplies the popup shown on drop-down, replacing the default menu popup.
        /// </summary>
        protected override PopupMenu CreatePopup(IPopupMenuHost host)
        {
            return new WidthMenuPopup(this, host);
        }
    }
}
