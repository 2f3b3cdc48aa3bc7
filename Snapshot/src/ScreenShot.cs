/*
 * Captures the desktop into a window where the user can draw pen, highlighter and eraser ink over
 * the picture, crop it, and then copy, save, print or email the result. At construction a helper
 * assembly is loaded and settings are read from the registry, or from hard-coded defaults; that
 * step builds the width and colour menus and the language list. The Load event then captures the
 * screen and installs the image as the background of the ink control's only page. The tool methods
 * turn the shared width and colour fields into the control's stylus mode. Cropping runs as a small
 * state machine across the crop button and the three mouse handlers, and every output path renders
 * the page through GetScribbleImage.
 */
namespace ScreenShot
{
	using System;
	using System.IO;
	using System.Collections;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using Agilix.Ink;
	using Agilix.Ink.Scribble;
	using Microsoft.Ink;
	using TD.SandBar;
	using TD.Eyefinder;
	using Agilix.Ink.Dialogs;

	public class ScreenShot : System.Windows.Forms.Form
	{
		#region Declarations
			/// <summary>
			/// Not read anywhere in this class.
			/// </summary>
			private const double  PixelToMilimiterConst = 0.3185;

			/// <summary>
			/// Base name for the temporary file that is attached to an email; a timestamp and
			/// ".jpg" are appended to it.
			/// </summary>
			public string defaultFileName = "Snapshot";
															   
			private enum TOOL : short
			{
				PEN = 0,
				MARKER,
				ERASER,
				CAPTURE
			};
			private enum STATE  : short
			{
				NORMAL = 0,
				EMAIL,
				PRINT
			};
		
			/// <summary>
			/// Registry path for the saved settings. prepareRegistry looks for it under the current
			/// user first and the local machine second, while saveRegistryValues always writes
			/// under the current user.
			/// </summary>
			private string EPOSKEY = @"Software\Pellabex Technologies\Snapshot";
			private Utility.clsRegistry reg = new Utility.clsRegistry();
			private string m_languageFile = "AboutDlgP1.Strings-snapshot-en";
			public string m_language = "English";

			/// <summary>
			/// Both start as stand-alone items so they are never null; createColorMenu swaps in the
			/// menu entry whose colour matches, and if no entry matches the stand-alone item is
			/// kept.
			/// </summary>
			welleZa.ColorMenuItem penColorMenuItem = new welleZa.ColorMenuItem();
			welleZa.ColorMenuItem markerColorMenuItem = new welleZa.ColorMenuItem();
		  

			/// <summary>
			/// Only an initial value: readRegistryValues or readDefaults overwrites it during
			/// construction, before any menu reads it.
			/// </summary>
			short inkWidth = 30;

			private Agilix.Ink.Dialogs.About aboutForm = new Agilix.Ink.Dialogs.About();
			
			private System.ComponentModel.IContainer components;
			public string appName = "SnapShot";
			private System.Collections.ArrayList languagesListButtons = new ArrayList();
			 
		//tooltips
			public string penTooltip = "Pen";
			public string markerTooltip = "Marker";
			public string eraserTooltip = "Eraser";
			public string colorTooltip = "Color";
			public string toolsTooltip = "Tools";
			public string helpTooltip = "Help";
			public string undoTooltip = "Undo";
			public string redoTooltip = "Redo";
			public string emailTooltip = "Email";
			public string captureTooltip = "Capture";
			public string closeTooltip = "Close";
			public string messageInstallPDF = "In order to view Help file please install Acrobat Reader!";
			public string messageCloseApp = "Do you really want to close this application?";
			public string messageboxfileDoesNotExsit ="The file does not exist";
			public string printTooltip = "Print";
			public string saveToolTipText = "Save as";
			public string exitMessage    = "Do you really want to exit";
			public string strSavePicture = "Would you like to save this picture?";
			public string strSaveAs      = "Save As";
			public string strCopy = "Copy";

			private TD.SandBar.ToolBar MainToolbar;
			private TD.SandBar.ButtonItem bFullScreen;
			 
			public TD.SandBar.DropDownMenuItem dropDownMenuItem1;
			private TD.SandBar.MenuButtonItem menuButtonItem1;
			private TD.SandBar.DropDownMenuItem toolBarButtonMarker;
			private TD.SandBar.DropDownMenuItem toolBarButtonEraser;

			public TD.SandBar.DropDownMenuItem dropDownMenuItemColors2;
			private TD.SandBar.ButtonItem  UndoBTN;
			private TD.SandBar.ButtonItem RedoBTN;
			private Agilix.Ink.Scribble.Scribble SnapShotScribble;
			private TD.SandBar.ButtonItem SendMail;
			/// <summary>
			/// Cleared once the first capture in ScreenShot_Load has finished.
			/// </summary>
			private bool FirstTime = true;
			private TD.SandBar.ButtonItem bSave;
			private System.Windows.Forms.SaveFileDialog SaveFile;
			private Agilix.Ink.PenMode fPenMode;
			private string userGuideFile;
			public TD.SandBar.DropDownMenuItem menuButtonItemSelectLanguageRoot;
			public TD.SandBar.MenuButtonItem menuButtonItemSelectLanguage;
			
			public TD.SandBar.DropDownMenuItem dropDownMenuItemHelp;
			public TD.SandBar.MenuButtonItem menuButtonItemHelp;
			public TD.SandBar.MenuButtonItem menuButtonItemAbout;

			public ButtonItem buttonItemClose;

			private bool IsInUndo  = false;
			private Image picture  = null;

			/// <summary>
			/// Drag anchor and last drag point in form client coordinates; an X of -1 in ptLast
			/// means no rubber-band frame is on screen yet.
			/// </summary>
			private Point ptOriginal = new Point();
			private Point ptLast     = new Point();
			/// <summary>
			/// Selection rectangle; it holds screen coordinates while dragging and is converted to
			/// picture pixels on mouse-up.
			/// </summary>
			private Rectangle CropRect   = new Rectangle();
			/// <summary>
			/// Ratio of the ink control's client size to the picture size, set by UpdateScale and
			/// used as the overlay's view scale.
			/// </summary>
			private double XS = 1, YS = 1; 
			
			public ButtonItem buttonPrint;
			private System.Drawing.Printing.PrintDocument PrintDoc;
			private ButtonItem buttonItem1;
			private Timer UndoRedoCheckTimer;

			private welleZa.WidthMenuItem widthMenuItem;
			private System.Drawing.Color inkColor;
			private System.Drawing.Color markerColor;
			private System.Windows.Forms.Panel backPanel;
			public ButtonItem bCrop;
			private int printQuality = 100;
			private TD.Eyefinder.DocumentPresentation documentPresentation1;
			private welleZa.WidthMenuItem markerWidthMenuItem;
			private welleZa.WidthMenuItem eraserWidthMenuItem;
			private welleZa.ColorMenuItem colorMenuItem;

			private welleZa.ColorMenu colorMenu;
			private SandBarManager SanbBarManage;
			private ToolBarContainer leftSandBarDock;
			private ToolBarContainer rightSandBarDock;
			private ToolBarContainer bottomSandBarDock;
			private ToolBarContainer topSandBarDock;
			private welleZa.WidthMenu widthMenu;
			private welleZa.WidthMenu markerWidthMenu;
			private welleZa.WidthMenu eraserWidthMenu;
			private short markerWidth;
			private short eraserWidth;
			public DropDownMenuItem toolBarButtonPen;
			public ButtonItem buttonEmail;
			private ToolStripSeparator toolStripSeparator1;
			public ContextMenuStrip SnapContextmenue;
			public ToolStripMenuItem copyItemIT;
			public ToolStripMenuItem saveAsIT;
			public ToolStripMenuItem emailIT;
			public ToolStripMenuItem PrintIT;
			public ButtonItem buttonItemCapture;
			public ButtonItem Copy;
			private Timer FocusTimer;
			/// <summary>
			/// Defaults to PEN, the enum's zero value. The pen and the eraser share inkColor, while
			/// the marker keeps its own markerColor.
			/// </summary>
			private TOOL currentTool;
			private STATE currentState;
			private bool isLoaded;


