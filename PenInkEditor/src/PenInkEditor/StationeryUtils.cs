namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using Agilix.Ink;
	using Agilix.Ink.Scribble;

	/// <summary>
	/// The page templates (stationery files beside the exe: a grid and a margin each) and the pages made from them.
	/// </summary>
	public class StationeryUtils
	{
		/// <summary>
		/// The template for one grid and margin pair: the two enum names joined by an underscore,
		/// with .sta, in the Stationery folder beside the exe. Every pair that is used needs such a
		/// file.
		/// </summary>
		public static string buildStationeryFileName(Form1.GRID grid, Form1.MARGIN margin)
		{
			return Application.StartupPath + "\\Stationery\\" + grid + "_" + margin + ".sta";
		}

		/// <summary>
		/// The page's stationery: its template in the page colour, the page's size, the right margin at its width, and,
		/// in real time, the receiver's dead zone (where the pen cannot be followed) shaded on it.
		/// </summary>
		public static Stationery getStationery(Page page, Form1.GRID grid, Form1.MARGIN margin, bool realTime, short receiverPlace, Form1 form, float pageWidthAgilix, int marginFactor)
		{
			Stationery stationery = new Stationery();
			// A missing template throws here. The stream is closed once Load has read it.
			using (FileStream file = new FileStream(buildStationeryFileName(grid, margin), FileMode.Open, FileAccess.Read))
			{
				stationery.Load(file);
			}
			stationery.BackgroundColor = form.pageColor;
			stationery.BackgroundColorStyle = StationeryColorStyle.Custom;
			// The page width is truncated before the margin is taken off. For example, 21000.7
			// with a marginFactor of 2000 gives 19000.
			stationery.RightMarginLineSpacing = (int)pageWidthAgilix - marginFactor;
			stationery.MinSize = page.Size;
			if (realTime)
			{
				stationery.BackgroundImage = deadZoneImage(page.Size, receiverPlace, form);
				stationery.BackgroundImageStyle = StationeryImageStyle.Stretch;
				stationery.BackgroundImageSize = page.Size;
			}
			return stationery;
		}

		private static Image deadZoneImage(Size pageSize, short receiverPlace, Form1 form)
		{
			// pixels a tenth of a millimetre (m_A4Width_mm holds the page's width in tenths): the unit of the dead zone's distances
			float scale = pageSize.Width / 100f / form.m_A4Width_mm;
			// One pixel per 100 page units, so a page of 21000 by 29700 gives 210 by 297. Math.Max
			// stops a page under 100 units from asking for a zero-sized bitmap, which Bitmap
			// refuses.
			Bitmap image = new Bitmap(Math.Max(1, pageSize.Width / 100), Math.Max(1, pageSize.Height / 100));
			float straight = (form.STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE + form.CLIPS_DISTANCE) * scale;
			float side = (Form1.DEAD_ZONE_DISTANCE + form.CLIPS_DISTANCE + 24) * scale;
			float corner = 601.03925f * scale;
			int w = image.Width, h = image.Height;
			PointF[] zone = null;
			// receiverPlace runs clockwise from the top. Even values shade a band along the top,
			// right, bottom or left side; odd values shade a triangle in the corner after that
			// side. Any other value shades nothing.
			switch (receiverPlace)
			{
				case 0: zone = new PointF[] { new PointF(0, 0), new PointF(w, 0), new PointF(w, straight), new PointF(0, straight) }; break;
				case 1: zone = new PointF[] { new PointF(w - corner, 0), new PointF(w, 0), new PointF(w, corner) }; break;
				case 2: zone = new PointF[] { new PointF(w - side, 0), new PointF(w, 0), new PointF(w, h), new PointF(w - side, h) }; break;
				case 3: zone = new PointF[] { new PointF(w, h - corner), new PointF(w, h), new PointF(w - corner, h) }; break;
				case 4: zone = new PointF[] { new PointF(0, h - straight), new PointF(w, h - straight), new PointF(w, h), new PointF(0, h) }; break;
				case 5: zone = new PointF[] { new PointF(0, h - corner), new PointF(corner, h), new PointF(0, h) }; break;
				case 6: zone = new PointF[] { new PointF(0, 0), new PointF(side, 0), new PointF(side, h), new PointF(0, h) }; break;
				case 7: zone = new PointF[] { new PointF(0, 0), new PointF(corner, 0), new PointF(0, corner) }; break;
			}
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.Clear(form.pageColor);
				if (zone != null)
				{
					// Alpha 60 of 255 lets the page colour show through the grey.
					using (Brush brush = new SolidBrush(Color.FromArgb(60, Color.Gray)))
					{
						graphics.FillPolygon(brush, zone);
					}
				}
			}
			return image;
		}
	}
}
