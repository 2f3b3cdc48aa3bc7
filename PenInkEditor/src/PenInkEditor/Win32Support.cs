namespace PenInkEditor
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// The Windows calls the editor makes: the window in front, the memory DCs that keep what lies under the
	/// pen's icon on the page, and the mail client. The DCs are GDI+ ones, so that they work where there is no GDI.
	/// </summary>
	public class Win32Support
	{
		public enum TernaryRasterOperations : uint
		{
			SRCCOPY = 0x00CC0020
		}

		private static List<Graphics> m_memoryDCs = new List<Graphics>();
		/// <summary>
		/// Keyed by memory DC handle. Each entry owns its bitmap, which is disposed when the key
		/// gets a new one.
		/// </summary>
		private static Dictionary<IntPtr, Bitmap> m_saved = new Dictionary<IntPtr, Bitmap>();

		[DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
		public static extern int MAPISendDocuments(IntPtr ulUIParam, string lpszDelimChar, string lpszFullPaths, string lpszFileNames, int ulReserved);

		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		private static extern int XGetInputFocus(IntPtr display, out IntPtr focus, out int revertTo);

		private static IntPtr m_display;

		/// <summary>
		/// The handle of the active window of this program, 0 when another program is in front. Where no window
		/// holds the X input focus (no window manager hands it out), the window of this program holding its focus.
		/// </summary>
		public static int GetForegroundWindow()
		{
			Form form = Form.ActiveForm;
			if (form == null && Environment.OSVersion.Platform == PlatformID.Unix)
			{
				// The display is opened once and kept.
				if (m_display == IntPtr.Zero)
				{
					m_display = XOpenDisplay(IntPtr.Zero);
				}
				IntPtr focus;
				int revertTo;
				XGetInputFocus(m_display, out focus, out revertTo);
				if ((long)focus <= 1)	// None or PointerRoot
				{
					// When several forms report the focus, the last one in OpenForms wins.
					foreach (Form open in Application.OpenForms)
					{
						if (open.ContainsFocus)
						{
							form = open;
						}
					}
				}
			}
			return form == null ? 0 : (int)form.Handle;
		}

		/// <summary>
		/// A memory DC: it carries its own bitmap, so selecting one into it is not needed.
		/// </summary>
		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			// The bitmap and Graphics stay in m_memoryDCs for the program's life. The handle is
			// released at once and is used below only as a key into m_saved.
			Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
			m_memoryDCs.Add(graphics);
			IntPtr memoryDC = graphics.GetHdc();
			graphics.ReleaseHdc(memoryDC);
			return memoryDC;
		}

		public static void SelectObject(IntPtr hdc, IntPtr hObject)
		{
		}

		/// <summary>
		/// Copies a rectangle of the page into a memory DC (hdcDest is then keyed to it), or back from one.
		/// </summary>
		public static void BitBlt(IntPtr hdcDest, int x, int y, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, TernaryRasterOperations rop)
		{
			Bitmap saved;
			// The source is a memory DC with a saved picture: draw that picture back on hdcDest,
			// moved by (x - xSrc, y - ySrc).
			if (m_saved.TryGetValue(hdcSrc, out saved))
			{
				using (Graphics graphics = Graphics.FromHdc(hdcDest))
				{
					graphics.DrawImageUnscaled(saved, x - xSrc, y - ySrc);
				}
				return;
			}
			// Otherwise this is a save. The pixels come from the screen at m_scribble's client
			// point (xSrc, ySrc), not from hdcSrc. A zero width or height makes Bitmap throw.
			saved = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(saved))
			{
				// as from a screen DC, only the part that lies on the screen is copied
				Rectangle source = new Rectangle(Form1.instance().m_scribble.PointToScreen(new Point(xSrc, ySrc)), saved.Size);
				Rectangle shown = Rectangle.Intersect(source, SystemInformation.VirtualScreen);
				if (!shown.IsEmpty)
				{
					// For example, a source starting 10 pixels left of the screen copies its last
					// width - 10 columns to x 10 of the bitmap. The rest stays as the new bitmap
					// was made.
					graphics.CopyFromScreen(shown.Location, new Point(shown.X - source.X, shown.Y - source.Y), shown.Size);
				}
			}
			Bitmap old;
			if (m_saved.TryGetValue(hdcDest, out old))
			{
				old.Dispose();
			}
			m_saved[hdcDest] = saved;
		}
	}
}
