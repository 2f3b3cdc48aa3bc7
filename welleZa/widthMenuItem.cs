/*
 * A menu item that stands for one line width and is shown as a bar whose thickness follows Width.
 */
namespace welleZa
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.ComponentModel.Design;

    using TD.SandBar;

    /// <summary>
    /// This is item for a Line Width Menu.
    /// </summary>
    public class WidthMenuItem : MenuButtonItem
    {
        internal Rectangle widthBounds;
        int width = 1;
        public WidthMenuItem() : 
            base() { }
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                // Invalidate makes the item repaint with the new thickness.
                Invalidate();
            }
        }

        internal void SetBounds(Graphics graphics, Rectangle bounds,
            bool vertical, bool rightToLeft)
        {
            ApplyLayout(bounds, graphics, vertical, rightToLeft);
            widthBounds = bounds;
            // This shrinks the drawn bar by 3 on every side. With the popup's 99 by Width+7
            // bounds, width 1 gives a 93 by 2 bar.
            widthBounds.Inflate(-3,-3);
        }

        bool ShouldSerializeToolTipText() { 
            return false; 
        }

        [ReadOnly(true), Browsable(true)]
        public override string ToolTipText
        {
            // The tooltip always shows the width number, and assignments are ignored and not
            // serialized.
            get { return width.ToString(); } 
            set {}
        }
    }
}
