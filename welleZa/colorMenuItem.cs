/*
 * Holds one color for a cell of the color popup. Setting the color repaints the item, SetBounds
 * records an inner swatch rectangle that the popup fills, and the tooltip always shows the color's
 * name.
 */
namespace welleZa
{
    using System.ComponentModel;
    using System.Drawing;

    using TD.SandBar;

    /// <summary>
    /// This is item for a Color Menu.
    /// </summary>
    public class ColorMenuItem : MenuButtonItem
    {
        internal Rectangle colorBounds;
        Color color = Color.Black;
        public ColorMenuItem() : 
            base() { }
        public Color Color
        {
            get { return color; }
            set
            {
                color = value;
                Invalidate();
            }
        }

        internal void SetBounds(Graphics graphics, Rectangle bounds,
            bool vertical, bool rightToLeft)
        {
            ApplyLayout(bounds, graphics, vertical, rightToLeft);
            colorBounds = bounds;
            // Shrinks the cell 3 pixels per side, so an 18x18 cell gives a 12x12 swatch.
            colorBounds.Inflate(-3,-3);
        }

        /// <summary>
        /// Returning false keeps the designer from serializing the tooltip, which is derived from
        /// the color.
        /// </summary>
        bool ShouldSerializeToolTipText() { 
            return false; 
        }

        [ReadOnly(true), Browsable(true)]
        public override string ToolTipText
        {
            get { return color.Name; } 
            // Assignments are ignored because the getter always reports the color name.
            set {}
        }
    }
}
