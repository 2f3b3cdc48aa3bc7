using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;
using TD.SandBar;

namespace PELLABEX.PELLABEXProperties
{
	/// <summary>
	/// The digital pen device manager: the receiver's mouse speed, the applications that the pen's
	/// wheel launches and the Tablet PC settings. The values come from the registry through
	/// CEPOSregistryValues (defaults in HKLM, the user's own in HKCU) and go back on Apply and OK.
	/// </summary>
	public class PELLABEXPropNew : System.Windows.Forms.Form
	{
		/// <summary>
		/// Registry values are read before the controls are filled from them. AboutDlgP1.dll must
		/// sit beside the executable. Its "properties" language list supplies objects later read
		/// through LangName, ResourceFile and IsRightToLeft, so the menu is built only after that
		/// list is loaded.
		/// </summary>
		protected PELLABEXPropNew()
		{
			m_instance = this;
			InitializeComponent();
			readRegistryValues();
			setControlsValues();
			m_AboutDlgAsm = Assembly.LoadFrom(Application.StartupPath + "\\AboutDlgP1.dll");
			Type formDisplyType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
			languagesArrayList = (ArrayList)formDisplyType.GetMethod("getLanguagesArray").Invoke(Activator.CreateInstance(formDisplyType), new object[] {"properties"});
			setLanguagesButtons();
		}

