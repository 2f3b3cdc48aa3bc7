/*
 * Runs the main pen-ink editor window. Main sets the product, reads the file and caller-process
 * arguments, then runs the form. The constructor scales page sizes to the screen DPI, loads
 * settings and creates a new document; Form1_Shown then starts the live pen device and sets up the
 * native anti-aliased drawing. Imported strokes arrive in axTPDFilter1_TPDPoint and live pen
 * points arrive in onRecivePoint. Both paths map device coordinates to page units and share the
 * m_graphicsUtils point buffer, which putPoints flushes when it fills or a stroke ends. Live
 * points are also drawn at once through DCDrawSupport, with tip state tracked across calls in
 * m_PrevTipPos, m_IsInLine and IsAALInitialized.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using Agilix.Ink;
using Agilix.Ink.Controls;
using Agilix.Ink.Scribble;
using Microsoft.Ink;
using WindowsEdition;
using welleZa;

namespace PenInkEditor
{
    public partial class Form1 : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
	{
        int marginFactor = 2390;
        public string strAddRemoveButton = "Add or Remove Buttons";
        public string strToolsOptions = "Toolbar Options";
        string CurFileName = "";
        /// <summary>
        /// The array size comes from numberOfFiles, which must be static or const because a field
        /// initializer cannot read instance members.
        /// </summary>
        string[] recentFiles = new string[numberOfFiles];
        public short STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE = 208;
        public short CLIPS_DISTANCE = 100;
        ColorMenuItem penColorMenuItem = new ColorMenuItem();
        ColorMenuItem markerColorMenuItem = new ColorMenuItem();
        ColorMenuItem textColorMenuItem = new ColorMenuItem();
        string EPOSCHIPSETKEY = @"Software\Pellabex Technologies\Chipset Settings";
        global::Utility.clsRegistry reg = new global::Utility.clsRegistry();
        int thumbnailWidth = 80;
        int thumbnailHeight = 110;
        GraphicsUtils m_graphicsUtils = new GraphicsUtils();
        PrintingUtils m_printingUtils = new PrintingUtils();
        System.Drawing.Size fPageSize = new System.Drawing.Size(76, 108);
        System.Drawing.Size fBorder = new System.Drawing.Size(0, 0);
        public Boolean m_bRealTime = true;
        System.Collections.ArrayList languagesListButtons = new System.Collections.ArrayList();

        /// <summary>
        /// Message box, dialog and status texts are public instance fields rather than constants,
        /// so other code can replace them before they are shown.
        /// </summary>
        public String messageboxfileDoesNotExsit = "The file does not exist";
        public String messageboxUnableToOpenFile = "Unable to open file:";
        public String messageboxErrorOpenFile    = "Error opening file";
        public String messageboxSaveChanges      = "Do you want to save changes?";
        public String messageboxDocNotSavedProperly = "The Document was not save properly,Please try to save it again.";
        public String messageboxUnableToSaveFile = "Unable to save file:";
        public String messageboxErrorSavingFile  = "Error saving file";
        public String messageboxDeletePage       = "Do you want to Delete this page?";
        public String messageboxSaveToEmail      = "You need to save the file in order to Email";
        public String messageboxSaveToPicture    = "You need to save the file in order to save it as a Picture";
        public String messageboxSaveToExport     = "You need to save the file in order to Export it";
        public String messageboxFileIs           = "File is :";

        public String exportDialogTitle = "Export Document As ...";
        public String exportlabel = "Exporting ...";
        public String importinglabel = "Importing ...";

        public String notConnectedLabel = "Not Connected";
        public String connectedLabel    = "Connected";

        private bool isConnected = true;
      
        public String penTooltip    = "Pen";
        public String markerTooltip = "Marker";
        public String eraserTooltip = "Eraser";
        public String colorTooltip  = "Color";
        public String textcolorTooltip  = "Text Color";
        
        public String strCancelButton = "Cancel";
        public String strDirection  = "Direction";
        public String strFindLabel  = "Find what:";
        public String strFindNext   = "Find Next";
        public String strMatchCase  = "Match case";
        public String strMatchWholeWord = "Match whole word";
        public String strFind           = "Find";
        public String strSearchDown     = "Down";
        public String strSearchUp       = "Up";

        public String strunableToExport = "Unable to export to: ";
        public String strfileisOpen = "The document may already be opened.";

        public String strPages = "Pages ";
        public String strZoom  = "Zoom ";

        public String strInstallPDF = "In order to view Help file please install Acrobat Reader!";


        public bool m_bClearIcon = true;

        /// <summary>
        /// m_XScaleFactor and m_YScaleFactor must be static to be usable here. The constructor
        /// later divides the two A4 pixel sizes by the DPI scale.
        /// </summary>
        public float m_A4Width_mm = 2100 * m_XScaleFactor;
        public float m_A4Height_mm = 2970 * m_YScaleFactor;
        public float m_A4Width_PIX = 641 * m_XScaleFactor;
        public float m_A4Heigth_PIX = 907 * m_YScaleFactor;

        public float pageWidthAgilix  = 16970 * m_XScaleFactor;
        public float pageHeightAgilix = 24000 * m_YScaleFactor;

        /// <summary>
        /// These are placeholders until the constructor overwrites DpiX and DpiY with the real
        /// graphics DPI. The defaults stay at 96 as the reference for scaling.
        /// </summary>
        public float DpiX = 96;
        public float DpiY = 96;
        public float DefaultDPIX = 96;
        public float DefaultDPIY = 96;

        public float MagicDeadZoneHeightRatio = 0.125f;

        public string m_startupPath = Application.StartupPath;

        DateTime m_LastMiddleClick = DateTime.Now;
        DateTime m_LastRefresh = DateTime.Now;
        DateTime m_LastStrokePoint = DateTime.Now;
        bool toChange = true;

        private float m_AntiAliasingDevider = 1;
        
        List<Point> m_PointsList = new List<Point>(256);
        Point m_LastPoint = new Point(0, 0);
        Point m_CurrPoint = new Point(0, 0);
        Point[] points = new Point[2];

        /// <summary>
        /// This holds the tip state from the previous live point and is read and updated only by
        /// IsPenDownChangeState. It starts at DOWN, so the first change it can report is DOWN.
        /// </summary>
        PEN_TIP_POS m_PrevTipPos = PEN_TIP_POS.DOWN;
        /// <summary>
        /// Each pen-down event in onRecivePoint reloads these from the marker or ink settings.
        /// AddPoint then uses them when it flushes a full buffer.
        /// </summary>
        Color toolColor = Color.Black;
        short toolWidth = (short)GraphicsUtils.DEF_INK_SIZE;

        public Form1()
        {
            // Real-time drawing is on only for one product number. Main sets that product before
            // constructing the form, and much of the later code branches on m_bRealTime.
            if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
            {
                m_bRealTime = true;
            }
            else
            {
                m_bRealTime = false;
            }

            Graphics g = this.CreateGraphics();
            Point[] points = new Point[1];
            points[0] = new Point(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
            g.TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.World, System.Drawing.Drawing2D.CoordinateSpace.Device, points);
            g.TranslateTransform(points[0].X, points[0].Y);
            
            // The scale is reference DPI over actual DPI. At 120 DPI it is 0.8, so dividing by it
            // enlarges sizes: the font drop-down width 200 becomes 250.
            float widthScale = DefaultDPIX / g.DpiX;
            float heightScale = DefaultDPIY / g.DpiY;
            
                DpiX = (g.DpiX);
                DpiY = (g.DpiY);
                // At 96 DPI this gives 120/96/10 = 0.125, the same as the field default. Higher
                // DPI gives a smaller ratio.
                MagicDeadZoneHeightRatio = 120 / DpiX/10;               
            g.Dispose();
            
            m_A4Width_PIX = m_A4Width_PIX / widthScale;
            m_A4Heigth_PIX = m_A4Heigth_PIX / heightScale;
            // This turns off the cross-thread check for every control in the process. Controls can
            // then be touched from threads other than their creator without an exception.
            Control.CheckForIllegalCrossThreadCalls = false;

			try 
			{
                // Any exception here is discarded and construction goes on, even though the next
                // lines use controls and m_scribble created by this call.
                InitializeComponent();
                
			}
			catch(Exception)
			{
			}
            
            // This needs m_scribble and the menu items from InitializeComponent. It also sets
            // ScribbleGraphics and the window icon.
            setButtonsIconForPorduct();		
            // Setting m_instance here makes instance() return this form instead of building a
            // second one.
            m_instance = this;
            comboBoxItemFonts.Items.AddRange(Utility.GetFonts().ToArray());
            comboBoxItemFonts.ComboBox.DropDownWidth = (int)(200 / widthScale);            

            comboBoxZoom.ComboBox.SelectedIndexChanged += comboBoxItemZoom_Choose;
            comboBoxItemFonts.ComboBox.SelectedIndexChanged += comboBoxItemFonts_Choose;
            comboBoxItemFontSize.ComboBox.SelectedIndexChanged += comboBoxItemFontSize_Choose;

            bPlayOnFirstLoad = false;
            m_listFormat = Agilix.Ink.ListFormat.None;
            readRegistryValues();
            readRegistryValues();//needed to get updated zoom value after upgrade from V1.4         

            // These steps run only after the registry values are read. The page size is applied
            // before newDocument creates the first document.
            saveAllStationerySettings();

            changePageSize(pageWidth, pageHeight);

            newDocument(true);

            loadResources();
            // Real-time mode selects the pen tool on top of the mouse. Other modes start with the
            // mouse only.
            if ( m_bRealTime )
            {
                chooseMouse(true);
                choosePen(true);
            }
            else
            { 
                chooseMouse(true);
           }
            bSentEmail = false;

            menuBar1.SetSandBarMenu(m_scribble, contextMenu1);
            checkIfRecognizerInstalled();
            isInitialized = true; // properties were read from registry

            setPreviosNextButtons();

            // After each batch of messages the toolbar toggles are synced to the formatting at the
            // current selection.
            Application.Idle += new EventHandler(Application_Idle);         

            textColorMenuSelectedColor();

            // These register callbacks so the scribble control can ask for a page thumbnail and
            // report page edits, which refreshes all thumbnails.
            m_scribble.SetUpdateTumbnail(new EditOperations.UpdateThumbnail(getThumbnailByIndex));
            m_scribble.SetEditPages(new UpdateEditPages(updateAllThumbnails));
        }

        void Application_Idle(object sender, EventArgs e)
        {
            UpdateAlignment();
        }

        /// <summary>
        /// The scribble control is queried with a FormatCommand. Alignment buttons change only when
        /// the alignment is reported valid. Each style toggle is checked only when the style is on,
        /// its Valid flag is set and the button is enabled. Nothing changes when the query fails.
        /// </summary>
        public void UpdateAlignment()
        {
            FormatCommand fc = new FormatCommand();
            Boolean bRes = m_scribble.GetCommandStatus(fc);
            Format format = fc.State;

            if (bRes && format.AlignmentValid)
            {
                if (buttonItemLeftJustify != null)
                {
                    buttonItemLeftJustify.Checked = (format.Alignment == Alignment.Left);
                }

                if (buttonItemRightJustify != null)
                {
                    buttonItemRightJustify.Checked = (format.Alignment == Alignment.Right);
                }

                if (buttonItemCenterJustify != null)
                {
                    buttonItemCenterJustify.Checked = (format.Alignment == Alignment.Center);
                }
            }

            if (bRes)
            {
                if (buttonItemBold != null)
                {
                    buttonItemBold.Checked = format.Bold && format.BoldValid && buttonItemBold.Enabled;
                }

                if (buttonItemItalic != null)
                {
                    buttonItemItalic.Checked = format.Italic && format.ItalicValid && buttonItemItalic.Enabled;
                }

                if (buttonItemUnderLine != null)
                {
                    buttonItemUnderLine.Checked = format.Underline && format.UnderlineValid && buttonItemUnderLine.Enabled;
                }

                if (buttonItemTextBullets != null)
                {
                    buttonItemTextBullets.Checked = (format.ListFormat == ListFormat.Bulleted) && format.ListFormatValid && buttonItemTextBullets.Enabled;
                }

                if (buttonItemTextNumbers != null)
                {
                    buttonItemTextNumbers.Checked = (format.ListFormat == ListFormat.Numbered) && format.ListFormatValid && buttonItemTextNumbers.Enabled;
                }

                if (textColorMenu != null)
                {
                    // The previously checked color item is unchecked first, then the first menu
                    // item whose color equals the text color is checked. If none matches, no item
                    // ends up checked.
                    textColorMenuItem.Checked = false;
                    foreach (ColorMenuItem tmpColorMenuItem in textColorMenu.Items)
                    {
                        if (format.Color == tmpColorMenuItem.Color)
                        {
                            textColorMenuItem = tmpColorMenuItem;
                            textColorMenuItem.Checked = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recognition buttons and menu entries are disabled when no recognizer is installed or the
        /// OS edition is Home Basic or Home Basic N. Any exception disables them too and skips the
        /// RecognitionChanged subscription.
        /// </summary>
        private void checkIfRecognizerInstalled()
        {
            try
            {
                m_recos = new Recognizers();
                ProductType ostype = VistaSystemInfo.GetProductType();
                if ((m_recos.Count == 0) ||
                    (ostype == WindowsEdition.ProductType.HomeBasic) ||
                    (ostype == WindowsEdition.ProductType.HomeBasicN))
                {
                    buttonItemRecognizeAsText.Enabled = false;
                    menuButtonItemConvertToText.Enabled = false;
                    menuButtonItemConvertToTextContext.Enabled = false;
                }

                //register current document on recognition finished event
                m_scribble.Document.RecognitionChanged += new PageEventHandler(Scribble_RecognitionChanged);
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.ToString());
                buttonItemRecognizeAsText.Enabled = false;
                menuButtonItemConvertToText.Enabled = false;
                menuButtonItemConvertToTextContext.Enabled = false;
            }
        }

        private void setButtonsIconForPorduct()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
           
            // The real-time product loses two menu entries, uses the form's resource icon and has
            // the scribble bounds limited. Others load the embedded editor.ico and leave the
            // bounds free.
            if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
            {
                menuBarItemTools.Items.Remove(menuButtonItemSetRecevierPosition);
                menuItem3.Items.Remove(menuButtonItemPlayData);
                appIcon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                m_scribble.m_bLimitBounds = true;
            }
            else
            {
                appIcon = new Icon(this.GetType(), "editor.ico");
                m_scribble.m_bLimitBounds = false;
            }
            this.Icon = appIcon;
            ScribbleGraphics = m_scribble.CreateGraphics();
        }

        /// <summary>
        /// This is a lazy single instance guarded by a lock on the type object. The constructor
        /// also assigns m_instance, so a form built elsewhere is returned too.
        /// </summary>
        public static Form1 instance()
        {
            lock (typeof(Form1))
            {
                if (m_instance == null)
                    m_instance = new Form1();
            }
            return m_instance;

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Stopping background analysis is wrapped in a try so that a failure is traced and
            // disposal still reaches the components and the base class.
            try
            {
                m_scribble.Document.StopBackgroundAnalysis();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
            }

            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        [STAThread]
		static void Main(string[] args) 
		{
            Application.EnableVisualStyles();

            string callerProcessID;
            bool bConsumeLicFile = false; // for debug only

            // With the flag left false, the product is set before any form is built, because the
            // constructor reads ProductInfo.m_ProductNumber.
            if (!bConsumeLicFile)
                ProductInfo.setCurrentProduct();

            if (args.Length > 0)
            {
                // The extension test ignores case, and the last .ant or .eli argument wins. An
                // argument such as "-p1234" sets the caller process id to 1234; non-numeric text
                // after -p makes Convert.ToInt32 throw.
                foreach (string arg in args)
                {
                    if (arg.ToLower().EndsWith(".ant") || arg.ToLower().EndsWith(".eli"))
                    {
                        tempFileName = arg;
                    }

                    if (arg.StartsWith("-p"))
                    {
                        callerProcessID = arg.Remove(0, 2);
                        m_CallerProcessID = Convert.ToInt32(callerProcessID);
                    }
                }
            }

            Application.Run(new Form1());
		}		

        #region Utilities functions
        void Form1_Load(object sender, System.EventArgs e)
        {            
            isLoaded = true;
            setScribbleFont(true);
            this.Focus();
        }

        void Form1_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {

        }

        void Form1_Shown(object sender, System.EventArgs e)
        {
            // Real-time startup reads the receiver position, opens the device connection and sends
            // the page size. The label shows "Not Connected" when the driver reports no devices.
            // EnumDevices then raises axPellabexX1_EnumDevice for each device found.
            if ( m_bRealTime )
            {
                readReceiverPlace(); 
                UpdateDeadZone(false);
                axPellabexX1.StartConnection();

                pellabexConnectionClosed = false;
                axPellabexX1.SetPageSize((short)pageWidth, (short)pageHeight);
                Thread.Sleep(10);

                m_bConnected = true;
                axPellabexX1.PauseConnection(0);

                int number_of_devices = axPellabexX1.GetDeviceCount();
                if (number_of_devices < 1)
                {
                    setNotConnectedLable();
                }
                else
                {
                    setConnectedLable();
                }
                axPellabexX1.EnumDevices();

                statusBarItemConnection.Visible = true;

                chooseMouse(true);
                choosePen(true);
                switchToPenMode(true, true);

                timerFocus.Enabled = true;
                timerFocus.Start();          
            }


            timerFirstLoad.Enabled = true;
            timerFirstLoad.Start();
            this.Focus();
            Activate();

            m_bFirstStrokeRefresh = true;
            m_bForm1_Load = true;            

            if (m_bRealTime)
            {
                m_graphicsUtils.ReleaseGraphics();
                m_graphicsUtils.InitGraphics();               

                m_graphicsUtils.clearIconHover = true;
                m_graphicsUtils.clearIconPenDown = true;
            }

            // The process named by -p is closed once this window is shown. Any failure is only
            // written to the console.
            try
            {
                KillProcess(m_CallerProcessID);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }

            updateAllThumbnails(true);
            // This runs after the window is shown, so m_scribble has a handle for the native
            // drawing context.
            SetInitialAAL();
            m_scribble.Focus();
            menuBar1.Invalidate();
            m_graphicsUtils.changeTextColor(textColor);
        }

        /// <summary>
        /// The process is first asked to close through its main window. It is killed only when
        /// CloseMainWindow returns false, and lookup or kill failures are discarded.
        /// </summary>
        private void KillProcess(int processID)
        {
            System.Diagnostics.Process hProcess = new System.Diagnostics.Process();

            try
            {
                hProcess = System.Diagnostics.Process.GetProcessById(processID);

                if (!hProcess.CloseMainWindow())
                    hProcess.Kill();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// This handles imported pen data. Points are buffered in m_graphicsUtils, and the control
        /// events flush the buffer, open pages and end the import. The range check runs before the
        /// type is examined, so control events with out-of-range coordinates are dropped as well.
        /// </summary>
        private void axTPDFilter1_TPDPoint(object sender, AxTPDFilterLib._DTPDFilterEvents_TPDPointEvent e)
        {
            #region real time code
            if (m_bRealTime)
            {
                if ((Math.Abs(e.lngX) > 1049) ||
                    (e.lngY < 0) || (e.lngY > m_A4Height_mm))
                {
                    return;
                }               
            }
            else
            {
                if ((Math.Abs(e.lngX) > 3000) ||
                    (e.lngY < 0) || (e.lngY > 6000))
                {
                    return;
                }

            }
            #endregion

            if (e.lngType == (int)HUD.ELI_POINT)
            {
                #region point recived

                int lPageWidth = (int)pageWidthAgilix;
                int lPageHeight = (int)pageHeightAgilix;

                Point point = new Point(e.lngX, e.lngY);

                // The receiver position picks a translation, then for RIGHT, UP and LEFT a
                // rotation of 90, 180 or 270 degrees, so every position ends in the same page
                // orientation.
                switch (m_WFRPosition)
                {
                    case WFR_POSITION.DOWN:
                        point = new Point(e.lngX + 1050, e.lngY + 100);
                        break;
                    case WFR_POSITION.RIGHT:
                        e.lngX = e.lngX + 1485;
                        e.lngY = e.lngY - 2000;
                        point = new Point(e.lngX, e.lngY);
                        point = rotatePoint(point, 90);
                        break;
                    case WFR_POSITION.UP:
                        e.lngX = e.lngX - 1050;
                        e.lngY = e.lngY - 2890;
                        point = new Point(e.lngX, e.lngY);
                        point = rotatePoint(point, 180);
                        break;
                    case WFR_POSITION.LEFT:
                        e.lngX = e.lngX - 1485;
                        e.lngY = e.lngY + 100;
                        point = new Point(e.lngX, e.lngY);
                        point = rotatePoint(point, 270);
                        break;
                }
                e.lngX = point.X;
                e.lngY = point.Y;

                // The x value is divided by the A4 extent, multiplied by the page size in page
                // units and scaled by 100 over the resolution. With resolution 100, x equal to
                // m_A4Width_mm maps to pageWidthAgilix and half of it to half the width.
                int realX = Convert.ToInt32(Convert.ToDouble(e.lngX) / m_A4Width_mm * lPageWidth * 100.0 / e.lngResolution);
                int realY = Convert.ToInt32(Convert.ToDouble(e.lngY) / m_A4Height_mm * lPageHeight * 100.0 / e.lngResolution);

                point = new Point(realX, realY);

                // A point equal to the last buffered one is ignored, so a resting pen adds no
                // duplicates.
                if ((m_graphicsUtils.m_pointsCnt > 0) && point.Equals(m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt - 1]))
                {
                    return;
                }
                m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt++] = point;

                // if the buffer is full, let's clear it.
                if (m_graphicsUtils.m_pointsCnt == m_graphicsUtils.m_ptsArr.Length)
                {
                    m_graphicsUtils.putPoints(false, inkColor, Form1.TOOL.PEN);                    
                }

                // Progress is computed from the count before this point is added.
                m_progressDialog.Complete = Convert.ToInt32(100 * m_amountOfCurrentEliPoints
                    / m_amountOfEliPoints);
                m_amountOfCurrentEliPoints += 6; // 3 shorts per point
                #endregion
                return;
            }

            if (e.lngType == (int)HUD.ELI_DOWN)
            {
                #region PEN DOWN
                // A pen-down event flushes any points still buffered.
                m_graphicsUtils.putPoints(false, inkColor, Form1.TOOL.PEN);
                
                m_bImport = true;

                return;
                #endregion
            }

            if (e.lngType == (int)HUD.ELI_STROKE_BEGIN)
            {
                #region STROKE_BEGIN
                // The first stroke-begin event keeps the page already open. Each later one flushes
                // the buffer and adds a new page.
                if (m_skipFirstPage)
                {
                    m_skipFirstPage = false;
                    return;
                }

                m_graphicsUtils.putPoints(false, inkColor, Form1.TOOL.PEN);
                              
                m_bImport = true;
                AddPage(false);
                return;
                #endregion
            }

            if (e.lngType == (int)HUD.ELI_DATA_SEND_END)//end of document
            {
                #region ELI_DATA_SEND_END
                
                // End of data: the import flag is cleared and the progress dialog closed. The
                // final points are flushed and drawn, and the document is marked unmodified
                // because the import alone changed it.
                m_bImport = false;

                m_progressDialog.Close();

                m_graphicsUtils.putPoints(false, inkColor, Form1.TOOL.PEN);
                m_scribble.Refresh();

                m_scribble.Modified = false;

                updateELI_EndOfDocument();

                #endregion
            }

        }

        /// <summary>
        /// This handles live pen points. The first event type bit marks a pen-down point. Going out
        /// of proximity reselects the current pen or marker, or flushes and redraws for other
        /// tools. Drawing happens only once the form has been shown and m_bPaint is set.
        /// </summary>
        private void onRecivePoint(object sender, AxJalvaRex._DPellabexXEvents_ReceivePointEvent e)
        {
            if (e.type == (int)epdk_PointType.epOutOfProximity)
            {
                if (currentTool == TOOL.PEN)
                {
                    choosePen(true);
                }
                else if (currentTool == TOOL.MARKER)
                {
                    chooseMarker(true);
                }
                else
                {
                    putPoints();
                    m_scribble.Refresh();
                }
               
                return;
            }

            if ((e.type & 1) != 1)// event is not pen down
            {
                return;
            }
            

            if (m_bForm1_Load && m_bPaint)
            {
                 if (currentTool == TOOL.MARKER)
                {
                    toolWidth = markerWidth;
                    toolColor = markerColor;
                    tool = TOOL.MARKER;
                }
                else
                {
                    toolWidth = inkWidth;
                    toolColor = inkColor;
                    tool = TOOL.PEN;
                }

                // The color is packed as R | G<<8 | B<<16, the Windows COLORREF layout. Red
                // (255,0,0) becomes 0x0000FF.
                int rgbColor = ((int)toolColor.R | ((int)toolColor.G << 8) | ((int)toolColor.B << 16));

                deviceID = e.baseID;
                   
                    
				double ZOOM_PERCENT = Convert.ToDouble(this.zoom) / 100.0;

                currentX = e.x;
                currentY = e.y;
                // Device units become page units by the same ratio as the import path. X is kept
                // between 0 and pageWidthAgilix-100, and Y is capped at pageHeightAgilix-100.
                double convert2Agilix_X = Convert.ToDouble(e.x) / this.m_A4Width_mm * pageWidthAgilix;
                double convert2Agilix_Y = Convert.ToDouble(e.y) / this.m_A4Height_mm * pageHeightAgilix;

                
                int MARGIN_FIX = 100;
                //limit coordinates to the page
                if (convert2Agilix_X < 0)
                    convert2Agilix_X = 0;
                if (convert2Agilix_X > pageWidthAgilix - MARGIN_FIX)
                    convert2Agilix_X = pageWidthAgilix - MARGIN_FIX;
                if (convert2Agilix_Y > pageHeightAgilix - MARGIN_FIX)
                    convert2Agilix_Y = pageHeightAgilix - MARGIN_FIX;

                // An open context menu popup is hidden as soon as the pen sends ink.
                if (contextMenu1.Popup != null && contextMenu1.Popup.Visible)
                {
                    contextMenu1.Popup.WindowState = FormWindowState.Minimized;
                    contextMenu1.Popup.Visible = false;
                }
                              
                Point tempPnt = new Point((int)Math.Round(convert2Agilix_X, 0), (int)Math.Round(convert2Agilix_Y, 0));
                // tempPnt is passed by ref and may be changed here. AddPoint uses that result,
                // while m_LastPoint and the on-screen position use the unadjusted converted
                // values.
                m_graphicsUtils.FixPoitns(ref tempPnt, ref m_graphicsUtils.m_previousPoint, toolWidth, zoom, tool);              

                #region new Anti Alising code
                try
                {
                    PEN_TIP_POS penPos = IsPenDownChangeState(e.type);
                    // The case labels are the values IsPenDownChangeState returns. MID means
                    // outside the active area. UP comes back after an earlier UP when the bit with
                    // value 2 is clear; DOWN comes back after an earlier DOWN when it is set.
                    switch (penPos)
                    {
                        case PEN_TIP_POS.MID: // middle of line
                            EndLine();
                            m_ReceivingPoints = false;
                            break;
                        
                    case PEN_TIP_POS.UP: // up
                        {
                            EndLine();
                            InitAntiAliasing(rgbColor);
                            m_ReceivingPoints = true;
                        }
                        break;

                    case PEN_TIP_POS.DOWN: // down

                            m_LastPoint.X = (int)Math.Round(convert2Agilix_X, 0);
                            m_LastPoint.Y = (int)Math.Round(convert2Agilix_Y, 0);
                            m_IsInLine = true;
                            InitAntiAliasing(rgbColor);
                            m_ReceivingPoints = true;

                        break;

                    case PEN_TIP_POS.NO_CHANGE: //pen state did not change
                        // In the dead zone the buffer is flushed and nothing is drawn.
                        if (DeadZone(currentX, currentY))
                        {
                            putPoints();
                            return;
                        }
                        
                        if (m_IsInLine)
                        {
                          
                            // AddPoint returns false for a repeat of the last point and for the
                            // first point of an empty buffer. That first point is stored but not
                            // drawn here.
                            if (!AddPoint(tempPnt))
                            {                          
                                return;
                            }
                          
                        }
                                  
                        if (!IsAALInitialized)
						    InitAntiAliasing(rgbColor);
                       
                        m_graphicsUtils.calcOffsets();
                                                    
                        float ShiftXofTip = 20;
                        float ShiftYofTip = 15;
                      
                        // Screen position = page units × zoom + fixed tip shift − zoomed scroll.
                        // At zoom 150, x 1000 and horizontal scroll 200: 1500 + 20 − 300 = 1220.
                        double TempX = (convert2Agilix_X) * ZOOM_PERCENT;
                        double TempY = (convert2Agilix_Y) * ZOOM_PERCENT;                      
         
                        double zoomedHorizontalScroll = m_lastHorizontalScroll * ZOOM_PERCENT;
                        double zoomedVerticalScroll = m_lastVerticalScroll * ZOOM_PERCENT;                       
                      

                        short drawX = (short)((TempX) + ShiftXofTip - (zoomedHorizontalScroll));                       
                        short drawY = (short)((TempY) + ShiftYofTip - (zoomedVerticalScroll));

                        DCDrawSupport._SetPoint(drawX, drawY, 32767, m_IsInLine);
                        m_ReceivingPoints = true;
                        
                        if (m_IsInLine == false)
                        {
                            // outside range - adjust scroll offsets to accomodate
                            calcScrollOffet(e.x, e.y, false);
                        }

                        break;
                } // end switch
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine(ex.Message);
                }
                #endregion
            }
        }

        /// <summary>
        /// The buffer is flushed before the refresh so the control repaints with the stored stroke.
        /// The native drawer is then told that the line has ended.
        /// </summary>
        private void EndLine()
        {
            putPoints();
            m_scribble.Refresh();
            m_LastRefresh = DateTime.Now;
            m_IsInLine = false;
            DCDrawSupport._LastPoint();
        }

        /// <summary>
        /// Pen width comes from inkWidth, where 1 counts as 0, times DEF_INK_SIZE. The marker uses
        /// markerWidth times DEF_MARK_SIZE with transparency 70. The result is scaled by zoom/100,
        /// reduced by 15 and floored at 0: 100 units at zoom 100 gives 85.
        /// </summary>
        private void InitAntiAliasing(int RGBCOLOR)
        {
            short penWidth = inkWidth;
            if (penWidth == 1)
                penWidth = 0;

            short BrushWidthEli_PIXfor1inchIF106DPI = (short)(penWidth * GraphicsUtils.DEF_INK_SIZE);
            short BrushTransparancy = 0;
            
            if (currentTool == TOOL.MARKER)
            {
                BrushWidthEli_PIXfor1inchIF106DPI = (short)(markerWidth * GraphicsUtils.DEF_MARK_SIZE);
                BrushTransparancy = 70;
            }
            BrushWidthEli_PIXfor1inchIF106DPI = (short)((float)BrushWidthEli_PIXfor1inchIF106DPI * (Convert.ToDouble(zoom) / 100) - 15.0f);
            if (BrushWidthEli_PIXfor1inchIF106DPI < 0)
                BrushWidthEli_PIXfor1inchIF106DPI = 0;

            DCDrawSupport._SetPenColor(RGBCOLOR, (byte)BrushTransparancy);
            DCDrawSupport._SetWidth(BrushWidthEli_PIXfor1inchIF106DPI);

            IsAALInitialized = true;
        }

        /// <summary>
        /// The native drawer is bound to the scribble window's device context with fixed pixel-size
        /// values and a border size. The work area is the primary screen's working area, and pen
        /// icons are set for the real-time product.
        /// </summary>
        private void SetInitialAAL()
        {
            IntPtr DC = DCDrawSupport.GetDC(m_scribble.Handle);

            // manually adjust, no image to calibrate
            float PixelSizeCorrectionForDisplay = 26.474258f;
            float PixelSizeCorrectionForDisplay2 = 26.46086f;

            DCDrawSupport._SetPixelSize(PixelSizeCorrectionForDisplay, PixelSizeCorrectionForDisplay2);
            DCDrawSupport._ChangeBorderSize(0.8f);
            DCDrawSupport._SetDrawDC(DC);
            if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
                DCDrawSupport._SetIcons(m_graphicsUtils.penIcon.GetHicon(), 1, 32, 32, m_graphicsUtils.penIcon.GetHicon(), 1, 32, 32);
            DCDrawSupport._SetWorkArea(0, 0, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
        }

		/// <summary>
		/// New points go into the shared buffer, which putPoints flushes when full. The result is
		/// true only when a point differing from the last one joins a non-empty buffer. A repeat
		/// clears the hover flag, and the first point of an empty buffer is stored but returns
		/// false.
		/// </summary>
		private bool AddPoint(Point tempPnt)
		{
            bool ReturnValue = false;
           
            if (m_graphicsUtils.m_pointsCnt > 0)
            {
                if (!tempPnt.Equals(m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt - 1]))
                {
                    m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt++] = tempPnt;
                    if (m_graphicsUtils.m_pointsCnt == m_graphicsUtils.m_ptsArr.Length)
                        m_graphicsUtils.putPoints(true, toolColor, tool);
                    ReturnValue = true;
                }
                else
                    m_graphicsUtils.m_bHover = false;
            }
            else
            {
                m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt++] = tempPnt;              
                if (m_graphicsUtils.m_pointsCnt > m_graphicsUtils.m_ptsArr.Length)
                    m_graphicsUtils.putPoints(true, toolColor, tool);
            }
            return ReturnValue;
		}

        private PEN_TIP_POS IsPenDownChangeState(short pointType)
        {
            // There are 3 ways that Pen can enter ink
            // 1. Button press inside tip
            // 2. Button press. Pen goes down over active area, but switch was not pressed while outside of active area
            // 3. Button depress - Pen remains down on active area, button is pressed which removes tip state
            //   pen is still down - state has changed but pen is still down

            PEN_TIP_POS nChange = PEN_TIP_POS.NO_CHANGE;

            // Both bits of 12 set takes priority over the tip bit and forces the stored state to
            // UP. Example: stored UP, then type 1 gives UP and stores DOWN; another type 1 gives
            // NO_CHANGE.
            if ((pointType & 12) == 12) // pen is outside active area, so it can't be in tip
            {
                m_PrevTipPos = PEN_TIP_POS.UP;
               
                nChange = PEN_TIP_POS.MID; // MIDDLE
            }
            else if (((pointType & 2) == 0)) // pen is down, see if they changed state.
            {
                if (m_PrevTipPos == PEN_TIP_POS.UP)
                {
                    nChange = PEN_TIP_POS.UP;
                    // pen is down, but prev state was not. means tip press
                    m_PrevTipPos = PEN_TIP_POS.DOWN;
                }
            }
            else
            {
                // pen is not down, see if they changed state: button press with pen down
                if (m_PrevTipPos == PEN_TIP_POS.DOWN)
                {
                    nChange = PEN_TIP_POS.DOWN;
                    
                    // pen is not down, but prev state was. means it's a tip depress
                    m_PrevTipPos = PEN_TIP_POS.UP;
                }
            }
            return nChange;
        }

		private void axPellabexX1_DeviceTimeOut(object sender, AxJalvaRex._DPellabexXEvents_DeviceTimeOutEvent e)
		{
			// On a device timeout the undo, redo and save controls are updated with false, and in
			// real-time mode the icon-clear flags are reset.
			this.updateUndoRedoSave(false);

            if ( m_bRealTime )
            {
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
            }
		}

        private void axPellabexX1_EnumDevice(object sender, AxJalvaRex._DPellabexXEvents_EnumDeviceEvent e)
		{           
            // Raised once per device found by EnumDevices. The last device reported sets deviceID.
            deviceID = e.baseID;
            setConnectedLable();
            if (bPlayOnFirstLoad)
            {
                bPlayOnFirstLoad = false;
            }
            if ( m_bRealTime )
            {
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
            }
		}

        private void closePellabexConnection()
        {
            // The lock is on the form object. Flags are cleared first, and the device connection
            // is paused and stopped only in real-time mode.
            lock (this)
            {
                pellabexConnectionClosed = true;
                m_bConnected = false;
                if (m_bRealTime)
                {
                    axPellabexX1.PauseConnection(1);
                    axPellabexX1.StopConnection();
                }
            }
        }

		private void axPellabexX1_DeviceArrival(object sender, AxJalvaRex._DPellabexXEvents_DeviceArrivalEvent e)
		{
			Console.Out.WriteLine("axPellabexX1_DeviceArrival");
            deviceID = e.baseID;

            setConnectedLable();
		}

		private void axPellabexX1_DeviceRemoveComplete(object sender, AxJalvaRex._DPellabexXEvents_DeviceRemoveCompleteEvent e)
		{
			Console.Out.WriteLine("axPellabexX1_DeviceRemoveComplete");

			// The label changes only when no device is left. Removing one of several devices
			// leaves it showing "Connected".
			int number_of_devices = axPellabexX1.GetDeviceCount();

            if (number_of_devices < 1)
            {
                setNotConnectedLable();
            }
        }

        #endregion
    }
}
