using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrireTro
{
	public class CScreenShot
	{
		// The whole screen, or the part left..right, top..bottom of the window in_hWnd.
		public static Image GetDesktopImage(IntPtr in_hWnd, bool in_FullScreen, int left, int right, int top, int bottom)
		{
			// Only the primary screen is captured or clipped to. In full-screen mode the window
			// and bounds arguments are not read.
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Rectangle rect = screen;
			if (!in_FullScreen)
			{
				// (left, top) is a client point of in_hWnd. The size is right - left by bottom -
				// top.
				rect = new Rectangle(Control.FromHandle(in_hWnd).PointToScreen(new Point(left, top)), new Size(right - left, bottom - top));
			}
			Bitmap image = new Bitmap(rect.Width, rect.Height);
			// only the part on the screen can be copied
			Rectangle shown = Rectangle.Intersect(rect, screen);
			// Any part outside the primary screen stays blank in the bitmap.
			using (Graphics g = Graphics.FromImage(image))
			{
				g.CopyFromScreen(shown.Location, new Point(shown.X - rect.X, shown.Y - rect.Y), shown.Size);
			}
			return image;
		}
	}
}