		/// <summary>
		/// One form per process, created under a type lock on the first call and returned on every
		/// later one.
		/// </summary>
		public static PELLABEXPropNew instance()
		{
			lock(typeof(PELLABEXPropNew))
			{
				if (m_instance == null)
					m_instance = new PELLABEXPropNew();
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

		public TD.SandBar.ToolBar toolBarTop;
		public TD.SandBar.MenuBarItem menuBarItemTools;
		public TD.SandBar.MenuButtonItem menuButtonItemSelectLanguage;
		public TD.SandBar.DropDownMenuItem dropDownMenuItem1;
		public TD.SandBar.MenuButtonItem menuButtonItem1;
		public TD.SandBar.MenuButtonItem menuButtonAboutPellabex;
		public System.Windows.Forms.TabControl tabMainProps;
		public System.Windows.Forms.TabPage tabWorkArea;
		public System.Windows.Forms.GroupBox groupBox4;
		public System.Windows.Forms.Label label6;
		public System.Windows.Forms.TrackBar trackBarSpeed;
		public System.Windows.Forms.Label label4;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox1;
		public System.Windows.Forms.TabPage tabWheel;
		public System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.Label label3;
		public System.Windows.Forms.RadioButton radioWheelTop;
		public System.Windows.Forms.Label lblTopApp;
		public System.Windows.Forms.PictureBox picTopApp;
		public System.Windows.Forms.TextBox txtTopApp;
		public System.Windows.Forms.Button btnBrowseWheelTop;
		public System.Windows.Forms.Button btnEditWheelTop;
		public System.Windows.Forms.Button btnRemoveWheelTop;
		public System.Windows.Forms.RadioButton radioWheelBottom;
		public System.Windows.Forms.Label lblBottomApp;
		public System.Windows.Forms.PictureBox picBottomApp;
		public System.Windows.Forms.TextBox txtBottomApp;
		public System.Windows.Forms.Button btnBrowseWheelBottom;
		public System.Windows.Forms.Button btnEditWheelBottom;
		public System.Windows.Forms.Button btnRemoveWheelBottom;
		public System.Windows.Forms.TabPage tabTabletPC;
		public System.Windows.Forms.GroupBox grpBoxTabletPC;
		public System.Windows.Forms.Label lblPenInputDev;
		public System.Windows.Forms.Label lblFlicks;
		public System.Windows.Forms.Label lblHWR;
		public System.Windows.Forms.Label lblInactiveZone;
		public System.Windows.Forms.Button btnResetDef;
		public System.Windows.Forms.Button btnOK;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Button btnApply;
		public System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.Container components = null;

		private static PELLABEXPropNew m_instance;
		private IResourceLoader m_ResourceLoader = new ResourceLoaderPELLABEXPropNew();
		private CEPOSregistryValues m_regValues = new CEPOSregistryValues();
		public System.Reflection.Assembly m_AboutDlgAsm = null;
		public ArrayList languagesArrayList;
		public String m_language = "English";
		private String m_languageFile = "AboutDlgP1.Strings-properties-en";
		public string restoreToDefault1 = "Do you really want to restore the default settings?\nThe driver process will be restarted.";
		public string restoreToDefault2 = "Restore the default settings?";
		public string restoringDefualt = "Restoring the default settings...\nStopping the driver process.";
		public string strInstallPdf = "Please install the PdfFriend application first";
		public string messageboxfileDoesNotExsit = "The specified application file does not exist";

		public void InitializeComponent()
		{
			this.toolBarTop = new TD.SandBar.ToolBar();
			this.menuBarItemTools = new TD.SandBar.MenuBarItem();
			this.menuButtonItemSelectLanguage = new TD.SandBar.MenuButtonItem();
			this.dropDownMenuItem1 = new TD.SandBar.DropDownMenuItem();
			this.menuButtonItem1 = new TD.SandBar.MenuButtonItem();
			this.menuButtonAboutPellabex = new TD.SandBar.MenuButtonItem();
			this.tabMainProps = new System.Windows.Forms.TabControl();
			this.tabWorkArea = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.trackBarSpeed = new System.Windows.Forms.TrackBar();
			this.label4 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.tabWheel = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.radioWheelTop = new System.Windows.Forms.RadioButton();
			this.lblTopApp = new System.Windows.Forms.Label();
			this.picTopApp = new System.Windows.Forms.PictureBox();
			this.txtTopApp = new System.Windows.Forms.TextBox();
			this.btnBrowseWheelTop = new System.Windows.Forms.Button();
			this.btnEditWheelTop = new System.Windows.Forms.Button();
			this.btnRemoveWheelTop = new System.Windows.Forms.Button();
			this.radioWheelBottom = new System.Windows.Forms.RadioButton();
			this.lblBottomApp = new System.Windows.Forms.Label();
			this.picBottomApp = new System.Windows.Forms.PictureBox();
			this.txtBottomApp = new System.Windows.Forms.TextBox();
			this.btnBrowseWheelBottom = new System.Windows.Forms.Button();
			this.btnEditWheelBottom = new System.Windows.Forms.Button();
			this.btnRemoveWheelBottom = new System.Windows.Forms.Button();
			this.tabTabletPC = new System.Windows.Forms.TabPage();
			this.grpBoxTabletPC = new System.Windows.Forms.GroupBox();
			this.lblPenInputDev = new System.Windows.Forms.Label();
			this.lblFlicks = new System.Windows.Forms.Label();
			this.lblHWR = new System.Windows.Forms.Label();
			this.lblInactiveZone = new System.Windows.Forms.Label();
			this.btnResetDef = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.tabMainProps.SuspendLayout();
			this.tabWorkArea.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).BeginInit();
			this.tabWheel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picTopApp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picBottomApp)).BeginInit();
			this.tabTabletPC.SuspendLayout();
			this.grpBoxTabletPC.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBarTop
			// 
			this.toolBarTop.AllowHorizontalDock = false;
			this.toolBarTop.AllowVerticalDock = false;
			this.toolBarTop.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																				this.menuBarItemTools,
																				this.dropDownMenuItem1});
			this.toolBarTop.Name = "toolBarTop";
			// 
			// menuBarItemTools
			// 
			this.menuBarItemTools.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					  this.menuButtonItemSelectLanguage});
			this.menuBarItemTools.Text = "&Tools";
			// 
			// menuButtonItemSelectLanguage
			// 
			this.menuButtonItemSelectLanguage.Text = "Select &Language";
			// 
			// dropDownMenuItem1
			// 
			this.dropDownMenuItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					   this.menuButtonItem1,
																					   this.menuButtonAboutPellabex});
			this.dropDownMenuItem1.Text = "&Help";
			// 
			// menuButtonItem1
			// 
			this.menuButtonItem1.Text = "Help Contents";
			this.menuButtonItem1.Activate += new System.EventHandler(this.menuButtonItem1_Activate);
			// 
			// menuButtonAboutPellabex
			// 
			this.menuButtonAboutPellabex.Text = "&About...";
			this.menuButtonAboutPellabex.Activate += new System.EventHandler(this.menuButtonAboutPellabex_Activate);
			// 
			// tabMainProps
			// 
			this.tabMainProps.Controls.Add(this.tabWorkArea);
			this.tabMainProps.Controls.Add(this.tabWheel);
			this.tabMainProps.Controls.Add(this.tabTabletPC);
			this.tabMainProps.Location = new System.Drawing.Point(8, 32);
			this.tabMainProps.Name = "tabMainProps";
			this.tabMainProps.SelectedIndex = 0;
			this.tabMainProps.Size = new System.Drawing.Size(424, 320);
			this.tabMainProps.TabIndex = 0;
			// 
			// tabWorkArea
			// 
			this.tabWorkArea.Controls.Add(this.groupBox4);
			this.tabWorkArea.Controls.Add(this.label1);
			this.tabWorkArea.Controls.Add(this.textBox1);
			this.tabWorkArea.Name = "tabWorkArea";
			this.tabWorkArea.TabIndex = 0;
			this.tabWorkArea.Text = "Receiver Settings";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Controls.Add(this.trackBarSpeed);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Location = new System.Drawing.Point(8, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(400, 80);
			this.groupBox4.TabIndex = 0;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Mouse Speed";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(12, 32);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(60, 20);
			this.label6.Text = "Slow";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// trackBarSpeed
			// 
			this.trackBarSpeed.LargeChange = 10;
			this.trackBarSpeed.Location = new System.Drawing.Point(76, 24);
			this.trackBarSpeed.Maximum = 60;
			this.trackBarSpeed.Minimum = 20;
			this.trackBarSpeed.Name = "trackBarSpeed";
			this.trackBarSpeed.Size = new System.Drawing.Size(248, 45);
			this.trackBarSpeed.SmallChange = 10;
			this.trackBarSpeed.TabIndex = 0;
			this.trackBarSpeed.TickFrequency = 10;
			this.trackBarSpeed.Value = 40;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(328, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(60, 20);
			this.label4.Text = "Fast";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 100);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 18);
			this.label1.Text = "Receiver Help";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(8, 120);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(400, 164);
			this.textBox1.TabIndex = 1;
			// 
			// tabWheel
			// 
			this.tabWheel.Controls.Add(this.groupBox1);
			this.tabWheel.Name = "tabWheel";
			this.tabWheel.TabIndex = 1;
			this.tabWheel.Text = "Wheel Settings";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.radioWheelTop);
			this.groupBox1.Controls.Add(this.lblTopApp);
			this.groupBox1.Controls.Add(this.picTopApp);
			this.groupBox1.Controls.Add(this.txtTopApp);
			this.groupBox1.Controls.Add(this.btnBrowseWheelTop);
			this.groupBox1.Controls.Add(this.btnEditWheelTop);
			this.groupBox1.Controls.Add(this.btnRemoveWheelTop);
			this.groupBox1.Controls.Add(this.radioWheelBottom);
			this.groupBox1.Controls.Add(this.lblBottomApp);
			this.groupBox1.Controls.Add(this.picBottomApp);
			this.groupBox1.Controls.Add(this.txtBottomApp);
			this.groupBox1.Controls.Add(this.btnBrowseWheelBottom);
			this.groupBox1.Controls.Add(this.btnEditWheelBottom);
			this.groupBox1.Controls.Add(this.btnRemoveWheelBottom);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(400, 218);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Custom Application Launch";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(376, 18);
			this.label3.Text = "Custom Application Launch";
			// 
			// radioWheelTop
			// 
			this.radioWheelTop.Location = new System.Drawing.Point(12, 44);
			this.radioWheelTop.Name = "radioWheelTop";
			this.radioWheelTop.Size = new System.Drawing.Size(90, 22);
			this.radioWheelTop.TabIndex = 0;
			this.radioWheelTop.Text = "Top";
			// 
			// lblTopApp
			// 
			this.lblTopApp.Location = new System.Drawing.Point(108, 47);
			this.lblTopApp.Name = "lblTopApp";
			this.lblTopApp.Size = new System.Drawing.Size(280, 18);
			this.lblTopApp.Text = "PowerPoint";
			// 
			// picTopApp
			// 
			this.picTopApp.Location = new System.Drawing.Point(12, 72);
			this.picTopApp.Name = "picTopApp";
			this.picTopApp.Size = new System.Drawing.Size(16, 16);
			this.picTopApp.TabStop = false;
			// 
			// txtTopApp
			// 
			this.txtTopApp.Location = new System.Drawing.Point(34, 70);
			this.txtTopApp.Name = "txtTopApp";
			this.txtTopApp.ReadOnly = true;
			this.txtTopApp.Size = new System.Drawing.Size(354, 20);
			this.txtTopApp.TabIndex = 1;
			// 
			// btnBrowseWheelTop
			// 
			this.btnBrowseWheelTop.Location = new System.Drawing.Point(148, 96);
			this.btnBrowseWheelTop.Name = "btnBrowseWheelTop";
			this.btnBrowseWheelTop.Size = new System.Drawing.Size(76, 24);
			this.btnBrowseWheelTop.TabIndex = 2;
			this.btnBrowseWheelTop.Text = "Browse...";
			this.btnBrowseWheelTop.Click += new System.EventHandler(this.btnBrowseWheelTop_Click);
			// 
			// btnEditWheelTop
			// 
			this.btnEditWheelTop.Location = new System.Drawing.Point(230, 96);
			this.btnEditWheelTop.Name = "btnEditWheelTop";
			this.btnEditWheelTop.Size = new System.Drawing.Size(76, 24);
			this.btnEditWheelTop.TabIndex = 3;
			this.btnEditWheelTop.Text = "&Edit";
			this.btnEditWheelTop.Click += new System.EventHandler(this.btnEditWheelTop_Click);
			// 
			// btnRemoveWheelTop
			// 
			this.btnRemoveWheelTop.Location = new System.Drawing.Point(312, 96);
			this.btnRemoveWheelTop.Name = "btnRemoveWheelTop";
			this.btnRemoveWheelTop.Size = new System.Drawing.Size(76, 24);
			this.btnRemoveWheelTop.TabIndex = 4;
			this.btnRemoveWheelTop.Text = "&Remove";
			this.btnRemoveWheelTop.Click += new System.EventHandler(this.btnRemoveWheelTop_Click);
			// 
			// radioWheelBottom
			// 
			this.radioWheelBottom.Location = new System.Drawing.Point(12, 130);
			this.radioWheelBottom.Name = "radioWheelBottom";
			this.radioWheelBottom.Size = new System.Drawing.Size(90, 22);
			this.radioWheelBottom.TabIndex = 5;
			this.radioWheelBottom.Text = "Bottom";
			// 
			// lblBottomApp
			// 
			this.lblBottomApp.Location = new System.Drawing.Point(108, 133);
			this.lblBottomApp.Name = "lblBottomApp";
			this.lblBottomApp.Size = new System.Drawing.Size(280, 18);
			this.lblBottomApp.Text = "Word";
			// 
			// picBottomApp
			// 
			this.picBottomApp.Location = new System.Drawing.Point(12, 158);
			this.picBottomApp.Name = "picBottomApp";
			this.picBottomApp.Size = new System.Drawing.Size(16, 16);
			this.picBottomApp.TabStop = false;
			// 
			// txtBottomApp
			// 
			this.txtBottomApp.Location = new System.Drawing.Point(34, 156);
			this.txtBottomApp.Name = "txtBottomApp";
			this.txtBottomApp.ReadOnly = true;
			this.txtBottomApp.Size = new System.Drawing.Size(354, 20);
			this.txtBottomApp.TabIndex = 6;
			// 
			// btnBrowseWheelBottom
			// 
			this.btnBrowseWheelBottom.Location = new System.Drawing.Point(148, 182);
			this.btnBrowseWheelBottom.Name = "btnBrowseWheelBottom";
			this.btnBrowseWheelBottom.Size = new System.Drawing.Size(76, 24);
			this.btnBrowseWheelBottom.TabIndex = 7;
			this.btnBrowseWheelBottom.Text = "Browse...";
			this.btnBrowseWheelBottom.Click += new System.EventHandler(this.btnBrowseWheelBottom_Click);
			// 
			// btnEditWheelBottom
			// 
			this.btnEditWheelBottom.Location = new System.Drawing.Point(230, 182);
			this.btnEditWheelBottom.Name = "btnEditWheelBottom";
			this.btnEditWheelBottom.Size = new System.Drawing.Size(76, 24);
			this.btnEditWheelBottom.TabIndex = 8;
			this.btnEditWheelBottom.Text = "&Edit";
			this.btnEditWheelBottom.Click += new System.EventHandler(this.btnEditWheelBottom_Click);
			// 
			// btnRemoveWheelBottom
			// 
			this.btnRemoveWheelBottom.Location = new System.Drawing.Point(312, 182);
			this.btnRemoveWheelBottom.Name = "btnRemoveWheelBottom";
			this.btnRemoveWheelBottom.Size = new System.Drawing.Size(76, 24);
			this.btnRemoveWheelBottom.TabIndex = 9;
			this.btnRemoveWheelBottom.Text = "&Remove";
			this.btnRemoveWheelBottom.Click += new System.EventHandler(this.btnRemoveWheelBottom_Click);
			// 
			// tabTabletPC
			// 
			this.tabTabletPC.Controls.Add(this.grpBoxTabletPC);
			this.tabTabletPC.Name = "tabTabletPC";
			this.tabTabletPC.TabIndex = 2;
			this.tabTabletPC.Text = "Tablet PC Settings";
			// 
			// grpBoxTabletPC
			// 
			this.grpBoxTabletPC.Controls.Add(this.lblPenInputDev);
			this.grpBoxTabletPC.Controls.Add(this.lblFlicks);
			this.grpBoxTabletPC.Controls.Add(this.lblHWR);
			this.grpBoxTabletPC.Controls.Add(this.lblInactiveZone);
			this.grpBoxTabletPC.Location = new System.Drawing.Point(8, 8);
			this.grpBoxTabletPC.Name = "grpBoxTabletPC";
			this.grpBoxTabletPC.Size = new System.Drawing.Size(400, 140);
			this.grpBoxTabletPC.TabIndex = 0;
			this.grpBoxTabletPC.TabStop = false;
			this.grpBoxTabletPC.Text = "Tablet PC Settings";
			// 
			// lblPenInputDev
			// 
			this.lblPenInputDev.Location = new System.Drawing.Point(12, 24);
			this.lblPenInputDev.Name = "lblPenInputDev";
			this.lblPenInputDev.Size = new System.Drawing.Size(376, 20);
			this.lblPenInputDev.Text = "Pen Input Device";
			// 
			// lblFlicks
			// 
			this.lblFlicks.Location = new System.Drawing.Point(12, 48);
			this.lblFlicks.Name = "lblFlicks";
			this.lblFlicks.Size = new System.Drawing.Size(376, 20);
			this.lblFlicks.Text = "Flicks";
			// 
			// lblHWR
			// 
			this.lblHWR.Location = new System.Drawing.Point(12, 72);
			this.lblHWR.Name = "lblHWR";
			this.lblHWR.Size = new System.Drawing.Size(376, 20);
			this.lblHWR.Text = "Handwriting Recognition";
			// 
			// lblInactiveZone
			// 
			this.lblInactiveZone.Location = new System.Drawing.Point(12, 96);
			this.lblInactiveZone.Name = "lblInactiveZone";
			this.lblInactiveZone.Size = new System.Drawing.Size(376, 32);
			this.lblInactiveZone.Text = "Release the pen tip when it enters the inactive zone";
			// 
			// btnResetDef
			// 
			this.btnResetDef.Location = new System.Drawing.Point(8, 364);
			this.btnResetDef.Name = "btnResetDef";
			this.btnResetDef.Size = new System.Drawing.Size(124, 26);
			this.btnResetDef.TabIndex = 1;
			this.btnResetDef.Text = "Restore Defaults";
			this.btnResetDef.Click += new System.EventHandler(this.btnResetDef_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(194, 364);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 26);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(275, 364);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(356, 364);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 26);
			this.btnApply.TabIndex = 4;
			this.btnApply.Text = "&Apply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Programs (*.exe)|*.exe|All Files (*.*)|*.*";
			// 
			// PELLABEXPropNew
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(440, 400);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnResetDef);
			this.Controls.Add(this.tabMainProps);
			this.Controls.Add(this.toolBarTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PELLABEXPropNew";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PELLABEX Digital Pen Device Manager";
			this.tabMainProps.ResumeLayout(false);
			this.tabWorkArea.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarSpeed)).EndInit();
			this.tabWheel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picTopApp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picBottomApp)).EndInit();
			this.tabTabletPC.ResumeLayout(false);
			this.grpBoxTabletPC.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Button Events

		/// <summary>
		/// Closes only after the controls pass validation and are saved; a missing application file
		/// keeps the dialog open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (getControlsValues())
			{
				m_regValues.SaveUserValues();
				this.Close();
			}
		}

		/// <summary>
		/// Closes without writing; anything already saved by Apply stays in HKCU.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if (getControlsValues())
				m_regValues.SaveUserValues();
		}

		/// <summary>
		/// Defaults are copied into the User fields and written to HKCU before the controls are
		/// refreshed from them. Answering No changes nothing.
		/// </summary>
		private void btnResetDef_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, restoreToDefault1, restoreToDefault2, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			MessageBox.Show(this, restoringDefualt, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			m_regValues.CopyDefaultValues2User();
			m_regValues.SaveUserValues();
			setControlsValues();
		}

		private void btnBrowseWheelTop_Click(object sender, System.EventArgs e)
		{
			browseApplication(txtTopApp, picTopApp);
		}

		private void btnBrowseWheelBottom_Click(object sender, System.EventArgs e)
		{
			browseApplication(txtBottomApp, picBottomApp);
		}

		private void btnEditWheelTop_Click(object sender, System.EventArgs e)
		{
			editApplication(txtTopApp);
		}

		private void btnEditWheelBottom_Click(object sender, System.EventArgs e)
		{
			editApplication(txtBottomApp);
		}

		/// <summary>
		/// An empty path clears the text and icon; on save it leaves that wheel application list
		/// empty.
		/// </summary>
		private void btnRemoveWheelTop_Click(object sender, System.EventArgs e)
		{
			showApplication("", txtTopApp, picTopApp);
		}

		private void btnRemoveWheelBottom_Click(object sender, System.EventArgs e)
		{
			showApplication("", txtBottomApp, picBottomApp);
		}

		private void menuButtonItem1_Activate(object sender, System.EventArgs e)
		{
			string userGuide = Application.StartupPath + "\\Digital_PenMouse_UserGuide.pdf";
			if (!File.Exists(userGuide))
			{
				MessageBox.Show(this, messageboxfileDoesNotExsit, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			try
			{
				// Opening the PDF through the shell throws Win32Exception when no program handles
				// it, which is reported as a missing PDF reader.
				System.Diagnostics.Process.Start(userGuide);
			}
			catch (Win32Exception)
			{
				MessageBox.Show(this, strInstallPdf, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void menuButtonAboutPellabex_Activate(object sender, System.EventArgs e)
		{
			// The current language file is passed so the About box uses the language picked in the
			// menu.
			Type formDisplyType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
			formDisplyType.GetMethod("ShowAboutForm").Invoke(Activator.CreateInstance(formDisplyType), new object[] {this, true, m_languageFile, "properties"});
		}
		#endregion
		#region Wheel Applications

		private void browseApplication(TextBox txtApp, PictureBox picApp)
		{
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
				showApplication(openFileDialog1.FileName, txtApp, picApp);
		}

		/// <summary>
		/// The field stays editable until showApplication runs again; the typed path is checked by
		/// applicationExists on OK or Apply.
		/// </summary>
		private void editApplication(TextBox txtApp)
		{
			txtApp.ReadOnly = false;
			txtApp.Focus();
			txtApp.SelectAll();
		}

		/// <summary>
		/// Shows the application's path and its icon; the icon comes from the shell (CWIN32API).
		/// </summary>
		private void showApplication(string path, TextBox txtApp, PictureBox picApp)
		{
			txtApp.Text = path;
			txtApp.ReadOnly = true;
			// The previous bitmap is disposed before it is replaced; an empty or missing path
			// leaves no icon.
			if (picApp.Image != null)
				picApp.Image.Dispose();
			picApp.Image = null;
			if (!File.Exists(path))
				return;
			try
			{
				// ToBitmap makes a separate bitmap, so the icon can be disposed here; an
				// ApplicationException only leaves the icon blank.
				using (Icon icon = CWIN32API.ExtractIconFromExe(path, false))
					if (icon != null)
						picApp.Image = icon.ToBitmap();
			}
			catch (ApplicationException)
			{
			}
		}

		/// <summary>
		/// An application path that was edited by hand must name an existing file.
		/// </summary>
		private bool applicationExists(TextBox txtApp)
		{
			// An empty path means no application and is accepted. Otherwise the user is sent to
			// the Wheel tab with focus on the field.
			if (txtApp.Text.Equals("") || File.Exists(txtApp.Text))
				return true;
			MessageBox.Show(this, messageboxfileDoesNotExsit, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			tabMainProps.SelectedTab = tabWheel;
			txtApp.Focus();
			return false;
		}

		private void setApplication(ArrayList apps, string path)
		{
			// The list holds at most one path; an empty path leaves it empty.
			apps.Clear();
			if (!path.Equals(""))
				apps.Add(path);
		}
		#endregion
		#region Registry Methods

		/// <summary>
		/// The user's own values when HKCU holds them, else the defaults from HKLM.
		/// </summary>
		private void readRegistryValues()
		{
			// Defaults are always read first, since CopyDefaultValues2User copies from them.
			// Without a chipset key under HKCU the user values start as the defaults.
			m_regValues.ReadDefaultPELLABEXValues();
			if (m_regValues.prepareChipSetRegistry() == Registry.CurrentUser)
				m_regValues.ReadUserPELLABEXValues();
			else
				m_regValues.CopyDefaultValues2User();
		}

		private void setControlsValues()
		{
			// TrackBar.Value throws outside Minimum..Maximum, so the stored value is clamped to
			// 20..60 and then truncated: -1 gives 20, 75 gives 60, 45.7 gives 45.
			trackBarSpeed.Value = (int)Math.Min(Math.Max(m_regValues.UserStSensitivity, trackBarSpeed.Minimum), trackBarSpeed.Maximum);
			// Neither radio is checked when DefaultApp is neither AppCustom4 nor AppCustom5.
			radioWheelTop.Checked = m_regValues.UserDefaultApp == (int)GlobalDefines.PELLABEXAppsIndexes.AppCustom4;
			radioWheelBottom.Checked = m_regValues.UserDefaultApp == (int)GlobalDefines.PELLABEXAppsIndexes.AppCustom5;
			// Only the first entry of each list is shown, and saving writes back just that one.
			showApplication(m_regValues.UserApps4.Count > 0 ? (string)m_regValues.UserApps4[0] : "", txtTopApp, picTopApp);
			showApplication(m_regValues.UserApps5.Count > 0 ? (string)m_regValues.UserApps5[0] : "", txtBottomApp, picBottomApp);
		}

		private bool getControlsValues()
		{
			// Both paths are checked before any field is written, so a failed check leaves
			// m_regValues unchanged.
			if (!applicationExists(txtTopApp) || !applicationExists(txtBottomApp))
				return false;
			m_regValues.UserStSensitivity = trackBarSpeed.Value;
			// With neither radio checked, DefaultApp keeps its previous value.
			if (radioWheelTop.Checked)
				m_regValues.UserDefaultApp = (int)GlobalDefines.PELLABEXAppsIndexes.AppCustom4;
			else if (radioWheelBottom.Checked)
				m_regValues.UserDefaultApp = (int)GlobalDefines.PELLABEXAppsIndexes.AppCustom5;
			setApplication(m_regValues.UserApps4, txtTopApp.Text);
			setApplication(m_regValues.UserApps5, txtBottomApp.Text);
			return true;
		}
		#endregion
		#region Language Menu Methods

		/// <summary>
		/// One button under Select Language for each language of AboutDlgP1's properties list.
		/// </summary>
		private void setLanguagesButtons()
		{
			foreach (object lang in languagesArrayList)
			{
				MenuButtonItem languageButton = new MenuButtonItem((string)lang.GetType().GetProperty("LangName").GetValue(lang, null));
				languageButton.Checked = languageButton.Text.Equals(m_language);
				languageButton.Activate += new EventHandler(this.languageButton_Activate);
				this.menuButtonItemSelectLanguage.Items.Add(languageButton);
			}
		}

		private void languageButton_Activate(object sender, System.EventArgs e)
		{
			// The button's menu position indexes languagesArrayList. This holds because the
			// buttons are added in list order and the menu has no other items.
			object lang = languagesArrayList[menuButtonItemSelectLanguage.Items.IndexOf((MenuButtonItem)sender)];
			foreach (MenuButtonItem languageButton in menuButtonItemSelectLanguage.Items)
				languageButton.Checked = languageButton == sender;
			m_language = ((MenuButtonItem)sender).Text;
			m_languageFile = (string)lang.GetType().GetProperty("ResourceFile").GetValue(lang, null);
			m_ResourceLoader.Load(m_languageFile);
			this.RightToLeft = (bool)lang.GetType().GetProperty("IsRightToLeft").GetValue(lang, null) ? RightToLeft.Yes : RightToLeft.No;
		}
		#endregion
	}
}
