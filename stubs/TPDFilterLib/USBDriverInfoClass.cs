// Stand-in for TPDFilterLib's USBDriverInfoClass, which finds the pen's USB drive by its hardware ID (see README.md).
using System;

namespace TPDFilterLib
{
	public class USBDriverInfoClass
	{
		/// <summary>
		/// The folder that stands for the pen's USB drive, named by the setting PELLABEX_PEN_DRIVE;
		/// "" when none is set or it is not there (no pen plugged in).
		/// </summary>
		public string GetDriveLetterByHW_ID(string hardwareID)
		{
			string drive = Environment.GetEnvironmentVariable("PELLABEX_PEN_DRIVE");
			return !string.IsNullOrEmpty(drive) && System.IO.Directory.Exists(drive) ? drive : "";
		}
	}
}
