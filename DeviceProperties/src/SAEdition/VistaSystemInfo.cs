using System;
using System.Runtime.InteropServices;

namespace WindowsEdition
{
	/// <summary>
	/// The code will tell us weather or not we are running on Vista or Longhorn server.
	/// </summary>
	/// 
	internal class VistaSystemInfo
	{
		/// <summary>
		/// Get's the Windows product type - such has Business, Home or Server.
		/// </summary>
		/// <returns>
		/// A ProductType enumeration value.
		/// </returns>
		public static ProductType GetProductType()
		{
			// API available with Longhorn operating system or greater.
			return GetProductType( 6, 0, 0, 0 );
		}
		/// <summary>
		/// Starts as NotVista, which is returned unchanged on non-NT platforms and on NT below
		/// major version 6.
		/// </summary>
		private static ProductType GetProductType( int osMajorVersion, int osMinorVersion, int spMajorVersion, int spMinorVersion )
		{
			ProductType productType = ProductType.NotVista;
			// Make sure we actually have Longhorn IL or greater.
			if( Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6 )
			{
				// GetProductInfo exists in Kernel32 only from version 6, so calling it on older
				// systems would throw EntryPointNotFoundException.
				NativeMethods.GetProductInfo(
					osMajorVersion, osMinorVersion,
					spMajorVersion, spMinorVersion,
					out productType );
			}
			return productType;
		}
		/// <summary>
		/// This internal class is what allows us to pull down the method signature.
		/// </summary>
		private class NativeMethods
		{
			/// <summary>
			/// The out enum marshals as a 32-bit integer, matching the native DWORD.
			/// </summary>
			[DllImport( "Kernel32.dll" )]
			internal static extern bool GetProductInfo(
				int osMajorVersion,
				int osMinorVersion,
				int spMajorVersion,
				int spMinorVersion,
				out ProductType edition);
		}
	}
}
