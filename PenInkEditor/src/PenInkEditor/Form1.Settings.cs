/*
 * Saves and restores the editor's user preferences in the Windows registry through the reg helper,
 * under ProductInfo.EPOSKEY. The preferences cover window geometry, zoom, tool widths and colours,
 * page size, grid, margin, font, language, toolbar visibility and the recent-file list. On load,
 * prepareRegistry picks the CurrentUser hive if the key exists there, otherwise LocalMachine; if
 * neither has it, readDefaults fills in hard-coded values. Every write goes to CurrentUser, so
 * after the first save later loads read from there. The recent-file list lives in the recentFiles
 * array and is mirrored into values File1, File2 and so on, and into the recent-files menu. The
 * file also holds document initialisation, undo and redo, splash closing and real-time point
 * flushing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Diagnostics;
using Agilix.Ink.Scribble;
using Agilix.Ink;
using System.IO;
using System.Globalization;
using welleZa;
using System.Drawing.Imaging;
using Utility;
using System.Resources;
using TD.SandBar;

namespace PenInkEditor
{
    public partial class Form1 : Form, IMessageFilter
    {
        /**
        * CloseSplashScreen - Close out splash screen posting from BL
        */
        private void CloseSplashScreen()
        {
            // Pumps pending messages, then uses reflection to load the type named by
            // ProductInfo.splashScreen from ProductInfo.m_AboutDlgAsm. It creates a new instance
            // of that type and calls its public CloseForm method, passing this form as the only
            // argument. If the type cannot be resolved, GetType returns null and CreateInstance
            // throws. If CloseForm is missing, GetMethod returns null and Invoke throws.
            Application.DoEvents();
            Type t = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.splashScreen);
            object splashScreen = Activator.CreateInstance(t);
            object[] pars = new object[] { this };
            MethodInfo closeMethod = t.GetMethod("CloseForm");
            closeMethod.Invoke(splashScreen, pars);
            // The 250 ms pause and the second DoEvents let the window messages caused by the close
            // run before startup continues.
            System.Threading.Thread.Sleep(250);
            Application.DoEvents();
        }

        #region Private Methods
        /**
         * putPoints
         * 
         * This will process the points in the graphics queu
         * 
         * Parameters:  null
         * 
         * Returns:     null
         */
        private void putPoints()
        {
            // Points are flushed only in real-time mode; otherwise this method does nothing.
            if (m_bRealTime == true)
            {
                // && binds tighter than ||, so this branch means: the current tool is the pen, or
                // the last tool was the pen and the current tool is not the marker. For example,
                // if the current tool is neither pen nor marker and the last tool was the marker,
                // the second branch draws in markerColor.
                if (currentTool == TOOL.PEN
                    || lastTool == TOOL.PEN && currentTool != TOOL.MARKER)
                {
                    m_graphicsUtils.putPoints(true, inkColor, TOOL.PEN);
                }
                else if (currentTool == TOOL.MARKER
                        || (lastTool == TOOL.MARKER && currentTool != TOOL.PEN))
                {
                    m_graphicsUtils.putPoints(true, markerColor, TOOL.MARKER);
                }
                else
                {
                    // Reached when neither the current nor the last tool is pen or marker, so pen
                    // colour and the PEN tool are the fallback.
                    m_graphicsUtils.putPoints(true, inkColor, TOOL.PEN);
                }
                // Passes false here, as InitDocument does; undo, redo and recent-file opening pass
                // true.
                updateUndoRedoSave(false);
            }
        }

        /**
         * prepareRegistry
         * 
         * Find the correct registry Key
         * Look in the Users first, then the machine
         * 
         * Parameters:  string
         * 
         * Returns:     RegistryKey
         */
        private Microsoft.Win32.RegistryKey prepareRegistry(string strKey)
        {
            // Returns the hive root, never the subkey itself. Callers pass the root together with
            // the key path to the reg helpers. The subkey is opened only to test that it exists,
            // and is closed at once. CurrentUser wins when both hives have the key; null means
            // neither has it.
            Microsoft.Win32.RegistryKey RootKey = null;
            Microsoft.Win32.RegistryKey currentUserKey = Microsoft.Win32.Registry.CurrentUser;
            RootKey = currentUserKey.OpenSubKey(strKey);
            if (RootKey == null)
            {
                Microsoft.Win32.RegistryKey localMachineKey = Microsoft.Win32.Registry.LocalMachine;
                RootKey = localMachineKey.OpenSubKey(strKey);
                if (RootKey == null)
                    return null;
                else
                {
                    RootKey.Close();
                    return Microsoft.Win32.Registry.LocalMachine;
                }
            }
            else
            {
                RootKey.Close();
                return Microsoft.Win32.Registry.CurrentUser;
            }
        }

        /**
          * readDefaults
          * 
          * Read in the default properties for the document window
          * 
          * Parameters:  null
          * 
          * Returns:     void
          */
        private void readDefaults()
        {
            // Hard-coded fallback used when prepareRegistry finds no key. The page size is
            // assigned directly here, with no scaling.
            WindowState = FormWindowState.Maximized;
            zoom = 100;
            pageWidth = 210;
            pageHeight = 297;
            MaxPageWidth = 500;
            MinPageWidth = 100;
            MaxPageHeight = 500;
            MinPageHeight = 100;
            inkWidth = 1;
            STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE = 208;
            printQuality = 50;
            eraserWidth = 1;
            markerWidth = 1;
            inkColor = System.Drawing.Color.MediumBlue;
            pageColor = System.Drawing.Color.White;
            markerColor = System.Drawing.Color.Yellow;
            textColor = System.Drawing.Color.Black;
            // textColorMenuItem is used without the null guard that the width and colour items get
            // below, so it must already exist when this runs.
            textColorMenuItem.Color = textColor;
            m_fontColor = textColor;
            isInches = false;
            grid = GRID.NONE;
            margin = MARGIN.NONE;
            // Creates the width and colour menu items if they are missing, so the assignments that
            // follow cannot hit null.
            if (widthMenuItem == null)
                widthMenuItem = new WidthMenuItem();
            if (markerWidthMenuItem == null)
                markerWidthMenuItem = new WidthMenuItem();
            if (eraserWidthMenuItem == null)
                eraserWidthMenuItem = new WidthMenuItem();
            if (colorMenuItem == null)
                colorMenuItem = new ColorMenuItem();
            colorMenuItem.Color = inkColor;
            widthMenuItem.Width = inkWidth;
            markerWidthMenuItem.Width = markerWidth;
            eraserWidthMenuItem.Width = eraserWidth;

            m_font = "Arial";
            m_fontSize = 12;
            // Runs after m_font and m_fontSize are set, so the font is applied with the new
            // values.
            setScribbleFont(true);
            m_language = "English";
            m_languageFile = ProductInfo.m_languageFile;
            m_WFRPosition = WFR_POSITION.TOP;
            firstTimeOpen = 0;
            // Shows every toolbar and opens the thumbnail dock. The registry reader only ever
            // hides toolbars, so this is the shown state it starts from.
            toolBarPages.Visible = true;
            menuButtonItemPages.Checked = true;
            toolBarDesign.Visible = true;
            menuButtonItemDesign.Checked = true;
            toolBarStandard.Visible = true;
            menuButtonItemStandard.Checked = true;
            toolBarFormatText.Visible = true;
            menuButtonItemFormatText.Checked = true;
            dockableWindow1.Open();
            menuButtonItemPagesThumbnails.Checked = true;
            // isInit keeps InitComboBoxes to a single run across both readDefaults and
            // readRegistryValues.
            if (isInit == false)
            {
                InitComboBoxes();
                isInit = true;
            }
        }

        /**
        * readRegistryValues
        * 
        * Read in the registry values for the document window
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void readRegistryValues()
        {
            // Each setting is read from the chosen hive, and a zero value is treated as unset and
            // replaced by the same default that readDefaults uses. When no key exists at all, the
            // whole method falls back to readDefaults.
            int maximize;
            Microsoft.Win32.RegistryKey RootKey = prepareRegistry(ProductInfo.EPOSKEY);
            if (RootKey != null)
            {
                maximize = Convert.ToInt32(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Maximize"));
                // A nonzero Maximize flag maximizes the form. Otherwise the saved size and
                // position are restored.
                if (maximize > 0)
                {
                    WindowState = FormWindowState.Maximized;
                }
                else
                {
                    WindowState = FormWindowState.Normal;
                    this.Width = Convert.ToInt32(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Width"));
                    this.Height = Convert.ToInt32(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Height"));
                    // Left and Top use a cast rather than Convert. In the default unchecked
                    // context, a stored 0xFFFFFFFC comes back as -4, whereas Convert.ToInt32
                    // throws for any value above int.MaxValue.
                    this.Left = (int)reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Left");
                    this.Top = (int)reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Top");
                }

                // A stored width of 0 means no geometry was saved, so the form falls back to
                // maximized.
                if (this.Width == 0)
                    WindowState = FormWindowState.Maximized;
                // Convert.ToInt16 throws OverflowException for stored values above 32767; a stored
                // 0 becomes 100 percent.
                zoom = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Zoom"));
                if (zoom == 0)
                    zoom = 100;
                inkWidth = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Line Thickness"));
                if (inkWidth == 0)
                    inkWidth = 1;
                markerWidth = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Marker Thickness"));
                if (markerWidth == 0)
                    markerWidth = 1;
                eraserWidth = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Eraser Thickness"));
                if (eraserWidth == 0)
                    eraserWidth = 1;
                m_WFRPosition = (WFR_POSITION)Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "UFD Position"));
                if (m_WFRPosition == WFR_POSITION.TOP)
                    m_WFRPosition = WFR_POSITION.TOP;
                // Taken as stored, with 0 when the value is unset; saveFirstTimeToRegistry writes
                // it back.
                firstTimeOpen = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "First Time"));
                // Creates the width menu items if they are missing, because their Width holds the
                // value that saveRegistryValues writes.
                if (widthMenuItem == null)
                    widthMenuItem = new WidthMenuItem();
                if (markerWidthMenuItem == null)
                    markerWidthMenuItem = new WidthMenuItem();
                if (eraserWidthMenuItem == null)
                    eraserWidthMenuItem = new WidthMenuItem();
                widthMenuItem.Width = inkWidth;
                markerWidthMenuItem.Width = markerWidth;
                eraserWidthMenuItem.Width = eraserWidth;
                if (textColorMenuItem == null)
                {
                    textColorMenuItem = new ColorMenuItem();
                    textColorMenuItem.Color = Color.Black;
                }
                // A null or "0" colour string falls back to a named default. A string made only of
                // hex digits is parsed as a 32-bit ARGB value; for example, "ff0000ff" parses to
                // -16776961, and FromArgb turns that into opaque blue. Any other string goes to
                // Color.FromName, which gives a colour with all components 0 when the name is
                // unknown.
                string colorName = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "Text_Color");
                if (colorName == null || colorName.Equals("0"))
                    colorName = "Black";
                if (IsHexadecimal(colorName))
                    textColor = System.Drawing.Color.FromArgb(int.Parse(colorName, System.Globalization.NumberStyles.HexNumber));
                else
                    textColor = System.Drawing.Color.FromName(colorName);
                textColorMenuItem.Color = textColor;
                m_fontColor = textColor;
                if (colorMenuItem == null)
                    colorMenuItem = new ColorMenuItem();
                // Same rules as the text colour, with MediumBlue as the default.
                colorName = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "Line_Color");
                if (colorName == null || colorName.Equals("0"))
                    colorName = "MediumBlue";
                if (IsHexadecimal(colorName))
                    inkColor = System.Drawing.Color.FromArgb(int.Parse(colorName, System.Globalization.NumberStyles.HexNumber));
                else
                    inkColor = System.Drawing.Color.FromName(colorName);
                colorMenuItem.Color = inkColor;
                // Same rules again, except that the default Yellow is assigned directly instead of
                // going through FromName.
                colorName = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "Marker_Color");
                if (colorName == null || colorName.Equals("0"))
                {
                    colorName = "Yellow";
                    markerColor = System.Drawing.Color.Yellow;
                }
                else if (IsHexadecimal(colorName))
                    markerColor = System.Drawing.Color.FromArgb(int.Parse(colorName, System.Globalization.NumberStyles.HexNumber));
                else
                    markerColor = System.Drawing.Color.FromName(colorName);
                // The page colour is not read from the registry; it is reset to white on every
                // load, as InitDocument also does.
                colorName = "White";
                pageColor = System.Drawing.Color.White;

                // Only a stored 1 means inches; any other value, including unset, means not
                // inches.
                isInches = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Units")) == 1 ? true : false;
                grid = (GRID)Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Grid"));
                margin = (MARGIN)Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Margin"));
                // saveRegistryValues stores (int)(pageWidth * 10), so this division restores the
                // value to one decimal place. For example, 21.05 is saved as 210 and reads back as
                // 21.0.
                pageWidth = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "PageWidth"));
                // Use A4 for intial values
                if (pageWidth == 0) pageWidth = InitilalA4WidthMM;
                pageWidth /= 10F; // Converting mm to cm
                pageHeight = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "PageHeight"));
                // Use A4 for intial values
                if (pageHeight == 0) pageHeight = InitilalA4HeightMM;
                pageHeight /= 10F; // Converting mm to cm
                // 208 is the same default that readDefaults uses.
                STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Up_Down_Dead_Zone_Distance"));
                if (STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE == 0)
                    STRIGHT_UP_DOWN_DEAD_ZONE_DISTANCE = 208;
                // Values outside 1 to 100 are forced to 50; for example, both 0 and 150 become 50.
                printQuality = Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "PrintQuality"));
                if (printQuality <= 0 || printQuality > 100)
                    printQuality = 50;
                // A stored REALTIME mode is swapped for OFFLINE_DISPLAY, so this load never
                // restores real-time mode.
                offlinePlayMode = (BASE_STATION_MODES)Convert.ToInt16(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "Base_Statation_Mode"));
                if (offlinePlayMode == BASE_STATION_MODES.REALTIME)
                    offlinePlayMode = BASE_STATION_MODES.OFFLINE_DISPLAY;
                // Null or empty strings fall back to defaults. For LanguageFile, a whitespace-only
                // value also counts as empty.
                m_font = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "Font");
                if (m_font == null || m_font.Equals(""))
                    m_font = "Arial";
                m_fontSize = (float)Convert.ToDouble(reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "FontSize"));
                if (m_fontSize == 0)
                    m_fontSize = 12;
                m_language = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "Language");
                if (m_language == null || m_language.Equals(""))
                    m_language = "English";
                m_languageFile = reg.GetStringValue(RootKey, ProductInfo.EPOSKEY, "LanguageFile");
                if (m_languageFile == null || m_languageFile.Trim().Equals(""))
                    m_languageFile = ProductInfo.m_languageFile;
                // Toolbar layout and recent files are read only when the settings came from
                // CurrentUser, and only on the first load. This test runs before isInit is set
                // further down. Both called methods read CurrentUser directly.
                if (!RootKey.Equals(Microsoft.Win32.Registry.LocalMachine) && isInit == false)
                {
                    getToolbarsPositionsFromRegistry();
                    getRecentFilesFromRegistry();
                }
                // Zero limits get defaults. Afterwards only the maximums are enforced on the page
                // size; for example, a width of 600 with a maximum of 500 becomes 500. The
                // minimums are not applied here.
                MaxPageWidth = reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "MaxPageWidth");
                if (MaxPageWidth == 0)
                    MaxPageWidth = 500;
                MinPageWidth = reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "MinPageWidth");
                if (MinPageWidth == 0)
                    MinPageWidth = 100;
                MaxPageHeight = reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "MaxPageHeight");
                if (MaxPageHeight == 0)
                    MaxPageHeight = 500;
                MinPageHeight = reg.GetDWORDValue(RootKey, ProductInfo.EPOSKEY, "MinPageHeight");
                if (MinPageHeight == 0)
                    MinPageHeight = 100;
                if (pageWidth > MaxPageWidth)
                    pageWidth = (short)MaxPageWidth;
                if (pageHeight > MaxPageHeight)
                    pageHeight = (short)MaxPageHeight;
                if (isInit == false)
                {
                    InitComboBoxes();
                    isInit = true;
                }
                // Margin, grid and font are applied only after every value is loaded, so each
                // setter sees the final settings.
                setMargin(margin, true);
                setGrid(grid, true);
                setScribbleFont(true);
            }
            else
                readDefaults();
        }

        private void readReceiverPlace()
        {
            // The previous receiver place is kept in old_receiverPlace before the new one is read.
            // A missing key gives 0.
            Microsoft.Win32.RegistryKey RootKey = prepareRegistry(EPOSCHIPSETKEY);
            old_receiverPlace = receiverPlace;
            if (RootKey != null)
                receiverPlace = Convert.ToInt16(reg.GetDWORDValue(RootKey, EPOSCHIPSETKEY, "BaseStationPlace"));
            else
                receiverPlace = 0;
        }
        /**
        * IsHexadecimal
        * check if a string is really Hexadecimal
        * 
        * Parameters:  string
        * 
        * Returns:     bool
        */
        public static bool IsHexadecimal(string input)
        {
            // Uri.IsHexDigit accepts 0-9, a-f and A-F. An empty string returns true, because no
            // character fails the test. A null input throws at the foreach, which is why the
            // callers check for null first.
            foreach (char h in input)
            {
                if (!Uri.IsHexDigit(h))
                {
                    return false;
                }
            }
            return true;
        }

        /**
        * saveFirstTimeToRegistry
        * 
        * Save the first time flag and the UFD position into the registry
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void saveFirstTimeToRegistry()
        {
            // Writes only these two values. The UFD position comes from the UFDPosition singleton,
            // whereas saveRegistryValues writes m_WFRPosition to the same value name, so whichever
            // runs last decides the stored position.
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "First Time", firstTimeOpen);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "UFD Position", UFDPosition.instance().ufdCurrentPosition);
        }
        private void saveRegistryValues()
        {
            // A maximized form writes only the flag, so the last saved normal geometry stays in
            // the registry.
            if (this.WindowState == FormWindowState.Maximized)
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Maximize", 1);
            else if (this.Left < -30000)
            {
                if ((oldWidth == 0 && oldHeight == 0 && oldLeft == 0 && oldTop == 0) ||
                                 oldLeft == -4 && oldTop == -4) // it means that the window form has been closed on maximized state
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Maximize", 1);
                else
                // Catch -32000 which appears if the form is minimized when it is closed
                {
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Width", oldWidth);
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Height", oldHeight);
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Left", oldLeft);
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Top", oldTop);
                    reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Maximize", 0);
                }
            }
            else
            {
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Width", this.Width);
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Height", this.Height);
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Left", this.Left);
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Top", this.Top);
                reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Maximize", 0);
            }
            // Widths come from the menu items rather than the width fields. Colours are saved as
            // Color.Name, which is a known name or a hex ARGB string such as "ff0000ff", and
            // readRegistryValues parses both forms. The font size is rounded by Convert.ToInt32 to
            // the nearest even integer on a tie, so 10.5 becomes 10 and 11.5 becomes 12.
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Zoom", zoom);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Line Thickness", widthMenuItem.Width);
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Line_Color", inkColor.Name);
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Text_Color", textColor.Name);
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Font", m_font);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "FontSize", Convert.ToInt32(m_fontSize));
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Language", m_language);
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "LanguageFile", m_languageFile);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "UFD Position", (short)m_WFRPosition);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "First Time", firstTimeOpen);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Marker Thickness", markerWidthMenuItem.Width);
            reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Marker_Color", markerColor.Name);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Eraser Thickness", eraserWidthMenuItem.Width);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Units", isInches ? 1 : 0);
            // Page sizes are stored times ten and truncated, which matches the divide-by-ten in
            // readRegistryValues. Enums are stored as their numeric values.
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PageWidth", (int)(pageWidth * 10));
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PageHeight", (int)(pageHeight * 10));
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Grid", (short)grid);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Margin", (short)margin);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Base_Statation_Mode", (short)offlinePlayMode);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "MaxPageWidth", (int)MaxPageWidth);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "MinPageWidth", (int)MinPageWidth);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "MaxPageHeight", (int)MaxPageHeight);
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "MinPageHeight", (int)MinPageHeight);
            // Toolbar and thumbnail state is written last, in the format that
            // getToolbarsPositionsFromRegistry reads.
            setToolbarsPositionsToRegistry();
        }

        /**
        * getToolbarsPositionsFromRegistry
        * 
        * Get the toolbars positions values from the registry
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void getToolbarsPositionsFromRegistry()
        {
            // Only a value of 0 hides a toolbar and unchecks its menu item. No value here ever
            // shows one, so this relies on toolbars starting out visible.
            uint shown;
            shown = reg.GetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Toolbar");
            if (shown == 0)
            {
                toolBarPages.Visible = false;
                menuButtonItemPages.Checked = false;
            }
            shown = reg.GetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Design_Toolbar");
            if (shown == 0)
            {
                toolBarDesign.Visible = false;
                menuButtonItemDesign.Checked = false;
            }
            shown = reg.GetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Standard_Toolbar");
            if (shown == 0)
            {
                toolBarStandard.Visible = false;
                menuButtonItemStandard.Checked = false;
            }
            shown = reg.GetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "PenMouse_Toolbar");
            shown = reg.GetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Format_Toolbar");
            if (shown == 0)
            {
                toolBarFormatText.Visible = false;
                menuButtonItemFormatText.Checked = false;
            }
            // A null value leaves the thumbnail dock as it is. "Closed" closes it and unchecks its
            // menu item, "Collapsed" collapses it, and any other value, such as "Open", changes
            // nothing.
            string s = reg.GetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Thumbnails");
            if (s == null) return;
            if (s.Equals("Closed"))
            {
                dockableWindow1.Close();
                menuButtonItemPagesThumbnails.Checked = false;
            }
            else if (s.Equals("Collapsed"))
                dockableWindow1.Collapsed = true;
        }

        /**
        * setToolbarsPositionsToRegistry
        * 
        * Set the toolbar positiions into the registry
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void setToolbarsPositionsToRegistry()
        {
            // Convert.ToInt32 turns a bool into 1 or 0, which the reader compares against 0.
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Toolbar", Convert.ToInt32(toolBarPages.Visible));
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Design_Toolbar", Convert.ToInt32(toolBarDesign.Visible));
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Standard_Toolbar", Convert.ToInt32(toolBarStandard.Visible));
            reg.SetDWORDValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Format_Toolbar", Convert.ToInt32(toolBarFormatText.Visible));
            // Collapsed is tested before IsOpen, so a dock that is both collapsed and open is
            // saved as "Collapsed".
            if (dockableWindow1.Collapsed)
                reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Thumbnails", "Collapsed");
            else if (dockableWindow1.IsOpen)
                reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Thumbnails", "Open");
            else
                reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "Pages_Thumbnails", "Closed");
        }

        /**
        * getRecentFilesFromRegistry
        * 
        * Get the recent files from the registry
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void getRecentFilesFromRegistry()
        {
            // Loads File1 to FileN into recentFiles. Empty or missing entries are skipped, and
            // their menu item keeps whatever text it had.
            for (int i = 0; i < numberOfFiles; i++)
            {
                recentFiles[i] = reg.GetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "File" + (i + 1).ToString());
                if (recentFiles[i] != null && !recentFiles[i].Equals(""))
                {
                    MenuButtonItem fileMenuButtonItem = null;
                    bool isNewText = false;
                    // Slots 1 to 5 reuse the menu items from the designer; any higher slot gets a
                    // new item wired to the shared Activate handler.
                    switch (i + 1)
                    {
                        case 1:
                            fileMenuButtonItem = menuButtonItemFile1;
                            break;
                        case 2:
                            fileMenuButtonItem = menuButtonItemFile2;
                            break;
                        case 3:
                            fileMenuButtonItem = menuButtonItemFile3;
                            break;
                        case 4:
                            fileMenuButtonItem = menuButtonItemFile4;
                            break;
                        case 5:
                            fileMenuButtonItem = menuButtonItemFile5;
                            break;
                    }
                    if (fileMenuButtonItem == null)
                    {
                        fileMenuButtonItem = new MenuButtonItem();
                        fileMenuButtonItem.Activate += new EventHandler(menuButtonItemRecentFile_Activate);
                        isNewText = true;
                    }
                    fileMenuButtonItem.Text = recentFiles[i];
                    // Only newly created items are added to menuButtonItemRecentFiles; the five
                    // designer items just receive new text.
                    if (isNewText)
                        menuButtonItemRecentFiles.Items.Add(fileMenuButtonItem);
                }
            }
        }

        /**
        * updateFilesRegistry
        * 
        * Update the recent files registry
        * 
        * Parameters:  string
        * 
        * Returns:     void
        */
        private void updateFilesRegistry(string newFile)
        {
            // Shifts entries down one slot from the end and puts newFile first. A slot whose
            // predecessor is null or empty keeps its own value. Traced with four slots [A,B,C,D]
            // and newFile C: slot 3 becomes "" because slot 2 equals C, then slot 2 becomes B and
            // slot 1 becomes A. Finally slot 0 becomes C, giving [C,A,B,""].
            if (newFile == null) return;
            int i = 1;
            for (int j = numberOfFiles - 1; j > 0; j--)
            {
                if (recentFiles[j - 1] != null)
                {
                    if (newFile.Equals(recentFiles[j - 1]))
                        recentFiles[j] = "";
                    else if (!recentFiles[j - 1].Equals(""))
                        recentFiles[j] = recentFiles[j - 1];
                }
            }
            recentFiles[0] = newFile;
            // Writes non-empty entries to File1, File2 and so on with no gaps; i counts the values
            // written. Values numbered beyond the last one written are left as they were.
            for (int j = 0; j < numberOfFiles; j++)
            {
                if (recentFiles[j] != null && !recentFiles[j].Equals(""))
                {
                    reg.SetStringValue(Microsoft.Win32.Registry.CurrentUser, ProductInfo.EPOSKEY, "File" + i.ToString(), recentFiles[j]);
                    i++;
                }
            }
            // The menu is cleared and rebuilt from the registry values that were just written.
            menuButtonItemRecentFiles.Items.Clear();
            getRecentFilesFromRegistry();
        }

        /**
        * menuButtonItemRecentFile_Activate
        * 
        * Open a new file from the recent file menu item
        * 
        * Parameters:  object, Event
        * 
        * Returns:     void
        */
        private void menuButtonItemRecentFile_Activate(object sender, EventArgs e)
        {
            // The action is chosen by the extension, lower-cased so that ".ANT" also matches. Any
            // extension other than .ant or .eli opens nothing, but updateUndoRedoSave still runs.
            MenuButtonItem fileMenuButtonItem = (MenuButtonItem)sender;
            string fileExtension = Path.GetExtension(fileMenuButtonItem.Text).ToLower();
            if (fileExtension.Equals(".ant"))
            {
                m_fileType = FILE_TYPE.ANT;
                OpenNewFile(fileMenuButtonItem.Text, FILE_TYPE.ANT);
            }
            else if (fileExtension.Equals(".eli"))
            {
                m_fileType = FILE_TYPE.ELI;
                OpenNewFile(fileMenuButtonItem.Text, FILE_TYPE.ELI);
            }
            this.updateUndoRedoSave(true);
        }

        /**
        * InitDocument
        * 
        * Init the document
        * 1. Create new document
        * 2. Create new page for the document
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void InitDocument()
        {
            // The new document's pages are cleared before it is attached and again after
            // saveAllStationerySettings, so the document starts with zero pages and PageCount
            // matches.
            Agilix.Ink.Scribble.Document document = new Agilix.Ink.Scribble.Document();
            document.Pages.Clear();
            m_scribble.Document = document;
            pageColor = System.Drawing.Color.White;
            m_scribble.BackColor = pageColor;
            saveAllStationerySettings();
            m_scribble.Document.Pages.Clear();
            PageCount = 0;
            CurFileName = "";
            m_FilePath = null;
            m_FileName = null;
            // File name and path state are reset so that the next save has no target file.
            chooseMouse(true);
            dropDownMenuItemColors.Activate += new EventHandler(colorChoose);
            // A first blank page is added, and PageChanged is subscribed, only when there is no
            // existing temp file; otherwise neither happens here.
            if (tempFileName == null || tempFileName.Equals("") || !File.Exists(tempFileName))
            {
                AddPage(false);
                m_scribble.PageChanged += new EventHandler(m_scribble_PageChanged);
            }
            updateUndoRedoSave(false);
            // Disables all three undo controls directly after the refresh.
            dropDownMenuUndo.Enabled = false;
            menuItemUndo.Enabled = false;
            menuItemContextUndo.Enabled = false;
            m_graphicsUtils.changeTextColor(textColor);
            // Clears the modified flag and resets the rotation count.
            m_scribble.Modified = false;
            m_graphicsUtils.Rotatecount = 0;
            setZoom(zoom, false);
            // The undo/redo buffer is cleared last, after every setup step that could have
            // recorded an entry.
            m_scribble.ClearUndoRedoBuffer();
        }

        /**
        * undo
        * 
        * execute an undo
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void undo()
        {
            // Undo runs only when the control reports there is something to undo. Any exception is
            // written to Trace and swallowed.
            try
            {
                if (m_scribble.CanUndo())
                {
                    m_scribble.ExecuteCommand(new UndoCommand());
                    m_scribble.SelectNone();
                }
                updateUndoRedoSave(true);
                // PageIndex + 1 is passed because changeSelectedPage takes a number one higher
                // than the control's page index.
                changeSelectedPage(m_scribble.PageIndex + 1, false, false);
            }
            catch(Exception e)
            {
                Trace.WriteLine(e.Message);
            }

        }

        /**
        * redo
        * 
        * Execute a Redo
        * 
        * Parameters:  null
        * 
        * Returns:     void
        */
        private void redo()
        {
            // Same steps as undo, but without the try block, so an exception from the redo
            // propagates to the caller.
            if (m_scribble.CanRedo())
            {
                m_scribble.ExecuteCommand(new RedoCommand());
                m_scribble.SelectNone();
            }
            updateUndoRedoSave(true);
            changeSelectedPage(m_scribble.PageIndex + 1, false, false);
        }
        #endregion
    }
};
