using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using System.Reflection;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// ResourceLoader is the class that is solely responsible for dynamically updating the local resources on the fly
	/// based on a new selected language selection.
	/// 
	/// The load method uses the selected language resource file to update all
	/// UI components with the appropriate localized translations for label items.
	/// 
	/// Load Method Details:
	///		1 - The first thing we do is make sure that our currently loaded languagefile is not the
	///			same as the param we are passed in.
	///			
	/// </summary>
	/// 
	public class ResourceLoaderPELLABEX_SAProp:IResourceLoader
	{
        public System.Reflection.Assembly m_AboutDlgAsm = null;
		private String CurrentlanguageFile= "AboutDlgP1.Strings-properties-en";

		public ResourceLoaderPELLABEX_SAProp()
		{
			
		}

		public void setLanguageFile(String languageFile)
		{
			CurrentlanguageFile = languageFile;
		}

		public String getLanguageFile()
		{
			return CurrentlanguageFile;
		}

		/// <summary>
		/// Same contract as the other loader: true when unchanged or fully reloaded, false with a
		/// console message on any exception.
		/// </summary>
		public Boolean Load(String newLanguageFile)
		{
			try
			{
				// only reload when the requested language differs from the current one.
				if (! CurrentlanguageFile.Equals(newLanguageFile) )
				{
					string aboutDlgPath = Application.StartupPath;
			
					aboutDlgPath += "\\AboutDlgP1.dll";
					m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(aboutDlgPath);

					Type aboutDlgType;
					aboutDlgType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
          
					ResourceManager rm = new ResourceManager(newLanguageFile, Assembly.GetAssembly(aboutDlgType));
					// Key lookups here ignore case; the other loader leaves case significant.
					rm.IgnoreCase = true;

				PELLABEX_SAProp.instance().Text = rm.GetString("AppName");
				PELLABEX_SAProp.instance().menuBarItemTools.Text = rm.GetString("toolsMenu");
				PELLABEX_SAProp.instance().menuButtonItemSelectLanguage.Text = rm.GetString("selectLanguage");
				PELLABEX_SAProp.instance().dropDownMenuItem1.Text = rm.GetString("helpMenu");
				PELLABEX_SAProp.instance().menuButtonAboutPellabex.Text = rm.GetString("about");

				PELLABEX_SAProp.instance().tabRealTimeClock.Text = rm.GetString("tabRealTimeClock");
				PELLABEX_SAProp.instance().groupBox2.Text = rm.GetString("setDateTime");
				PELLABEX_SAProp.instance().lblSetClockExplanation.Text= rm.GetString("labelHeading");
				PELLABEX_SAProp.instance().lbl1.Text= rm.GetString("label1");
				PELLABEX_SAProp.instance().lbl2.Text= rm.GetString("label2");
				PELLABEX_SAProp.instance().lbl3.Text= rm.GetString("label3");
				PELLABEX_SAProp.instance().lbl4.Text= rm.GetString("label4");
				PELLABEX_SAProp.instance().btnSetClock.Text = rm.GetString("buttonSetClock");
				PELLABEX_SAProp.instance().btnOK.Text = rm.GetString("buttonOK");
				PELLABEX_SAProp.instance().btnCancel.Text = rm.GetString("buttonCancel");
				PELLABEX_SAProp.instance().messageSuccessfully=rm.GetString("messageSuccessfully");
				PELLABEX_SAProp.instance().messageboxConnectRecevier =rm.GetString("messageConnectReceiver");
				PELLABEX_SAProp.instance().messageNotSuccessfully=rm.GetString("messageNotSuccessfully");

				aboutDlgType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.LangType");
				aboutDlgType.GetMethods();
				object lang = System.Activator.CreateInstance(aboutDlgType);
				// Each entry must be an AboutDlgP1 LangType, whose ResourceFile and IsRightToLeft
				// properties are read by reflection. A null ResourceFile or an object of another
				// type throws into the catch.
				System.Collections.IEnumerator i = PELLABEX_SAProp.instance().languagesArrayList.GetEnumerator();
				while(i.MoveNext())
				{
					lang = i.Current;

					MethodInfo vrmiGetResourceFile;

					MethodInfo	vrmiGetIsRightToLeft;

					vrmiGetResourceFile = aboutDlgType.GetMethod("get_ResourceFile");
					
					string resourceFile = (string)vrmiGetResourceFile.Invoke(lang, null);

					// retrieve it for Right to Left
					vrmiGetIsRightToLeft = aboutDlgType.GetMethod("get_IsRightToLeft");
				
					bool rightToLeftResourceFile = (bool)vrmiGetIsRightToLeft.Invoke(lang, null);

					// Only the first entry whose resource file equals the new name sets the layout
					// direction. When no entry matches, the direction stays as it was while the
					// strings still change.
					if (resourceFile.Equals(newLanguageFile) )
					{

						//clear the right to left flags then check to see if this one is right to left
						if(rightToLeftResourceFile)
						{
							setRightToLeft(RightToLeft.Yes);
							PELLABEX_SAProp.instance().IsRightToLeft = true;
							break;
						}
						else
						{
							//else if this language is not right to left then we need to clear the 
							//right to left flags.
							setRightToLeft(RightToLeft.No);
							PELLABEX_SAProp.instance().IsRightToLeft = false;
							break;
						}



					}
				}
				// Stored after the strings and the direction are applied, so a failure anywhere
				// above keeps the old name and permits a retry.
				CurrentlanguageFile = newLanguageFile;
				rm.ReleaseAllResources();
			}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sets the direction explicitly on these controls and then on the form itself. Other
		/// controls follow the form only while their RightToLeft is Inherit.
		/// </summary>
		private void setRightToLeft(RightToLeft toSet)
		{
		
			PELLABEX_SAProp.instance().toolBarTop.RightToLeft =toSet;
			PELLABEX_SAProp.instance().groupBox2.RightToLeft =toSet;
			PELLABEX_SAProp.instance().tabMainProps.RightToLeft =toSet;
			PELLABEX_SAProp.instance().tabRealTimeClock.RightToLeft =toSet;
			
			PELLABEX_SAProp.instance().dateTimeClock.RightToLeft =toSet;
			PELLABEX_SAProp.instance().btnSetClock.RightToLeft =toSet;

			PELLABEX_SAProp.instance().RightToLeft =toSet;
		}
	}
}
