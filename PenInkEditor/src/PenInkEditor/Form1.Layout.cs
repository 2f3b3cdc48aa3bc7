/*
 * Handles document export, syncing text formatting between the toolbar and the scribble control,
 * rewriting stationery templates, and fitting the page, zoom and scrollbars around the scribble
 * control. The formatting fields (m_font, m_fontSize, m_bold, m_italic, m_underline, m_textAlign,
 * m_listFormat) are shared state. The toolbar handlers write them and call setScribbleFont unless
 * onlyGui is true. getCurrentFontStyle reads the selection's format back into them and calls the
 * same handlers with onlyGui true. For layout, changePageSize rescales the page in three units,
 * ZoomPage scales the pixel size, and the control is placed and sized; scroll methods convert
 * between 0–100 scrollbar values and scroll offsets in page units.
 */
using welleZa;
using Agilix.Ink.Scribble;
using Agilix.Ink;
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Reflection;
using Agilix.Ink.Serializer.Data;
using Agilix.Ink.Serializer.Extra;
using Agilix.Ink.Serializer;
using Agilix.Displays;

#region Namespace PenInkEditor.

namespace PenInkEditor
{
	#region public class Form1 : System.Windows.Forms.Form.

	public partial class Form1 : System.Windows.Forms.Form, IMessageFilter
	{
		#region private void export()

		/// <summary>
		/// Asks for a target file and exports the whole document to it: filter index 1 is PDF, 2 is
		/// RTF and 3 is plain text. Any exception during export is caught and reported as a file
		/// that could not be written.
		/// </summary>
		private void export()
		{
			string ext = System.IO.Path.GetExtension(CurFileName).ToLower();
			SaveFileDialog exportDialog = new SaveFileDialog();
			exportDialog.Filter = "Portable Document Format (*.pdf)|*.PDF|Rich text (*.rtf)|*.rtf|Plain text (*.txt)|*.txt";
			exportDialog.Title = exportDialogTitle;
			exportDialog.FilterIndex = 1;
			exportDialog.RestoreDirectory = true;
		
			
			if(exportDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					// Creating and closing the file at once creates or truncates it; if another
					// process holds it open this throws here, before any export work, and the
					// catch shows the file-open message.
					FileStream f = new FileStream(exportDialog.FileName, FileMode.Create, FileAccess.Write);
					f.Close();
					// In real-time mode the dead zone is removed for the export and restored
					// afterwards, both after a successful export and in the catch.
					if (m_bRealTime)
				    {
					RemoveDeadZone();
				     }
					// SaveFileDialog.FilterIndex is one-based, so 1 is the PDF entry; the PDF
					// exporter is handed the file name and opens the file itself, unlike the other
					// formats.
					if(exportDialog.FilterIndex == 1)
					{
						pellabexFiles.FileExportPDF fExPdf = new pellabexFiles.FileExportPDF();
						fExPdf.document = m_scribble.Document;
						fExPdf.fileName = exportDialog.FileName;
						fExPdf.Export(exportlabel);
					}
					else
					{
                        // The RTF and plain-text converters write into an open stream;
                        // FileMode.Create truncates the file again before they write.
                        using (FileStream fileStream = new FileStream(exportDialog.FileName, FileMode.Create, FileAccess.ReadWrite))
						{
							switch (exportDialog.FilterIndex)
							{
								case 2:
									Agilix.Ink.Converters.RichText.ExportScribble(m_scribble.Document, fileStream);
									break;
								case 3:
									Agilix.Ink.Converters.PlainText.ExportScribble(m_scribble.Document, fileStream);
									break;
							}
							fileStream.Close();
						}
					}

					if (m_bRealTime)
					{
						RestoreDeadZone();
					}
				}
				catch(Exception)
				{
                    // Record Exception: probably the file is open 
                    if (m_bRealTime)
                    {
                        RestoreDeadZone();
                    }
                    System.Windows.Forms.MessageBox.Show(this, strunableToExport + " " + exportDialog.FileName + "\n" + strfileisOpen, appName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);			
				}		
			}
		}

		#endregion // private void export()

