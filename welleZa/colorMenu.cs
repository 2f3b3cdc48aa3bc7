namespace welleZa
{
    using TD.SandBar;

    /// <summary>
    /// This is the toolbar button that drops down a Color Menu.
    /// </summary>
    public class ColorMenu : DropDownMenuItem
    {
        public ColorMenu() : 
            base() { }

        /// <summary>
        /// The popup lays out the items as a grid of colour swatches.
        /// </summary>
        protected override PopupMenu CreatePopup(IPopupMenuHost host)
        {
            return new ColorMenuPopup(this, host);
        }
    }
}
