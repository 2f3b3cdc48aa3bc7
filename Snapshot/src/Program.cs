/*
 * Runs the ScreenShot form. "-p1234" sets m_CallerProcessID to 1234, a later -p wins, and a
 * non-number after -p throws.
 */
namespace ScreenShot
{
	using System;
	using System.Windows.Forms;

	public class Program
	{
		public static int m_CallerProcessID = 0;

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();

			foreach (string arg in args)
			{
				if (arg.StartsWith("-p"))
				{
					m_CallerProcessID = Convert.ToInt32(arg.Remove(0, 2));
				}
			}

			Application.Run(new ScreenShot());
		}
	}
}