        /// <summary>
        /// Pushes the stored formatting fields into the scribble control. The style is built by
        /// OR-ing flags; with bold and italic set and underline clear it is Bold | Italic. When
        /// updateComboBoxesValue is true the combo boxes are set first; the size combo receives
        /// m_fontSize.ToString(), so 12 becomes "12" and 10.5 becomes "10.5", and must match an
        /// item's text to be selected.
        /// </summary>
        private void setScribbleFont(bool updateComboBoxesValue)
        {
            if (updateComboBoxesValue)
            {
                comboBoxItemFonts.ComboBox.SelectedItem = m_font;
                comboBoxItemFontSize.ComboBox.SelectedItem = m_fontSize.ToString();
            }

            try
            {

                // Create and set Agilix.Ink.Format
                // Color, Font 

                System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;

                if (m_bold == true)
                {
                    fs |= System.Drawing.FontStyle.Bold;
                }

                if (m_italic == true)
                {
                    fs |= System.Drawing.FontStyle.Italic;
                }

                if (m_underline == true)
                {
                    fs |= System.Drawing.FontStyle.Underline;
                }

                // Sets the control's own default font; the same font is also placed in the Format
                // object applied to text below.
                m_scribble.Font = new System.Drawing.Font(m_font, m_fontSize, fs, GraphicsUnit.Point, ((System.Byte)(0)));

                Agilix.Ink.Format f = new Agilix.Ink.Format();

                f.Color = m_fontColor;
                f.Font = new System.Drawing.Font(m_font, m_fontSize, fs, GraphicsUnit.Point, ((System.Byte)(0)));

                Agilix.Ink.FormatCommand formatCommand = new Agilix.Ink.FormatCommand();

                // Each format step runs only if GetCommandStatus reports the command available.
                // The same command object is queried again before the second execution, which sets
                // Mask to ListFormat so only the list format is applied.
                if (m_scribble.GetCommandStatus(formatCommand))
                {
                    // Justification

                    formatCommand.State.Alignment = m_textAlign;
                    m_scribble.ExecuteCommand(formatCommand);
                }

                if (m_scribble.GetCommandStatus(formatCommand))
                {
                    // numbering & bullets

                    formatCommand.State.ListFormat = m_listFormat;
                    formatCommand.State.Mask = Agilix.Ink.FormatFlags.ListFormat;

                    m_scribble.ExecuteCommand(formatCommand);
                }

                // The toChange field gates applying colour and font to the current text; the
                // element-selection case below applies them regardless.
                if (toChange)
                {
                    m_scribble.Format(f);
                }

                // With an element selection, the selection is stored, cleared, the format applied
                // with nothing selected, and then the stored selection is put back, so the user
                // keeps their selection.
                if (m_scribble.Selection is Agilix.Ink.Scribble.ElementSelection)
                {
                    Agilix.Ink.Selection inkSelection = m_scribble.Selection;
                    m_scribble.SelectNone();
                    m_scribble.Format(f);
                    m_scribble.Selection = inkSelection;
                }

            }
            catch (Exception ex)
            {
                // Any exception is only written to the console, leaving whatever formatting steps
                // already ran in place.
                System.Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Copies the current language's strings onto the find dialog's controls before each open,
        /// so a language switch shows up the next time it opens.
        /// </summary>
        private void Find()
        {
            m_scribble.fFindDialog.fCancelButton.Text = strCancelButton;
            m_scribble.fFindDialog.fDirection.Text = strDirection;
            m_scribble.fFindDialog.fFindLabel.Text = strFindLabel;
            m_scribble.fFindDialog.fFindNext.Text = strFindNext ;
            m_scribble.fFindDialog.fMatchCase.Text = strMatchCase;
            m_scribble.fFindDialog.fMatchWholeWord.Text = strMatchWholeWord;
            m_scribble.fFindDialog.Text = strFind;
            m_scribble.fFindDialog.fSearchDown.Text =  strSearchDown;
            m_scribble.fFindDialog.fSearchUp.Text = strSearchUp;


            m_scribble.Find();
        }


        private void FindNext()
        {
            m_scribble.FindNext();
        }

        private void insertHyperLink()
        {
            m_scribble.EditHyperlink();
        }

        #region private void m_scribble_PageChanged(object sender, System.EventArgs e)

        /// <summary>
        /// Scribble page indexes are zero-based, so one is added for changeSelectedPage. While an
        /// ELI file is being loaded page changes are not passed on; updateELI_EndOfDocument
        /// resynchronises the page when loading ends.
        /// </summary>
        private void m_scribble_PageChanged(object sender, System.EventArgs e)
        {
            m_bClearHover = false;
            if (m_bELIFileOpen == false)
                changeSelectedPage(m_scribble.PageIndex + 1, false, true);
           
        }

        #endregion // private void m_scribble_PageChanged(object sender, System.EventArgs e)

        #region private void saveAllStationerySettings()

        /// <summary>
        /// Rewrites all nine stationery templates, one for each grid (none, legal, 5x5 squares) and
        /// margin (none, left, right) pair. lock(this) keeps two calls from rewriting the files at
        /// the same time. The first failure stops the remaining files and its message is shown.
        /// </summary>
        private void saveAllStationerySettings()
        {
            lock (this)
            {
                try
                {
                    //build a changed ant document template
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.NONE, MARGIN.NONE));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.LEGAL, MARGIN.NONE));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.SQURES5X5, MARGIN.NONE));

                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.NONE, MARGIN.LEFT));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.LEGAL, MARGIN.LEFT));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.SQURES5X5, MARGIN.LEFT));

                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.NONE, MARGIN.RIGHT));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.LEGAL, MARGIN.RIGHT));
                    saveStationerySettings(StationeryUtils.buildStationeryFileName(GRID.SQURES5X5, MARGIN.RIGHT));
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message);
                }
            }
        }

        #endregion // private void saveAllStationerySettings()

        #region private void saveStationerySettings(string fileName)

        /// <summary>
        /// Loads one stationery file, sets a solid background of pageColor and the right margin
        /// line spacing, then rewrites the same file. The spacing is the page width in page units
        /// less marginFactor; a width of 2100 with marginFactor 100 gives 2000. A missing file
        /// throws from the open and reaches the caller's catch.
        /// </summary>
        private void saveStationerySettings(string fileName)
        {
            Stationery newStationeryAntFile = new Stationery();

            using FileStream in_fStationery = new FileStream(fileName, FileMode.Open);
            newStationeryAntFile.Load(in_fStationery);

            //set the desires page value change
            newStationeryAntFile.BackgroundColor = pageColor;
            newStationeryAntFile.BackgroundColorStyle = StationeryColorStyle.SOLID;

            newStationeryAntFile.RightMarginLineSpacing = (int)pageWidthAgilix - marginFactor;

            // The read stream must be closed here, not at the end of the using scope, because the
            // stream opened with FileMode.Open allows others only to read, so reopening the same
            // path with FileMode.Create would fail while it is open.
            in_fStationery.Close();

            using FileStream out_fStationery = new FileStream(fileName, FileMode.Create);
            newStationeryAntFile.Save(out_fStationery);
            out_fStationery.Close();
        }

        #endregion // private void saveStationerySettings(string fileName)

        //Current selection changed
        #region private void getCurrentFontStyle()

        private void getCurrentFontStyle()
        {
            try
            {
            // Reads the format at the current selection. Nothing changes unless some property
            // differs from the stored fields. When one does, all the fields are overwritten, the
            // toolbar buttons are updated through the onlyGui handlers so nothing is reapplied,
            // and setScribbleFont(true) then updates the combo boxes and applies the format.
            FormatCommand fCmd = new FormatCommand();

            if(m_scribble.GetCommandStatus(fCmd)) // selection must exist before executing this
            {
                Font curFont = fCmd.State.Font;
                string curFontName = curFont.Name;
                float curFontSize = curFont.Size;
                bool curUnderLine = curFont.Underline;
                bool curItalic = curFont.Italic;
                bool curBold = curFont.Bold;
                Alignment curTextAlign = fCmd.State.Alignment;
                ListFormat curListFormat = fCmd.State.ListFormat;
                if ((curFontName != m_font)   || (curFontSize != m_fontSize)  || (curUnderLine != m_underline)  || 
                    (curItalic != m_italic)   || (curBold != m_bold)          || (curTextAlign != m_textAlign)     || 
                    (curListFormat != m_listFormat))
                {
		            m_font = curFontName;
                    m_fontSize = curFontSize;
                    m_underline = curUnderLine;
                    m_italic = curItalic;
                    m_bold = curBold;
                    m_textAlign = curTextAlign;
                    m_listFormat = curListFormat;

                    // Any alignment other than left, right or centre is shown on the toolbar as
                    // left.
                    switch (curTextAlign)
                    {
                        case Alignment.Left:
                            alignLeft(true);
                            break;
                        case Alignment.Right:
                            alignRight(true);
                            break;
                        case Alignment.Center:
                            alignCenter(true);
                            break;
                        default:
                            alignLeft(true);
                            break;
                    }

                    switch (m_listFormat)
                    {
                        case ListFormat.Ordered:
                            // NumbersList and BulletsList toggle their flag, so the flag is
                            // cleared first to make the toggle turn it on.
                            m_textNumbers = false;
                            NumbersList(true);
                            break;
                        case ListFormat.Unordered:
                            m_textBullets = false;
                            BulletsList(true);
                            break;
                        case ListFormat.None:
                            unCheckNumbersAndBulletsList(true);
                            break;
                        default:
                            unCheckNumbersAndBulletsList(true);
                            break;
                    }
                    

                    buttonItemItalic.Checked = m_italic;
                    buttonItemUnderLine.Checked = m_underline;
                    buttonItemBold.Checked = m_bold;

                    setScribbleFont(true);
                }
            }
            }
            catch(Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }
        }

        #endregion // private void getCurrentFontStyle()

        #region private void documentPresentation1_Resize(object sender, System.EventArgs e)

        /// <summary>
        /// The mm fields hold ten times the value changePageSize receives, so dividing by ten
        /// passes the current page size back unchanged and only the layout for the new panel size
        /// is recomputed.
        /// </summary>
        private void documentPresentation1_Resize(object sender, System.EventArgs e)
        {
            changePageSize(m_A4Width_mm / 10, m_A4Height_mm / 10); //refresh the Size
        }

        #endregion // private void documentPresentation1_Resize(object sender, System.EventArgs e)


        #region private void changePageSize(float in_PageSizeXmm, float in_PageSizeYmm)

        /// <summary>
        /// Keeps three page sizes in step: the mm fields (ten times the arguments), the page size
        /// in document units and the page size in pixels. The old ratios are taken before any field
        /// is overwritten, so each new size scales by the same ratio. For example, 2100 mm-units
        /// over 21000 page units gives 0.1; a new width of 148 gives 1480, and 1480 / 0.1 gives
        /// 14800 page units.
        /// </summary>
        private void changePageSize(float in_PageSizeXmm,
                                    float in_PageSizeYmm)
        {
            int Y_Gap, X_Gap;
            int Y_Gap_Temp, X_Gap_Temp;

            float old_X_ratioA4_ToAgilix_Selection;
            float old_Y_ratioA4_ToAgilix_Selection;
            float old_X_ratioAgilix_ToA4_Page;
            float old_Y_ratioAgilix_ToA4_Page;

            old_X_ratioA4_ToAgilix_Selection = m_A4Width_mm / pageWidthAgilix;
            old_Y_ratioA4_ToAgilix_Selection = m_A4Height_mm / pageHeightAgilix;
            old_Y_ratioAgilix_ToA4_Page = pageHeightAgilix / m_A4Heigth_PIX;
            old_X_ratioAgilix_ToA4_Page = pageWidthAgilix / m_A4Width_PIX;

            m_A4Width_mm = in_PageSizeXmm * 10;
            m_A4Height_mm = in_PageSizeYmm * 10;

            pageWidthAgilix = m_A4Width_mm / old_X_ratioA4_ToAgilix_Selection;
            pageHeightAgilix = m_A4Height_mm / old_Y_ratioA4_ToAgilix_Selection;

            m_A4Heigth_PIX = pageHeightAgilix / old_Y_ratioAgilix_ToA4_Page;
            m_A4Width_PIX = pageWidthAgilix / old_X_ratioAgilix_ToA4_Page;

            // The cast binds before the division, so the pixel size is truncated first: 793.7
            // becomes 793 and then 79.
            fPageSize.Width = (int)m_A4Width_PIX / 10;
            fPageSize.Height = (int)m_A4Heigth_PIX / 10;

            int tmpX = (int)m_A4Width_PIX;
            int tmpY = (int)m_A4Heigth_PIX;
            Size maxZone = this.documentPresentation1.Size;

            // ZoomPage returns the height first and the width second, matching the order of the
            // out arguments here; the _Temp values are the zoomed control size.
            ZoomPage(tmpX, tmpY, out Y_Gap_Temp, out X_Gap_Temp);
                                                     
                                                        
            // X Gap
            if (maxZone.Width > X_Gap_Temp)
            {
                // When the zoomed width fits, the control is centred with at least a 10-pixel gap:
                // a 1000-pixel panel with an 800-pixel page gives a gap of 100. The horizontal bar
                // is hidden and horizontal scroll is reset to 0.
                X_Gap = (maxZone.Width - X_Gap_Temp) / 2;
                if (X_Gap < 10)
                {
                    X_Gap = 10;
                }
                hScrollBar1.Visible = false;
                m_lastHorizontalScroll = 0;
                m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll, m_lastVerticalScroll);   // reset scroll
            }
            else
            {
                // When it does not fit, the control is narrowed to the panel width less 35 pixels
                // for the vertical bar, and the horizontal bar is shown.
                X_Gap = 10;
                X_Gap_Temp = maxZone.Width - 35;                                       // make room for scroll bar
                hScrollBar1.Visible = true;
            }

            // Y Gap
            if ((maxZone.Height - 40) > Y_Gap_Temp)
            {   // fits on screen
                // The vertical case mirrors the horizontal one, but keeps 40 pixels in reserve and
                // uses a 30-pixel minimum gap.
                Y_Gap = (maxZone.Height - Y_Gap_Temp) / 2;
                if (Y_Gap < 30)
                {
	                Y_Gap = 30;
                }
                m_scribble.ScrollPosition = new System.Drawing.Point(0, 0);                   // reset scroll
                vScrollBar1.Visible = false;
                m_lastVerticalScroll = 0;
                m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll, m_lastVerticalScroll);       // reset scroll
            }
            else
            {
                Y_Gap = 30;
                Y_Gap_Temp = maxZone.Height - 40;    // make room for scroll bar
                vScrollBar1.Visible = true;
            }
            
            // The control takes the zoomed size, clipped where a scrollbar is shown, and is placed
            // at the computed gaps.
            m_scribble.Size = new Size(X_Gap_Temp, Y_Gap_Temp);
            m_scribble.Location = new System.Drawing.Point(X_Gap, Y_Gap);
            if (m_bRealTime)
            {
                // In real-time mode the double buffer is released because the control's size has
                // changed, and the hover and pen-down clear flags are reset.
                m_graphicsUtils.ReleaseDoubleBufferMemory();
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
            }
            // Recomputes the scrollbar values from the control's current scroll position after the
            // resets above.
            updateScrollersPosition();
            
            //
            // after changing page size we need to change the
            // width/height of the internal doc
            for (int i=0; i<m_scribble.Document.Pages.Count; i++)
            {
                // Every page in the document gets the new size in page units, truncated to whole
                // units.
                m_scribble.Document.Pages[i].Size  = new Size((int)pageWidthAgilix, (int)pageHeightAgilix);            
            }
               
        }

        #endregion // private void changePageSize(float in_PageSizeXmm, float in_PageSizeYmm)

        //this is the in Pixel size of a A4 size page 
        #region void ZoomPage(int A4_Width_Pixel, int A4_Height_Pixel, out int ySize, out int xSize)

        private void ZoomPage(int A4_Width_Pixel, int A4_Height_Pixel, out int ySize, out int xSize)
        {
            // Scales the pixel page size by the zoom percentage; any value not listed is treated
            // as 100. Convert.ToInt32 rounds to nearest with halves to even, so 795 × 1.25 =
            // 993.75 gives 994 and 795 × 0.5 = 397.5 gives 398.
            switch (zoom)
            {
                case 400:
                    xSize = A4_Width_Pixel * 4;
                    ySize = A4_Height_Pixel * 4;
                    break;
                case 200:
                    xSize = A4_Width_Pixel * 2;
                    ySize = A4_Height_Pixel * 2;
                    break;
                case 175:
                    xSize = System.Convert.ToInt32(A4_Width_Pixel * 1.75);
                    ySize = System.Convert.ToInt32(A4_Height_Pixel * 1.75);
                    break;
                case 150:
                    xSize = System.Convert.ToInt32(A4_Width_Pixel * 1.5);
                    ySize = System.Convert.ToInt32(A4_Height_Pixel * 1.5);
                    break;
                case 125:
                    xSize = System.Convert.ToInt32(A4_Width_Pixel * 1.25);
                    ySize = System.Convert.ToInt32(A4_Height_Pixel * 1.25);
                    break;
                case 100:
                    xSize = A4_Width_Pixel;
                    ySize = A4_Height_Pixel;
                    break;
                case 75:
                    xSize = System.Convert.ToInt32(A4_Width_Pixel * 0.75);
                    ySize = System.Convert.ToInt32(A4_Height_Pixel * 0.75);
                    break;
                case 50:
                    xSize = System.Convert.ToInt32(A4_Width_Pixel * 0.5);
                    ySize = System.Convert.ToInt32(A4_Height_Pixel * 0.5);
                    break;
                default:
                    xSize = A4_Width_Pixel;
                    ySize = A4_Height_Pixel;
                    break;
            }
        }

        #endregion // void ZoomPage(int A4_Width_Pixel, int A4_Height_Pixel, out int ySize, out int xSize)

        #region private void convertToText()

        /// <summary>
        /// Does nothing unless m_recos has entries. The status text is set and the form refreshed
        /// before the recognition call so the message is painted while it runs. The text is cleared
        /// again whether recognition succeeds or throws.
        /// </summary>
        private void convertToText()
        {
            if (m_recos.Count > 0)
            {
                statusBarItemRecognition.Text = "Recognizing Text...";

                this.Refresh();
                try
                {
                    m_scribble.ConvertToText(); 
                }
                catch (Exception ex)
                {
                    Console.Out.WriteLine(ex.ToString());
                }

                statusBarItemRecognition.Text = "";
            }
        }

        #endregion // private void convertToText()


        #region private void alignLeft(bool onlyGui)

        /// <summary>
        /// The three justify buttons act as a radio group. With onlyGui true only the buttons and
        /// m_textAlign change, which is how getCurrentFontStyle mirrors the selection without
        /// reapplying it.
        /// </summary>
        private void alignLeft(bool onlyGui)
        {
            buttonItemRightJustify.Checked = false;
            buttonItemCenterJustify.Checked = false;
            buttonItemLeftJustify.Checked = true;
            
            m_textAlign = Alignment.Left;

            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }

        #endregion // private void alignLeft(bool onlyGui)

        #region private void alignCenter(bool onlyGui)

        private void alignCenter(bool onlyGui)
        {
            buttonItemRightJustify.Checked = false;
            buttonItemCenterJustify.Checked = true;
            buttonItemLeftJustify.Checked = false;
            
            m_textAlign = Alignment.Center;

            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }

        #endregion // private void alignCenter(bool onlyGui)

        #region private void alignRight(bool onlyGui)

        private void alignRight(bool onlyGui)
        {
            buttonItemRightJustify.Checked = true;
            buttonItemCenterJustify.Checked = false;
            buttonItemLeftJustify.Checked = false;

            m_textAlign = Alignment.Right;

            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }

        #endregion // private void alignRight(bool onlyGui)

        #region private void NumbersList(bool onlyGui)

        /// <summary>
        /// Toggles numbering. Turning it on clears bullets, because the two are exclusive, and sets
        /// the list format to Ordered; turning it off sets None. Calling it twice returns to the
        /// starting state.
        /// </summary>
        private void NumbersList(bool onlyGui)
        {
            m_textNumbers = !m_textNumbers;
            buttonItemTextNumbers.Checked = m_textNumbers;

            //set radio button checked if any
            if (m_textNumbers == true)
            {
                m_textBullets = false;
                buttonItemTextBullets.Checked = m_textBullets;

                m_listFormat = ListFormat.Ordered;
            }
            else
            {
                m_listFormat = ListFormat.None;
            }


            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }

        #endregion // private void NumbersList(bool onlyGui)

        #region private void BulletsList(bool onlyGui)

        /// <summary>
        /// Bullet counterpart of NumbersList: turning it on clears numbering and sets Unordered;
        /// turning it off sets None.
        /// </summary>
        private void BulletsList(bool onlyGui)
        {
            m_textBullets = !m_textBullets;
            buttonItemTextBullets.Checked = m_textBullets;

            //set radio button checked if any
            if (m_textBullets == true)
            {
                m_textNumbers = false;
                buttonItemTextNumbers.Checked = m_textNumbers;

                m_listFormat = ListFormat.Unordered;
            }
            else
            {
                m_listFormat = ListFormat.None;
            }


            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }
        #endregion // private void BulletsList(bool onlyGui)

        #region private void unCheckNumbersAndBulletsList(bool onlyGui)
        /// <summary>
        /// Clears both list buttons and sets the list format to None, whatever state they were in.
        /// </summary>
        private void unCheckNumbersAndBulletsList(bool onlyGui)
        {
            m_textNumbers = false;
            m_textBullets = false;

            buttonItemTextBullets.Checked = m_textBullets;
            buttonItemTextNumbers.Checked = m_textNumbers;

            m_listFormat = ListFormat.None;

            //set scribble font
            if (onlyGui == false)
            {
                setScribbleFont(false);
            }
        }
        #endregion //private void unCheckNumbersAndBulletsList(bool onlyGui)

        #region private void updateELI_EndOfDocument()

        /// <summary>
        /// Runs when an ELI document has finished loading. It clears m_bELIFileOpen so page-change
        /// events update the page selection again, re-enables the play button, and goes to the
        /// first page. An exception from updateUndoRedoSave is only logged and the remaining steps
        /// still run.
        /// </summary>
        private void updateELI_EndOfDocument()
        {
                try
                {
                    updateUndoRedoSave(true);
                }
                catch(Exception ex)
                {
                    System.Console.WriteLine(ex.ToString());
                }
                
                m_bELIFileOpen = false;
                menuButtonItemPlayData.Enabled = true;

                // sleep in order to wait for recognition events to get processed.
                System.Threading.Thread.Sleep(50);

                m_scribble.PageIndex = 0;
                changeSelectedPage(m_scribble.PageIndex, false, true);
                setPreviosNextButtons();
        }

        #endregion // private void updateELI_EndOfDocument()

        #region private void loadResources()

        /// <summary>
        /// The language menu is built from m_language before the resource loader reads the strings,
        /// and setNewLangauge then pushes those strings onto the controls.
        /// </summary>
        private void loadResources()
        {
            setLanguagesButtons();
            m_ResourceLoader = new ResourceLoaderForm1(m_languageFile);
            m_ResourceLoader.Load(m_languageFile);
            setNewLangauge();

        }
        #endregion  //private void loadResources()

        #region private void setNewLangauge()

        /// <summary>
        /// Applies the loaded strings to the status bar, the toolbar option texts and the
        /// connection label, which follows isConnected.
        /// </summary>
        private void setNewLangauge()
        {
            loadPenMarkerColorTooltip();
            updatePagesStatusBar();
            updateZoomStatusBar();

            //Control Texts special cases
            // Sand bar
            TD.SandBar.SandBarLanguage.AddRemoveButtonsText = strAddRemoveButton;
            TD.SandBar.SandBarLanguage.ToolbarOptionsText = strToolsOptions;

            if (isConnected == true)
            {
                statusBarItemConnection.Text = connectedLabel;
            }
            else
            {
                statusBarItemConnection.Text = notConnectedLabel;
            }

            // Only for this product number, the user-guide path is set: Japanese and Chinese use
            // their own guide only if that file exists, otherwise userGuide keeps its previous
            // value, and any other language uses the default guide. File.Exists is given a
            // relative path, so it resolves against the process's working directory.
            if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
            {
                
                if (m_language.ToLower().Equals("japanese"))
                {
                    
                    if (File.Exists("Digital_PenMouse_UserGuide_Japanese.pdf"))
                    {
                        ProductInfo.userGuide = @"\Digital_PenMouse_UserGuide_Japanese.pdf";
                    }
                }
                else if (m_language.ToLower().Equals("chinese"))
                {
                
                
                    if (File.Exists("Digital_PenMouse_UserGuide_Chinese.pdf"))
                    {
                        ProductInfo.userGuide = @"\Digital_PenMouse_UserGuide_Chinese.pdf";
                    }
                
                }
                else
                {
                    ProductInfo.userGuide = @"\Digital_PenMouse_UserGuide.pdf";
                }
            }

        }

        #endregion //private void setNewLangauge()

       #region private void setLanguagesButtons()

        /// <summary>
        /// Builds one language menu item per entry of languagesArrayList, reading each entry's name
        /// through reflection by calling the get_LangName property getter. The item whose title
        /// exactly matches m_language (case-sensitive) is checked and stored as
        /// currentLanguageButton. If the type is not found, t is null and GetMethod throws, which
        /// the catch only logs; an exception part-way leaves the items already added in the menu.
        /// </summary>
        private void setLanguagesButtons()
        {
            try
            {

                // get the full reference from DLL assemblie
                Type t = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.langType);
                foreach (object language in ProductInfo.languagesArrayList)
                {
                    // use reflection to get the language name of each entry
                    System.Reflection.MethodInfo methodName = t.GetMethod("get_LangName");
                    string title = (string)methodName.Invoke(language, null);
                    
                    TD.SandBar.MenuButtonItem item = new TD.SandBar.MenuButtonItem(title);
                    languagesListButtons.Add(item);
                    menuButtonItemSelectLanguage.Items.Add(item);
                    item.Activate += new System.EventHandler(this.languageMenuButton_Activate);
                    if (title.Equals(m_language))
                    {
                        item.Checked = true;
                        currentLanguageButton = item;
                    }
                    else
                    {
                        item.Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }
            
        }

        #endregion //private void setLanguagesButtons()

        #region private void InitDocumenOperations()

        /// <summary>
        /// Runs from the first-load timer, which is stopped first so it does not fire again. For
        /// one product, it shows a position dialog on the first run and records in the registry
        /// that it has been shown. A pending file is then opened by its extension, compared in
        /// lower case; other extensions are not opened, but tempFileName is cleared in every case.
        /// </summary>
        private void InitDocumenOperations()
        {
            timerFirstLoad.Stop();
            timerFirstLoad.Enabled = false;
            if (firstTimeOpen == 0 && ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT2)
            {
                UFDPosition.instance().loadLangauge(m_languageFile);
                UFDPosition.instance().ShowDialog(this);
                UFDPosition.instance().lblInthefuture.Visible = false;
                firstTimeOpen = 1;
                saveFirstTimeToRegistry();
            }
            if (tempFileName != null && !tempFileName.Equals(""))
            {
                string extension = System.IO.Path.GetExtension(tempFileName).ToLower();
                if (extension.Equals(".ant"))
                {
                    m_fileType = FILE_TYPE.ANT;
                    OpenNewFile(tempFileName, FILE_TYPE.ANT);

                }
                else if (extension.Equals(".eli"))
                {
                    m_fileType = FILE_TYPE.ELI;
                    OpenNewFile(tempFileName, FILE_TYPE.ELI);
                    
                    // After an ELI file opens, its last stroke is selected. With no strokes, a
                    // single point at (0, 0) is drawn as a pen stroke, that new stroke (index 0)
                    // is selected, and then all of the page's strokes are deleted.
                    int length = m_scribble.Ink.Strokes.Count;
                    if (length > 0)
                    {
                        Microsoft.Ink.Strokes lastStroke = m_scribble.Page.Ink.CreateStrokes();

                        lastStroke.Add(instance().m_scribble.Ink.Strokes[length - 1]);

                        m_scribble.SelectStrokes(lastStroke);
                    }
                    else
                    {
                        m_graphicsUtils.m_ptsArr[m_graphicsUtils.m_pointsCnt++] = new Point(0, 0);
                        m_graphicsUtils.putPoints(false, inkColor, TOOL.PEN);
                        Microsoft.Ink.Strokes lastStroke = m_scribble.Page.Ink.CreateStrokes();
                        lastStroke.Add(instance().m_scribble.Ink.Strokes[length]);
                        m_scribble.SelectStrokes(lastStroke);
                        m_scribble.Ink.DeleteStrokes(m_scribble.Page.Ink.Strokes);
                    }

                }
                tempFileName = null;
            }

            // The change handler is attached only after any pending file has been opened, so
            // events raised while opening it do not reach this handler.
            m_scribble.Changed += new System.EventHandler(this.m_scribble_Changed);
            
        }
        #endregion //private void InitDocumenOperations()

        #region public void changeVerticalScrollerPosition(int NewValue, bool bUpdateGuiControl)

        /// <summary>
        /// Maps a 0–100 scrollbar value to a vertical scroll offset: (page height − visible height)
        /// × (NewValue + 4) / 100, in integer arithmetic. With a 2970 page and 970 visible the
        /// range is 2000, and 50 gives 2000 × 54 / 100 = 1080. Results that would show past the
        /// page end are clamped; 100 gives 2080, which is clamped to 2000.
        /// </summary>
        public void changeVerticalScrollerPosition(int NewValue, bool bUpdateGuiControl)
        {
            System.Diagnostics.Trace.WriteLine("New scroll " + NewValue.ToString() );
            int scrollDelta = 4;

            int newMappedScrollY = (int)(pageHeightAgilix - m_scribble.ScrollSize.Height)  * (NewValue + scrollDelta) / 100;

            // Stores the bar's previous value before it may be changed below.
            LastYscrollPos = vScrollBar1.Value;
            
           

	        if (newMappedScrollY + m_scribble.ScrollSize.Height <= pageHeightAgilix)
	        {
		        m_lastVerticalScroll = newMappedScrollY;
		        m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll, m_lastVerticalScroll);
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
		        m_scribble.Refresh();
                m_LastRefresh = System.DateTime.Now;

	        }
	        else
	        {
                m_lastVerticalScroll = ((int)pageHeightAgilix - m_scribble.ScrollSize.Height);
                m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll , m_lastVerticalScroll);
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
                m_scribble.Refresh();
                m_LastRefresh = System.DateTime.Now;
	        }

            if (bUpdateGuiControl == true)
            {
                try
                {
                    // The bar is only moved when NewValue is within its Minimum and Maximum,
                    // because setting Value outside that range throws.
                    if (vScrollBar1 != null && NewValue <= vScrollBar1.Maximum && NewValue >= vScrollBar1.Minimum)
                    {
                        vScrollBar1.Value = NewValue;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }


        }

        #endregion //public void changeVerticalScrollerPosition(int NewValue, bool bUpdateGuiControl)

        #region public void changeHorizentalScrollerPosition(int NewValue, bool bUpdateGuiControl)

        /// <summary>
        /// Horizontal counterpart with no +4 shift: a 2100-wide page with 1000 visible gives a
        /// range of 1100, so 50 maps to 550. An offset that would reach or pass the page edge is
        /// set to the page width less the visible width.
        /// </summary>
        public void changeHorizentalScrollerPosition(int NewValue, bool bUpdateGuiControl)
        {
            int newMappedScrollX = (int)(pageWidthAgilix - m_scribble.ScrollSize.Width) * NewValue / 100;

            LastXscrollPos = hScrollBar1.Value;
            if ( newMappedScrollX + m_scribble.ScrollSize.Width < pageWidthAgilix)
            {
                
                m_lastHorizontalScroll = newMappedScrollX;
                m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll, m_lastVerticalScroll);
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
                m_scribble.Refresh();
                m_LastRefresh = System.DateTime.Now;

            }
            else
            {
                m_lastHorizontalScroll = ((int)pageWidthAgilix - m_scribble.ScrollSize.Width);
                m_scribble.ScrollPosition = new System.Drawing.Point(m_lastHorizontalScroll, m_lastVerticalScroll);
                m_graphicsUtils.clearIconHover = false;
                m_graphicsUtils.clearIconPenDown = false;
                m_scribble.Refresh();
                m_LastRefresh = System.DateTime.Now;
            }

            if (bUpdateGuiControl == true)
            {
                try
                {
                    if (hScrollBar1 != null && NewValue <= hScrollBar1.Maximum && NewValue >= hScrollBar1.Minimum)
                    {
                        hScrollBar1.Value = NewValue;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }


        }

        #endregion //public void changeHorizentalScrollerPosition(int NewValue, bool bUpdateGuiControl)


        #region private void updateScrollersPosition()

        /// <summary>
        /// Reverse mapping, as a percentage of the full page size rather than the scrollable range:
        /// a Y offset of 1080 on a 2970 page gives 36. The remembered scroll offsets are refreshed
        /// from the control as absolute values.
        /// </summary>
        private void updateScrollersPosition()
        {
            vScrollBar1.Value = System.Math.Abs((100 * m_scribble.ScrollPosition.Y) / (int)pageHeightAgilix);
            hScrollBar1.Value = System.Math.Abs((100 * m_scribble.ScrollPosition.X) / (int)pageWidthAgilix);
            m_lastVerticalScroll = System.Math.Abs(m_scribble.ScrollPosition.Y);
            m_lastHorizontalScroll = System.Math.Abs(m_scribble.ScrollPosition.X);

        }

        #endregion  //private void updateScrollersPosition()

        #region private void calcScrollOffet(int x, int y, bool bForceUpdate)
        /// <summary>
        /// Scrolls so that a pen position stays visible. x and y are clamped to 0 through the mm
        /// sizes, then converted to page units. A vertical scroll happens when forced, when the
        /// point is above the current top, or when it is below the visible height plus a tenth of
        /// the scrollbar height. For example, with a page of 2970 in both units, y = 1500 gives
        /// tempY 1500; with top 0, 970 visible and a 400-pixel bar the limit is 1010, so the view
        /// scrolls to 100 × 1500 / 2970 = 50.
        /// </summary>
        private void calcScrollOffet(int x, int y, bool bForceUpdate)
        {
	        // check bounding        
	        if (y > m_A4Height_mm)
	        {
		        y = (int)m_A4Height_mm;
	        }
	        if (y < 0)
	        {
		        y = 0;
	        }
	        if (x > m_A4Width_mm)
	        {
		        x = (int)m_A4Width_mm;
	        }
	        if (x < 0)
	        {
		        x = 0;
	        }

            

            int tempY = (int)(pageHeightAgilix * y / m_A4Height_mm);
            int tempX = (int)(pageWidthAgilix * x / m_A4Width_mm);

	        // scrollbar control
            if (bForceUpdate ||
                tempY > m_lastVerticalScroll + (m_scribble.ScrollSize.Height + (vScrollBar1.Size.Height / 10))  //load according to drawing area
                || tempY < m_lastVerticalScroll)
	        {
                // Because of the clamping, tempY reaches the page height only at the bottom edge;
                // the first time it gets there the control is only repainted.
                if (
                    tempY >= pageHeightAgilix && m_lastTempY < pageHeightAgilix)
                {
                    System.Console.WriteLine("reached max Y 1st");
                    m_graphicsUtils.clearIconHover = false;
                    m_graphicsUtils.clearIconPenDown = false;
                    m_scribble.Refresh();
                }
                if (tempY >= pageHeightAgilix && m_lastVerticalScroll >= pageHeightAgilix)
                {
                    System.Console.WriteLine("reached max Y");
                    m_scribble.Refresh();

                    m_LastRefresh = System.DateTime.Now;
                }
                else if (vScrollBar1.Visible == true)
		            {

                        changeVerticalScrollerPosition((int)(100*y / m_A4Height_mm),true);

                        if (tempY <= pageHeightAgilix)
                        {
                            m_graphicsUtils.clearIconHover = false;
                            m_graphicsUtils.clearIconPenDown = false;
                            m_scribble.Refresh();

                            m_LastRefresh = System.DateTime.Now;
                        }
		        }
	        }
			
	        // Horizontal scrolling uses the same rules, with a tenth of the horizontal bar's width
	        // as the extra margin.
	        if (bForceUpdate || 
                tempX > m_lastHorizontalScroll + (m_scribble.ScrollSize.Width + (hScrollBar1.Size.Width / 10)) ||
                tempX < m_lastHorizontalScroll)
	        {
                // The first time the point reaches either horizontal edge the control is only
                // repainted.
                if ((tempX >= pageWidthAgilix && m_lastTempX < pageWidthAgilix) || 
                     (tempX <= 0 && m_lastTempX > 0))
                {
                    System.Console.WriteLine("reached min/max X 1st");
                    m_scribble.Refresh();

                    m_LastRefresh = System.DateTime.Now;
                }
                if (m_lastHorizontalScroll >= 0 || tempX >= 0 ) // fix for panning left fix - paning the picture left can cause the current position to become negative
                {
		            if (!(m_lastHorizontalScroll > pageWidthAgilix && tempX > pageWidthAgilix)) // fix for panning fix - paning the picture cause victual infinty that can cause red border fix
		            {

		                if (hScrollBar1.Visible == true && tempX <= pageWidthAgilix)
		                {
						
			                changeHorizentalScrollerPosition((int)(100*x / m_A4Width_mm),true);
                            m_graphicsUtils.clearIconHover = false;
                            m_graphicsUtils.clearIconPenDown = false;
                            m_scribble.Refresh();

                            m_LastRefresh = System.DateTime.Now;
		                }
		            }
	            }
	        }

            // Kept so the next call can tell whether the page edge has just been reached for the
            // first time.
            m_lastTempX = tempX;
            m_lastTempY = tempY;
        }
        #endregion //private void calcScrollOffet(int x, int y, bool bForceUpdate)

        #region protected override void OnMouseWheel(MouseEventArgs e)

        /// <summary>
        /// Only scrolls when the vertical bar is visible. One wheel notch has a Delta of 120, so
        /// the value moves by the system's scroll-line count per notch and is clamped to 0–100;
        /// with 3 lines, one notch down (Delta −120) from 40 gives 43.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {

            if (this.vScrollBar1.Visible)
            {
                this.changeVerticalScrollerPosition(Math.Max(Math.Min(this.vScrollBar1.Value - SystemInformation.MouseWheelScrollLines * e.Delta / 120, 100), 0),true);
            }
        }

        #endregion //protected override void OnMouseWheel(MouseEventArgs e)

        #region private void OpenSplashScreen()

        /// <summary>
        /// Creates the splash-screen type from the about-dialog assembly by reflection and calls
        /// its parameterless ShowSplashScreen method. DoEvents runs before the call and again after
        /// a 250 ms sleep so pending window messages are processed; the sleep blocks the calling
        /// thread.
        /// </summary>
        private void OpenSplashScreen()
        {
            Application.DoEvents();
            Type t = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.splashScreen);
            object splashScreen = Activator.CreateInstance(t);
            System.Reflection.MethodInfo showMethod = t.GetMethod("ShowSplashScreen");
            showMethod.Invoke(splashScreen, null);
            Thread.Sleep(250);
            Application.DoEvents();
        }
        #endregion // private void OpenSplashScreen()

    }
    #endregion // public class Form1 : System.Windows.Forms.Form
}
#endregion // Namespace PenInkEditor.
