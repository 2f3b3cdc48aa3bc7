namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	/// <summary>
	/// Draws the live pen's trail and its icon onto the page while the points arrive, before they become a
	/// stroke: anti-aliased lines in the pen's colour, width and transparency, the points given in ink units
	/// (HIMETRIC) of the page as it is shown, and the pen's icon where the pen is.
	/// </summary>
	public class DCDrawSupport
	{
		private static Control m_window;
		private static Rectangle m_workArea;
		private static SizeF m_pixelSize = new SizeF(26.46f, 26.46f);
		private static float m_borderSize;
		private static Color m_color = Color.Black;
		private static float m_width = 1;
		private static Icon m_hoverIcon;
		private static Icon m_downIcon;
		private static Size m_iconSize;
		private static Size m_downIconSize;
		private static Point m_lastPoint;
		private static bool m_haveLastPoint;
		private static Bitmap m_underIcon;
		private static Point m_iconAt;

		/// <summary>
		/// The window whose page the trail is drawn on stands for its DC.
		/// </summary>
		public static IntPtr GetDC(IntPtr hWnd)
		{
			return hWnd;
		}

		public static void _SetDrawDC(IntPtr dc)
		{
			m_window = Control.FromHandle(dc);
		}

		public static void _SetWorkArea(int left, int top, int right, int bottom)
		{
			m_workArea = Rectangle.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// How many ink units make a pixel of the display, across and down.
		/// </summary>
		public static void _SetPixelSize(float x, float y)
		{
			m_pixelSize = new SizeF(x, y);
		}

		/// <summary>
		/// The soft border of the line, in pixels, added to its width.
		/// </summary>
		public static void _ChangeBorderSize(float size)
		{
			m_borderSize = size;
		}

		public static void _SetPenColor(int rgb, byte transparency)
		{
			// transparency is a percentage: 40 gives alpha 255 - 102 = 153. Above 100 the alpha
			// goes negative and Color.FromArgb throws. The low byte of rgb is red.
			m_color = Color.FromArgb(255 - transparency * 255 / 100, rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF);
		}

		public static void _SetWidth(short width)
		{
			// Divides by the pixel size at the time of the call, so _SetPixelSize must come first:
			// 53 / 26.46 is about 2 pixels.
			m_width = width / m_pixelSize.Width;
		}

		public static void _SetIcons(IntPtr hoverIcon, int hoverHotSpot, int hoverWidth, int hoverHeight, IntPtr downIcon, int downHotSpot, int downWidth, int downHeight)
		{
			m_hoverIcon = Icon.FromHandle(hoverIcon);
			m_downIcon = Icon.FromHandle(downIcon);
			m_iconSize = new Size(hoverWidth, hoverHeight);
			m_downIconSize = new Size(downWidth, downHeight);
		}

		/// <summary>
		/// The pen is at (x, y): with inLine, the trail goes on to it from the last point.
		/// </summary>
		public static void _SetPoint(short x, short y, int pressure, bool inLine)
		{
			if (m_window == null)
			{
				return;
			}
			// Ink units to pixels, truncated: 2646 / 26.46 gives 100.
			Point point = new Point((int)(x / m_pixelSize.Width), (int)(y / m_pixelSize.Height));
			using (Graphics graphics = m_window.CreateGraphics())
			{
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				// Put back what the old icon covered before drawing the line, or the old icon
				// stays on the page and the restore would later paint over the new segment.
				RestoreUnderIcon(graphics);
				if (inLine && m_haveLastPoint)
				{
					// The line is never drawn thinner than one pixel.
					using (Pen pen = new Pen(m_color, Math.Max(1, m_width + m_borderSize)))
					{
						pen.StartCap = LineCap.Round;
						pen.EndCap = LineCap.Round;
						graphics.DrawLine(pen, m_lastPoint, point);
					}
				}
				Icon icon = inLine ? m_downIcon : m_hoverIcon;
				Size iconSize = inLine ? m_downIconSize : m_iconSize;
				// The work area is in screen coordinates.
				if (icon != null && m_workArea.Contains(m_window.PointToScreen(point)))
				{
					// The icon's bottom-left corner sits on the pen point.
					m_iconAt = new Point(point.X, point.Y - iconSize.Height);
					m_underIcon = new Bitmap(iconSize.Width, iconSize.Height);
					using (Graphics under = Graphics.FromImage(m_underIcon))
					{
						// The screen under the icon is saved before the icon is drawn, so
						// RestoreUnderIcon can put it back.
						under.CopyFromScreen(m_window.PointToScreen(m_iconAt), Point.Empty, iconSize);
					}
					graphics.DrawIcon(icon, new Rectangle(m_iconAt, iconSize));
				}
			}
			m_lastPoint = point;
			// A hover point never starts a line, so the next in-line point draws no segment.
			m_haveLastPoint = inLine;
		}

		/// <summary>
		/// The line has ended: the next point starts a new one, and the icon leaves the page.
		/// </summary>
		public static void _LastPoint()
		{
			m_haveLastPoint = false;
			if (m_window != null)
			{
				using (Graphics graphics = m_window.CreateGraphics())
				{
					RestoreUnderIcon(graphics);
				}
			}
		}

		private static void RestoreUnderIcon(Graphics graphics)
		{
			if (m_underIcon != null)
			{
				graphics.DrawImageUnscaled(m_underIcon, m_iconAt);
				m_underIcon.Dispose();
				m_underIcon = null;
			}
		}
	}
}
