/*
 * Arranges the menu's color items in a grid of 18-pixel square cells, twelve per row, and paints
 * each one as a highlight plus an outlined color swatch. LayoutChildItems must run before
 * painting, since it sets the button bounds and swatch rectangles that PaintChildItems reads.
 */
namespace welleZa
{
	using System.Drawing;
	using System.Windows.Forms;

    using TD.SandBar;

    /// <summary>
    /// This is popup window for a Color Menu.
    /// </summary> 
    public class ColorMenuPopup : PopupMenu
	{
		const int ITEMSPERLINE = 12;
		const int ITEMSIZE = 18;

		public ColorMenuPopup(
			ColorMenu menu,
			IPopupMenuHost host) : base(menu, host)
		{
			EnableToolTips();
		}

		protected override Size DesiredClientSize
		{
			get
			{
				// Rounds up, so 13 items give (13+11)/12 = 2 rows and a 220x40 client size.
				int lines = (MenuItem.Items.Count + ITEMSPERLINE - 1) / ITEMSPERLINE;

				return new Size(ITEMSPERLINE * ITEMSIZE + 4, lines * ITEMSIZE + 4);
			}
		}

		protected override void PaintChildItems(PaintEventArgs e)
		{
			OfficeRendererBase renderer = Host.Renderer as OfficeRendererBase;
			foreach (ColorMenuItem item in MenuItem.Items)
			{
				DrawItemState state = DrawItemState.Default;

				if (ShouldHighlightItem(item))
				{
					state |= DrawItemState.HotLight;
				}

				// apply checked state
				if (item.Checked)
				{
					state |= DrawItemState.Checked;
				}
				renderer.DrawButtonHighlight(e.Graphics, item.ButtonBounds, state, false);

				// render the color swatch
				using (SolidBrush colorbrush = new SolidBrush(item.Color))
				{
					e.Graphics.FillRectangle(colorbrush, item.colorBounds);
				}
				e.Graphics.DrawRectangle(SystemPens.ControlDark, item.colorBounds);
			}
		}

		protected override void LayoutChildItems(Graphics graphics,
			Rectangle itemDisplayArea)
		{
			int x = itemDisplayArea.X + 2;
			// Subtracting the scroll offset moves the whole grid up as the popup scrolls.
			int y = itemDisplayArea.Y + 2 - ScrollOffset;

			foreach (ColorMenuItem item in MenuItem.Items)
			{
				Rectangle bounds = new Rectangle(x, y, ITEMSIZE, ITEMSIZE);
				item.SetBounds(graphics, bounds, false, Host.RightToLeft);

				x += ITEMSIZE;

				// Starts a new row when the next cell would cross the right edge of the display
				// area.
				if (x + ITEMSIZE > itemDisplayArea.Right)
				{
					x = itemDisplayArea.X + 2;
					y += ITEMSIZE;
				}
			}
		}
	}
}
