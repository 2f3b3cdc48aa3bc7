using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace PELLABEX.PELLABEXProperties
{
	public class CWIN32API
	{
		public const int SM_CXSCREEN = 0;
		public const int SM_CYSCREEN = 1;
		public const int SM_CXDOUBLECLK = 36;
		public const int SM_CYDOUBLECLK = 37;

		public const uint SW_NORMAL = 1;

		[DllImport ("shell32.dll")]
		public static extern IntPtr ExtractIcon(
			IntPtr hInst,
			string lpszExeFileName,
			int nIconIndex
			);

		[DllImport("Shell32.dll", EntryPoint="ExtractIconExW", ExactSpelling=true, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.StdCall)]
		public static extern int ExtractIconEx(
			string lpszFile,
			int nIconIndex,
			[Out, MarshalAs(UnmanagedType.LPArray, SizeConst=1)]
			IntPtr[] phIconLarge,
			[Out, MarshalAs(UnmanagedType.LPArray, SizeConst=1)]
			IntPtr[] phIconSmall,
			int nIcons
			);

		[DllImport("user32.dll", EntryPoint="DestroyIcon", SetLastError=true)]
		public static extern int DestroyIcon(IntPtr hIcon);

		[Serializable]
		[StructLayout(LayoutKind.Sequential)]
			public struct ShellExecuteInfo
		{
			public int Size;
			public uint Mask;
			public IntPtr hwnd;
			public string Verb;
			public string File;
			public string Parameters;
			public string Directory;
			public uint Show;
			public IntPtr InstApp;
			public IntPtr IDList;
			public string Class;
			public IntPtr hkeyClass;
			public uint HotKey;
			public IntPtr Icon;
			public IntPtr Monitor;
		}

		[DllImport("shell32.dll", SetLastError=true)]
		public static extern bool ShellExecuteEx(ref ShellExecuteInfo lpExecInfo);

		public static void OpenAs(string file)
		{
			ShellExecuteInfo Info= new ShellExecuteInfo();
			Info.Size = System.Runtime.InteropServices.Marshal.SizeOf(Info);
			Info.Verb = "openas";
			Info.File = file;
			Info.Show = SW_NORMAL;
			if (!ShellExecuteEx(ref Info))
				throw new Win32Exception();
		}

		public static System.Drawing.Icon ExtractIconFromExe(string file, bool large)
		{
			int iconCount = 0;
			IntPtr[] hDummy = new IntPtr[1] { IntPtr.Zero };
			IntPtr[] hIconEx = new IntPtr[1] { IntPtr.Zero };
			try
			{
				if (large)
					iconCount =
						ExtractIconEx(
						file,
						0,
						hIconEx,
						hDummy,
						1);
				else
					iconCount =
						ExtractIconEx(
						file,
						0,
						hDummy,
						hIconEx,
						1);

				if (iconCount > 0 && hIconEx[0] != IntPtr.Zero)
				{
					// Get first icon.
					return (System.Drawing.Icon)System.Drawing.Icon.FromHandle(hIconEx[0]).Clone();
				}
				else // No icons found.
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Could not extract icon", ex);
			}
			finally
			{
				// Release resources.
				foreach (IntPtr ptr in hIconEx)
					if (ptr != IntPtr.Zero)
						DestroyIcon(ptr);

				foreach (IntPtr ptr in hDummy)
					if (ptr != IntPtr.Zero)
						DestroyIcon(ptr);
			}
		}

		[DllImport("user32.dll", CharSet=CharSet.Unicode)]
		public static extern int FindWindow(
			String _WindowClassName,
			String _WindowName
			);

		[DllImport("User32.Dll")]
		public static extern bool PostMessage(
			IntPtr hWnd,
			uint msg,
			int wParam,
			int lParam
			);

		[DllImport("User32.Dll")]
		public static extern int GetSystemMetrics(
			int nIndex
			);
	}
}
