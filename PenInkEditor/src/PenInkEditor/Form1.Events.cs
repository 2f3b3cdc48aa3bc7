/*
 * Event handlers for the main editor form, plus the enums, constants and a small timing class they
 * use. Menu and toolbar handlers mostly pass work on to form helpers such as nextPage, undo,
 * convertToText and updateUndoRedoSave. They also keep menu check marks and toolbar visibility in
 * step with each other. The focus, resize, enter, leave and timer handlers share four flags:
 * pellabexConnectionClosed, m_bRealTime, m_bForm1_Load and m_bConnected. Together these flags
 * decide when the pen receiver control is paused or resumed and the canvas is redrawn. Files reach
 * OpenNewFile by drag-and-drop or by a WM_COPYDATA message.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Timers;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Resources;
using System.Threading;
using System.Runtime.InteropServices;

using TD.SandBar;
using TD.SandDock;
using TD.SandDock.Rendering;
using TD.SandStatusBar;

using Agilix.Ink;
using Agilix.Ink.Scribble;

namespace PenInkEditor
{
	/// <summary>
	/// This form associates Scribble with an entire document.  It manages the
	/// following three things:
	/// 
	/// 1) Instructing the Scribble control to load/save/print the document.
	/// 2) Instructing the Scribble control to change pages.
	/// 3) Providing UI for all the scribble operations an end user performs.
	///    This UI is provided in the form of a menu, tool and status bars.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form, IMessageFilter
	{
		// WM_COPYDATA 
        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct : IDisposable
        {
            /// <summary>
            /// Managed layout of the Win32 COPYDATASTRUCT. It is read from a WM_COPYDATA LParam in
            /// WndProc. There, dwData chooses the command and lpData points to cbData bytes.
            /// </summary>
            public IntPtr dwData;  // Any value the sender chooses.   Perhaps its main
            // window handle?
            public int cbData; // The count of bytes in the message.
            public IntPtr lpData;  // The address of the message.

            /// <summary>
            /// Only resets lpData to zero if it is set; the struct frees nothing itself.
            /// </summary>
            public void Dispose()
            {
                if (this.lpData != System.IntPtr.Zero)
                {
                    this.lpData = System.IntPtr.Zero;
                }
            }
        }

		/// <summary>
		/// Receiver modes. Only OFFLINE_PLAY and OFFLINE_DISPLAY are chosen here, by the offline
		/// play/display menu toggle.
		/// </summary>
		public enum BASE_STATION_MODES : short
		{
			REALTIME = 0,
			OFFLINE_PLAY = 1,
			OFFLINE_DISPLAY = 2,
		}

		/// <summary>
		/// Pen report kinds, kept as the fixed short values used by the receiver data.
		/// </summary>
		public enum DSP_TYPE : short
		{
			HOVER = 1,
			PEN_DOWN = 3,
			UP_SWITCH = 5,
			DOWN_SWITCH = 9,
			BOTH_SWITCHES = 13,
			LOW_BATTERY = 32767,
		}

		/// <summary>
		/// Kinds of openable file. FILE_NONE is -1, so it stays apart from the two real types at 0
		/// and 1.
		/// </summary>
		public enum FILE_TYPE : short
		{
			ANT = 0,
			ELI = 1,
			FILE_NONE = -1,
		}

		public enum GRID : short
		{
			NONE = 0,
			SQURES5X5 = 1,
			LEGAL = 2,
		}

		public enum MARGIN : short
		{
			NONE = 0,
			RIGHT = 1,
			LEFT = 2,
		}

		public enum PEN_MODE : short
		{
			PEN = 0,
			MOUSE = 1,
		}

		public enum PEN_TIP_POS : short
		{
			UP = 0,
			DOWN = 1,
			MID = 2,
			NO_CHANGE = 3,
		}

		private delegate void SetLabelDelegate(System.Windows.Forms.Label label);
		private delegate void SetPanelDelegate(System.Windows.Forms.Panel panel);

		public enum TOOL : short
		{
			PEN = 0,
			MARKER = 1,
			ERASER = 2,
			MOUSE = 3,
			SHAPE = 4,
		}

		/// <summary>
		/// Side of the page the receiver sits on. DOWN and UP are aliases, so they share the values
		/// of TOP (0) and BOTTOM (2).
		/// </summary>
		public enum WFR_POSITION : short
		{
			TOP = 0,
			RIGHT = 1,
			BOTTOM = 2,
			LEFT = 3,
			DOWN = TOP,		// the receiver at the top of the page looks down it
			UP = BOTTOM,	// and at the bottom, up it
		}

		// where the receiver is clipped on the page (BaseStationPlace), clockwise from the top
		private const short U_RECEIVER_PLACE_UP = 0;
		private const short U_RECEIVER_PLACE_UP_RIGHT = 1;
		private const short U_RECEIVER_PLACE_RIGHT = 2;
		private const short U_RECEIVER_PLACE_DOWN_RIGHT = 3;
		private const short U_RECEIVER_PLACE_DOWN = 4;
		private const short U_RECEIVER_PLACE_DOWN_LEFT = 5;
		private const short U_RECEIVER_PLACE_LEFT = 6;
		private const short U_RECEIVER_PLACE_UP_LEFT = 7;

		/// <summary>
		/// Resumes the pen connection when the form gains focus. This happens only in real-time
		/// mode, after loading has finished, while the connection is open and currently paused.
		/// m_bConnected is set before PauseConnection(0) so the other handlers see the new state.
		/// The icon flags are reset both before and after putPoints, the same pattern used in every
		/// pause and resume path in this file.
		/// </summary>
		private void Form1_Enter(object sender, System.EventArgs e)
		{			
						
			if(!pellabexConnectionClosed && m_bRealTime && m_bForm1_Load && !m_bConnected)
			{
				// for 10x7 maximized and restored.
				UpdateDeadZone(false);
				m_bConnected = true;
				axPellabexX1.PauseConnection(0);
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				putPoints();
				// Two Lines for 10x7
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				m_scribble.Refresh();
				m_LastRefresh = DateTime.Now;
				Console.WriteLine("******* PENINK On Enter in IF");
			}
		}

		/// <summary>
		/// Mirror of Form1_Enter. It pauses the connection (PauseConnection(1)) only when it is
		/// currently connected, then redraws the points and refreshes the canvas.
		/// </summary>
		private void Form1_Leave(object sender, System.EventArgs e)
		{		
			if(!pellabexConnectionClosed && m_bRealTime && m_bForm1_Load && m_bConnected)
			{
				m_bConnected = false;
				axPellabexX1.PauseConnection(1);
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;			
				putPoints();	
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				m_scribble.Refresh();
				m_LastRefresh = DateTime.Now;
			}
		}
		
		private void buttonItemPreviousPage_Activate(object sender, System.EventArgs e)
		{
            previousPage();
		}

		private void buttonItemNextPage_Activate(object sender, System.EventArgs e)
		{
            nextPage();
		}
		
		private void menuButtonItemPagesThumbnails_Activate(object sender, System.EventArgs e)
		{
			// The check mark is flipped first, and then the dock window opens or closes to match
			// it. dockableWindow1_Closing clears the mark when the window is closed some other
			// way.
			menuButtonItemPagesThumbnails.Checked = !menuButtonItemPagesThumbnails.Checked;
			if (menuButtonItemPagesThumbnails.Checked)
			{
				// open dock controll with thumbnails
				dockableWindow1.Open();
				updateAllThumbnails(true);
			} 
			else 
			{
                dockableWindow1.Close();
			}
		}

		private void menuButtonItemStandAlone_Activate(object sender, System.EventArgs e)
		{
			// Each toolbar menu item flips its own check mark and sets the toolbar's visibility
			// from it. The matching VisibleChanged handler copies visibility back into the mark.
			menuButtonItemStandAlone.Checked = !menuButtonItemStandAlone.Checked;
			toolBarStandAlone.Visible = menuButtonItemStandAlone.Checked;
		}

		private void menuButtonItemStandard_Activate(object sender, System.EventArgs e)
		{
			menuButtonItemStandard.Checked = !menuButtonItemStandard.Checked;
            toolBarStandard.Visible = menuButtonItemStandard.Checked;

		}

		private void menuButtonItemDesign_Activate(object sender, System.EventArgs e)
		{
			menuButtonItemDesign.Checked = !menuButtonItemDesign.Checked;
			toolBarDesign.Visible = menuButtonItemDesign.Checked;
		}

		private void menuButtonItemPages_Activate(object sender, System.EventArgs e)
		{
			menuButtonItemPages.Checked = !menuButtonItemPages.Checked;
			toolBarPages.Visible = menuButtonItemPages.Checked;
		}

		private void dockableWindow1_Closing(object sender, DockControlClosingEventArgs e)
		{
			menuButtonItemPagesThumbnails.Checked = false;
		}

		private void menuItemUndo_Activate(object sender, System.EventArgs e)
		{            
            undo();
		}

		private void menuItemRedo_Activate(object sender, System.EventArgs e)
		{            
            redo();
		}	

		/// <summary>
		/// Stops the timer so each Enabled cycle sends at most one email. bSentEmail is set around
		/// sendEmail so a tick arriving during the send skips it. Undo/redo/save state is refreshed
		/// whether or not a send happened.
		/// </summary>
		private void timerEmail_Elapsed(object sender, ElapsedEventArgs e)
		{			
			timerEmail.Stop();
			timerEmail.Enabled = false;
			if(!bSentEmail)
			{
				bSentEmail = true;
                sendEmail();
				bSentEmail = false;
			}
			updateUndoRedoSave(true);			
		}

		/// <summary>
		/// The geometry is saved only while Left is above -5. Windows moves a minimized window far
		/// off-screen, for example to -32000, so this keeps the last on-screen position and size.
		/// </summary>
		private void Form1_Resize(object sender, System.EventArgs e)
		{
			// This Code Last Saved Position of Form.
			if(this.Left > -5)
			{
				oldLeft = this.Left;
				oldTop = this.Top;
				oldWidth = this.Width;
				oldHeight = this.Height;
			}
			// Minimizing pauses the connection and clears m_bPaint, the same way timerFocus_Tick
			// does when focus is lost.
			if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
			{
				if(!pellabexConnectionClosed && m_bRealTime && m_bForm1_Load && m_bConnected)
				{                    
					m_bConnected = false;					
					axPellabexX1.PauseConnection(1);
					m_graphicsUtils.clearIconHover = false;
					m_graphicsUtils.clearIconPenDown = false;			
					putPoints();	
					m_graphicsUtils.clearIconHover = false;
					m_graphicsUtils.clearIconPenDown = false;
					m_scribble.Refresh();
					m_LastRefresh = DateTime.Now;
					m_bPaint = false;
					Console.WriteLine("On Resize Minimize");
				}

			}
			else if (this.WindowState == System.Windows.Forms.FormWindowState.Normal ||
				this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
			{
				// On restore, the saved scroll positions are reapplied and the canvas is redrawn
				// before m_bConnected is set and PauseConnection(0) resumes input.
				if(!pellabexConnectionClosed && m_bRealTime && m_bForm1_Load && !m_bConnected)
				{					
					changeVerticalScrollerPosition(LastYscrollPos, true);       
					changeHorizentalScrollerPosition(LastXscrollPos, true);

					m_graphicsUtils.clearIconHover = false;
					m_graphicsUtils.clearIconPenDown = false;												
					putPoints();					
					m_graphicsUtils.clearIconHover = false;
					m_graphicsUtils.clearIconPenDown = false;
					m_scribble.Refresh();
					m_LastRefresh = DateTime.Now;
					m_bConnected = true;
					m_bFirstStrokeRefresh = true;
					axPellabexX1.PauseConnection(0);
					Console.WriteLine("On Resize Normal");
				}
			}
			// The scroll position is always reapplied from m_lastHorizontalScroll and
			// m_lastVerticalScroll, whatever the window state or connection state.
			m_scribble.ScrollPosition = new Point(m_lastHorizontalScroll, m_lastVerticalScroll);
			m_scribble.Refresh();
			m_LastRefresh = DateTime.Now;
		}

		private void menuButtonItemOfflinePlayDisplayMode_Activate(object sender, System.EventArgs e)
		{
			// Checked selects OFFLINE_PLAY and unchecked selects OFFLINE_DISPLAY; no other mode is
			// set here.
			menuButtonItemOfflinePlayDisplayMode.Checked = !menuButtonItemOfflinePlayDisplayMode.Checked;
			if (menuButtonItemOfflinePlayDisplayMode.Checked == true)	
				offlinePlayMode = BASE_STATION_MODES.OFFLINE_PLAY ;
			else
				offlinePlayMode = BASE_STATION_MODES.OFFLINE_DISPLAY;
		}

		private void menuButtonItemPreferences_Activate(object sender, System.EventArgs e)
		{
			openPreferences("PageSetup");
		}

		private void buttonItemPenMode_Activate(object sender, System.EventArgs e)
		{
			switchToPenMode(true, true);
		}

		private void buttonItemMouse_Activate(object sender, System.EventArgs e)
		{
			switchToPenMode(false, true);
		}

		private void menuButtonItemExport_Activate(object sender, System.EventArgs e)
		{
			export();
			updateUndoRedoSave(true);
		}

		/// <summary>
		/// Polls focus while in real-time mode. If this form is not the foreground window, or it is
		/// minimized, an active connection is paused. When the form is foreground again and not
		/// connected, the code first re-reads the receiver place and page size, updates the dead
		/// zone and scroll positions, and redraws. Only then does it mark itself connected and
		/// resume.
		/// </summary>
		private void timerFocus_Tick(object sender, System.EventArgs e)
		{
			if (m_bRealTime == true)
			{				
				int foreGround = Win32Support.GetForegroundWindow();
				if(!pellabexConnectionClosed && m_bForm1_Load)
				{
					// out of focus or not minimized.
					if(foreGround != (int)this.Handle || this.WindowState == FormWindowState.Minimized) 
					{			
						if(m_bConnected)
						{
							m_bConnected = false;
							axPellabexX1.PauseConnection(1);
							m_graphicsUtils.clearIconHover = false;
							m_graphicsUtils.clearIconPenDown = false;			
							putPoints();							
							m_graphicsUtils.clearIconHover = false;
							m_graphicsUtils.clearIconPenDown = false;
							m_bPaint = false;
							m_scribble.Refresh();
							m_LastRefresh = DateTime.Now;
							Console.WriteLine("Out of Focus");
						}
					}
					else	// the same window
					{
						if(!m_bConnected)  // for the first time
						{
							readReceiverPlace();
							// The float page size is truncated to short. For example, 215.9
							// becomes 215.
							axPellabexX1.SetPageSize((short)pageWidth, (short)pageHeight);
							UpdateDeadZone(false);						
							changeVerticalScrollerPosition(vScrollBar1.Value, true);       
							changeHorizentalScrollerPosition(hScrollBar1.Value, true);
							m_graphicsUtils.clearIconHover = false;
							m_graphicsUtils.clearIconPenDown = false;												
							putPoints();					
							m_graphicsUtils.clearIconHover = false;
							m_graphicsUtils.clearIconPenDown = false;
							m_scribble.Refresh();
							m_LastRefresh = DateTime.Now;
							m_bConnected = true;		
							m_bFirstStrokeRefresh = true;				
							axPellabexX1.PauseConnection(0);
							Console.WriteLine("on Focus");
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the menu check mark equal to the toolbar's visibility, including when the toolbar
		/// is hidden without the menu.
		/// </summary>
		private void toolBarStandard_VisibleChanged(object sender, System.EventArgs e)
		{
			menuButtonItemStandard.Checked = toolBarStandard.Visible;
		}

		private void toolBarDesign_VisibleChanged(object sender, System.EventArgs e)
		{
			menuButtonItemDesign.Checked = toolBarDesign.Visible;
		}

		private void toolBarPages_VisibleChanged(object sender, System.EventArgs e)
		{
			menuButtonItemPages.Checked = toolBarPages.Visible;
		}

		private void toolBarFormatText_VisibleChanged(object sender, System.EventArgs e)
		{
			menuButtonItemFormatText.Checked = toolBarFormatText.Visible;
		}

		private void m_scribble_Resize(object sender, System.EventArgs e)
		{
			// Only in real-time mode after loading does the resize rebuild the drawing graphics.
			// It then resets the icon flags and scrolls to the origin before
			// updateScrollersPosition recomputes the scrollbars.
			if(m_bRealTime && m_bForm1_Load)
			{							
				m_graphicsUtils.ReleaseGraphics();
				m_graphicsUtils.InitGraphics();
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				// to solve scrolling problem: scrollers are not updated so ink is off screen.
				m_scribble.ScrollPosition = new Point(0,0);
				updateScrollersPosition();				
			}
		}
		
		private void m_scribble_Changed(object sender, System.EventArgs e)
		{
			updateUndoRedoSave(true);	
		}

		private void buttonItemMouseMode_Activate(object sender, System.EventArgs e)
		{
			chooseMouse(true);
			updateUndoRedoSave(true);
		}

		private void comboBoxItemFonts_Choose(object sender, System.EventArgs e)
		{
			// The chosen font name is applied through a FormatCommand and remembered in m_font.
			// Focus then returns to the canvas so typing continues there.
			m_font = comboBoxItemFonts.ComboBox.SelectedItem.ToString();
			FormatCommand fc = new FormatCommand();
			fc.State.FontName = m_font;
			m_scribble.ExecuteCommand(fc);
			m_scribble.Focus();
		}

		private void comboBoxItemFontSize_Choose(object sender, System.EventArgs e)
		{
			// The selected size item is converted to double and then narrowed to float for
			// FormatCommand.State.FontSize.
			m_fontSize = (float)System.Convert.ToDouble(comboBoxItemFontSize.ComboBox.SelectedItem);
			FormatCommand fc = new FormatCommand();
			fc.State.FontSize = m_fontSize;
			m_scribble.ExecuteCommand(fc);
			m_scribble.Focus();
		}
		
		private void m_scribble_SelectionChanged(object sender, SelectionEventArgs e)
		{
			// Undo/redo state is refreshed only for a non-empty selection. Any exception is logged
			// to the console and the event carries on.
			if(!e.Selection.IsEmpty)
			{
				try
				{
					updateUndoRedoSave(false);
				}
				catch(Exception ex)
				{
					Console.WriteLine(ex.ToString());	
				}	
			}
		}
		
		private void m_scribble_Layout(object sender, LayoutEventArgs e)
		{
		}

		private void buttonItemRecognizeAsText_Activate(object sender, System.EventArgs e)
		{
            convertToText();
		}

		private void menuButtonItemConvertToText_Activate(object sender, System.EventArgs e)
		{
            convertToText();
		}

		private void buttonItemBold_Activate(object sender, System.EventArgs e)
		{
            // updateFontStyle toggles bold in the document. m_bold and the button check mark are
            // flipped on their own and are not read back from the document.
            updateFontStyle(true, false, false);
			m_bold = !m_bold;
			buttonItemBold.Checked = m_bold;			
		}
		/// <summary>
		/// Reads the current format of the selection with GetCommandStatus, then toggles one style.
		/// Only the first true flag, in the order bold, italic, underline, is used. The new value
		/// is true unless the style is validly on already. For example, a selection that is partly
		/// bold has BoldValid false, so Bold becomes true. Mask restricts ExecuteCommand to that
		/// one attribute, so other format fields in the state are not applied.
		/// </summary>
		private void updateFontStyle(bool bBold, bool bItalic, bool bUnderline)
		{
			FormatCommand formatCommand = new FormatCommand();
			m_scribble.GetCommandStatus(formatCommand);
			
			if (bBold)
			{
				// Toggle bolding
				formatCommand.State.Bold = !(formatCommand.State.BoldValid && formatCommand.State.Bold);
				formatCommand.State.Mask = FormatFlags.Bold;
			} 
			else if (bItalic)
			{
				// Toggle italics
				formatCommand.State.Italic = !(formatCommand.State.ItalicValid && formatCommand.State.Italic);
				formatCommand.State.Mask = FormatFlags.Italic;
			} else if (bUnderline)
			{
				// Toggle underlining
				formatCommand.State.Underline = !(formatCommand.State.UnderlineValid && formatCommand.State.Underline);
				formatCommand.State.Mask = FormatFlags.Underline;
			}

			m_scribble.ExecuteCommand(formatCommand);				
		}

		private void buttonItemItalic_Activate(object sender, System.EventArgs e)
		{
			updateFontStyle(false, true, false);
			m_italic = !m_italic;
			buttonItemItalic.Checked = m_italic;
		}

		private void buttonItemUnderLine_Activate(object sender, System.EventArgs e)
		{
			updateFontStyle(false, false, true);
			m_underline = !m_underline;
			buttonItemUnderLine.Checked = m_underline;
		}

		private void buttonItemLeftJustify_Activate(object sender, System.EventArgs e)
		{
            alignLeft(false);
		}

		private void buttonItemCenterJustify_Activate(object sender, System.EventArgs e)
		{
            alignCenter(false);		
		}

		private void buttonItemRightJustify_Activate(object sender, System.EventArgs e)
		{
            alignRight(false);
		}

		private void buttonItemTextNumbers_Activate(object sender, System.EventArgs e)
		{
            FormatCommand formatCommand = new FormatCommand();	

			// Nothing happens if the command status cannot be read. Numbering is turned on unless
			// the whole selection is already numbered; a mixed selection (ListFormatValid false)
			// becomes numbered.
			if (m_scribble.GetCommandStatus(formatCommand))
			{
				if(formatCommand.State.ListFormat != ListFormat.Number || !formatCommand.State.ListFormatValid)
					formatCommand.State.ListFormat = ListFormat.Number;
				else 
					formatCommand.State.ListFormat = ListFormat.None;

				formatCommand.State.Mask = FormatFlags.ListFormat;

				m_scribble.ExecuteCommand(formatCommand);
			}
		}
		
		private void buttonItemTextBullets_Activate(object sender, System.EventArgs e)
		{
            FormatCommand formatCommand = new FormatCommand();	

			// Same toggle as numbering: bullets are set unless the selection is already validly
			// bulleted, in which case the list format is cleared.
			if (m_scribble.GetCommandStatus(formatCommand))
			{		
				if(formatCommand.State.ListFormat != ListFormat.Bullet || !formatCommand.State.ListFormatValid)
					formatCommand.State.ListFormat = ListFormat.Bullet;
				else 
					formatCommand.State.ListFormat = ListFormat.None;

				formatCommand.State.Mask = FormatFlags.ListFormat;
				m_scribble.ExecuteCommand(formatCommand);
			}
		}

		private void buttonItemFindText_Activate(object sender, System.EventArgs e)
		{
			Find();	
		}

		private void buttonItemShapeRecognizer_Activate(object sender, System.EventArgs e)
		{
			chooseShape(true);
			updateUndoRedoSave(true);	
		}
		
		private void menuButtonItemFormatText_Activate(object sender, System.EventArgs e)
		{
			menuButtonItemFormatText.Checked = !menuButtonItemFormatText.Checked;
			toolBarFormatText.Visible = menuButtonItemFormatText.Checked;
		}

		private void menuButtonItemFind_Activate(object sender, System.EventArgs e)
		{
			Find();
		}

		private void menuButtonItemFindNext_Activate(object sender, System.EventArgs e)
		{
			FindNext();
		}
		private void menuButtonItemRotateInk_Activate(object sender, System.EventArgs e)
		{
			// Background analysis is stopped only when recognizers exist (m_recos not empty),
			// before the modal dialog opens.
			if (m_recos.Count > 0)
			{
				m_scribble.Document.StopBackgroundAnalysis();
			}
			RotateInk dlgRotate = RotateInk.instance();
			dlgRotate.loadLangauge(m_languageFile);
			dlgRotate.RotateAngle = m_rotateAngle ;
			dlgRotate.ShowDialog(this);
			if(dlgRotate.IsApply == true) 
			{
				// The page is kept 1-based. Rotation may change PageIndex, so it is put back as
				// currentPage - 1 and then passed 1-based to changeSelectedPage.
				int currentPage = m_scribble.PageIndex+1;
				
				m_rotateAngle = dlgRotate.RotateAngle ;
				// With no strokes, the new angle is still stored in m_rotateAngle, but nothing is
				// rotated and the document is not marked modified.
				if(m_scribble.Ink.Strokes.Count != 0)
				{
					m_graphicsUtils.RotateInkByAngle(m_rotateAngle, dlgRotate.DocRotation, dlgRotate.PageRange);
                    m_scribble.PageIndex = currentPage - 1;
                    changeSelectedPage(m_scribble.PageIndex + 1, false, true);
					m_scribble.Modified = true;		
				}	
			}
		}

		private void menuButtonItemPlayData_Activate(object sender, System.EventArgs e)
		{
			if (m_recos.Count > 0)
			{
				m_scribble.Document.StopBackgroundAnalysis();
			}
			// The dialog is prepared in order: language, Initalize, then a snapshot of the page
			// strokes, before it is shown modally. Afterwards the canvas and the current page's
			// thumbnail (1-based) are redrawn.
			PlayData dlgPlayData = PlayData.instance();
			dlgPlayData.loadLangauge(m_languageFile);
			dlgPlayData.Initalize();
			dlgPlayData.storePageStrokes();
			dlgPlayData.ShowDialog(this);	
            m_scribble.Refresh();
            InvalidateThumbnailPage(m_scribble.PageIndex + 1);
		}

		
		private void m_scribble_KeyDown(object sender, KeyEventArgs e)
		{
			// Undo/redo state is refreshed on every key, before any branch can return.
			updateUndoRedoSave(true);
			if (e.KeyCode == Keys.Escape)
			{
				// To fix the bolding when cancelling adding a label - FW: 4.10.8.r3
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				putPoints();
				// Two Lines for 10x7
				m_graphicsUtils.clearIconHover = false;
				m_graphicsUtils.clearIconPenDown = false;
				m_scribble.Refresh();
				m_LastRefresh = DateTime.Now;
			}
			else if ((e.Control) || (e.Alt) || (e.Handled) )
			{
				//update status bar
				if (e.Handled == true)
					getCurrentFontStyle();				
				else
					return;
			}
			// PageUp and PageDown move one page back or forward.
			if (e.KeyCode == Keys.PageUp)
			{
				previousPage();				
			} 
			else if (e.KeyCode == Keys.PageDown)
			{
				nextPage();
			}
		}

		private void m_scribble_Click(object sender, System.EventArgs e)
		{
			updateScrollersPosition();
			updateUndoRedoSave(false);	
		}

		private void timerFirstLoad_Tick(object sender, System.EventArgs e)
		{
			// Runs document setup, then clears the selection and the Modified flag so the setup
			// does not count as a user edit. Exceptions are only logged.
			try
			{
				InitDocumenOperations();
				m_scribble.SelectNone();
				m_scribble.Modified = false;
				m_scribble.Refresh();
				m_LastRefresh = DateTime.Now;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
		}
		
		private void Scribble_RecognitionChanged(object sender, PageEventArgs e) {		

		}

		private void menuButtonItemHelp_Activate(object sender, System.EventArgs e)
		{
			try
			{
				// The user guide path is the startup folder joined with ProductInfo.userGuide. A
				// missing file shows a message and stops.
				if (!File.Exists(Application.StartupPath + ProductInfo.userGuide))
				{
                    MessageBox.Show(this, messageboxfileDoesNotExsit, Form1.appName, MessageBoxButtons.OK);
					return;
				}

				System.Diagnostics.Process.Start(Application.StartupPath + ProductInfo.userGuide);    
			}
			catch (System.ComponentModel.Win32Exception we)
			{
                MessageBox.Show(this, strInstallPDF, Form1.appName, MessageBoxButtons.OK);
				Console.WriteLine(we.ToString()); // caught exception if PDF app is not installed.
			}
			catch (Exception) 
			{
			}
		}

		private void vScrollBar1_SizeChanged(object sender, System.EventArgs e)
		{
		}
		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{			
			// Scrollbar moves pass false as the second argument. The focus and resize paths pass
			// true.
			changeVerticalScrollerPosition(e.NewValue, false);
		}

		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			changeHorizentalScrollerPosition(e.NewValue, false);
		}

		private void menuButtonItemSetRecevierPosition_Activate(object sender, System.EventArgs e)
		{
			// Background analysis stops first, as in the rotate dialog, before the
			// receiver-position dialog opens.
			if (m_recos.Count > 0)
			{
				m_scribble.Document.StopBackgroundAnalysis();
			}
			UFDPosition dlgUFDPos = UFDPosition.instance();
			dlgUFDPos.loadLangauge(m_languageFile);
			dlgUFDPos.ShowDialog(this);
			
			// When applied, ink is rotated only if strokes exist, and all thumbnails are then
			// rebuilt. The current page is reselected and the document marked modified even with
			// no strokes.
			if(dlgUFDPos.IsApply == true) 
			{
				m_rotateAngle = dlgUFDPos.RotateAngle ;
				if(m_scribble.Ink.Strokes.Count != 0)
				{
					m_graphicsUtils.RotateInkByAngleForReceiver(m_rotateAngle);
					updateAllThumbnails(true);
					m_scribble.Modified = true;	
				}
				changeSelectedPage(m_scribble.PageIndex+1, false, true);
				m_scribble.Modified = true;
				
			}
		}

		private void menuButtonItemSelectAll_Activate(object sender, System.EventArgs e)
		{
            selectAll();
		}

		private void m_scribble_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			updateUndoRedoSave(false);
			// m_bPaint records that a paint has happened. The pause paths clear it again.
			m_bPaint = true;
		}

		private void contextMenu1_Activate(object sender, System.EventArgs e)
		{
			// Refresh Control to Show the Points because it may hide some points
			m_scribble.Refresh();
			m_LastRefresh = DateTime.Now;
		}

		private void dockableWindow1_Resize(object sender, System.EventArgs e)
		{
			updateAllThumbnails(false);
		}

		// This event is not fired when Windows shuts down.
		private void Form1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			
		}

		
		/// <summary>
		/// The methods are related to Key Press Issue
		///   (Home, End, Tab) buttons do not fire events!
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dockContainer1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			System.Console.WriteLine();
		}

		private void dockableWindow1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// In the thumbnail dock, Up and Down page the same way as PageUp and PageDown.
			if (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.Up)
			{
				previousPage();				
			}
			else if (e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Down)
			{
				nextPage();
			}
		}

		private void toolBarPages_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
		{

		}

		private void menuItem2_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
		{

		}

		// Drag and drop an antfile.
        private void Form1_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// GetFilename overwrites fileName, so a drop is opened only when it is a single
				// .ant or .eli file. The extension then chooses FILE_TYPE. Every exception during
				// the drop is swallowed.
				Array files = (Array)e.Data.GetData(DataFormats.FileDrop);
				if (files != null)
				{
					string fileName = files.GetValue(0).ToString();
					if (!GetFilename(out fileName, e))
					{
						return;
					}				

					e.Effect = DragDropEffects.Copy;
					string extension = System.IO.Path.GetExtension(fileName).ToLower();
					if (extension.Equals(".ant"))
					{
						OpenNewFile(fileName, FILE_TYPE.ANT);
					}
					else if (extension.Equals(".eli"))
					{
						OpenNewFile(fileName, FILE_TYPE.ELI);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		private void Form1_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			//Only copy files
            if (!e.Data.GetDataPresent(typeof(string)))
            {
                string fileName;
                if (GetFilename(out fileName, e))
                {
                    e.Effect = DragDropEffects.Copy;
                }
            }
		}

		private void Form1_DragLeave(object sender, System.EventArgs e)
		{}

		/// <summary>
		/// Returns true only when Copy is allowed and the data holds exactly one string path ending
		/// in .eli or .ant, in any letter case. For example, "Notes.ANT" gives ".ant" and returns
		/// true. Two files return false with filename left empty. One file with another extension
		/// returns false, but filename is still set to its path.
		/// </summary>
		protected bool GetFilename(out string filename, DragEventArgs e)
		{
			bool ret = false;
			filename = String.Empty;

			if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				Array data = e.Data.GetData(DataFormats.FileDrop) as Array;
				if (data != null)
				{
					if ((data.Length == 1) && (data.GetValue(0) is String))
					{
						filename = ((string[]) data)[0];
						string ext = System.IO.Path.GetExtension(filename).ToLower();
						if ( ext.Equals(".eli") || ext.Equals(".ant") )
						{
							ret = true;
						}
					}
				}
			}
			return ret;
		}

		private void Form1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{

		}

		/// <summary>
		/// Used as the caption of this form's message boxes.
		/// </summary>
		public static string appName = "Pen&Ink Editor";
        public static string tempFileName = null;

		/************************************** Main Start ****************************************/
		#region Message Filter and WndProc

		// Properties
		public float PageWidth
		{
			get
			{
				return pageWidth;
			}
			set
			{
				pageWidth = value;
			}
		}

		public float PageHeight
		{
			get
			{
				return pageHeight;
			}
			set
			{
				pageHeight = value;
			}
		}

		/// <summary>
		/// Returning false lets every message continue through normal dispatch. The form takes part
		/// only so it can be removed as a filter on session end.
		/// </summary>
		public bool PreFilterMessage(ref Message msg)
		{
			return false;
		}

		[StructLayout(LayoutKind.Sequential)]
		struct COPYDATASTRUCT {
			public int dwData;
			public int cbData;
			public int lpData;
		} 
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case (int)WM_QUERYENDSESSION:
                    // Must remove filter or application will hang
                    Application.RemoveMessageFilter(this);
                    // Exits the process with code 1 straight away. The message is not passed to
                    // base.WndProc.
                    Environment.Exit(1);
                    break;
                case (int)WM_COPYDATA:
                    // LParam of WM_COPYDATA points to the sender's COPYDATASTRUCT. dwData selects
                    // the command: 1 opens a file, 2 shows and starts the cached instance.
                    CopyDataStruct cds = (CopyDataStruct)Marshal.PtrToStructure(m.LParam, typeof(CopyDataStruct));
                    // here is the main code to deal with receiving mesage

                    Int32 dataID = cds.dwData.ToInt32();
                    byte[] data;
                    string txtData;
                    string filePath;
                    string ext;

                    if (dataID == 1)
                    {
                        // cbData bytes are decoded as UTF-16. Surrounding quotes are trimmed, so
                        // "\"C:\\a.eli\"" becomes C:\a.eli. The file opens only if it exists and
                        // ends in .ant or .eli.
                        data = new byte[cds.cbData];
                        Marshal.Copy(cds.lpData, data, 0, data.Length);
                        txtData = System.Text.Encoding.Unicode.GetString(data);
                        filePath = txtData.Trim(new char[] { '"' });
                        if (File.Exists(filePath))
                        {
                            ext = System.IO.Path.GetExtension(filePath).ToLower();
                            if (ext.Equals(".ant"))
                            {
                                OpenNewFile(filePath, FILE_TYPE.ANT);
                            }
                            else if (ext.Equals(".eli"))
                            {
                                OpenNewFile(filePath, FILE_TYPE.ELI);
                            }
                        }
                    }
                    else if (dataID == 2) //keep signal not to unload the OCX because the instance is cached.
                    {
                        // Command 2 shows the form, reloads the receiver place, and restarts the
                        // connection if it was closed. It then sets the page size before it counts
                        // devices and sets the connection label.
                        isCMPC_Hide = true;
                        this.Visible = isCMPC_Hide;

                        // reload the loadReceiverPlace
                        loadingCMPC = true;
                        if (m_bRealTime)
                        {
                            loadingCMPC = true;
                            readReceiverPlace();
                            if (pellabexConnectionClosed)
                            {
                                axPellabexX1.StartConnection();
                                pellabexConnectionClosed = false;
                            }
                            axPellabexX1.SetPageSize((short)pageWidth, (short)pageHeight);

                            // Thread.Sleep(10) is needed to enumerate the UF device
                            System.Threading.Thread.Sleep(10);
                            m_bConnected = true;

                            int Count = axPellabexX1.GetDeviceCount();
                            if (Count < 1)
                            {
                                setNotConnectedLable();
                            }
                            else
                            {
                                setConnectedLable();
                            }
                            axPellabexX1.EnumDevices();
                            statusBarItemConnection.Visible = true;

                            // Mouse is chosen before pen, and then pen mode is switched on, so the
                            // tool state starts from pen.
                            chooseMouse(true);
                            choosePen(true);
                            switchToPenMode(true, true);

                            // in the case: CMPC is restored
                            timerFocus.Enabled = true;
                            timerFocus.Start();
                        }
                        timerFirstLoad.Enabled = true;
                        timerFirstLoad.Start();
                        m_bFirstStrokeRefresh = true;
                        // m_bForm1_Load is set last. Until then, the Enter, Resize and focus-timer
                        // handlers skip their connection logic.
                        m_bForm1_Load = true;
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

		#endregion
		
		private static float m_XScaleFactor = 1;
		private static float m_YScaleFactor = 1;		
		private static bool m_IsInLine = false;

        private void m_scribble_Leave(object sender, EventArgs e)
        {
            // Leaving the canvas ends any line in progress.
            EndLine();
        }

		private void m_scribble_StrokesAdded(object sender, StrokeSelectionEventArgs e)
		{
			updateUndoRedoSave(true);
		}

        private void contextMenu1_BeforePopup(object sender, MenuPopupEventArgs e)
        {
        }

        private void m_scribble_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void statusBarItemRecognition_Activate(object sender, EventArgs e)
        {

        }

        private void statusBarItemConnection_Activate(object sender, EventArgs e)
        {

        }

        private void toolBarFormatText_ButtonClick(object sender, ToolBarItemEventArgs e)
        {

        }
    }
          

	/// <summary>
	/// Measures elapsed wall-clock time for a named block. startProfiling must run before
	/// endProfiling. Otherwise startTime still holds DateTime.MinValue and the printed time is
	/// enormous.
	/// </summary>
	public class Profiler 
	{
		private string functionName;
		private DateTime startTime;
		
		public Profiler(string funcitonName)
		{
			functionName = funcitonName;
		}
		
		public void startProfiling()
		{
			startTime = DateTime.Now;
		}

		public void endProfiling()
		{
			// Prints the name followed by the elapsed TimeSpan, for example "Load execution
			// time:00:00:00.1250000".
			Console.WriteLine(functionName + " execution time:" + (DateTime.Now - startTime));
		}
	}
	
}
