/*
 * Declares the numbering of the command-line switches and the state of the main editor form,
 * Form1, which also filters window messages through IMessageFilter. The form keeps toolbar, menu
 * and status-bar items, drawing settings (pen, marker and eraser widths and colours, zoom, grid,
 * margin, tool), text formatting, file and scroll positions, and connection and load flags. A few
 * static fields hold values for the whole process: the splash process and its handle, a mutex, the
 * single form instance, the caller's process ID and the page-size limits. Fields with no
 * initializer hold the default for their type (0, false, null or Color.Empty) until they are
 * assigned.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

using TD.SandBar;
using JalvaRex;
using Agilix.Ink;
using TD.Eyefinder;

using TPDFilterLib;

using AxTPDFilterLib;
using AxJalvaRex;
using Microsoft.Ink;

using welleZa;
using PELLABEX.PELLABEXProperties;

namespace PenInkEditor
{
	/// <summary>
	/// Values are numbered from 0 in declaration order, so inserting or moving a member changes the
	/// numeric value of every member after it.
	/// </summary>
	public enum CMDLINE_PARAM
	{
		// Specify the App's Installation Name and Version - 
		//  if this parameter is specified, then it MUST be the first one specified.
		CP_CNT_VERSION = 0,

		// Set the Minimized state (Initial App's states is MINIMIZED.)
		// -m=<on | off>
		CP_MINIMIZED,

		// Show the Logo at the Beginning.
		// -l=<on | off>
		CP_SHOW_LOGO,

		// Show IMO
		// -o=<on | off>
		CP_SHOW_IMO,

		// Show the Modal For errors.
		// -e=<on | off>
		CP_ENABLE_MODAL_FOR_ERROR,

		// Show all the Menus, hide the Toolbars
		// -h=<on | off>
		CP_SHOW_MENUS_ONLY,

		// Specify the Power State - Battery or Power.
		// -c=<1 | 3> (could have other values)
		CP_POWER_STATE,

		// Specify the Call's CONNIDENTIAL ID
		// -i=<NNN>
		CP_CONFIDENTIAL_ID,

		// Specify the File Name and Path
		// -f=<Complete Path and File Name o the app is gonna load from the Call>
		CP_FILE_NAME_W_PATH,

		/// <summary>
		/// CP_END takes the value 9, one past CP_FILE_NAME_W_PATH (8), so it equals the number of
		/// parameters listed before it.
		/// </summary>
		CP_END
	};
	//************************* Command Line Parameters data streuctures *****************************	

	public partial class Form1 : System.Windows.Forms.Form, IMessageFilter
	{
		/// <summary>
		/// Equals the number of recent-file menu items declared below, menuButtonItemFile1 through
		/// menuButtonItemFile5.
		/// </summary>
		private const int numberOfFiles = 5;
		public const short thumbZoom = 12;
		public const short DEAD_ZONE_DISTANCE = 150;

		private const short CLIPS_ANGLE_DISTANCE = 275;

		/// <summary>
		/// The three width/height pairs keep nearly the same ratio: 16970/24000 ≈ 0.7071, 2100/2970
		/// ≈ 0.7071 and 641/907 ≈ 0.7067. Scaling both axes by one factor to go from one unit to
		/// another therefore keeps the page shape.
		/// </summary>
		public const float InitilalpageWidthAgilix = 16970.0f;
		public const float InitilalpageHeightAgilix = 24000.0f;
		public const float InitilalA4WidthMM = 2100.0f;
		public const float InitilalA4HeightMM = 2970.0f;
		public const float InitilalA4WidthPIX = 641.0f;
		public const float InitilalA4HeightPIX = 907.0f;

		/// <summary>
		/// These are the Win32 message numbers for WM_COPYDATA and WM_QUERYENDSESSION. They are
		/// declared as long, so comparing them with an int message ID widens the int before the
		/// comparison.
		/// </summary>
		public const long WM_COPYDATA = 0x4a;
		public const long WM_QUERYENDSESSION = 0x11;
		private bool isInit = false;

		/// <summary>
		/// The field initializer runs once, when the instance is built, so a culture change after
		/// construction does not update this flag.
		/// </summary>
		public bool IsRightToLeft = CultureInfo.CurrentCulture.TextInfo.IsRightToLeft;

		/// <summary>
		/// These fields are static, so every Form1 instance shares them for the life of the
		/// process. m_Mutex starts as null until a mutex is assigned.
		/// </summary>
		static IntPtr splashHandle;
		static Process splash;
		static Mutex m_Mutex = null;

		#region Private Variables
        private AxPellabexX axPellabexX1;
        private System.ComponentModel.IContainer components;
        public TD.SandBar.SandBarManager sandBarManager1;
		public TD.SandBar.ToolBarContainer leftSandBarDock;
		public TD.SandBar.ToolBarContainer rightSandBarDock;
		public TD.SandBar.ToolBarContainer bottomSandBarDock;
		public TD.SandBar.ToolBarContainer topSandBarDock;
		public TD.SandBar.StatusBar statusBar2;
        public TD.SandBar.MenuBar menuBar1;
		public TD.SandBar.MenuBarItem menuBarItem1;
		public TD.SandBar.MenuBarItem menuBarItem2;
		public TD.SandBar.MenuBarItem menuBarItem3;
		public TD.SandBar.MenuBarItem menuBarItem4;
		public TD.SandBar.MenuBarItem menuBarItem5;
		public TD.SandBar.MenuBarItem menuItem1;
		public TD.SandBar.MenuButtonItem menuItemNewFile;
		public TD.SandBar.MenuButtonItem menuItemOpen;
		public TD.SandBar.MenuButtonItem menuItemSave;
		public TD.SandBar.MenuButtonItem menuItemSaveAs;
		public TD.SandBar.MenuButtonItem menuItemPrint;
		public TD.SandBar.MenuButtonItem menuItem_Exit;
		public TD.SandBar.MenuBarItem menuItem2;
		public TD.SandBar.MenuButtonItem menuItemUndo;
		public TD.SandBar.MenuButtonItem menuItemRedo;
		public TD.SandBar.MenuButtonItem menuItemCut;
		public TD.SandBar.MenuButtonItem menuItemPaste;
		public TD.SandBar.MenuButtonItem menuItemDelete;
		public TD.SandBar.MenuBarItem menuItem3;
		public TD.SandBar.MenuBarItem menuItem4;
		public TD.SandBar.MenuButtonItem menuItemAbout;
		public TD.SandBar.ContextMenuBarItem contextMenu1;
		public TD.SandBar.DropDownMenuItem toolBarButtonPen;
		public TD.SandBar.ButtonItem toolBarButtonEraser;
		public TD.SandDock.SandDockManager sandDockManager1;
		public TD.SandDock.DockableWindow dockableWindow1;
		public TD.SandDock.DockContainer dockContainer1;
		public TD.SandBar.ButtonItem toolBarButtonMarker;
		public TD.SandBar.ButtonItem buttonNewPage;
		public TD.SandBar.ButtonItem buttonOpenDocument;
		public TD.SandBar.ButtonItem buttonSave;
		public TD.SandBar.ButtonItem buttonEmail;
		public TD.SandBar.ButtonItem buttonPrint;
		public TD.SandBar.ButtonItem buttonCut;
		public TD.SandBar.ButtonItem buttonCopy;
		public TD.SandBar.ButtonItem buttonPaste;
		public TD.SandBar.ButtonItem dropDownMenuUndo;
		public TD.SandBar.ButtonItem dropDownMenuRedo;
		public TD.SandBar.ComboBoxItem comboBoxZoom;
		public TD.SandBar.DropDownMenuItem dropDownMenuItemColors;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		public TD.SandBar.ButtonItem buttonItemNewPage;
		public TD.SandBar.ButtonItem buttonItemRemovePage;

		public TD.SandBar.StatusBarItem statusBarItemPages;
        public TD.SandBar.StatusBarItem statusBarItemZoom;
        public TD.SandBar.StatusBarItem statusBarItemConnection;
		public TD.SandBar.MenuButtonItem smenuButtonItemSavePageAs;
		public TD.SandBar.MenuButtonItem menuButtonItemExport;
		public TD.SandBar.MenuButtonItem menuButtonItemPrintPreview;
		public TD.SandBar.MenuButtonItem menuButtonItemSendasPDF;
		public TD.SandBar.MenuButtonItem menuButtonItemSendFile;

		public TD.SandBar.MenuButtonItem menuButtonItemInsertPicture;
		private System.Windows.Forms.SaveFileDialog savePageAsFileDialog;
		private System.Windows.Forms.OpenFileDialog openPictureFileDialog;
		/// <summary>
		/// Starts at 1, not 0: a new form counts one page before any page is added.
		/// </summary>
		private int PageCount = 1;
		/// <summary>
		/// inkWidth, markerWidth, eraserWidth, zoom and the colours have no initializer. Until they
		/// are assigned they hold 0 or Color.Empty, and a width or zoom of 0 is not a usable
		/// drawing value.
		/// </summary>
		public short inkWidth;
		private short markerWidth;
		private short eraserWidth;
		private bool isInches;
		private Color inkColor;
		public Color pageColor;
		private Color markerColor;
		private Color textColor;
		private float pageWidth;
		private float pageHeight;
		public short zoom;
		public TD.SandBar.MenuButtonItem menuItemContextUndo;
		public TD.SandBar.MenuButtonItem menuItemContextRedo;
		private System.Windows.Forms.Panel currentThumbBox;
		protected System.Windows.Forms.Label currentLabelPage;
		protected System.Windows.Forms.Panel currentPanel;
		public TD.SandBar.MenuButtonItem menuButtonItemInsertPage;
		public TD.SandBar.MenuButtonItem menuButtonItemDeletePage;
		public TD.SandBar.MenuBarItem menuBarItem6;
		public TD.SandBar.MenuButtonItem menuButtonItemZoom;
		public TD.SandBar.MenuButtonItem menuButtonItemNoneGrid;
		public TD.SandBar.MenuButtonItem menuButtonItemLegalGrid;
		public TD.SandBar.MenuButtonItem menuButtonItemGrid;
		public TD.SandBar.MenuButtonItem menuButtonItem5X5Grid;
		public TD.SandBar.MenuButtonItem menuButtonItemMargin;
		public TD.SandBar.MenuButtonItem menuButtonItemMarginNone;
		public TD.SandBar.MenuButtonItem menuButtonItemMarginLeft;
		public TD.SandBar.MenuButtonItem menuButtonItemMarginRight;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom200;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom150;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom175;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom125;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom100;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom75;
		private TD.SandBar.MenuButtonItem menuButtonItemZoom50;
		private TD.SandBar.MenuButtonItem menuButtonItemFile1;
		private TD.SandBar.MenuButtonItem menuButtonItemFile2;
		private TD.SandBar.MenuButtonItem menuButtonItemFile3;
		private TD.SandBar.MenuButtonItem menuButtonItemFile4;
		private TD.SandBar.MenuButtonItem menuButtonItemFile5;
		ColorMenuItem colorMenuItem;
		WidthMenuItem widthMenuItem;
		WidthMenu widthMenu;
		WidthMenu markerWidthMenu;
		private WidthMenuItem markerWidthMenuItem;
		WidthMenu eraserWidthMenu;
		private WidthMenuItem eraserWidthMenuItem;
		private ColorMenu colorMenu;
		private ColorMenu textColorMenu;
		/// <summary>
		/// Starts false, so the form begins with the connection treated as open until this flag is
		/// set.
		/// </summary>
		private bool pellabexConnectionClosed = false;
		private string EPOSKEY;


		//******************* E S C   K E Y   F U N C T I O N              **********************
		//	1 - Just Exit the app 
		//	2 - Exit the App only when the app has been called from Meerkat
		//	3 - Ignore the Keyup message for 'Esc' key.
        public enum EscapeKeyFunctionType
        {
            /// <summary>
            /// Numbering starts at 1 to match the numbered list above. As a result,
            /// default(EscapeKeyFunctionType), which is 0, names no member, and kLast (4) is one
            /// past the last real choice.
            /// </summary>
            kExitApp = 1,
            kESCandCallingDevice,
            kIgnore,
            kLast
        };

        /// <summary>
        /// The page starts with no grid and a left margin.
        /// </summary>
        private GRID grid = GRID.NONE;
		private MARGIN margin = MARGIN.LEFT;

		/// <summary>
		/// Both fields start at PEN, so restoring lastTool before any tool change gives PEN again.
		/// </summary>
		public TOOL  currentTool = Form1.TOOL.PEN;
		public TOOL lastTool = Form1.TOOL.PEN; // for moving between GROUP_SELECT in and out
		public TD.SandBar.MenuButtonItem menuButtonItemCutContext;
		public TD.SandBar.MenuButtonItem menuButtonItemCopyContext;
		public TD.SandBar.MenuButtonItem menuButtonItemRecentFiles;
		/// <summary>
		/// old_receiverPlace starts at 0, which differs from the initial receiverPlace of 265.
		/// </summary>
		private short receiverPlace = 265;
        private short old_receiverPlace = 0;
        private pageSetupForm pageSetupForm1;
		public TD.SandBar.ButtonItem buttonItemPreviousPage;
		public TD.SandBar.ButtonItem buttonItemNextPage;
		public TD.SandBar.MenuButtonItem menuButtonToolbars;
		public TD.SandBar.MenuButtonItem menuButtonItemDesign;
		public TD.SandBar.MenuButtonItem menuButtonItemPages;
		public TD.SandBar.MenuButtonItem menuButtonItemPagesThumbnails;
		public TD.SandBar.ToolBar toolBarDesign;
		public TD.SandBar.ToolBar toolBarStandard;
		public TD.SandBar.ToolBar toolBarPages;
		public TD.SandBar.MenuButtonItem menuButtonItemStandard;
		public TD.SandBar.MenuButtonItem menuButtonItemStandAlone;
		private System.Timers.Timer timerEmail;
		public TD.SandBar.MenuButtonItem menuItemCopy;
		private bool isLoaded = false;
		private int oldLeft;
		private int oldTop;
		private int oldWidth;
		private TD.SandBar.MenuButtonItem menuButtonItemOfflinePlayDisplayMode;
		private int oldHeight;
		private TD.SandBar.ButtonItem buttonItemPlay;
		private TD.SandBar.ButtonItem buttonItemErase;
		private TD.SandBar.ButtonItem buttonItemStop;
		private TD.SandBar.ToolBar toolBarStandAlone;
		/// <summary>
		/// printQuality, deviceID and offlinePlayMode hold their type defaults (0 or the enum's
		/// zero value) until assigned.
		/// </summary>
		private int printQuality;
		private int deviceID;
		private BASE_STATION_MODES offlinePlayMode;
		private bool m_bConnected = false;
		public TD.SandBar.MenuBarItem menuBarItemTools;
		public TD.SandBar.MenuButtonItem menuButtonItemPreferences;
		private System.Windows.Forms.Timer timerFocus;
		private bool bPlayOnFirstLoad = false;
		private bool bSentEmail = false;
		public TD.SandBar.ComboBoxItem comboBoxItemFonts;
		public TD.SandBar.ComboBoxItem comboBoxItemFontSize;
		public TD.SandBar.MenuButtonItem menuButtonItemZoom400;
		public TD.SandBar.ButtonItem buttonItemMouseMode;
		public TD.SandBar.ButtonItem buttonItemRecognizeAsText;
		public TD.SandBar.ButtonItem buttonItemBold;
		public TD.SandBar.ButtonItem buttonItemItalic;
		public TD.SandBar.ButtonItem buttonItemUnderLine;
		public TD.SandBar.ButtonItem buttonItemLeftJustify;
		public TD.SandBar.ButtonItem buttonItemCenterJustify;
		public TD.SandBar.ButtonItem buttonItemRightJustify;
		public TD.SandBar.ButtonItem buttonItemTextNumbers;
		public TD.SandBar.ButtonItem buttonItemTextBullets;
		/// <summary>
		/// These hold the current text formatting. The strings start as null and m_fontSize starts
		/// at 0.
		/// </summary>
		private string	   m_font;
		public string      m_language;
		private string	   m_languageFile;
		public Color	   m_fontColor;
		private float	   m_fontSize;
		private bool	   m_bold;
		private bool	   m_italic;
		private bool	   m_underline;
		private bool	   m_textNumbers;
		private bool	   m_textBullets;
		private string	   m_FileName;
		private string	   m_FilePath;
		public TD.SandBar.ButtonItem buttonItemFindText;
		public TD.SandBar.ButtonItem buttonItemShapeRecognizer;
		public TD.SandBar.MenuButtonItem menuButtonItemFormatText;
		public TD.SandBar.ToolBar toolBarFormatText;
		public TD.SandBar.DropDownMenuItem dropDownMenuItemTextColor;
		public TD.SandBar.MenuButtonItem menuButtonItemFind;
		public TD.SandBar.MenuButtonItem menuButtonItemFindNext;
		public TD.SandBar.MenuButtonItem menuButtonItemPlayData;
		public TD.SandBar.MenuButtonItem menuButtonItemRotateInk;
		private Alignment m_textAlign;
		private ListFormat m_listFormat;
		/// <summary>
		/// An int angle that starts at 0, so ink starts unrotated until the value is changed.
		/// </summary>
		private int		  m_rotateAngle;
		private bool	  m_bELIFileOpen = false;
		/// <summary>
		/// Starts at FILE_NONE and paired with m_bELIFileOpen = false, so the form starts with no
		/// file type and no ELI file open.
		/// </summary>
		private FILE_TYPE m_fileType = FILE_TYPE.FILE_NONE;
		private Progress  m_progressDialog;
		/// <summary>
		/// The two counters are long and start at 0, so a large point count does not overflow an
		/// int.
		/// </summary>
		private long	  m_amountOfEliPoints = 0;
		public TD.SandBar.MenuButtonItem menuButtonItemConvertToText;
		private long	  m_amountOfCurrentEliPoints = 0;
		private System.Windows.Forms.Timer timerFirstLoad;

        public TD.SandBar.ContextMenuBarItem contextMenuBarItem1;
        public TD.SandBar.MenuButtonItem menuButtonItemInsertPageContext;
        public TD.SandBar.MenuButtonItem menuButtonItemDeletePageContext;
        public TD.SandBar.MenuButtonItem menuButtonItemInsertPictureContext;
        public TD.SandBar.MenuButtonItem menuButtonItemDeleteContext;
        public TD.SandBar.MenuButtonItem menuButtonItemPasteContext;
		public TD.SandBar.MenuButtonItem menuButtonItemConvertToTextContext;
		public TD.SandBar.MenuButtonItem menuButtonItemInsertHyperLinkContext;
		public TD.SandBar.MenuButtonItem menuButtonItemInsertHyperLink;
        /// <summary>
        /// Starts false, so the first page is not skipped unless this flag is set.
        /// </summary>
        private bool m_skipFirstPage = false;
		private Microsoft.Ink.Recognizers m_recos;
		private TD.SandBar.StatusBarItem statusBarItemRecognition;
		/// <summary>
		/// A static reference, so one Form1 is reachable for the whole process. It is null until
		/// assigned.
		/// </summary>
		private static Form1 m_instance;
		public TD.SandBar.MenuButtonItem menuButtonItemSelectLanguage;
		private IResourceLoader                                      m_ResourceLoader;
		private                       TD.SandBar.MenuButtonItem      currentLanguageButton;
		public short currentX;
        public short currentY;
        public TD.SandBar.MenuButtonItem menuButtonItemHelp;
		public bool m_bClearHover;
        /// <summary>
        /// An int counter starting at 1, not a bool, so it can record more than two states.
        /// </summary>
        private int firstTimeOpen = 1;
        public TD.SandBar.MenuButtonItem menuButtonItemSetRecevierPosition;
		public System.Windows.Forms.HScrollBar hScrollBar1;
		public System.Windows.Forms.VScrollBar vScrollBar1;
		private AxTPDFilter axTPDFilter1;
		public Agilix.Ink.Scribble.Scribble m_scribble;
		private DocumentPresentation documentPresentation1;
		public WFR_POSITION m_WFRPosition;
		public bool IsRotated = false;
		/// <summary>
		/// All four scroll positions start at 0, the top-left of the scroll range.
		/// </summary>
		public int m_lastHorizontalScroll = 0;
		public int m_lastVerticalScroll   = 0;
		public int LastYscrollPos         = 0;
		public int LastXscrollPos         = 0;
		public TD.SandBar.MenuButtonItem menuButtonItemSelectAll;
		/// <summary>
		/// The ratios have no initializer, so they are 0 until computed. Multiplying a coordinate
		/// by them before then gives 0.
		/// </summary>
		public float ConstantXRatio;
		public float ConstantYRatio;
		private bool m_bForm1_Load = false;
		/// <summary>
		/// These start at -1 rather than 0, so the unset state differs from a stored position at
		/// the origin.
		/// </summary>
		private int m_lastTempX = -1;
		private int m_lastTempY = -1;
		private bool m_bPaint   = false;  
		private bool m_bImport  = false;  
		private bool m_bFirstStrokeRefresh = true;

		public System.Drawing.Icon appIcon;

		private bool isInitialized = false;
		private bool isCMPC_Hide = false;

		/// <summary>
		/// A static field starting at 0. A real process ID is never 0, since that ID belongs to the
		/// system idle process.
		/// </summary>
		public static int m_CallerProcessID = 0;

		/// <summary>
		/// The limits are unsigned and static, so they can never hold a negative value. Until they
		/// are assigned, the minimum and maximum are both 0.
		/// </summary>
		public static UInt32 MaxPageWidth = 0;
		public static UInt32 MinPageWidth = 0;
		public static UInt32 MaxPageHeight = 0;
		public static UInt32 MinPageHeight = 0;

		public bool loadingCMPC = false;

		/// <summary>
		/// Nested and private, so only Form1 can use it. HORZRES (8) and VERTRES (10) are the GDI
		/// GetDeviceCaps indices for a device's width and height in pixels.
		/// </summary>
		enum DEVICE_CAPABILITIES
		{
			HORZRES = 8,
			VERTRES = 10,
		}
		#endregion

		/// <summary>
		/// These private fields start at their type defaults: ptCount at 0, ScribbleGraphics at
		/// null, and m_ReceivingPoints and IsAALInitialized at false.
		/// </summary>
		private int ptCount;
		private System.Drawing.Graphics ScribbleGraphics;
		private TOOL tool;
		private bool m_ReceivingPoints;
		private bool IsAALInitialized;
	}
}
