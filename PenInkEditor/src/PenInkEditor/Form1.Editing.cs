/*
 * Implements the editor's commands and the handlers that wire menus, toolbars and context menus to
 * them, all working on the shared ink surface m_scribble. Command methods such as cut, copy,
 * paste, delete, save and print run the action and then call updateUndoRedoSave, which reads
 * m_scribble's capabilities and the page count to enable or disable every matching button and menu
 * item. The choose* methods switch the stylus mode between pen, marker, eraser, mouse and shape;
 * each turns the others off by calling them with false. Page, zoom, grid and margin setters keep
 * fields, thumbnails and checked menu items in step, and the activate and deactivate handlers
 * pause or resume the real-time receiver connection.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Ink;
using Agilix.Viewer;
using Agilix.Ink;
using TD.SandBar;
using TD.SandDock;
using welleZa;
using AxJalvaRex;
using System.Collections.Generic;
using Agilix.Viewer.Ant;

namespace PenInkEditor
{   
	public partial class Form1 : Form, IMessageFilter
	{
		#region Editor operations
		/// <summary>
		/// Re-derives the enabled state of every edit control from m_scribble, so it has to run
		/// after anything that changes the selection, clipboard, undo stack or page count. When
		/// updateThumbnail is true, only the current page's thumbnail is invalidated.
		/// </summary>
		private void updateUndoRedoSave(bool updateThumbnail)
		{
            try
            {
                // Save is turned on by every call and is never turned off here, so any edit, tool
                // change or grid change leaves it available.
                buttonSave.Enabled = true;
                // Each capability drives three controls at once: the toolbar or drop-down, the
                // main menu item and the context menu item. All three stay in step.
                if (m_scribble.CanUndo())
                {
                    dropDownMenuUndo.Enabled = true;
                    menuItemUndo.Enabled = true;
                    menuItemContextUndo.Enabled = true;
                }
                else
                {
                    dropDownMenuUndo.Enabled = false;
                    menuItemUndo.Enabled = false;
                    menuItemContextUndo.Enabled = false;
                }

                if (m_scribble.CanRedo())
                {
                    dropDownMenuRedo.Enabled = true;
                    menuItemRedo.Enabled = true;
                    menuItemContextRedo.Enabled = true;
                }
                else
                {
                    dropDownMenuRedo.Enabled = false;
                    menuItemRedo.Enabled = false;
                    menuItemContextRedo.Enabled = false;
                }

                if (m_scribble.CanCut())
                {
                    buttonCut.Enabled = true;
                    menuButtonItemCutContext.Enabled = true;
                    menuItemCut.Enabled = true;
                }
                else
                {
                    buttonCut.Enabled = false;
                    menuButtonItemCutContext.Enabled = false;
                    menuItemCut.Enabled = false;
                }

                if (m_scribble.CanCopy())
                {
                    buttonCopy.Enabled = true;
                    menuButtonItemCopyContext.Enabled = true;
                    menuItemCopy.Enabled = true;
                }
                else
                {
                    buttonCopy.Enabled = false;
                    menuButtonItemCopyContext.Enabled = false;
                    menuItemCopy.Enabled = false;
                }

                if (m_scribble.CanPaste())
                {
                    buttonPaste.Enabled = true;
                    menuButtonItemPasteContext.Enabled = true;
                    menuItemPaste.Enabled = true;
                }
                else
                {
                    buttonPaste.Enabled = false;
                    menuButtonItemPasteContext.Enabled = false;
                    menuItemPaste.Enabled = false;
                }

                // Page deletion is offered only while more than one page exists, so the UI can
                // never remove the last page; with PageCount 1 all three delete controls are off.
                if (PageCount > 1)
                {
                    menuButtonItemDeletePageContext.Enabled = true;
                    buttonItemRemovePage.Enabled = true;
                    menuButtonItemDeletePage.Enabled = true;
                }
                else
                {
                    menuButtonItemDeletePageContext.Enabled = false;
                    buttonItemRemovePage.Enabled = false;
                    menuButtonItemDeletePage.Enabled = false;
                }
                // Thumbnails are numbered from 1 while PageIndex starts at 0, so page index 2
                // invalidates thumbnail 3. The same +1 appears wherever changeSelectedPage is
                // called.
                if (updateThumbnail)
                    InvalidateThumbnailPage(m_scribble.PageIndex + 1);
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; the controls keep whatever state they
                // had reached when the exception was thrown.
                Console.WriteLine(ex.ToString());
            }
		}

		/// <summary>
		/// in_zoom is a percentage. When onlyGui is true, the zoom already applied to m_scribble is
		/// left alone and only the menus, combo box and page size are synced.
		/// </summary>
		private void setZoom(Int16 in_zoom, bool onlyGui)
		{
			// Converts the percentage to a scale factor, for example 125 becomes 1.25 and 50
			// becomes 0.5.
			float zoom = in_zoom / 100f;
			if (onlyGui == false)
			{
				m_scribble.Zoom = zoom;
			}
			// Exactly one menu item is checked for a listed value. For an unlisted value such as
			// 110, none is checked.
			menuButtonItemZoom400.Checked = in_zoom == 400;
			menuButtonItemZoom50.Checked = in_zoom == 50;
			menuButtonItemZoom75.Checked = in_zoom == 75;
			menuButtonItemZoom100.Checked = in_zoom == 100;
			menuButtonItemZoom125.Checked = in_zoom == 125;
			menuButtonItemZoom150.Checked = in_zoom == 150;
			menuButtonItemZoom175.Checked = in_zoom == 175;
			menuButtonItemZoom200.Checked = in_zoom == 200;

			//looks if we need to change Selection
			int index;
			// Maps the percentage to its position in the zoom combo box, whose items run from 400
			// down to 50. The mapping has to follow that order, or the combo shows the wrong text.
			switch (in_zoom)
			{

				case 400:
					index = 0;
					break;
				case 200:
					index = 1;
					break;
				case 175:
					index = 2;
					break;
				case 150:
					index = 3;
					break;
				case 125:
					index = 4;
					break;
				case 100:
					index = 5;
					break;
				case 75:
					index = 6;
					break;
				case 50:
					index = 7;
					break;
				default:
					// Any zoom not in the list returns here, so the combo selection, the zoom
					// field and the page size are not updated for it.
					return;
			}

			comboBoxZoom.ComboBox.SelectedIndex = index;
			this.zoom = in_zoom;
            // Recomputes the page size from the A4 dimensions at the new zoom, which is why the
            // zoom field is assigned before this call.
            changePageSize(m_A4Width_mm / 10, m_A4Height_mm / 10);
            this.zoom = in_zoom;
		}
		/// <summary>
		/// Stores the margin first so that updateAllThumbnails and changeSelectedPage redraw with
		/// it. With onlyGui true, only the field and the menu checks change.
		/// </summary>
		private void setMargin(MARGIN margin, bool onlyGui)
		{
			this.margin = margin;
			if (onlyGui == false)
			{
				updateAllThumbnails(true);
				changeSelectedPage(m_scribble.PageIndex + 1, false, true);
			}
			menuButtonItemMarginNone.Checked = margin == MARGIN.NONE;
			menuButtonItemMarginLeft.Checked = margin == MARGIN.LEFT;
			menuButtonItemMarginRight.Checked = margin == MARGIN.RIGHT;
		}
		/// <summary>
		/// Works like setMargin: the field is set before thumbnails and the current page are
		/// redrawn, and onlyGui true skips the redraw.
		/// </summary>
		private void setGrid(GRID grid, bool onlyGui)
		{
			this.grid = grid;
			if (onlyGui == false)
			{
				updateAllThumbnails(true);
				changeSelectedPage(m_scribble.PageIndex + 1, false, true);
			}
			menuButtonItem5X5Grid.Checked = grid == GRID.SQURES5X5;
			menuButtonItemLegalGrid.Checked = grid == GRID.LEGAL;
			menuButtonItemNoneGrid.Checked = grid == GRID.NONE;
		}

		/// <summary>
		/// updateUndoRedoSave runs even when nothing could be cut, so the controls are resynced
		/// either way.
		/// </summary>
		private void cut()
		{
			if (m_scribble.CanCut())
			{
				m_scribble.ExecuteCommand(new CutCommand());				
			}
			updateUndoRedoSave(true);
		}
		private void paste()
		{
			if (m_scribble.CanPaste())
			{
				m_scribble.ExecuteCommand(new PasteCommand());							
			}
			updateUndoRedoSave(true);
		}
		private void copy()
		{
			if (m_scribble.CanCopy())
			{
				m_scribble.ExecuteCommand(new CopyCommand());									
			}
			// This check runs whether or not anything was actually copied.
			if (m_recos.Count > 0) //If there are selections don't recogize text
				m_scribble.Document.StopBackgroundAnalysis();
			updateUndoRedoSave(true);
		}
		private void delete()
		{
            try
            {
                // Unlike cut and paste, any exception from the delete command is caught and
                // logged, and the controls are then not resynced.
                if (m_scribble.CanDelete())
                {
                    m_scribble.ExecuteCommand(new DeleteCommand());
                }
                updateUndoRedoSave(true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

		}
		/// <summary>
		/// Only the copy button and copy menu item are enabled here; the other edit controls keep
		/// their old state until the next updateUndoRedoSave call.
		/// </summary>
		private void selectAll()
		{
			m_scribble.SelectAll();
			menuItemCopy.Enabled = true;
			buttonCopy.Enabled = true;
		}
		private void save()
		{
			SaveFile(false);
			updateUndoRedoSave(true);		
		}

		private void saveAs()
		{
			SaveFile(true);
			updateUndoRedoSave(true);
		}

		private void print()
		{
            try
            {
                // In real-time mode the dead zone is removed for printing and restored afterwards.
                // The catch block restores it too, so a failed print does not leave it removed.
                if (m_bRealTime)
                {
                    RemoveDeadZone();
                }
                m_printingUtils.Print(this, null, m_scribble);
                updateUndoRedoSave(true);
                if (m_bRealTime)
                {
                    RestoreDeadZone();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                if (m_bRealTime)
                {
                    RestoreDeadZone();
                }
            }
		}

		/// <summary>
		/// When toShow is true, unsaved changes are offered for saving first, and a false result
		/// from SaveOperation cancels the new document. When toShow is false, the current document
		/// is replaced without asking.
		/// </summary>
		private void newDocument(bool toShow)
		{
            try
            {
                if (toShow)
                {
                    if (m_scribble.Modified == true)
                    {
                        if (SaveOperation() == false)
                            return;
                    }                
                }

                // Clears the docked window's controls and resets the title and file type before
                // InitDocument builds the empty document.
                this.dockableWindow1.Controls.Clear();
                this.Text = appName;

                m_fileType = FILE_TYPE.ANT;

                InitDocument();
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// With check true, this makes the pen the active tool; with check false it only unchecks
		/// the pen's menu. The other choose* methods are called with false, so they never recurse
		/// back here.
		/// </summary>
		private void choosePen(bool check)
		{
            try
            {
                if (check == true)
                {
                    // In real-time mode the pen is given LassoMode instead of PenMode, so the
                    // PenMode size block below is skipped there.
                    if (m_bRealTime == false)
                    {
                        m_scribble.StylusMode = new PenMode();
                    }
                    else
                    {
                        m_scribble.StylusMode = new LassoMode();
                    }
                    widthMenu.Checked = true;
                    chooseMarker(false);
                    chooseEraser(false);
                    chooseMouse(false);
                    chooseShape(false);
                    putPoints();
                    this.lastTool = TOOL.PEN;
                    this.currentTool = TOOL.PEN;
                    colorMenu.Enabled = true;
                    colorMenuSelectedColor();
                    // The colour picked for the pen is applied to the new mode, kept apart from
                    // the marker colour in markerColorMenuItem.
                    if (m_scribble.StylusState.StylusMode is WritingInstrumentMode)
                    {
                        (m_scribble.StylusState.StylusMode as WritingInstrumentMode).Attributes.Color = this.penColorMenuItem.Color;
                    }
                    if (m_scribble.StylusState.StylusMode is PenMode)
                    {
                        // Width menu values index this table directly. For example, Width 3 gives
                        // index 3, which is 100, so the tip is 100 by 100.
                        int[] penSize = new int[8] { 0, 30, 50, 100, 200, 350, 800, 1050 };
                        PenMode mode = m_scribble.StylusState.StylusMode as PenMode;
                        if (widthMenuItem != null)
                            mode.Size = new Size(penSize[widthMenuItem.Width], penSize[widthMenuItem.Width]);
                    }

                    // Any pending line is ended before the surface is redrawn with the new tool.
                    EndLine();
                    // Only for this product number, the pen icon's handle is passed to
                    // DCDrawSupport._SetIcons twice with 32 by 32 sizes.
                    if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
                    {
                        DCDrawSupport._SetIcons(m_graphicsUtils.penIcon.GetHicon(), 1, 32, 32,
                            m_graphicsUtils.penIcon.GetHicon(), 1, 32, 32);
                    }
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
                else
                {
                    widthMenu.Checked = false;
                }
            }
            catch (Exception)
            {
                return;
            }
		}

		/// <summary>
		/// Mirrors choosePen for the highlighter, again using LassoMode in real-time mode and the
		/// marker's own colour.
		/// </summary>
		private void chooseMarker(bool check)
		{
            try
            {
                if (check == true)
                {
                    if (m_bRealTime == false)
                    {
                        m_scribble.StylusMode = new HighlighterMode();
                    }
                    else
                    {
                        m_scribble.StylusMode = new LassoMode();
                    }
                    markerWidthMenu.Checked = true;
                    chooseEraser(false);
                    choosePen(false);
                    chooseMouse(false);
                    chooseShape(false);
                    putPoints();
                    this.lastTool = TOOL.MARKER;
                    this.currentTool = TOOL.MARKER;
                    colorMenu.Enabled = true;
                    colorMenuSelectedColor();
                    if (m_scribble.StylusState.StylusMode is WritingInstrumentMode)
                    {
                        (m_scribble.StylusState.StylusMode as WritingInstrumentMode).Attributes.Color = this.markerColorMenuItem.Color;
                    }
                    if (m_scribble.StylusMode is HighlighterMode)
                    {
                        // This table is indexed by Width - 1, and the tip is half as wide as it is
                        // tall. For example, Width 3 gives index 2, which is 500, so the size is
                        // 250 by 500.
                        int[] highlighterSize = new int[] { 0, 200, 350, 500, 800, 1050, 1000 };
                        HighlighterMode mode = m_scribble.StylusState.StylusMode as HighlighterMode;
                        if (markerWidthMenu != null)
                            mode.Size = new Size(highlighterSize[markerWidthMenuItem.Width - 1] / 2, highlighterSize[markerWidthMenuItem.Width - 1]);
                    }
                    EndLine();
                    if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT_ELITOUCH_REAL)
                    {
                        DCDrawSupport._SetIcons(m_graphicsUtils.markerIcon.GetHicon(), 1, 32, 32,
                            m_graphicsUtils.markerIcon.GetHicon(), 1, 32, 32);
                    }
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
                else
                {
                    markerWidthMenu.Checked = false;
                }
            }
            catch (Exception)
            {
                return;
            }
		}

		/// <summary>
		/// Switches to the eraser, disables the colour menu and remembers the pen or marker in
		/// lastTool, so the previous writing tool is still known.
		/// </summary>
		private void chooseEraser(bool check)
		{
            try
            {
                if (check == true)
                {
                    eraserWidthMenu.Checked = true;
                    chooseMarker(false);
                    choosePen(false);
                    chooseMouse(false);
                    chooseShape(false);
                    colorMenu.Enabled = false;
                    putPoints();
                    if (this.currentTool == TOOL.PEN)
                        this.lastTool = TOOL.PEN;
                    else if (this.currentTool == TOOL.MARKER)
                        this.lastTool = TOOL.MARKER;
                    this.currentTool = TOOL.ERASER;
                    if (eraserWidthMenu != null)
                    {
                        StylusState state = new StylusState();
                        // Widths 1 to 6 make a point eraser of Width × 50, for example 4 gives
                        // 200. Width 7 or more uses EraserMode's default constructor.
                        if (eraserWidthMenuItem.Width < 7)
                        {
                            state.StylusMode = new EraserMode(Microsoft.Ink.InkOverlayEraserMode.PointErase, eraserWidthMenuItem.Width * 50);
                        }
                        else
                        {
                            state.StylusMode = new EraserMode();
                        }
                        // The eraser is installed by replacing the whole StylusState, whereas the
                        // other tools assign StylusMode.
                        m_scribble.StylusState = state;
                    }
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
                else
                {
                    eraserWidthMenu.Checked = false;
                }
            }
            catch (Exception)
            {
                return;
            }
		}

		/// <summary>
		/// Selects mouse mode. lastTool is updated only when leaving the pen or marker, so
		/// switching from the eraser keeps the earlier writing tool.
		/// </summary>
		private void chooseMouse(bool check)
		{
            try
            {
                if (check == true)
                {
                    m_scribble.StylusMode = new MouseMode();
                    chooseEraser(false);
                    choosePen(false);
                    chooseMarker(false);
                    chooseShape(false);
                    putPoints();
                    if (this.currentTool == TOOL.PEN)
                        this.lastTool = TOOL.PEN;
                    else if (this.currentTool == TOOL.MARKER)
                        this.lastTool = TOOL.MARKER;
                    this.currentTool = TOOL.MOUSE;
                    buttonItemMouseMode.Checked = true;
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
                else
                {
                    buttonItemMouseMode.Checked = false;
                }
            }
            catch (Exception)
            {
                return;
            }
		}

        /// <summary>
        /// Installs the shape mode, disables colours and checks the shape recognizer button.
        /// lastTool is handled the same way as in chooseMouse.
        /// </summary>
        private void chooseShape(bool check)
        {
            try
            {
                if (check == true)
                {
                    m_scribble.StylusMode = new Agilix.Ink.Scribble.ShapeMode();
                    chooseEraser(false);
                    choosePen(false);
                    chooseMarker(false);
                    chooseMouse(false);
                    colorMenu.Enabled = false;
                    putPoints();
                    if (this.currentTool == TOOL.PEN)
                        this.lastTool = TOOL.PEN;
                    else if (this.currentTool == TOOL.MARKER)
                        this.lastTool = TOOL.MARKER;
                    this.currentTool = TOOL.MOUSE;
                    buttonItemShapeRecognizer.Checked = true;
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
                else
                {
                    buttonItemShapeRecognizer.Checked = false;
                }
            }
            catch (Exception)
            {
                return;
            }
        }

		/// <summary>
		/// PageIndex starts at 0, so with 3 pages an index of 2 gives 3, which is not below 3, and
		/// the page stays put. The buttons are resynced either way.
		/// </summary>
		private void nextPage()
		{
			if (m_scribble.PageIndex + 1 < m_scribble.Document.Pages.Count)
			{
				m_scribble.PageIndex = m_scribble.PageIndex + 1;
				changeSelectedPage(m_scribble.PageIndex + 1, false, true);
			}
			setPreviosNextButtons();
		}

		private void previousPage()
		{
			// Moves back only when the current 1-based page is above 1.
			if (m_scribble.PageIndex + 1 > 1)
			{
				m_scribble.PageIndex = m_scribble.PageIndex - 1;
				changeSelectedPage(m_scribble.PageIndex + 1, false, true);
			}
			setPreviosNextButtons();
		}

		/// <summary>
		/// Derives the previous and next buttons from the 1-based position: both are off for a
		/// single page, previous is off on the first page, next is off on the last, and both are on
		/// in between.
		/// </summary>
		private void setPreviosNextButtons()
		{
			if (this.PageCount <= 1)
			{
				this.buttonItemPreviousPage.Enabled = false;
				this.buttonItemNextPage.Enabled = false;
			}
			else if ((m_scribble.PageIndex + 1) == 1)
			{
				this.buttonItemPreviousPage.Enabled = false;
				this.buttonItemNextPage.Enabled = true;
			}
			else if ((m_scribble.PageIndex + 1) == this.PageCount)
			{
				this.buttonItemPreviousPage.Enabled = true;
				this.buttonItemNextPage.Enabled = false;
			}
			else
			{
				this.buttonItemPreviousPage.Enabled = true;
				this.buttonItemNextPage.Enabled = true;
			}

		}

		#region Event Handlers
		/// <summary>
		/// Moves the check mark to the clicked language, then looks up its resource file by
		/// reflection over ProductInfo.languagesArrayList.
		/// </summary>
		private void languageMenuButton_Activate(object sender, System.EventArgs e)
		{
            try
            {
                MenuButtonItem item = (MenuButtonItem)sender;
                this.currentLanguageButton.Checked = false;
                item.Checked = true;
                this.currentLanguageButton = (MenuButtonItem)sender;

                Type languageType = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.langType);
                Object LanguageMember;

                IEnumerator langIt = ProductInfo.languagesArrayList.GetEnumerator();

                while (langIt.MoveNext())
                {
                    LanguageMember = langIt.Current;
                    // LangName is read through its getter method and compared with the clicked
                    // item's text. The loop does not stop at a match, so if several match, the
                    // last one's resource file wins.
                    MethodInfo methodInfo = languageType.GetMethod("get_LangName");

                    string LangName;
                    LangName = (string)methodInfo.Invoke(LanguageMember, null);
                    if (item.Text.Equals(LangName))
                    {
                        m_language = LangName;
                        methodInfo = languageType.GetMethod("get_ResourceFile");
                        m_languageFile = (string)methodInfo.Invoke(LanguageMember, null);
                    }
                }
                // If no language name matches, m_languageFile keeps its earlier value, and that
                // same file is loaded again.
                m_ResourceLoader.Load(m_languageFile);
                setNewLangauge();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

		}

		/// <summary>
		/// Inserting a page from the menu, toolbar or context menu all goes through AddPage(true),
		/// and deleting always goes through removePage.
		/// </summary>
		private void menuButtonItemInsertPage_Activate(object sender, System.EventArgs e)
		{
			AddPage(true);
		}

		private void menuButtonItemDeletePage_Activate(object sender, System.EventArgs e)
		{
			removePage();
		}

		private void refreshPage()
		{
			m_scribble.Refresh();
		}

		private void menuButtonItemPageSetup_Activate(object sender, System.EventArgs e)
		{
			openPreferences("PageSetup");
		}

		private void menuItem4_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
		}
		private void buttonCut_Activate(object sender, System.EventArgs e)
		{
			cut();
		}

		private void buttonCopy_Activate(object sender, System.EventArgs e)
		{
			copy();
		}

		private void buttonPaste_Activate(object sender, System.EventArgs e)
		{
			paste();
		}

		private void menuItemContextUndo_Activate(object sender, System.EventArgs e)
		{
			undo();
		}

		private void menuItemContextRedo_Activate(object sender, System.EventArgs e)
		{
			redo();}

		private void menuButtonItemCutContext_Activate(object sender, System.EventArgs e)
		{
			cut();
		}

		private void menuItemCut_Activate(object sender, System.EventArgs e)
		{
			cut();
		}

		private void menuItemPaste_Activate(object sender, System.EventArgs e)
		{
			paste();
		}

		private void menuItemCopy_Activate(object sender, System.EventArgs e)
		{
			copy();
		}

		private void Paste_Activate(object sender, System.EventArgs e)
		{
			paste();
		}

		private void menuButtonItemCopyContext_Activate(object sender, System.EventArgs e)
		{
			copy();
		}

		private void menuItemSave_Activate(object sender, System.EventArgs e)
		{
			save();
		}

		private void menuBar1_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{
			
		}

		private void menuItem3_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{
		}

		private void menuItemDelete_Activate(object sender, System.EventArgs e)
		{
			delete();
		}
		private void menuButtonItemDeleteContext_Activate(object sender, System.EventArgs e)
		{
			delete();
		}

		private void menuButtonItemInsertPictureContext_Activate(object sender, System.EventArgs e)
		{
			insertPicture();
		}

		private void menuButtonItemConvertToTextContext_Activate(object sender, System.EventArgs e)
		{
			convertToText();
		}

		private void menuButtonItemInsertHyperLinkContext_Activate(object sender, System.EventArgs e)
		{
			insertHyperLink();
		}

		private void menuButtonItemInsertHyperLink_Activate(object sender, System.EventArgs e)
		{
			insertHyperLink();
		}

		/// <summary>
		/// The grid and margin handlers resync the edit controls after redrawing; the zoom handlers
		/// leave that to setZoom.
		/// </summary>
		private void menuButtonItemNoneGrid_Activate(object sender, System.EventArgs e)
		{
			setGrid(GRID.NONE, false);
			updateUndoRedoSave(true);

		}

		private void menuButtonItemLegalGrid_Activate(object sender, System.EventArgs e)
		{
			setGrid(GRID.LEGAL, false);
			updateUndoRedoSave(true);
		}

		private void menuButtonItem5X5Grid_Activate(object sender, System.EventArgs e)
		{
			setGrid(GRID.SQURES5X5, false);
			updateUndoRedoSave(true);
		}

		private void menuButtonItemMarginNone_Activate(object sender, System.EventArgs e)
		{
			setMargin(MARGIN.NONE, false);
			updateUndoRedoSave(true);
		}

		private void menuButtonItemMarginLeft_Activate(object sender, System.EventArgs e)
		{
			setMargin(MARGIN.LEFT, false);
			updateUndoRedoSave(true);
		}

		private void menuButtonItemMarginRight_Activate(object sender, System.EventArgs e)
		{
			setMargin(MARGIN.RIGHT, false);
			updateUndoRedoSave(true);
		}

		/// <summary>
		/// Each zoom item passes its fixed percentage with onlyGui false, so m_scribble's zoom is
		/// changed as well as the menus.
		/// </summary>
		private void menuButtonItemZoom200_Activate(object sender, System.EventArgs e)
		{
			setZoom(200, false);
		}

		private void menuButtonItemZoom175_Activate(object sender, System.EventArgs e)
		{
			setZoom(175, false);
		}

		private void menuButtonItemZoom150_Activate(object sender, System.EventArgs e)
		{
			setZoom(150, false);
		}

		private void menuButtonItemZoom125_Activate(object sender, System.EventArgs e)
		{
			setZoom(125, false);
		}

		private void menuButtonItemZoom100_Activate(object sender, System.EventArgs e)
		{
			setZoom(100, false);
		}

		private void menuButtonItemZoom75_Activate(object sender, System.EventArgs e)
		{
			setZoom(75, false);
		}

		private void menuButtonItemZoom50_Activate(object sender, System.EventArgs e)
		{
			setZoom(50, false);
		}

		private void menuButtonItemZoom400_Activate(object sender, System.EventArgs e)
		{
			setZoom(400, false); 
		}

		private void dropDownMenuUndo_Activate(object sender, System.EventArgs e)
		{
			undo();
		}

		private void dropDownMenuRedo_Activate(object sender, System.EventArgs e)
		{
			redo();
		}

		private void menuButtonItemInsertPicture_Activate(object sender, System.EventArgs e)
		{
			insertPicture();
		}

		private void smenuButtonItemSavePageAs_Activate(object sender, System.EventArgs e)
		{
			savePageAs();
		}

		private void menuItemNewFile_Activate(object sender, System.EventArgs e)
		{
			newDocument(true);
		}

		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
            try
            {
                // The array must match ShowAboutForm's parameters in order: the owner form, a
                // flag, the language file and the product name for the About box.
                object[] showAboutParams ={ this, true, this.m_languageFile, ProductInfo.appNameForAbout };

                // The About dialog type is resolved by name from ProductInfo.m_AboutDlgAsm and
                // created with its parameterless constructor. Any failure is logged and the dialog
                // is not shown.
                Type cFormDispayType = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.cFormDisplay);
                object aboutDisplay = Activator.CreateInstance(cFormDispayType);
                MethodInfo showAboutForm = cFormDispayType.GetMethod("ShowAboutForm");
                showAboutForm.Invoke(aboutDisplay, showAboutParams);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return;
            }
		}

		/// <summary>
		/// The tool buttons pass true to the choose* method and then resync the edit controls.
		/// </summary>
		private void toolBarButtonMarker_Activate(object sender, System.EventArgs e)
		{
			chooseMarker(true);
			updateUndoRedoSave(true);
		}

		private void toolBarButtonPen_Activate(object sender, System.EventArgs e)
		{
			choosePen(true);
			updateUndoRedoSave(true);
		}

		private void toolBarButtonEraser_Activate(object sender, System.EventArgs e)
		{
			chooseEraser(true);
			updateUndoRedoSave(true);
		}

		private void comboBoxItemZoom_Choose(object sender, System.EventArgs e)
		{
			String strSelect = comboBoxZoom.ComboBox.SelectedItem.ToString();
			// Each combo item must read as a whole number with an optional percent sign, such as
			// "150%", which gives 150; Convert.ToInt16 throws on anything else.
			Int16 zoom = Convert.ToInt16(strSelect.Replace("%", ""));
			putPoints();

			//activate actual zoom
			setZoom(zoom, false);
			// In right-to-left layouts the value comes before the zoom label, so the status text
			// reads naturally in either direction.
			if (!this.IsRightToLeft)
				this.statusBarItemZoom.Text = " " + this.strZoom + " " + strSelect + " ";
			else
				this.statusBarItemZoom.Text = " " + strSelect + " " + this.strZoom + " ";
			m_scribble.Focus();
		}

		private void buttonEmail_Activate(object sender, System.EventArgs e)
		{
			// Sending is not done here; enabling and starting timerEmail hands it to the timer's
			// Tick event, so the handler returns at once.
			this.timerEmail.Enabled = true;
			this.timerEmail.Start();
		}

		private void buttonPrint_Activate(object sender, System.EventArgs e)
		{
			print();
		}

		private void buttonOpenDocument_Activate(object sender, System.EventArgs e)
		{
			// The rotation flag is reset after every open, including when the open does not
			// complete.
			openDocumentOperation();
            IsRotated = false;
		}

		private void menuItem_Exit_Activate(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItemPrint_Activate(object sender, System.EventArgs e)
		{
			print();
		}

		private void menuItemOpen_Activate(object sender, System.EventArgs e)
		{
			openDocumentOperation();
            IsRotated = false;
		}

		private void menuButtonItemSendasPDF_Activate(object sender, System.EventArgs e)
		{
			sendEmail();
		}

		private void menuButtonItemSendFile_Activate(object sender, System.EventArgs e)
		{

		}

		private void buttonSave_Activate(object sender, System.EventArgs e)
		{
			save();
		}

		private void buttonItemNewPage_Activate(object sender, System.EventArgs e)
		{
			AddPage(true);
		}

		private void buttonItemRemovePage_Activate(object sender, System.EventArgs e)
		{
			removePage();
		}


		private void menuButtonItemInsertPageContext_Activate(object sender, System.EventArgs e)
		{
			AddPage(true);
		}

		private void menuButtonItemDeletePageContext_Activate(object sender, System.EventArgs e)
		{
			removePage();
		}

		private void buttonNewPage_Activate(object sender, System.EventArgs e)
		{
			newDocument(true);
		}

		private void menuItemSaveAs_Activate(object sender, System.EventArgs e)
		{
			saveAs();
		}

		#endregion

        /// <summary>
        /// On activation the saved scroll positions are restored, and the receiver is read again
        /// only when real-time mode is on, the form has loaded, the connection is not closed and no
        /// connection is active.
        /// </summary>
        private void Form1_Activated(object sender, System.EventArgs e)
        {
            try
            {
                changeVerticalScrollerPosition(this.LastYscrollPos, true);
                changeHorizentalScrollerPosition(this.LastXscrollPos, true);
                if ((pellabexConnectionClosed == false) && (m_bRealTime == true) && (m_bForm1_Load == true) && (m_bConnected == false))
                {
                    readReceiverPlace();
                }
            }
            catch (Exception)
            {
            }

        }

		/// <summary>
		/// Mirrors Form1_Activated: when connected, the connection is paused and m_bConnected is
		/// cleared, so the next activation calls readReceiverPlace again.
		/// </summary>
		private void Form1_Deactivate(object sender, System.EventArgs e)
		{
            try
            {
                if ((pellabexConnectionClosed == false) && (m_bRealTime == true) && (m_bForm1_Load == true) && (m_bConnected == true))
                {
                    m_bConnected = false;
                    this.axPellabexX1.PauseConnection(1);

                    // Both icon flags are cleared before and after putPoints, so they end up false
                    // whatever putPoints does to them.
                    m_graphicsUtils.clearIconHover = false;
                    m_graphicsUtils.clearIconPenDown = false;
                    putPoints();
                    m_graphicsUtils.clearIconHover = false;
                    m_graphicsUtils.clearIconPenDown = false;
                    // Painting is turned off before the refresh, so the redraw happens while the
                    // connection is paused.
                    m_bPaint = false;
                    m_scribble.Refresh();
                    m_LastRefresh = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one writes only the exception message, and to
                // the trace listeners rather than the console.
                Trace.WriteLine(ex.Message);
            }
        }
		#endregion
	}
}
