namespace PenInkEditor
{
	using System;
	using System.Collections;
	using System.Reflection;
	using System.Windows.Forms;
	using Microsoft.Win32;

	/// <summary>
	/// The product this installation is, and what follows from it: its registry key, user guide, and the
	/// AboutDlgP1 library (language list, string tables, splash screen, About dialog) loaded from the exe's folder.
	/// </summary>
	public class ProductInfo
	{
		public enum PRODUCT_NUMBER : short
		{
			PRODUCT_ELITOUCH_REAL = 0,	// the pen's points arrive in real time from the receiver on the page
			PRODUCT2 = 1,				// the pen keeps its points in its own memory, read from its USB drive
		}

		/// <summary>
		/// The installation setting that names the product: HKLM\Software\Pellabex Technologies, value Product.
		/// </summary>
		public const string INSTALL_KEY = @"Software\Pellabex Technologies";

		public static PRODUCT_NUMBER m_ProductNumber = PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL;
		public static Assembly m_AboutDlgAsm;
		public static ArrayList languagesArrayList;
		public static string splashScreen = "PELLABEX.SplashScreen.SplashScreenPenInk";
		public static string langType = "PELLABEX.AboutDlgP1.LangType";
		public static string cFormDisplay = "PELLABEX.AboutDlgP1.CFormDisply";
		public static string appNameForAbout = "penink";

		private static string m_EPOSKEY = @"Software\Pellabex Technologies\PenInkEditor";
		private static string m_userGuide = @"\Digital_PenMouse_UserGuide.pdf";

		public static string EPOSKEY
		{
			get { return m_EPOSKEY; }
			set { m_EPOSKEY = value; }
		}

		public static string m_languageFile
		{
			get { return "AboutDlgP1.Strings-penink-en"; }
		}

		public static string userGuide
		{
			get { return m_userGuide; }
			set { m_userGuide = value; }
		}

		/// <summary>
		/// Reads which product is installed and loads the AboutDlgP1 library with the editor's languages.
		/// </summary>
		public static void setCurrentProduct()
		{
			global::Utility.clsRegistry reg = new global::Utility.clsRegistry();
			// The Product DWORD is cast straight to the enum: 0 is the real-time receiver, 1 the
			// pen with its own memory.
			m_ProductNumber = (PRODUCT_NUMBER)reg.GetDWORDValue(Registry.LocalMachine, INSTALL_KEY, "Product");
			if (m_ProductNumber == PRODUCT_NUMBER.PRODUCT2)
			{
				// This must happen before anything reads EPOSKEY or userGuide, or the first
				// product's settings and guide are used.
				EPOSKEY = @"Software\Pellabex Technologies\PenInkEditorP2";
				userGuide = @"\PenInkEditor_UserGuide.pdf";
			}
			// Every ResourceManager in the dialogs and loaders reads from this assembly, so this
			// method must run before any language is loaded.
			m_AboutDlgAsm = Assembly.LoadFrom(Application.StartupPath + "\\AboutDlgP1.dll");
			Type t = m_AboutDlgAsm.GetType(cFormDisplay);
			object cFormDisply = Activator.CreateInstance(t);
			// LangType and its getters are known only through the loaded library, so they are
			// reached by reflection. ResourceLoaderForm1 walks this list to find each language's
			// direction.
			languagesArrayList = (ArrayList)t.GetMethod("getLanguagesArray").Invoke(cFormDisply, new object[] { appNameForAbout });
		}
	}
}
