namespace PenInkEditor
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Text;
	using System.IO;
	using System.Reflection;

	public class Utility
	{
		/// <summary>
		/// The names of the fonts installed, for the font box.
		/// </summary>
		public static List<string> GetFonts()
		{
			List<string> fonts = new List<string>();
			foreach (FontFamily family in new InstalledFontCollection().Families)
			{
				fonts.Add(family.Name);
			}
			return fonts;
		}

		/// <summary>
		/// A picture (icon, bitmap) kept in the editor's resources, by its file name.
		/// </summary>
		public static Stream getImage(string fileName)
		{
			// Returns null when the assembly has no resource by that full manifest name. The
			// caller owns the stream.
			return Assembly.GetExecutingAssembly().GetManifestResourceStream(fileName);
		}

		public static float Magnitude(PointF vector)
		{
			// For example, (3, 4) gives 5.
			return (float)Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
		}

		public static RectangleF RectFromCenter(PointF center, float radius)
		{
			// The square around the circle: centre (10, 10) with radius 5 gives (5, 5, 10, 10).
			return new RectangleF(center.X - radius, center.Y - radius, 2 * radius, 2 * radius);
		}
	}
}
