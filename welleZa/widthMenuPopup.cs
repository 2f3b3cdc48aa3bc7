/*
 * A popup that lists width items in a single column and draws each one as a filled bar.
 * LayoutChildItems sets each item's widthBounds, which PaintChildItems then fills and outlines.
 */
namespace welleZa
{
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
    using Microsoft.Win32;
  
    using TD.SandBar;

    /// <summary>
    /// This is popup window for a Line Width Menu.
    /// </summary> 
    public class WidthMenuPopup : PopupMenu
	{
		const int ITEMSPERLINE = 1;
		const int ITEMHEIGHT = 18;
		const int ITEMWIDTH = 100;

		public WidthMenuPopup(
			WidthMenu menu,
			IPopupMenuHost host) : base(menu, host)
		{
			EnableToolTips();
		}

		protected override Size DesiredClientSize
		{
			get
			{
				// This gives 101 by 127 pixels: one pixel plus one 100-wide item, and seven
				// 18-pixel rows.
				Size size = new Size(1, 1);

				size.Width += ITEMWIDTH;

				const int WIDTHSPERMENU = 7;
				size.Height += WIDTHSPERMENU * ITEMHEIGHT;

				return size;
			}
		}

		protected override void PaintChildItems(PaintEventArgs e)
		{
			// Every item in the menu must be a WidthMenuItem, or the foreach cast throws.
			foreach (WidthMenuItem item in MenuItem.Items)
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
                OfficeRendererBase renderer = Host.Renderer as OfficeRendererBase;
				// The hot or checked background is drawn first so the bar is painted over it.
				renderer.DrawButtonHighlight(e.Graphics, item.ButtonBounds, state, false);

				// render the Horizontal rule
				
				// create a brush to draw a black line
				using (SolidBrush colorbrush = new SolidBrush(Color.Black))
				{
					e.Graphics.FillRectangle(colorbrush, item.widthBounds);
				}
				e.Graphics.DrawRectangle(SystemPens.ControlDark, item.widthBounds);
			}
		}

		protected override void LayoutChildItems(Graphics graphics,
			Rectangle itemDisplayArea)
		{
			int x = itemDisplayArea.X + 2;
			// Subtracting ScrollOffset moves all rows up as the popup scrolls.
			int y = itemDisplayArea.Y + 1 - ScrollOffset;
			
			foreach (WidthMenuItem item in MenuItem.Items)
			{
				Rectangle bounds = new Rectangle(x, y, 99,
					item.Width + 7);
				item.SetBounds(graphics, bounds, false /* vertical */, 
					Host.RightToLeft);

				x += ITEMWIDTH;

 				// With a 101-wide display area the first item already pushes x past the edge, so
 				// each item starts a new row 18 pixels lower.
 				if (x + ITEMWIDTH > itemDisplayArea.Right)
 				{
 					x = itemDisplayArea.X + 2;
 					y += ITEMHEIGHT;
 				}
			}
		}
	}
}