			protected override void Dispose(bool disposing)
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}

			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreenShot));
				this.MainToolbar = new TD.SandBar.ToolBar();
				this.bFullScreen = new TD.SandBar.ButtonItem();
				this.toolBarButtonPen = new TD.SandBar.DropDownMenuItem();
				this.menuButtonItem1 = new TD.SandBar.MenuButtonItem();
				this.toolBarButtonMarker = new TD.SandBar.DropDownMenuItem();
				this.dropDownMenuItemColors2 = new TD.SandBar.DropDownMenuItem();
				this.toolBarButtonEraser = new TD.SandBar.DropDownMenuItem();
				this.Copy = new TD.SandBar.ButtonItem();
				this.UndoBTN = new TD.SandBar.ButtonItem();
				this.RedoBTN = new TD.SandBar.ButtonItem();
				this.bCrop = new TD.SandBar.ButtonItem();
				this.buttonPrint = new TD.SandBar.ButtonItem();
				this.SendMail = new TD.SandBar.ButtonItem();
				this.bSave = new TD.SandBar.ButtonItem();
				this.menuButtonItemSelectLanguageRoot = new TD.SandBar.DropDownMenuItem();
				this.menuButtonItemSelectLanguage = new TD.SandBar.MenuButtonItem();
				this.dropDownMenuItemHelp = new TD.SandBar.DropDownMenuItem();
				this.menuButtonItemHelp = new TD.SandBar.MenuButtonItem();
				this.menuButtonItemAbout = new TD.SandBar.MenuButtonItem();
				this.buttonItemClose = new TD.SandBar.ButtonItem();
				this.buttonItem1 = new TD.SandBar.ButtonItem();
				this.dropDownMenuItem1 = new TD.SandBar.DropDownMenuItem();
				this.SaveFile = new System.Windows.Forms.SaveFileDialog();
				this.PrintDoc = new System.Drawing.Printing.PrintDocument();
				this.UndoRedoCheckTimer = new System.Windows.Forms.Timer(this.components);
				this.backPanel = new System.Windows.Forms.Panel();
				this.SnapContextmenue = new System.Windows.Forms.ContextMenuStrip(this.components);
				this.copyItemIT = new System.Windows.Forms.ToolStripMenuItem();
				this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
				this.saveAsIT = new System.Windows.Forms.ToolStripMenuItem();
				this.emailIT = new System.Windows.Forms.ToolStripMenuItem();
				this.PrintIT = new System.Windows.Forms.ToolStripMenuItem();
				this.documentPresentation1 = new TD.Eyefinder.DocumentPresentation();
				this.SnapShotScribble = new Agilix.Ink.Scribble.Scribble();
				this.FocusTimer = new System.Windows.Forms.Timer(this.components);
				this.SnapContextmenue.SuspendLayout();
				this.documentPresentation1.SuspendLayout();
				this.SuspendLayout();
				//
				// MainToolbar
				//
				this.MainToolbar.Guid = new System.Guid("f4be735d-40e4-40a2-b356-93f8462f3975");
				this.MainToolbar.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																					 this.bFullScreen,
																					 this.toolBarButtonPen,
																					 this.toolBarButtonMarker,
																					 this.dropDownMenuItemColors2,
																					 this.toolBarButtonEraser,
																					 this.Copy,
																					 this.UndoBTN,
																					 this.RedoBTN,
																					 this.bCrop,
																					 this.buttonPrint,
																					 this.SendMail,
																					 this.bSave,
																					 this.menuButtonItemSelectLanguageRoot,
																					 this.dropDownMenuItemHelp,
																					 this.buttonItemClose,
																					 this.buttonItem1});
				this.MainToolbar.Location = new System.Drawing.Point(0, 0);
				this.MainToolbar.Name = "MainToolbar";
				this.MainToolbar.Renderer = new TD.SandBar.WhidbeyRenderer();
				this.MainToolbar.Size = new System.Drawing.Size(635, 24);
				this.MainToolbar.TabIndex = 1;
				this.MainToolbar.Text = "toolBar1";
				this.MainToolbar.MouseEnter += new System.EventHandler(this.MainToolbar_MouseEnter);
				this.MainToolbar.MouseHover += new System.EventHandler(this.MainToolbar_MouseHover);
				//
				// bFullScreen
				//
				this.bFullScreen.Icon = ((System.Drawing.Icon)(resources.GetObject("bFullScreen.Icon")));
				this.bFullScreen.Activate += new System.EventHandler(this.bFullScreen_Activate);
				//
				// toolBarButtonPen
				//
				this.toolBarButtonPen.BeginGroup = true;
				this.toolBarButtonPen.Icon = ((System.Drawing.Icon)(resources.GetObject("toolBarButtonPen.Icon")));
				this.toolBarButtonPen.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																						  this.menuButtonItem1});
				this.toolBarButtonPen.Activate += new System.EventHandler(this.toolBarButtonPen_Activate);
				this.toolBarButtonPen.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.toolBarButtonPen_BeforePopup_1);
				//
				// menuButtonItem1
				//
				this.menuButtonItem1.Text = "menuButtonItem1";
				//
				// toolBarButtonMarker
				//
				this.toolBarButtonMarker.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonMarker.Image")));
				this.toolBarButtonMarker.Activate += new System.EventHandler(this.toolBarButtonMarker_Activate);
				//
				// dropDownMenuItemColors2
				//
				this.dropDownMenuItemColors2.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuItemColors2.Image")));
				this.dropDownMenuItemColors2.ToolTipText = "Color";
				//
				// toolBarButtonEraser
				//
				this.toolBarButtonEraser.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonEraser.Image")));
				this.toolBarButtonEraser.Activate += new System.EventHandler(this.toolBarButtonEraser_Activate);
				//
				// Copy
				//
				this.Copy.BeginGroup = true;
				this.Copy.Image = ((System.Drawing.Image)(resources.GetObject("Copy.Image")));
				this.Copy.ToolTipText = "Copy";
				this.Copy.Activate += new System.EventHandler(this.copyItemIT_Click);
				//
				// UndoBTN
				//
				this.UndoBTN.BeginGroup = true;
				this.UndoBTN.Image = ((System.Drawing.Image)(resources.GetObject("UndoBTN.Image")));
				this.UndoBTN.Activate += new System.EventHandler(this.UndoBTN_Activate);
				//
				// RedoBTN
				//
				this.RedoBTN.Image = ((System.Drawing.Image)(resources.GetObject("RedoBTN.Image")));
				this.RedoBTN.Activate += new System.EventHandler(this.RedoBTN_Activate);
				//
				// bCrop
				//
				this.bCrop.BeginGroup = true;
				this.bCrop.Image = ((System.Drawing.Image)(resources.GetObject("bCrop.Image")));
				this.bCrop.ToolTipText = "Selected Area";
				this.bCrop.Activate += new System.EventHandler(this.bCrop_Activate);
				//
				// buttonPrint
				//
				this.buttonPrint.BeginGroup = true;
				this.buttonPrint.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonPrint.Icon")));
				this.buttonPrint.Activate += new System.EventHandler(this.buttonPrint_Activate);
				//
				// SendMail
				//
				this.SendMail.Icon = ((System.Drawing.Icon)(resources.GetObject("SendMail.Icon")));
				this.SendMail.Activate += new System.EventHandler(this.SendMail_Activate);
				//
				// bSave
				//
				this.bSave.Icon = ((System.Drawing.Icon)(resources.GetObject("bSave.Icon")));
				this.bSave.Activate += new System.EventHandler(this.bSave_Activate);
				//
				// menuButtonItemSelectLanguageRoot
				//
				this.menuButtonItemSelectLanguageRoot.BeginGroup = true;
				this.menuButtonItemSelectLanguageRoot.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																										  this.menuButtonItemSelectLanguage});
				this.menuButtonItemSelectLanguageRoot.Text = "Tools";
				//
				// menuButtonItemSelectLanguage
				//
				this.menuButtonItemSelectLanguage.Text = "Select Language";
				//
				// dropDownMenuItemHelp
				//
				this.dropDownMenuItemHelp.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
																							  this.menuButtonItemHelp,
																							  this.menuButtonItemAbout});
				this.dropDownMenuItemHelp.Text = "&Help";
				//
				// menuButtonItemHelp
				//
				this.menuButtonItemHelp.Text = "Help";
				this.menuButtonItemHelp.Activate += new System.EventHandler(this.menuButtonItemHelp_Activate);
				//
				// menuButtonItemAbout
				//
				this.menuButtonItemAbout.Text = "About";
				this.menuButtonItemAbout.Activate += new System.EventHandler(this.menuButtonItemAbout_Activate);
				//
				// buttonItemClose
				//
				this.buttonItemClose.Text = "Close";
				this.buttonItemClose.ToolTipText = "Close";
				this.buttonItemClose.Activate += new System.EventHandler(this.buttonItemClose_Activate);
				//
				// buttonItem1
				//
				this.buttonItem1.Text = "test";
				this.buttonItem1.ToolTipText = "test";
				this.buttonItem1.Visible = false;
				//
				// dropDownMenuItem1
				//
				this.dropDownMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuItem1.Image")));
				this.dropDownMenuItem1.ToolTipText = "Color";
				//
				// SaveFile
				//
				this.SaveFile.Filter = "Jpeg(*.jpg)|*.jpg|Bmp (*.bmp)|*.bmp";
				//
				// UndoRedoCheckTimer
				//
				this.UndoRedoCheckTimer.Enabled = true;
				this.UndoRedoCheckTimer.Interval = 500;
				this.UndoRedoCheckTimer.Tick += new System.EventHandler(this.UndoRedoCheckTimer_Tick);
				//
				// backPanel
				//
				this.backPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
				this.backPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.backPanel.Cursor = System.Windows.Forms.Cursors.Cross;
				this.backPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				this.backPanel.Location = new System.Drawing.Point(0, 0);
				this.backPanel.Name = "backPanel";
				this.backPanel.Size = new System.Drawing.Size(635, 329);
				this.backPanel.TabIndex = 2;
				this.backPanel.Visible = false;
				this.backPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyMouseDown);
				this.backPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyMouseMove);
				this.backPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyMouseUp);
				//
				// SnapContextmenue
				//
				this.SnapContextmenue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																								  this.copyItemIT,
																								  this.toolStripSeparator1,
																								  this.saveAsIT,
																								  this.emailIT,
																								  this.PrintIT});
				this.SnapContextmenue.Name = "SnapContextmenue";
				this.SnapContextmenue.Size = new System.Drawing.Size(113, 98);
				//
				// copyItemIT
				//
				this.copyItemIT.Name = "copyItemIT";
				this.copyItemIT.Size = new System.Drawing.Size(112, 22);
				this.copyItemIT.Text = "Copy";
				this.copyItemIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.copyItemIT.Click += new System.EventHandler(this.copyItemIT_Click);
				//
				// toolStripSeparator1
				//
				this.toolStripSeparator1.Name = "toolStripSeparator1";
				this.toolStripSeparator1.Size = new System.Drawing.Size(109, 6);
				//
				// saveAsIT
				//
				this.saveAsIT.Name = "saveAsIT";
				this.saveAsIT.Size = new System.Drawing.Size(112, 22);
				this.saveAsIT.Text = "Save as";
				this.saveAsIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.saveAsIT.Click += new System.EventHandler(this.saveAsIT_Click);
				//
				// emailIT
				//
				this.emailIT.Name = "emailIT";
				this.emailIT.Size = new System.Drawing.Size(112, 22);
				this.emailIT.Tag = "E-mail";
				this.emailIT.Text = "E-mail";
				this.emailIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.emailIT.Click += new System.EventHandler(this.emailIT_Click);
				//
				// PrintIT
				//
				this.PrintIT.Name = "PrintIT";
				this.PrintIT.Size = new System.Drawing.Size(112, 22);
				this.PrintIT.Text = "Print";
				this.PrintIT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.PrintIT.Click += new System.EventHandler(this.PrintIT_Click);
				//
				// documentPresentation1
				//
				this.documentPresentation1.BackColor = System.Drawing.SystemColors.ControlDark;
				this.documentPresentation1.BorderSize = 2;
				this.documentPresentation1.Controls.Add(this.backPanel);
				this.documentPresentation1.Controls.Add(this.SnapShotScribble);
				this.documentPresentation1.Dock = System.Windows.Forms.DockStyle.Fill;
				this.documentPresentation1.Location = new System.Drawing.Point(0, 24);
				this.documentPresentation1.Name = "documentPresentation1";
				this.documentPresentation1.ShowInnerBorder = false;
				this.documentPresentation1.ShowOuterBorder = false;
				this.documentPresentation1.ShowShadow = false;
				this.documentPresentation1.Size = new System.Drawing.Size(635, 329);
				this.documentPresentation1.TabIndex = 3;
				this.documentPresentation1.Text = "documentPresentation1";
				//
				// SnapShotScribble
				//
				this.SnapShotScribble.AllowDrop = true;
				this.SnapShotScribble.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
				this.SnapShotScribble.BackColor = System.Drawing.Color.LightGray;
				this.SnapShotScribble.BackgroundAnalyze = false;
				this.SnapShotScribble.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
				this.SnapShotScribble.ContextMenuStrip = this.SnapContextmenue;
				this.SnapShotScribble.Enabled = false;
				this.SnapShotScribble.ForceSwapFont = new System.Drawing.Font("Times New Roman", 10F);
				this.SnapShotScribble.Location = new System.Drawing.Point(181, 47);
				this.SnapShotScribble.Name = "SnapShotScribble";
				this.SnapShotScribble.RenderStationeryTitle = false;
				this.SnapShotScribble.ScrollingDirections = Agilix.Ink.ScrollingDirections.None;
				this.SnapShotScribble.Size = new System.Drawing.Size(396, 273);
				this.SnapShotScribble.SnapToElement = false;
				this.SnapShotScribble.SnapToLine = false;
				this.SnapShotScribble.TabIndex = 0;
				this.SnapShotScribble.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MyMouseUp);
				this.SnapShotScribble.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenShot_KeyDown);
				this.SnapShotScribble.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MyMouseMove);
				this.SnapShotScribble.Changed += new System.EventHandler(this.SnapShotScribble_Changed);
				this.SnapShotScribble.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MyMouseDown);
				//
				// FocusTimer
				//
				this.FocusTimer.Enabled = true;
				this.FocusTimer.Tick += new System.EventHandler(this.FocusTimer_Tick);
				//
				// ScreenShot
				//
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.ClientSize = new System.Drawing.Size(635, 353);
				this.Controls.Add(this.documentPresentation1);
				this.Controls.Add(this.MainToolbar);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
				this.Name = "ScreenShot";
				this.Text = "SnapShot";
				this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ScreenShot_MouseDoubleClick);
				this.SizeChanged += new System.EventHandler(this.ScreenShot_SizeChanged);
				this.Resize += new System.EventHandler(this.ScreenShot_Resize);
				this.Shown += new System.EventHandler(this.ScreenShot_Shown);
				this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScreenShot_FormClosing);
				this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenShot_KeyDown);
				this.ResizeEnd += new System.EventHandler(this.ScreenShot_ResizeEnd);
				this.Load += new System.EventHandler(this.ScreenShot_Load);
				this.SnapContextmenue.ResumeLayout(false);
				this.documentPresentation1.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			#endregion


            /// <summary>
            /// Windows Simple MAPI call that opens the default mail client with the given files
            /// attached; paths and names are separated by the delimiter argument.
            /// </summary>
            [DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
            public static extern int MAPISendDocuments(IntPtr ulUIParam, String lpszDelimChar, String lpszFullPaths, String lpszFileNames, int ulReserved);
			private PrireTro.INormalResourceLoader m_ResourceLoader;
			private MenuButtonItem currentLanguageButton;
			private bool bScreenShot = false;
			private MenuBar menuBar1;				

			private ContextMenuBarItem contextMenuBarItem1;				
			private MenuButtonItem menuButtonItemUndo;

			private MenuButtonItem menuButtonItemRedo;
			public DropDownMenuItem dropDownMenuItemTools;
			
			/// <summary>
			/// Loaded from the startup folder in the constructor; the splash screen, the language
			/// list, the language type and the About dialog are all reached through it by
			/// reflection.
			/// </summary>
			public static System.Reflection.Assembly m_AboutDlgAsm; 
			
			private ArrayList languagesArrayList = new ArrayList();

			private Agilix.Ink.HighlighterMode fMarkerMode;
			private Agilix.Ink.EraserMode fEraserMode;
			private Panel rubberBand;
			private bool IsMouseCaptured = false;
			private RtsOverlay overlay;
			private Graphics m_g;

			/// <summary>
			/// Set after a successful save and cleared by the ink control's Changed event;
			/// FormClosing asks to save only while it is false.
			/// </summary>
			private bool IsSaved                  = false;

			private String exePath;
			private String exeNameLower;
			/// <summary>
			/// True between mouse-down and mouse-up during a crop selection; MyMouseMove draws the
			/// rubber band only while it is set.
			/// </summary>
			bool bHaveMouse   = false;

			/// <summary>
			/// Set by bCrop_Activate and cleared by MyMouseUp; only while it is true do the mouse
			/// handlers treat a drag as a crop selection.
			/// </summary>
			bool bInSelect    = false;
			public ContextMenuBarItem contextMenu1;
			private Graphics panelG;
			/// <summary>
			/// Raised around the MAPI call; FocusTimer_Tick checks it, and when a tick sees it set,
			/// it minimizes and re-maximizes the window to bring it back.
			/// </summary>
			private bool IsInMail = false;

			public ScreenShot()
			{
				// The CodeBase value only feeds exeNameLower, and exePath is then replaced by the
				// startup folder.
				exePath = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
				exeNameLower = exePath.ToLower();
				exePath = System.Windows.Forms.Application.StartupPath;
                
				exePath = exePath +@"\AboutDlgP1.dll";
				// Must be loaded before readRegistryValues runs, because that path reaches
				// InitComboBoxes, which creates types from this assembly.
				m_AboutDlgAsm = System.Reflection.Assembly.LoadFrom(exePath);
				InitializeComponent();
				readRegistryValues();
				// The Graphics object is tied to the ink control's window handle, so it can only
				// be made after InitializeComponent has created the control.
				m_g = this.SnapShotScribble.CreateGraphics();
				m_g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
				SnapShotScribble.ContextMenu = null;
				// Turns off all pen gestures so that every stroke stays as ink.
				SnapShotScribble.DisableApplicationGesture(ApplicationGesture.AllGestures);
			}

			/// <summary>
			/// Returns the hive root that contains the settings key, preferring the current user
			/// over the local machine, or null when neither has it. The subkey is opened only to
			/// test that it exists and is closed at once; callers pass the root and the path back
			/// to the registry helper.
			/// </summary>
			private Microsoft.Win32.RegistryKey prepareRegistry() {
				Microsoft.Win32.RegistryKey key = null;
				Microsoft.Win32.RegistryKey currentUser = Microsoft.Win32.Registry.CurrentUser;
				key = currentUser.OpenSubKey(EPOSKEY);
				if (key == null) {
					Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
					key = localMachine.OpenSubKey(EPOSKEY);
					if (key == null) {
						// No key found in either HKCU or HKLM
						return null;
					} else {
						key.Close();
						return Microsoft.Win32.Registry.LocalMachine;
					}
				} else {
					key.Close();
					return Microsoft.Win32.Registry.CurrentUser;
				}
			}
			private void readRegistryValues() {
				Microsoft.Win32.RegistryKey key;
				key = prepareRegistry();
				if (key != null) {
					// A stored width of 0, which is what a missing value is read as here, is
					// raised to 1 so that the pen is never zero-sized. The same applies to the
					// marker and the eraser.
					inkWidth = System.Convert.ToInt16(reg.GetDWORDValue(key, EPOSKEY, "Line Thickness"));
					if (inkWidth == 0) {
						inkWidth = 1;
					}
					markerWidth = System.Convert.ToInt16(reg.GetDWORDValue(key, EPOSKEY, "Marker Thickness"));
					if (markerWidth == 0) {
						markerWidth = 1;
					}
					eraserWidth = System.Convert.ToInt16(reg.GetDWORDValue(key, EPOSKEY, "Eraser Thickness"));
					if (eraserWidth == 0) {
						eraserWidth = 1;
					}
					// The width fields are preset here so that createWidthMenu and its siblings
					// can check the menu entry with the same width.
					if (widthMenuItem == null) {
						widthMenuItem = new welleZa.WidthMenuItem();
					}
					if (markerWidthMenuItem == null) {
						markerWidthMenuItem = new welleZa.WidthMenuItem();
					}
					if (eraserWidthMenuItem == null) {
						eraserWidthMenuItem = new welleZa.WidthMenuItem();
					}
					widthMenuItem.Width = inkWidth;
					markerWidthMenuItem.Width = markerWidth;
					eraserWidthMenuItem.Width = eraserWidth;
					if (colorMenuItem == null) {
						colorMenuItem = new welleZa.ColorMenuItem();
					}
					// A missing value or "0" falls back to black.
					string colorValue = reg.GetStringValue(key, EPOSKEY, "Line_Color");
					if (colorValue == null || colorValue.Equals("0")) {
						colorValue = "Black";
					}
					// saveRegistryValues stores Color.Name, which for a colour without a name is
					// its ARGB value in hex, for example "ff123456". Such a string is parsed back
					// with FromArgb, and anything else is treated as a known colour name.
					if (IsHexadecimal(colorValue)) {
						inkColor = System.Drawing.Color.FromArgb(int.Parse(colorValue, System.Globalization.NumberStyles.HexNumber));
					} else {
						inkColor = System.Drawing.Color.FromName(colorValue);
					}

					colorMenuItem.Color = inkColor;
					// The marker colour follows the same rules as the ink colour, except that it
					// falls back to yellow.
					colorValue = reg.GetStringValue(key, EPOSKEY, "Marker_Color");
					if (colorValue == null || colorValue.Equals("0")) {
						colorValue = "Yellow";
						markerColor = System.Drawing.Color.Yellow;
					} else if (IsHexadecimal(colorValue)) {
						markerColor = System.Drawing.Color.FromArgb(int.Parse(colorValue, System.Globalization.NumberStyles.HexNumber));
					} else {
						markerColor = System.Drawing.Color.FromName(colorValue);
					}


					m_language = reg.GetStringValue(key, EPOSKEY, "Language");
					if (m_language == null || m_language.Equals("")) {
						m_language = "English";
					}
					m_languageFile = reg.GetStringValue(key, EPOSKEY, "LanguageFile");
					if (m_languageFile == null || m_languageFile.Equals("")) {
						m_languageFile = "AboutDlgP1.Strings-snapshot-en";
					}
						  
					// Runs last because the menus it builds read the widths and colours set above,
					// and the language buttons read m_language.
					InitComboBoxes();
				} else {
					// no registry key
					readDefaults();
				}
			}

			/// <summary>
			/// True when every character is 0-9, a-f or A-F. "Red" is false because of the 'R',
			/// while "ff0000ff" is true.
			/// </summary>
			public static bool IsHexadecimal(string input) {
				foreach (char c in input) {
					if (! System.Uri.IsHexDigit(c)) {
						return false;
					}               
				}
				return true;
			}
			/// <summary>
			/// Captures the screen, applies the current pen and then sizes the window to the
			/// picture. The ink control is enabled here because it starts out disabled.
			/// </summary>
			private void bFullScreen_Activate(object sender, System.EventArgs e)
			{
				GetSnapshot();
				UpdatePenParams();
				choosePen(true);
				Size = picture.Size;
				SnapShotScribble.Enabled = true;
				SnapShotScribble.Refresh();

			}
		
			private void GetSnapshot()
			{
                // The window is sized to the working area and then hidden; the 500 ms pause gives
                // it time to vanish from the screen before the desktop is grabbed.
                Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
                System.Threading.Thread.Sleep(100);
				System.Diagnostics.Trace.WriteLine("GetSnapshot");
				this.Visible = false;
				System.Threading.Thread.Sleep(500);
				picture = PrireTro.CScreenShot.GetDesktopImage(this.Handle, true, 0, 0, 0, 0);

				// Keeps a reference to the ink overlay of the control.
				overlay = SnapShotScribble.Overlay;
				SetImageToScrible(picture);
				SetDocSize();

				// Shown again maximized, so the cropped-to-fit layout in SetImageToScrible is
				// measured against the full window.
				this.Visible = true;
				this.WindowState = FormWindowState.Maximized;

			}

			/// <summary>
			/// Replaces the control's document with a new one-page document whose stretched
			/// background is the given image. Any old ink and the undo history go with it.
			/// </summary>
			private void SetImageToScrible(System.Drawing.Image in_Image)
			{
				SnapShotScribble.Dock = DockStyle.Fill;
				// The view is reset to identity and zoom 1 before the scale is computed, so a zoom
				// left over from earlier does not leak into the new picture.
				SnapShotScribble.Overlay.ViewTransform = new System.Drawing.Drawing2D.Matrix();
				SnapShotScribble.Zoom = 1;
				picture = in_Image;
				// Create a new document for the image

				Document				rtsDocument = new Document();

				SnapShotScribble.Document = rtsDocument;

				// Create a new page for our document
		
				rtsDocument.Pages.Add(new Page(rtsDocument));
				SnapShotScribble.ScrollingDirections = ScrollingDirections.Both;
				SnapShotScribble.Stationery = new Stationery();
				SnapShotScribble.Document.Pages[0].Stationery.AlignImageWithMinSize = false;
				// UpdateScale needs the new picture, while SetDocSize needs the docked size of the
				// control, so both run before the background is applied.
				UpdateScale();
				SetDocSize();
				SnapShotScribble.Document.Pages[0].Stationery.BackgroundImageStyle = StationeryImageStyle.Stretch;
				SnapShotScribble.Document.Pages[0].Stationery.BackgroundImage = in_Image;

				rtsDocument.Pages[0].UpdateSize();
				SnapShotScribble.PageIndex = 0;
				// Clearing the buffers stops undo from stepping back past the new picture.
				SnapShotScribble.ClearUndoRedoBuffer();

				// When the control is larger than the picture in both directions, it is undocked
				// and centred at the picture's native size. For example, a 1000x700 presentation
				// area and a 400x300 picture put it at (300, 200).
				if (SnapShotScribble.ClientRectangle.Width > picture.Width)
				{
					if (SnapShotScribble.ClientRectangle.Height > picture.Height)
					{
						SnapShotScribble.Dock     = DockStyle.None;
						SnapShotScribble.Location = new System.Drawing.Point(documentPresentation1.Width / 2 - picture.Width / 2, documentPresentation1.Height / 2 - picture.Height / 2);
						SnapShotScribble.Size     = in_Image.Size;
						SetDocSize();

					}
				}
				// Scrolling is needed only while the page is being set up; afterwards the picture
				// always fits the control.
				SnapShotScribble.ScrollingDirections = ScrollingDirections.None;
			}

			/// <summary>
			/// Sizes the page, its minimum size and its background image to the control's current
			/// pixel size converted into ink-space units, so that the background fills exactly the
			/// visible area.
			/// </summary>
			void SetDocSize()
			{
				System.Drawing.Size size = new Size(SnapShotScribble.PixelToInkSpaceX(SnapShotScribble.Width), SnapShotScribble.PixelToInkSpaceY(SnapShotScribble.Height));
				SnapShotScribble.Document.Pages[0].Size       = size;
				SnapShotScribble.Document.Pages[0].Width      = size.Width;
				SnapShotScribble.Document.Pages[0].Height     = size.Height;
				SnapShotScribble.Document.Pages[0].Stationery.MinSize = SnapShotScribble.Document.Pages[0].Size;
				SnapShotScribble.Document.Pages[0].Stationery.BackgroundImageSize = size;
			}

			/// <summary>
			/// Scales the overlay so that ink lines up with the stretched background. For example,
			/// a 960-pixel-wide control showing a 1920-pixel picture gives XS = 0.5. If the
			/// division throws, the previous XS and YS are kept, and the transform is still applied
			/// in finally.
			/// </summary>
			void UpdateScale()
			{
				try
				{
					XS = (double) this.SnapShotScribble.ClientRectangle.Width / (double) picture.Width;
					YS = (double) this.SnapShotScribble.ClientRectangle.Height / (double) picture.Height;
				}
				catch (Exception e)
				{
					System.Diagnostics.Trace.WriteLine(e.Message);
				}
				finally {
					System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
					m.Scale((float) XS, (float) YS, System.Drawing.Drawing2D.MatrixOrder.Prepend);
                  
					SnapShotScribble.Overlay.ViewTransform = m;
                 
				}
			}

			private void ScreenShot_Resize(object sender, System.EventArgs e)
			{
				UpdateScale();
			}
			/// <summary>
			/// Always writes under the current user, even when the settings were read from the
			/// local machine. The marker and eraser widths are taken from the checked menu items.
			/// </summary>
			private void saveRegistryValues()
			{
				reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Line Thickness", inkWidth);

				reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Line_Color", inkColor.Name);

				reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Marker Thickness", markerWidthMenuItem.Width);

				reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Marker_Color", markerColor.Name);

				reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Eraser Thickness", eraserWidthMenuItem.Width);

				reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "Language", m_language);
				reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, EPOSKEY, "LanguageFile", m_languageFile);
			}
			/// <summary>
			/// Used when no settings key exists in either hive. It mirrors readRegistryValues with
			/// fixed values and must likewise set the widths and colours before InitComboBoxes.
			/// </summary>
			private void readDefaults()
			{
				// hard-coded initial values loaded
				inkWidth = 2;
				eraserWidth = 7;
				markerWidth = 7;
				inkColor = System.Drawing.Color.Black;
				markerColor = System.Drawing.Color.Yellow;
				if (widthMenuItem == null) {
					widthMenuItem = new welleZa.WidthMenuItem();
				}
				if (markerWidthMenuItem == null) {
					markerWidthMenuItem = new welleZa.WidthMenuItem();
				}
				if (eraserWidthMenuItem == null) {
					eraserWidthMenuItem = new welleZa.WidthMenuItem();
				}
				if (colorMenuItem == null) {
					colorMenuItem = new welleZa.ColorMenuItem();
				}
				colorMenuItem.Color = System.Drawing.Color.Black;
				m_language = "English";
				m_languageFile = "AboutDlgP1.Strings-snapshot-en";
				widthMenuItem.Width = inkWidth;
				markerWidthMenuItem.Width = markerWidth;
				eraserWidthMenuItem.Width = eraserWidth;
				InitComboBoxes();
			}
			
		
			private void InitComboBoxes()
			{
				//create toolbutton controls for widths, colors, etc
				createColorMenu();
				createWidthMenu();
				createMarkerWidthMenu();
				createEraserWidthMenu();

				
				/////Creating Splash Screen
				System.Type asmType = m_AboutDlgAsm.GetType("PELLABEX.SplashScreen.SplashScreenSnapShot");
				// Creating the splash type is what shows it, and the one-second pause leaves it on
				// screen.
				object asmObject = System.Activator.CreateInstance(asmType);
				System.Threading.Thread.Sleep(1000);
				
				// Closing the calling process
				try
				{
					// Closes the process whose id is held in Program.m_CallerProcessID; any
					// failure is only logged.
					KillProcess(Program.m_CallerProcessID);
				}
				catch (Exception e) 
				{
					Console.WriteLine(e.ToString());
				}
				
				string[] param = new string[]{"snapshot"};
           
				asmType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
				asmObject = System.Activator.CreateInstance(asmType);
				System.Reflection.MethodInfo getLanguagesArrayMethod = asmType.GetMethod("getLanguagesArray");
				// The helper returns one object per available language; setLanguagesButtons and
				// languageButton_Activate read their properties by reflection.
				languagesArrayList = (ArrayList)(getLanguagesArrayMethod.Invoke(asmObject, param));
           
				setLanguagesButtons();
				loadTooltips();
			}

			/// <summary>
			/// Replaces the designer's colour button with a colour menu filled with every public
			/// static Color property, sorted from dark to light by GetBrightness. Entries matching
			/// the current selection, the ink colour and the marker colour become the tracked
			/// items.
			/// </summary>
			private void createColorMenu(){
				//create the color chooser button
				colorMenu = new welleZa.ColorMenu();
				//copy settings from the primative color button
				colorMenu.Image = dropDownMenuItemColors2.Image;			   
				colorMenu.ToolTipText = "Color";
				//insert the controler button into the toolbar in the color button's place
				MainToolbar.Items.Insert(MainToolbar.Items.IndexOf(dropDownMenuItemColors2), colorMenu);
				//remove the primative button
				dropDownMenuItemColors2.Dispose();
				//get the names of all the colors to add
				System.Reflection.PropertyInfo[] colorPropertyInfoArray = typeof(System.Drawing.Color).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				//create an array to contain those colors
				System.Drawing.Color[] colorArray = new System.Drawing.Color[colorPropertyInfoArray.Length];
				//create an array for the brigtness of each to sort by
				float[] brightnessArray= new float[colorPropertyInfoArray.Length];
				//loop thurugh the property infos to fill in the color array
				for (int i = 0; i < colorPropertyInfoArray.Length; i++) {
					colorArray[i] = (System.Drawing.Color)colorPropertyInfoArray[i].GetValue(null, new object[0]);
					brightnessArray[i] = colorArray[i].GetBrightness();
				}
				//sort the colors with the brightnesses
				Array.Sort(brightnessArray, colorArray);
				//create a the colorItem and add it to the array color menu item.
				foreach ( System.Drawing.Color c in colorArray) {
					welleZa.ColorMenuItem colorItem = new welleZa.ColorMenuItem();
                   
					colorItem.Color = c;
					if (colorItem.Color == colorMenuItem.Color) {
						colorItem.Checked= true;
						colorMenuItem = colorItem;
					} else {
						colorItem.Checked = false;
					}
					if (colorItem.Color == markerColor) {
						markerColorMenuItem = colorItem;
					}
					if (colorItem.Color == inkColor) {
						penColorMenuItem = colorItem;
					}
					colorMenu.Items.Add(colorItem);
					colorItem.Activate += new System.EventHandler(colorChoose);
				}
			}

			//create the menu and buttons for the width controller
			private void createWidthMenu(){
				//create the menu button, copy from the primative settings and insert into the toolbar
				widthMenu = new welleZa.WidthMenu();
				widthMenu.Icon = toolBarButtonPen.Icon;
				widthMenu.ToolTipText = "Pen";
				MainToolbar.Items.Insert(MainToolbar.Items.IndexOf(toolBarButtonPen), widthMenu);
				//remove the primative button from the toolbar
				toolBarButtonPen.Dispose();
				//create 7 width menu items and add them to the widthMenu
				for (int i = 1; i < 8; i++) {
					welleZa.WidthMenuItem widthItem = new welleZa.WidthMenuItem();

					widthItem.Width = i;
					if (widthItem.Width == widthMenuItem.Width) {
						widthItem.Checked = true;
						widthMenuItem = widthItem;
					} else {
						widthItem.Checked = false;
					}          
					widthMenu.Items.Add(widthItem);
					widthItem.Activate += new System.EventHandler(penWidthChoose);
				}        
				widthMenu.Activate+= new System.EventHandler(toolBarButtonPen_Activate);
			}
		
		
			/// <summary>
			/// Same construction as createWidthMenu, for marker widths 1 to 7, tracked in
			/// markerWidthMenuItem.
			/// </summary>
			private void createMarkerWidthMenu(){
				markerWidthMenu = new welleZa.WidthMenu();
				markerWidthMenu.Image = toolBarButtonMarker.Image;
				markerWidthMenu.ToolTipText = "Marker";
				MainToolbar.Items.Insert(MainToolbar.Items.IndexOf(toolBarButtonMarker), markerWidthMenu);
				toolBarButtonMarker.Dispose();
				for (int i = 1; i < 8; i++) {
					welleZa.WidthMenuItem widthItem = new welleZa.WidthMenuItem();
					widthItem.Width = i;
					if (widthItem.Width == markerWidthMenuItem.Width) {
						widthItem.Checked = true;
						markerWidthMenuItem = widthItem;
					} else {
						widthItem.Checked = false;
					}
					markerWidthMenu.Items.Add(widthItem);
					widthItem.Activate += new System.EventHandler(markerWidthChoose);
				}        
				markerWidthMenu.Activate+= new System.EventHandler(toolBarButtonMarker_Activate);
			}

			/// <summary>
			/// Same construction as createWidthMenu, for eraser widths 1 to 7, tracked in
			/// eraserWidthMenuItem.
			/// </summary>
			private void createEraserWidthMenu(){
				eraserWidthMenu = new welleZa.WidthMenu();
				eraserWidthMenu.Image = toolBarButtonEraser.Image;
				eraserWidthMenu.ToolTipText = "Eraser";
				MainToolbar.Items.Insert(MainToolbar.Items.IndexOf(toolBarButtonEraser), eraserWidthMenu);
				toolBarButtonEraser.Dispose();
				for (int i = 1; i < 8; i++) {
					welleZa.WidthMenuItem widthItem = new welleZa.WidthMenuItem();
					widthItem.Width = i;
					if (widthItem.Width == eraserWidthMenuItem.Width) {
						widthItem.Checked = true;
						eraserWidthMenuItem = widthItem;
					} else {
						widthItem.Checked = false;
					}
					eraserWidthMenu.Items.Add(widthItem);
					widthItem.Activate += new System.EventHandler(eraserWidthChoose);
				}        
				eraserWidthMenu.Activate+= new System.EventHandler(toolBarButtonEraser_Activate);
			}
		
			private void loadResources()
			{
				setLanguagesButtons();
				loadTooltips();
                 
			}

			/// <summary>
			/// Reapplies the tooltip strings; called after a language's resource file has been
			/// loaded into this form.
			/// </summary>
			private void loadTooltips()
			{
				//tooltips
				bFullScreen.ToolTipText = captureTooltip;
				toolBarButtonPen.ToolTipText = penTooltip;
				toolBarButtonMarker.ToolTipText = markerTooltip;
				dropDownMenuItemColors2.ToolTipText = colorTooltip;
				toolBarButtonEraser.ToolTipText = eraserTooltip;
				UndoBTN.ToolTipText = undoTooltip;
				RedoBTN.ToolTipText = redoTooltip;
				buttonPrint.ToolTipText = printTooltip;
				SendMail.ToolTipText = emailTooltip;
				bSave.ToolTipText = saveToolTipText;
				dropDownMenuItemHelp.ToolTipText = helpTooltip;
				buttonItemClose.ToolTipText = closeTooltip;

				widthMenu.ToolTipText = penTooltip;
				markerWidthMenu.ToolTipText = markerTooltip;
				eraserWidthMenu.ToolTipText = eraserTooltip;
				colorMenu.ToolTipText = colorTooltip;

			}
			
			/// <summary>
			/// Adds one menu button per language and checks the one whose name equals m_language.
			/// It then loads the current language file into the form and picks the user guide, and
			/// any exception stops the rest silently.
			/// </summary>
			private void setLanguagesButtons()
			{
				try
				{
					System.Type langType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.LangType");
					object instance = Activator.CreateInstance(langType);
				
					foreach(object obj in languagesArrayList)
					{
						instance = obj;
						System.Reflection.MethodInfo getLangNameMethod = langType.GetMethod("get_LangName");
						string language  = (string)(getLangNameMethod.Invoke(instance, null));
						MenuButtonItem langButton = new MenuButtonItem(language);
						languagesListButtons.Add(langButton);
						menuButtonItemSelectLanguage.Items.Add(langButton);
						langButton.Activate+=new System.EventHandler(languageButton_Activate);
						if (language.Equals(m_language)) {
							langButton.Checked = true;
							currentLanguageButton = langButton;
						} else {
							langButton.Checked = false;
						}
					}
					m_ResourceLoader = new PrireTro.ResourceLoader(m_languageFile);
					m_ResourceLoader.Load(this, m_languageFile);
					setNewLangauge();
				}
				catch
				{}
	
			}
		
			/// <summary>
			/// The pen and the eraser share inkColor, so choosing a colour while either is active
			/// changes the pen colour; otherwise it changes the marker colour. The new mode is
			/// applied at once.
			/// </summary>
			private void colorChoose(object sender, System.EventArgs e) {
				if (colorMenuItem != null) {
					colorMenuItem.Checked = false;
				} 
				colorMenuItem = (welleZa.ColorMenuItem)sender;

				colorMenuItem.Checked = true;
				if (currentTool == TOOL.PEN || currentTool == TOOL.ERASER) {
					inkColor = colorMenuItem.Color;
					penColorMenuItem = colorMenuItem;
					UpdatePenParams();
				} else {
					markerColor = colorMenuItem.Color;
					markerColorMenuItem = colorMenuItem;
					UpdateMarkerParams();
				}
				colorMenuSelectedColor();
			}
		
			/// <summary>
			/// Moves the check mark to the colour of the active tool, so switching tools shows that
			/// tool's own colour.
			/// </summary>
			private void colorMenuSelectedColor() {
				if (currentTool == TOOL.PEN || currentTool == TOOL.ERASER) {
					penColorMenuItem.Checked = true;
					markerColorMenuItem.Checked = false;
					colorMenuItem = penColorMenuItem;
				} else {
					markerColorMenuItem.Checked = true;
					penColorMenuItem.Checked = false;
					colorMenuItem = markerColorMenuItem;
				}
			}
			/// <summary>
			/// Checks the chosen width entry, copies its width into inkWidth and reselects the pen
			/// so that the width takes effect.
			/// </summary>
			private void penWidthChoose(object sender, System.EventArgs e) {
				if (widthMenuItem != null) {
					widthMenuItem.Checked = false;
				} 
				widthMenuItem = sender as welleZa.WidthMenuItem;
				if (widthMenuItem != null) {
					widthMenuItem.Checked = false;
					widthMenuItem.Checked = true;
					inkWidth = System.Convert.ToInt16(widthMenuItem.Width);
				}
				UpdatePenParams();
				this.choosePen(true);
			}

			private void UpdatePenParams() {
				this.SnapShotScribble.WritingInstruments.Pens[0].Size = new System.Drawing.Size(inkWidth, inkWidth);

				fPenMode = new PenMode();
				
				fPenMode.Attributes.Color = penColorMenuItem.Color;
				// The stylus size is in ink units and uses integer arithmetic: width 3 gives
				// 50*3/2 = 75, and width 1 gives 25.
				fPenMode.Size = new Size(50 * inkWidth / 2, 50 * inkWidth / 2);
				SnapShotScribble.StylusMode = fPenMode ;
			}
			
			/// <summary>
			/// A null sender keeps the current item and only reapplies its width.
			/// </summary>
			private void markerWidthChoose(object sender, System.EventArgs e) {
				if (markerWidthMenuItem != null) {
					markerWidthMenuItem.Checked = false;
				}
				if (sender != null) {
					markerWidthMenuItem = sender as welleZa.WidthMenuItem;
					markerWidthMenuItem.Checked = true;
				}

				markerWidth = System.Convert.ToInt16(markerWidthMenuItem.Width);
				UpdateMarkerParams();
				this.chooseMarker(true);
			}
		
			private void UpdateMarkerParams() {
				fMarkerMode = new HighlighterMode();
				fMarkerMode.Attributes.Color = markerColor;
				// The highlighter tip is three times taller than it is wide: width 2 gives 100 by
				// 300 ink units.
				fMarkerMode.Size = new Size(markerWidth * 50, markerWidth * 50 * 3);
				SnapShotScribble.StylusMode = fMarkerMode;
			}
		
			private void eraserWidthChoose(object sender, System.EventArgs e) {
				if (eraserWidthMenuItem != null) {
					eraserWidthMenuItem.Checked = false;
				} 
				eraserWidthMenuItem = (welleZa.WidthMenuItem)sender;
				eraserWidthMenuItem.Checked = true;

				eraserWidth = System.Convert.ToInt16(eraserWidthMenuItem.Width);
				this.chooseEraser(true);
			}
		
			/// <summary>
			/// With true, the other two tools are unchecked, currentTool is set before the colour
			/// check marks are synced (which read it), and the pen mode is applied. With false,
			/// only the check mark is cleared, so the calls between the three choose methods never
			/// recurse.
			/// </summary>
			private void choosePen(bool check) {
				if (check) {
					if (widthMenuItem != null) {
						widthMenu.Checked = true;
					}
					this.chooseMarker(false);
					this.chooseEraser(false);
					currentTool = TOOL.PEN;  
					colorMenu.Enabled = true;
					colorMenuSelectedColor();
					UpdatePenParams();
				} else {
					widthMenu.Checked = false;
				}
			}
		
			/// <summary>
			/// Same pattern as choosePen, applying the highlighter mode.
			/// </summary>
			private void chooseMarker(bool check) {
				if (check) {
					if (markerWidthMenu != null) {
						markerWidthMenu.Checked = true;
					}
					this.chooseEraser(false);
					this.choosePen(false);
					currentTool = TOOL.MARKER;
					colorMenu.Enabled = true;
					colorMenuSelectedColor();
					
						UpdateMarkerParams();
				} else {
					markerWidthMenu.Checked = false;
				}
			}
		
			/// <summary>
			/// Same pattern as choosePen, but the colour menu is disabled because the eraser has no
			/// colour.
			/// </summary>
			private void chooseEraser(bool check) {
				if (check) {
					if (eraserWidthMenu != null) {
						eraserWidthMenu.Checked = true;
					}
					this.chooseMarker(false);
					this.choosePen(false);
					this.colorMenu.Enabled = false;
					currentTool = TOOL.ERASER;
					UpdateEraserParams();
				} else {
					eraserWidthMenu.Checked = false;
				}
			}		
			private void UpdateEraserParams() {
				fEraserMode = new EraserMode();
				// Point erase removes only the parts of strokes that the eraser touches. Its size
				// is the width times 150, so width 7 gives 1050.
				fEraserMode.Mode = InkOverlayEraserMode.PointErase;
				fEraserMode.Size = this.eraserWidth * 150 ;
				SnapShotScribble.StylusMode = this.fEraserMode;
			}

			private void toolBarButtonPen_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
			{

			}

			private void toolBarButtonPen_Activate(object sender, System.EventArgs e)
			{
				choosePen(true);
			}

			private void toolBarButtonMarker_Activate(object sender, System.EventArgs e)
			{
				chooseMarker(true);
			}

			private void toolBarButtonEraser_Activate(object sender, System.EventArgs e)
			{
				chooseEraser(true);
			}
			
			/// <summary>
			/// Shows the About dialog from the helper assembly with this form as owner and the
			/// current language file.
			/// </summary>
			private void menuButtonItemAbout_Activate(object sender, System.EventArgs e)
			{
				try{
					Object[] cFormDisplayParams = new Object[]{this, true, m_languageFile, "snapshot"};
					System.Type aboutType = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.CFormDisply");
					object aboutObject = Activator.CreateInstance(aboutType);
					System.Reflection.MethodInfo showAboutFormMethod = aboutType.GetMethod("ShowAboutForm");
					showAboutFormMethod.Invoke(aboutObject, cFormDisplayParams);
				}
				catch(Exception ex)
				{
					System.Console.WriteLine(ex.ToString());
				}
			}

			private void dropDownMenuUndo_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Undo();
			}

			private void dropDownMenuRedo_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Redo();
			}

			private void menuButtonItemUndo_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Undo();
			}

			private void menuButtonItemRedo_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Redo();
			}

			private void menuButtonItemHelp_Activate(object sender, System.EventArgs e) 
			{
				this.ShowHelp();
			}
			/// <summary>
			/// Moves the check mark to the clicked language, then finds the entry with the same
			/// name, loads its resource file into the form and refreshes the tooltips. The user
			/// guide is chosen again even when no entry matches.
			/// </summary>
			private void languageButton_Activate(object sender, System.EventArgs e)
			{
				
				try{
					MenuButtonItem item = (MenuButtonItem)sender;
					currentLanguageButton.Checked = false;
					item.Checked = true;
					currentLanguageButton = (MenuButtonItem)sender;
					System.Type langTypeTemp = m_AboutDlgAsm.GetType("PELLABEX.AboutDlgP1.LangType");
					object instanceTemp = Activator.CreateInstance(langTypeTemp);
				
					foreach(object obj in languagesArrayList)
					{
						instanceTemp = obj;
						System.Reflection.MethodInfo propertyGetter = langTypeTemp.GetMethod("get_LangName");
						string language  = (string)(propertyGetter.Invoke(instanceTemp, null));
						if (item.Text.Equals(language))
						{
							m_language = language;
							propertyGetter = langTypeTemp.GetMethod("get_ResourceFile");
							m_languageFile = (string)(propertyGetter.Invoke(instanceTemp, null));
							m_ResourceLoader.Load(this, m_languageFile);
							loadTooltips();
							break;                           
						}
					}
					setNewLangauge();
				}
				catch(Exception ex)
				{
					ex.StackTrace.ToString();
				}
			
 
			}

			/// <summary>
			/// Japanese and Chinese use their own guide only if that file exists in the startup
			/// folder; every other case falls through to the default guide.
			/// </summary>
			private void setNewLangauge()
			{
				if (m_language.ToLower().Equals("japanese"))
				{
					if (File.Exists(Application.StartupPath + "\\" + "Digital_PenMouse_UserGuide_Japanese.pdf"))
					{
						userGuideFile = "\\Digital_PenMouse_UserGuide_Japanese.pdf";
						return;
					}
				}
				else if (m_language.ToLower().Equals("chinese")) 
				{
					if (File.Exists(Application.StartupPath + "\\" + "Digital_PenMouse_UserGuide_Chinese.pdf"))
					{
						userGuideFile = "\\Digital_PenMouse_UserGuide_Chinese.pdf";
						return;
					}
				} 
				userGuideFile = "\\Digital_PenMouse_UserGuide.pdf";
			}

			/// <summary>
			/// Opens the guide with its associated program. A Win32Exception, raised when no
			/// program can open it, shows messageInstallPDF.
			/// </summary>
			private void ShowHelp()
			{
				try
				{
					if(File.Exists(Application.StartupPath + @"\" + userGuideFile))
						System.Diagnostics.Process.Start(Application.StartupPath + @"\" + userGuideFile);
					else 
					{
						MessageBox.Show(this, messageboxfileDoesNotExsit, @"", MessageBoxButtons.OK);
						return;
					}
				}
				catch(System.ComponentModel.Win32Exception noDataFileAssociationException)
				{            
					MessageBox.Show(this, messageInstallPDF, Text, MessageBoxButtons.OK);
				}
				catch (Exception ex)
				{
					return;
				}
			}

			/// <summary>
			/// Buttons are refreshed at once rather than waiting for the next timer tick.
			/// </summary>
			private void UndoBTN_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Undo();
				CheckUndoRedo();
			}

			private void RedoBTN_Activate(object sender, System.EventArgs e)
			{
				SnapShotScribble.Redo();
				CheckUndoRedo();
			}

			/// <summary>
			/// The window opens already showing a fresh capture. The form's own mouse events are
			/// also routed to the crop handlers.
			/// </summary>
			private void ScreenShot_Load(object sender, System.EventArgs e)
			{
				
				this.Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
				this.Update();
				bFullScreen_Activate(null, null);
				FirstTime = false;
				this.MouseDown +=new MouseEventHandler(MyMouseDown);
				this.MouseUp   +=new MouseEventHandler(MyMouseUp);
				this.MouseMove +=new MouseEventHandler(MyMouseMove);
				bHaveMouse = false;
			}

			private void toolBarButtonPen_BeforePopup_1(object sender, TD.SandBar.MenuPopupEventArgs e)
			{

			}

			/// <summary>
			/// Settings are saved before asking, so they persist even if closing is cancelled. With
			/// unsaved changes, OK on the first prompt lets the window close, and Yes on the second
			/// runs the save dialog first.
			/// </summary>
			private void ScreenShot_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
			{
				saveRegistryValues();
				if (!IsSaved)
				{
					if (MessageBox.Show(this.messageCloseApp, appName, MessageBoxButtons.OKCancel) != DialogResult.OK)
					{
						e.Cancel = true;
					}
					else if (MessageBox.Show(this.strSavePicture, appName, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						bSave_Activate(null, null);
					}
				}
			}

			/// <summary>
			/// Freezes the current view for selection. It grabs the control's on-screen image into
			/// backPanel at the same place and size, then hides the ink control so that the drag
			/// happens over a plain panel.
			/// </summary>
			private void bCrop_Activate(object sender, System.EventArgs e)
			{
				SuspendLayout();

				Image img = PrireTro.CScreenShot.GetDesktopImage(this.SnapShotScribble.Handle, false, 0, SnapShotScribble.Width, 0, SnapShotScribble.Height);
				backPanel.Dock = SnapShotScribble.Dock;
				backPanel.Location = SnapShotScribble.Location;
				backPanel.Size = SnapShotScribble.Size;
				if (backPanel.BackgroundImage != null)
					backPanel.BackgroundImage.Dispose();
				backPanel.BackgroundImage = img;
				backPanel.Visible = true;
				SnapShotScribble.Visible = false;
				bInSelect = true;
				ResumeLayout();
			}
			/// <summary>
			/// Renders the page with its ink and clips the rectangle to the image bounds, returning
			/// if nothing is left. It then copies that region as the new background. The old ink is
			/// deleted because it is already part of the copied pixels.
			/// </summary>
			public void UpdateCroppedImage(Rectangle in_Rect)
			{
				Image img = GetScribbleImage();
				Bitmap cropped = img as Bitmap;
				in_Rect.Intersect(new Rectangle(Point.Empty, img.Size));
				if (in_Rect.Width == 0 || in_Rect.Height == 0)
				{
					img.Dispose();
					return;
				}
				cropped = cropped.Clone(in_Rect, img.PixelFormat);
				img.Dispose();
				SnapShotScribble.SelectAll();
				SnapShotScribble.Delete();
				SetImageToScrible(cropped);
				UpdateScale();
			}

			private void SnapShotScribble_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				base.OnMouseMove(e);
			}

			/// <summary>
			/// Writes the rendered page as a timestamped JPEG in the temp folder, hands it to MAPI
			/// and deletes the file in finally, whether or not sending succeeded.
			/// </summary>
			private void SendMail_Activate(object sender, System.EventArgs e)
			{
				
				//get Time for default name
				String sTimeFormat = "M_d_yyyy_hh_mm_ss";
				String sPath = "";
				try 
				{
					sPath = Path.GetTempPath();
				} 
				catch( Exception e2 ){
					Console.WriteLine( e2.ToString() );
					return;
				}

				String sTime;
				String sFile;
				String sFileNoP;
			
				DateTime dt = DateTime.Now;
				sTime = dt.ToString(sTimeFormat);
				sFile = Path.Combine(sPath, defaultFileName+"_"+sTime+".jpg");
				try 
				{
					if (File.Exists(sFile))
					{
						File.Delete(sFile);
					}
					using (Image img = GetScribbleImage())
						img.Save(sFile, ImageFormat.Jpeg);
					sFileNoP = Path.GetFileNameWithoutExtension(sFile)+".jpg";
					IsInMail = true;
					// The delimiter "/" separates multiple paths; one file is passed here, with
					// its bare name as the attachment name.
					int ret = ScreenShot.MAPISendDocuments(IntPtr.Zero, "/", sFile, sFileNoP, 0);
					IsInMail = false;
				} 

				catch( Exception ex ) 
				{	
					Trace.WriteLine( ex.Message);
				} 
				finally{
				File.Delete(sFile);
				}
				
			} 

			/// <summary>
			/// The ink control is disabled while the dialog is open and re-enabled afterwards.
			/// Filter index 1 saves JPEG through SaveAsJpeg, index 2 saves BMP, and only an OK
			/// result marks the picture as saved.
			/// </summary>
			private void bSave_Activate(object sender, System.EventArgs e)
			{
				SaveFile.FileName = "";
				SnapShotScribble.Enabled = false;
				if (SaveFile.ShowDialog() == DialogResult.OK)
				{
					ImageFormat format = ImageFormat.Jpeg;
					string sFileName = SaveFile.FileName;
					Image ImageToSave = GetScribbleImage();
					switch (SaveFile.FilterIndex)
					{
						case 2:
							format = ImageFormat.Bmp;
							ImageToSave.Save(sFileName, format);
							break;
						case 1:
							format = ImageFormat.Jpeg;
							SaveAsJpeg(ImageToSave, sFileName);
							break;
					}
					ImageToSave.Dispose();
					IsSaved = true;
				}
				SnapShotScribble.Enabled = true;
			}
		

			/// <summary>
			/// Saves with JPEG quality 100. The codec is found by MIME type, and if several match,
			/// the last one wins.
			/// </summary>
			private void SaveAsJpeg( Image imgToSave, string strFileName )
			{
				//get the ImageCodecInfo object that represents the jpeg codec
				ImageCodecInfo imageCodecInfo = null;
				//create an encoder parameters object
				//with only 1 parameter i.e. image quality 
				EncoderParameters encoderParameters = new EncoderParameters(1);
				//create a long value where quality will be stored
				//save with best quality possible
				encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, 100L);
				//get available encoders
				ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageDecoders();

				foreach( ImageCodecInfo ImgCodeInfo in arrayICI )
				{
					//find the jpeg codec
					if (ImgCodeInfo.MimeType == "image/jpeg")
					{
						imageCodecInfo = ImgCodeInfo;
					}
				}
				//save the image using the jpeg codec, with
				//high quality 
				imgToSave.Save( strFileName, imageCodecInfo, encoderParameters );
			}	
			private void buttonItemClose_Activate(object sender, EventArgs e)
			{
				this.Close();
			}

			/// <summary>
			/// Mirrors the control's undo and redo availability onto the toolbar; it also runs
			/// every 500 ms from UndoRedoCheckTimer.
			/// </summary>
			private void CheckUndoRedo()
			{
				if (this.SnapShotScribble.CanUndo())
				{
					UndoBTN.Enabled = true;

				} else {
					UndoBTN.Enabled = false;
				}
				if (this.SnapShotScribble.CanRedo())
				{
					RedoBTN.Enabled = true;
				} else {
					RedoBTN.Enabled = false;
				}
			}

			private void buttonPrint_Activate(object sender, System.EventArgs e)
			{
				PrintingUtils pUtils = new PrintingUtils();
				pUtils.File_Print(null, null, this.SnapShotScribble);
 
			}

			private void ScreenShot_Shown(object sender, System.EventArgs e)
			{
				this.Focus();
				this.Activate();
			}
			// Close the process with the given id, or kill it if it does not close.
			private void KillProcess(int processID)
			{
				try 
				{
					Process targetProcess = Process.GetProcessById(processID);
					
					if(!targetProcess.CloseMainWindow())
					{
						targetProcess.Kill();
					}
				}
				catch {}
			}

			private void UndoRedoCheckTimer_Tick(object sender, System.EventArgs e)
			{
				CheckUndoRedo();
			}

			private void ScreenShot_SizeChanged(object sender, System.EventArgs e)
			{
				this.SnapShotScribble.Refresh();
			}

			private void ScreenShot_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				UpdateScale();
			}

			private void SnapShotScribble_Changed(object sender, System.EventArgs e)
			{
				IsSaved = false;
			}
			/// <summary>
			/// e is relative to the control under the mouse. Adding the ink control's location and
			/// the toolbar height turns it into form client coordinates: with the control at (100,
			/// 50), a 24-pixel toolbar and e = (10, 20), ptOriginal is (110, 94).
			/// </summary>
			public void MyMouseDown(object sender, MouseEventArgs e)
			{
				if (bInSelect)
				{
					Point mScreenOrigin = PointToScreen(SnapShotScribble.Location);
					bHaveMouse          = true;
					ptOriginal.X        = e.X + mScreenOrigin.X - PointToScreen(Point.Empty).X;
					ptOriginal.Y        = e.Y + mScreenOrigin.Y - PointToScreen(Point.Empty).Y + MainToolbar.Height;
					ptLast.X = -1;
					ptLast.Y = -1;
					CropRect = Rectangle.Empty;
				}
			}

			/// <summary>
			/// Orders the corners so that the width and height are never negative, keeps the result
			/// in CropRect in screen coordinates and draws an XOR frame. Drawing the same frame a
			/// second time erases it.
			/// </summary>
			void MyDrawReversibleRectangle(Point p1, Point p2)
			{
				p1 = PointToScreen(p1);
				p2 = PointToScreen(p2);

				if (p1.X < p2.X)
				{
					CropRect.X     = p1.X;
					CropRect.Width = p2.X - p1.X;
				} else {
					CropRect.X     = p2.X;
					CropRect.Width = p1.X - p2.X;
				}
				if (p1.Y < p2.Y)
				{
					CropRect.Y      = p1.Y;
					CropRect.Height = p2.Y - p1.Y;
				} else {
					CropRect.Y      = p2.Y;
					CropRect.Height = p1.Y - p2.Y;
				}
				System.Windows.Forms.ControlPaint.DrawReversibleFrame(CropRect, System.Drawing.Color.Black, System.Windows.Forms.FrameStyle.Dashed);
			}

			/// <summary>
			/// Ends a selection. It erases the last frame, restores the ink control and makes
			/// CropRect relative to the control. It then divides by the view scale to get picture
			/// pixels: with XS = 0.5, a 200-pixel-wide drag becomes 400 pixels. The height is
			/// clipped to the picture before cropping.
			/// </summary>
			public void MyMouseUp(object sender, MouseEventArgs e)
			{
				if (bInSelect)
				{
				try
				{
					bInSelect = false;
					bHaveMouse = false;
					if (ptLast.X != -1)
					{
					MyDrawReversibleRectangle(ptOriginal, ptLast);
					}
					SnapShotScribble.Visible = true;
					backPanel.Visible = false;

					System.Drawing.Drawing2D.Matrix m = this.SnapShotScribble.Overlay.ViewTransform;
					Point mScreenOrigin = PointToScreen(SnapShotScribble.Location);
					CropRect.X -= mScreenOrigin.X;
					CropRect.Y -= mScreenOrigin.Y + MainToolbar.Height;
					SnapShotScribble.Zoom = 1;
					// Elements[0] and Elements[3] of the view transform are the X and Y scale set
					// by UpdateScale.
					CropRect.Location = new Point((int)(CropRect.X / m.Elements[0]), (int)(CropRect.Y / m.Elements[3]));
					CropRect.Size = new Size((int)(CropRect.Width / m.Elements[0]), (int)(CropRect.Height / m.Elements[3]));

					ptLast.X = -1;
					ptLast.Y = -1;
					ptOriginal.X = -1;
					ptOriginal.Y = -1;
					if ((CropRect.Height + CropRect.Top) > picture.Height)
						CropRect.Height = picture.Height - CropRect.Top;
					UpdateCroppedImage(CropRect);
					toolBarButtonPen_Activate(null, null);
					SnapShotScribble.Cursor = System.Windows.Forms.Cursors.Arrow;				
					this.Focus();
				}
					catch(Exception ex) {
						Trace.WriteLine(ex.Message);
					}
				}
			}

			/// <summary>
			/// Erases the previous frame, if one was drawn, before drawing the new one, so only one
			/// rubber band is ever visible.
			/// </summary>
			public void MyMouseMove(object sender, MouseEventArgs e)
			{
				if (bHaveMouse)
				{
				
					Point mScreenOrigin = PointToScreen(SnapShotScribble.Location);

					Point p = new Point(e.X + mScreenOrigin.X - PointToScreen(Point.Empty).X, e.Y + mScreenOrigin.Y - PointToScreen(Point.Empty).Y + MainToolbar.Height);
					if (ptLast.X != -1)
						MyDrawReversibleRectangle(ptOriginal, ptLast);
	
					ptLast = p;
					MyDrawReversibleRectangle(ptOriginal, p);
  
				}
			}

			private void ScreenShot_ResizeEnd(object sender, System.EventArgs e)
			{
				UpdateScale();
			}

			private void ScreenShot_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
			{
				if (e.Control && e.KeyCode == Keys.C) {
					SetToClipBoard();
				}
			}

			void SetToClipBoard()
			{
				Clipboard.SetImage(GetScribbleImage());
  
			}

			/// <summary>
			/// Renders the current page, background and ink, as an image. The memory stream is left
			/// open because GDI+ needs it for the lifetime of an image read from a stream; callers
			/// own the returned image.
			/// </summary>
			Image GetScribbleImage()
			{
                MemoryStream	stream = new MemoryStream();
				Agilix.Ink.Converters.Image.ExportPage(SnapShotScribble.Document, SnapShotScribble.PageIndex, stream);
                return Image.FromStream(stream);
			}

			private void copyItemIT_Click(object sender, EventArgs e)
			{
				SetToClipBoard();
			}

			private void saveAsIT_Click(object sender, EventArgs e)
			{
				bSave_Activate(null, null);
			}

			private void emailIT_Click(object sender, EventArgs e)
			{
				SendMail_Activate(null, null);
			}

			private void PrintIT_Click(object sender, EventArgs e)
			{
				buttonPrint_Activate(null, null);
			}

			private void MainToolbar_MouseHover(object sender, EventArgs e)
			{
			}

			private void MainToolbar_MouseEnter(object sender, EventArgs e)
			{
				this.Cursor = System.Windows.Forms.Cursors.Arrow;
			}

			/// <summary>
			/// Undoes focus loss around the mail client by minimizing and re-maximizing once while
			/// IsInMail is set, then clears the flag.
			/// </summary>
			private void FocusTimer_Tick(object sender, EventArgs e)
			{
				if (this.IsInMail)
				{
					WindowState = FormWindowState.Minimized;
					WindowState = FormWindowState.Maximized;
					this.IsInMail = false;
				}            
			}

	}
}
