/*
 * Shows a fixed dialog that writes a chosen date and time to a binary configuration file on a USB
 * drive, and lets the user switch the interface language. One form instance is reached through
 * instance(), and the resource loader uses that instance to retitle controls. At construction the
 * saved language is read from the registry. An external about-dialog assembly is then loaded by
 * reflection to supply the language list, and the language menu and texts are built from it.
 * Language settings are written back to the current user's registry when the form closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Resources;


using Microsoft.Win32;

using Utility;
using TD.SandBar;

using TPDFilterLib;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// Single-instance form: the constructor is protected, so callers go through instance().
	/// </summary>
	public class PELLABEX_SAProp : System.Windows.Forms.Form
	{
		protected PELLABEX_SAProp()
		{
			// Set before anything else because loadResources ends in the loader's Load, which
			// calls instance(). Without this, instance() would see null and build another form
			// from inside this constructor, recursing under the same re-entrant lock.
			m_instance = this;
			InitializeComponent();
			// Must run before loadResources, because m_languageFile decides which resource set
			// Load applies.
			readRegistryValues();
			aboutDlgPath += "\\AboutDlgP1.dll";
			m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(aboutDlgPath);
			String[] getLanguagesArrayArgs = {"properties"};
			Type formDisplyType;
			object formDisply;
			MethodInfo getLanguagesArray;
			formDisplyType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
			formDisply = System.Activator.CreateInstance(formDisplyType);
			getLanguagesArray = formDisplyType.GetMethod("getLanguagesArray");
			// Each element is a language object from the external assembly; its properties are
			// read later by reflection (get_LangName, get_ResourceFile, get_IsRightToLeft). The
			// list must be filled before loadResources builds the menu from it.
			languagesArrayList = (ArrayList)getLanguagesArray.Invoke(formDisply, getLanguagesArrayArgs);
			loadResources();
		}

		public static PELLABEX_SAProp instance()
		{
			// Locks on the type so that concurrent first calls create only one form.
			lock(typeof(PELLABEX_SAProp))
			{
				if (m_instance == null)
					m_instance = new PELLABEX_SAProp();
				return m_instance;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Fixed bytes copied into the 15-byte header by WriteConfigFile.
		/// </summary>
		private static byte CfgCmd = 7;
		private static byte WordCount = 3;
		private static byte header1 = (byte)'\u0009';
		private static byte header2 = (byte)'1';		

		public System.Windows.Forms.DateTimePicker dateTimeClock;
		public System.Windows.Forms.Button btnSetClock;
		public System.Windows.Forms.TabControl tabMainProps;
		public System.Windows.Forms.TabPage tabRealTimeClock;
		public TD.SandBar.ToolBar toolBarTop;
		public TD.SandBar.DropDownMenuItem dropDownMenuItem1;
		public TD.SandBar.MenuButtonItem menuButtonAboutPellabex;
		public byte btFillPercent;
		public System.Windows.Forms.Label lblSetClockExplanation;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.GroupBox groupBox2;
		public TD.SandBar.MenuBarItem menuBarItemTools;
		public TD.SandBar.MenuButtonItem menuButtonItemSelectLanguage;

		private static PELLABEX_SAProp m_instance;
		private IResourceLoader m_ResourceLoader;
		public System.Windows.Forms.Label lbl1;
		public System.Windows.Forms.Label lbl3;
		public System.Windows.Forms.Label lbl2;
		public System.Windows.Forms.Label lbl4;
		public System.Windows.Forms.Button btnCancel;
		//keep track of our current language selection
		private TD.SandBar.MenuButtonItem currentLanguageButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.Container components = null;
		/// <summary>
		/// Loaded once in the constructor and reused for every reflective call into the
		/// about-dialog assembly.
		/// </summary>
		public System.Reflection.Assembly m_AboutDlgAsm = null;
		public ArrayList languagesArrayList;
		private AxTPDFilterLib.AxTPDFilter axTPDFilter1;
		public bool IsRightToLeft;
		public string messageboxConnectRecevier = "Please connect the Receiver to your computer and try again.";

		//-----------------------------------
		private String m_languageFile = "AboutDlgP1.Strings-properties-en";
		private String applicationName = "properties";
		private ArrayList languagesListButtons = new ArrayList();
		public String m_language = "English";
		private clsRegistry reg = new clsRegistry();
		/// <summary>
		/// Registry subkey, looked up under both CurrentUser and LocalMachine, that holds the
		/// Language and LanguageFile values.
		/// </summary>
		private String EPOSKEY =  "Software\\Pellabex Technologies\\DevicePropertiesP2";
		public String aboutDlgPath = Application.StartupPath;
		public string messageSuccessfully ="You have successfully set the new Date and Time. Please Unplug the USB Flash Drive safely from the USB port and turn it off.";
		public string messageNotSuccessfully ="Please try to set the Date and Time again.";

		public void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PELLABEX_SAProp));
			this.tabMainProps = new System.Windows.Forms.TabControl();
			this.tabRealTimeClock = new System.Windows.Forms.TabPage();
			this.lbl1 = new System.Windows.Forms.Label();
			this.lbl3 = new System.Windows.Forms.Label();
			this.lbl2 = new System.Windows.Forms.Label();
			this.lblSetClockExplanation = new System.Windows.Forms.Label();
			this.dateTimeClock = new System.Windows.Forms.DateTimePicker();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lbl4 = new System.Windows.Forms.Label();
			this.btnSetClock = new System.Windows.Forms.Button();
			this.toolBarTop = new TD.SandBar.ToolBar();
			this.menuBarItemTools = new TD.SandBar.MenuBarItem();
			this.menuButtonItemSelectLanguage = new TD.SandBar.MenuButtonItem();
			this.dropDownMenuItem1 = new TD.SandBar.DropDownMenuItem();
			this.menuButtonAboutPellabex = new TD.SandBar.MenuButtonItem();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.axTPDFilter1 = new AxTPDFilterLib.AxTPDFilter();
			this.tabMainProps.SuspendLayout();
			this.tabRealTimeClock.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axTPDFilter1)).BeginInit();
			this.SuspendLayout();
			// 
			// tabMainProps
			// 
			this.tabMainProps.Controls.Add(this.tabRealTimeClock);
			resources.ApplyResources(this.tabMainProps, "tabMainProps");
			this.tabMainProps.Name = "tabMainProps";
			this.tabMainProps.SelectedIndex = 0;
			// 
			// tabRealTimeClock
			// 
			this.tabRealTimeClock.BackColor = System.Drawing.SystemColors.Window;
			this.tabRealTimeClock.Controls.Add(this.lbl1);
			this.tabRealTimeClock.Controls.Add(this.lbl3);
			this.tabRealTimeClock.Controls.Add(this.lbl2);
			this.tabRealTimeClock.Controls.Add(this.lblSetClockExplanation);
			this.tabRealTimeClock.Controls.Add(this.dateTimeClock);
			this.tabRealTimeClock.Controls.Add(this.groupBox2);
			resources.ApplyResources(this.tabRealTimeClock, "tabRealTimeClock");
			this.tabRealTimeClock.Name = "tabRealTimeClock";
			// 
			// lbl1
			// 
			resources.ApplyResources(this.lbl1, "lbl1");
			this.lbl1.Name = "lbl1";
			// 
			// lbl3
			// 
			resources.ApplyResources(this.lbl3, "lbl3");
			this.lbl3.Name = "lbl3";
			// 
			// lbl2
			// 
			resources.ApplyResources(this.lbl2, "lbl2");
			this.lbl2.Name = "lbl2";
			this.lbl2.Click += new System.EventHandler(this.lbl2_Click);
			// 
			// lblSetClockExplanation
			// 
			resources.ApplyResources(this.lblSetClockExplanation, "lblSetClockExplanation");
			this.lblSetClockExplanation.Name = "lblSetClockExplanation";
			// 
			// dateTimeClock
			// 
			resources.ApplyResources(this.dateTimeClock, "dateTimeClock");
			this.dateTimeClock.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimeClock.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
			this.dateTimeClock.MinDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
			this.dateTimeClock.Name = "dateTimeClock";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lbl4);
			this.groupBox2.Controls.Add(this.btnSetClock);
			this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// lbl4
			// 
			resources.ApplyResources(this.lbl4, "lbl4");
			this.lbl4.Name = "lbl4";
			// 
			// btnSetClock
			// 
			resources.ApplyResources(this.btnSetClock, "btnSetClock");
			this.btnSetClock.Name = "btnSetClock";
			this.btnSetClock.Click += new System.EventHandler(this.btnSetClock_Click);
			// 
			// toolBarTop
			// 
			this.toolBarTop.AllowHorizontalDock = false;
			this.toolBarTop.AllowVerticalDock = false;
			this.toolBarTop.Guid = new System.Guid("fa4bebc6-c45e-4b56-8cfe-c0cba2fc5fa4");
			this.toolBarTop.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.menuBarItemTools,
																				this.dropDownMenuItem1});
			resources.ApplyResources(this.toolBarTop, "toolBarTop");
			this.toolBarTop.Name = "toolBarTop";
			// 
			// menuBarItemTools
			// 
			this.menuBarItemTools.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					  this.menuButtonItemSelectLanguage});
			this.menuBarItemTools.MdiWindowList = true;
			resources.ApplyResources(this.menuBarItemTools, "menuBarItemTools");
			// 
			// menuButtonItemSelectLanguage
			// 
			resources.ApplyResources(this.menuButtonItemSelectLanguage, "menuButtonItemSelectLanguage");
			// 
			// dropDownMenuItem1
			// 
			this.dropDownMenuItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					   this.menuButtonAboutPellabex});
			resources.ApplyResources(this.dropDownMenuItem1, "dropDownMenuItem1");
			// 
			// menuButtonAboutPellabex
			// 
			resources.ApplyResources(this.menuButtonAboutPellabex, "menuButtonAboutPellabex");
			this.menuButtonAboutPellabex.Activate += new System.EventHandler(this.menuButtonAboutPellabex_Activate_1);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// axTPDFilter1
			// 
			resources.ApplyResources(this.axTPDFilter1, "axTPDFilter1");
			this.axTPDFilter1.Name = "axTPDFilter1";
			this.axTPDFilter1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTPDFilter1.OcxState")));
			// 
			// PELLABEX_SAProp
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.axTPDFilter1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.toolBarTop);
			this.Controls.Add(this.tabMainProps);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PELLABEX_SAProp";
			this.Load += new System.EventHandler(this.PELLABEX_SAProp_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PELLABEX_SAProp_Closing);
			this.tabMainProps.ResumeLayout(false);
			this.tabRealTimeClock.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axTPDFilter1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Button Events

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The Closing handler saves as well, so the language settings are persisted however
			// the form is closed, Cancel included.
			saveRegistryValues();
			this.Close();
		}

		private void btnCancel_Click_1(object sender, System.EventArgs e)
		{
			this.Close();
		}

		public void menuButtonAboutPellabex_Activate(object sender, System.EventArgs e)
		{	
		}

		/// <summary>
		/// Any exception, such as a missing HardwareID.xml, lands in the catch, which appends the
		/// exception message to the failure text.
		/// </summary>
		public void btnSetClock_Click(object sender, System.EventArgs e)
		{
			try
			{
				DateTime myDateTime = dateTimeClock.Value;
				// The elapsed time since 1970-01-01 and the UTC tick count below only go to the
				// console; the file gets dateTimeClock.Value directly.
				DateTime previousDT = new DateTime(1970, 01, 01, 0, 0, 0, 0);

				// getting difference between previous and current datetime.
				TimeSpan diffDateTime = myDateTime.Subtract(previousDT);
				Console.WriteLine("TotalSeconds   =      {0}", diffDateTime.TotalSeconds);
				Console.WriteLine("TotalMilliSeconds   = {0}", diffDateTime.TotalMilliseconds);
				String TotalMilliSeconds = "Number of milliseconds elapsed =  " + diffDateTime.TotalMilliseconds;

				// Using the ticks property of the current time
				myDateTime = DateTime.UtcNow;
				long elapsedTicks = myDateTime.Ticks;
				Console.WriteLine("ticks count  = {0}", elapsedTicks);

				// Convert the current time to local time.
				myDateTime = myDateTime.ToLocalTime();

				// Get the path to the config file on the Flash Drive.
				HardwareIDXMLParser hardwareIDParser = new HardwareIDXMLParser(new FileStream(Application.StartupPath+"\\HardwareID.xml", FileMode.Open, FileAccess.Read));
				TPDFilterLib.USBDriverInfoClass usbDriverInfo = new USBDriverInfoClass();
				// An empty result means no listed hardware ID matched a drive, and the user is
				// asked to connect the receiver.
				String driveLetter = getDriveLetterByHW_ID(usbDriverInfo, hardwareIDParser.HardwareIDList);
				
				String path = "";
				
				if(driveLetter.Equals("") )
				{
					MessageBox.Show(this, messageboxConnectRecevier, "Device Properties", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
				else
				{
					if(!driveLetter.Trim().Equals("") )
						path =driveLetter;
					else
						path= driveLetter.Trim();

					// Removes a leading device-path prefix so that only the drive part remains
					// before the file name is appended.
					path = path.Replace(@"\\?\","");
					path = path +"\\"; 					
					path+="\\Pellabex.cfg";
					if (path != null)
					{
						if (WriteConfigFile(path, dateTimeClock.Value) )
						{
							MessageBox.Show(this, messageSuccessfully, "Device Properties", MessageBoxButtons.OK, MessageBoxIcon.Information );					
						}
						else
						{
							MessageBox.Show(this, messageNotSuccessfully, "Device Properties", MessageBoxButtons.OK, MessageBoxIcon.Information );					
						}
					}
				}
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(this, messageNotSuccessfully + "\n" + ex.Message, "Device Properties", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		/// <summary>
		/// Tries each hardware ID in list order and returns the first non-empty drive letter. An
		/// empty list, or one with no match, returns an empty string.
		/// </summary>
		private string getDriveLetterByHW_ID(USBDriverInfoClass usbDriverInfo, ArrayList hardwareIdList)
		{
			String driveLetter = "";
			for (int i = 0; i < hardwareIdList.Count; i++)
			{
				driveLetter = usbDriverInfo.GetDriveLetterByHW_ID((String)hardwareIdList[i]) ;
				if(! driveLetter.Equals("") )
					return driveLetter;
			}
			return driveLetter;
		}
		
		/// <summary>
		/// Writes the Config File
		/// </summary>
		/// <param name="pathToFile"> the path to the file to write the configurations.</param>
		public bool WriteConfigFile(String pathToFile, DateTime dt)
		{
			// Declared outside the try so that the catch can close it.
			FileStream fs = null;
			try
			{
				// OpenOrCreate opens an existing file at position 0, so the 204 bytes below
				// overwrite its start.
				fs = new FileStream(pathToFile, FileMode.OpenOrCreate);
				BinaryWriter writer = new BinaryWriter(fs);
				// Header layout: byte 0 holds CfgCmd, bytes 1–8 are zero, byte 9 holds WordCount,
				// bytes 10–12 are zero, and bytes 13 and 14 hold header1 and header2.
				byte[] configHeader = new byte[15];
				configHeader[0] = CfgCmd; //w3_cfg
				for (int i=1; i<=8;i++)
					configHeader[i] = 0;
				configHeader[9] = WordCount;
				configHeader[10] = 0;
				configHeader[11] = 0;
				configHeader[12] = 0;
				configHeader[13] = header1;
				configHeader[14] = header2;


				// time
				byte[] timeSettings = new byte[6];
				
				// The order is year, month, day, then second, minute and hour. For example,
				// 2024-03-05 14:30:07 gives the bytes 24, 3, 5, 7, 30, 14.
				timeSettings[0] = (byte)year2digits(dt.Year);
				timeSettings[1] = (byte)dt.Month;
				timeSettings[2] = (byte)dt.Day;

				timeSettings[3] = (byte)dt.Second;
				timeSettings[4] = (byte)dt.Minute;
				timeSettings[5] = (byte)dt.Hour;
	
				// 183 zero bytes pad the record to 15 + 6 + 183 = 204 bytes.
				byte[] descriptionString = new byte[183];
				writer.Write(configHeader);
				writer.Write(timeSettings);
				writer.Write(descriptionString);
				writer.Close();
				fs.Close();
				return true;
			}
			catch(Exception)
			{
				// On any failure the stream is closed if it was opened, and false selects the "not
				// successful" message.
				if (fs != null)
					fs.Close();
				return false;
			}
		}

		/// <summary>
		/// Reduces the year to two digits. For example, 2024 % 2000 = 24; 1999 % 2000 = 1999, which
		/// is 100 or more, so 1999 % 100 = 99; and 2100 gives 100, then 0.
		/// </summary>
		private int year2digits(int year4digits)
		{
			year4digits = year4digits % 2000;
			if (year4digits >= 100)
				year4digits = year4digits %100;
			return year4digits;
		}

		public void picBatteryStatus_Paint(object sender, PaintEventArgs e)
		{
		}

		public void menuButtonAboutPellabex_Activate_1(object sender, System.EventArgs e)
		{
			// The arguments are this form as owner, a flag, the current resource file and the
			// application name, passed in the order ShowAboutForm expects.
			Object[] showAboutFormArgs = {this, true, m_languageFile, "properties"};
			Type formDisplyType;
			object formDisply;
			MethodInfo showAboutForm;
			formDisplyType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
			formDisply = System.Activator.CreateInstance(formDisplyType);
			showAboutForm = formDisplyType.GetMethod("ShowAboutForm");
			showAboutForm.Invoke(formDisply, showAboutFormArgs);
		}

		public void btnCancel_Click(object sender, System.EventArgs e)
		{
			
			this.Close();
		}

		private void PELLABEX_SAProp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			saveRegistryValues();
		}
		#endregion
		#region Language Menu Methods
		/// <summary>
		/// Handler shared by every language menu button. It moves the check mark and looks up the
		/// language whose name equals the button text. It then passes that language's resource file
		/// to the loader, which does nothing if the file is unchanged. Exceptions are swallowed.
		/// </summary>
		private void tempMenuButton_Activate(object sender, System.EventArgs e)
		{
			try
			{
				MenuButtonItem languageButton = (MenuButtonItem)sender;			
				// Null until a button matching the saved language has been checked.
				if (currentLanguageButton != null)
					currentLanguageButton.Checked = false;
				languageButton.Checked = true;
				currentLanguageButton = languageButton;
				Type langType;
				object lang;

				MethodInfo vrmiGetLangProperty;

				langType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.LangType");
				langType.GetMethods();
				lang = System.Activator.CreateInstance(langType);
				IEnumerator i = languagesArrayList.GetEnumerator();
				while(i.MoveNext())
				{
					lang = i.Current;

					vrmiGetLangProperty = langType.GetMethod("get_LangName");

					string myLangName = (string)vrmiGetLangProperty.Invoke(lang, null);
					if( languageButton.Text.Equals(myLangName)) 
					{

						m_language = myLangName;

						vrmiGetLangProperty = langType.GetMethod("get_ResourceFile");

						m_languageFile = (string)vrmiGetLangProperty.Invoke(lang, null);
					}

				}
				// If no language matched, m_languageFile is unchanged and Load returns without
				// work.
				m_ResourceLoader.Load(m_languageFile);

			}
			catch(Exception )
			{
			}
		}
		#endregion
		#region Registry Methods
		/// <summary>
		/// A method to determine which root registry key holds our settings key.
		/// </summary>
		/// <returns>
		/// the current user or local machine root key, or null if the settings key is not found
		/// </returns>
		private RegistryKey prepareRegistry()
		{
			// Prefers CurrentUser. The opened subkey is closed at once, and only the root that
			// contains it is returned.
			RegistryKey myRegistry = null;
			RegistryKey myKey = Registry.CurrentUser;
			myRegistry = myKey.OpenSubKey(EPOSKEY);
			if (myRegistry == null)
			{
				RegistryKey myMachineRegistry = Registry.LocalMachine;
				myRegistry = myMachineRegistry.OpenSubKey(EPOSKEY);
				if(myRegistry == null )
				{
					return null;
				}
				else
				{
					myRegistry.Close();
					return Registry.LocalMachine;
				}
			}
			else
			{
				myRegistry.Close();
				return Registry.CurrentUser;
			}
		}


		
		private void readDefaults()
		{
			m_language = "English";
			m_languageFile = "AboutDlgP1.Strings-properties-en";
		}

		private void readRegistryValues()
		{
			RegistryKey myRegistry = prepareRegistry();

			if (myRegistry != null)
			{


				// Null or empty values fall back to English and its default resource file.
				m_language = reg.GetStringValue(myRegistry, EPOSKEY, "Language");
				if (m_language == null || m_language.Equals(""))
					m_language = "English";


				m_languageFile = reg.GetStringValue(myRegistry, EPOSKEY, "LanguageFile");
				if (m_languageFile == null || m_languageFile.Equals(""))
					m_languageFile = "AboutDlgP1.Strings-properties-en";
			}
			else 
			{
				// Used when neither registry root has the settings key.
				readDefaults();
			}
		}

		/// <summary>
		/// Inline function to test for hex digits.
		/// </summary>
		/// <param name="input">
		/// The string that we are going to test for valid hex digits in.
		/// </param>
		/// <returns>
		/// True if it is true and false if not.
		/// </returns>
		public static bool IsHexadecimal(string input) 
		{
			// An empty string passes, since there is no character to fail. For example, "1aF"
			// gives true and "1g" gives false.
			foreach (char c in input) 
			{
				if (!Uri.IsHexDigit(c)) return false;
			}
			return true;
		}
		
		private void saveRegistryValues()
		{
			// Always writes under CurrentUser, so after the first save prepareRegistry finds the
			// key there first.
			reg.SetStringValue(Registry.CurrentUser, EPOSKEY, "Language", m_language);
			reg.SetStringValue(Registry.CurrentUser, EPOSKEY, "LanguageFile", m_languageFile);
		}
		#endregion
		/// <summary>
		/// A simple method call used to load up the appropriate resources for the
		/// form such as the drop down menu and the about message.
		/// </summary>
		private void loadResources()
		{
			
			// The menu buttons are built before the loader applies the texts.
			setLanguagesButtons();
			m_ResourceLoader = new ResourceLoaderPELLABEX_SAProp();
			m_ResourceLoader.Load(m_languageFile);
		}

		/// <summary>
		/// A simple method to call to set the buttons on our language drop down menu.
		/// </summary>
		private void setLanguagesButtons()
		{
			// An exception stops the loop, leaving only the buttons added so far in the menu.
			try
			{
				Type langType;
				object lang;
        
				MethodInfo vrmiGetLangName;

				langType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.LangType");
				langType.GetMethods();
				lang = System.Activator.CreateInstance(langType);

				IEnumerator i = languagesArrayList.GetEnumerator();
				while(i.MoveNext())
				{
					lang = i.Current;

					vrmiGetLangName = langType.GetMethod("get_LangName");

					string myLangName = (string)vrmiGetLangName.Invoke(lang, null);
					TD.SandBar.MenuButtonItem languageButton = new MenuButtonItem(myLangName);
					this.languagesListButtons.Add(languageButton);
					this.menuButtonItemSelectLanguage.Items.Add(languageButton);

					// Finally add that event
					languageButton.Activate += new EventHandler(this.tempMenuButton_Activate);

					// Checks the button for the saved language and remembers it, so that the first
					// menu switch can uncheck it.
					if(myLangName.Equals(m_language) )
					{
						languageButton.Checked = true;
						currentLanguageButton = languageButton;
					}
					else
					{
						languageButton.Checked = false;
					}
				}
			}
			catch(Exception)
			{
			}
		}

		private void lbl2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void PELLABEX_SAProp_Load(object sender, System.EventArgs e)
		{
		
		}



	}
}
