/*
 * Builds the toolbar's color and width drop-down menus in place of placeholder items, and handles
 * opening, saving and closing documents and adding pages for the ink editor form.
 * openDocumentOperation picks ANT or ELI by the file's extension and hands off to OpenNewFile.
 * OpenNewFile either loads an ANT document into m_scribble or imports an ELI file through
 * axTPDFilter1. Saving runs from SaveOperation to SaveFile and then to SaveFileAs or SaveTheFile,
 * and an ELI document is only ever written back in ANT format. CurFileName, m_FilePath,
 * m_FileName, m_fileType and m_scribble.Modified are shared by these paths and are updated by both
 * loading and saving. AddPage inserts a page and adds its thumbnail controls, moving control
 * additions onto the UI thread when needed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using Microsoft.Win32;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using TD.SandBar;
using TD.SandDock;
using OpenDlg;
using welleZa;
using TPDFilterLib;
using PELLABEX.PELLABEXProperties;

namespace PenInkEditor
{
	public partial class Form1 : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
	{
		/// <summary>
		/// Puts a ColorMenu at the placeholder's position on the design toolbar and fills it with
		/// the named colors. It then points colorMenuItem, markerColorMenuItem and penColorMenuItem
		/// at the new items whose color equals the old selection, markerColor and inkColor. Any
		/// exception is swallowed, which can leave the menu partly built.
		/// </summary>
		private void createColorMenu()
		{
			try
			{
				this.colorMenu = new ColorMenu();
				this.colorMenu.Image = this.dropDownMenuItemColors.Image;
				this.colorMenu.ToolTipText = this.colorTooltip;
				// If the placeholder is not on the toolbar, the new menu is never inserted, yet
				// the placeholder is still disposed below.
				if(this.toolBarDesign.Items.IndexOf(this.dropDownMenuItemColors)>=0)
				{
					this.toolBarDesign.Items.Insert(this.toolBarDesign.Items.IndexOf(this.dropDownMenuItemColors), this.colorMenu);
				}
				this.dropDownMenuItemColors.Dispose();

				// Color's public static properties are its named colors, such as Red. Their
				// getters are static, so they are invoked with a null target.
				PropertyInfo[] pis = typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static);
				Color[] colors = new Color[pis.Length];
				float[] brightness = new float[pis.Length];
				for(int i = 0; i < pis.Length; i++)
				{
					colors[i] = (Color) pis[i].GetValue(null, new object[0]);
					brightness[i] = colors[i].GetBrightness();
				}
				// Array.Sort(keys, items) sorts the brightness values ascending and moves the
				// colors in step, so the menu runs from darkest to lightest.
				Array.Sort(brightness, colors);	 // sort colors according to their brightness

				foreach (Color color in colors)
				{
					ColorMenuItem colorMenuItem = new ColorMenuItem();
					colorMenuItem.Color = color;
					// colorMenuItem must already hold the previous selection here. Matching by
					// value swaps in the new instance, so the checked item and the field stay the
					// same object.
					if (colorMenuItem.Color == this.colorMenuItem.Color)
					{
						colorMenuItem.Checked = true;
						this.colorMenuItem = colorMenuItem;
					}
					else
					{
						colorMenuItem.Checked = false;
					}
					// If no named color equals markerColor or inkColor, these fields keep their
					// earlier items.
					if (colorMenuItem.Color == this.markerColor)
					{
						this.markerColorMenuItem = colorMenuItem;
					}
					if(colorMenuItem.Color == this.inkColor)
					{
						this.penColorMenuItem = colorMenuItem;
					}
					this.colorMenu.Items.Add(colorMenuItem);
					colorMenuItem.Activate += new EventHandler(this.colorChoose);
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Does the same as createColorMenu for the text-format toolbar, but tracks only
		/// textColorMenuItem and routes choices to textColorChoose.
		/// </summary>
		private void createTextColorMenu()
		{
			try
			{
				this.textColorMenu = new ColorMenu();
				this.textColorMenu.Image = this.dropDownMenuItemTextColor.Image;
				this.textColorMenu.ToolTipText = this.textcolorTooltip;
				if(this.toolBarFormatText.Items.IndexOf(this.dropDownMenuItemTextColor)>=0)
				{
					this.toolBarFormatText.Items.Insert(this.toolBarFormatText.Items.IndexOf(this.dropDownMenuItemTextColor), this.textColorMenu);
				}
				this.dropDownMenuItemTextColor.Dispose();

				PropertyInfo[] pis = typeof(Color).GetProperties(BindingFlags.Public | BindingFlags.Static);
				Color[] colors = new Color[pis.Length];
				float[] brightness = new float[pis.Length];
				for(int i = 0; i < pis.Length; i++)
				{
					colors[i] = (Color) pis[i].GetValue(null, new object[0]);
					brightness[i] = colors[i].GetBrightness();
				}
				Array.Sort(brightness, colors);	 // sort colors according to their brightness

				foreach (Color color in colors)
				{
					ColorMenuItem colorMenuItem = new ColorMenuItem();
					colorMenuItem.Color = color;
					if (colorMenuItem.Color == this.textColorMenuItem.Color)
					{
						colorMenuItem.Checked = true;
						this.textColorMenuItem = colorMenuItem;
					}
					else
					{
						colorMenuItem.Checked = false;
					}
					this.textColorMenu.Items.Add(colorMenuItem);
					colorMenuItem.Activate += new EventHandler(this.textColorChoose);
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Replaces the pen button with a WidthMenu offering widths 1 to 7 and checks the item that
		/// equals the current widthMenuItem width. Activating the menu itself still runs the pen
		/// button's handler, while each item runs penWidthChoose.
		/// </summary>
		private void createWidthMenu()
		{
			try
			{
				this.widthMenu = new WidthMenu();
				this.widthMenu.Icon = this.toolBarButtonPen.Icon;
				this.widthMenu.ToolTipText = this.penTooltip;
				if(this.toolBarDesign.Items.IndexOf(this.toolBarButtonPen)>=0)
				{
					this.toolBarDesign.Items.Insert(this.toolBarDesign.Items.IndexOf(this.toolBarButtonPen), this.widthMenu);
				}
				this.toolBarButtonPen.Dispose();

				// i runs from 1 to 7, so there are seven items. A previous width outside that
				// range leaves nothing checked, and the old item stays in widthMenuItem.
				for(int i=1; i<8; i++)
				{
					WidthMenuItem widthMenuItem = new WidthMenuItem();
					widthMenuItem.Width = i;
					if (widthMenuItem.Width == this.widthMenuItem.Width)
					{
						widthMenuItem.Checked = true;
						this.widthMenuItem = widthMenuItem;
					}
					else
					{
						widthMenuItem.Checked = false;
					}
					this.widthMenu.Items.Add(widthMenuItem);
					widthMenuItem.Activate += new EventHandler(this.penWidthChoose);
				}
				this.widthMenu.Activate += new EventHandler(this.toolBarButtonPen_Activate);
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Marker counterpart of createWidthMenu: it offers the same seven widths, keeps the
		/// selection in markerWidthMenuItem and sends menu activation to the marker button handler.
		/// </summary>
		private void createMarkerWidthMenu()
		{
			try
			{
				this.markerWidthMenu = new WidthMenu();
				this.markerWidthMenu.Image = this.toolBarButtonMarker.Image;
				this.markerWidthMenu.ToolTipText = this.markerTooltip;
				if(this.toolBarDesign.Items.IndexOf(this.toolBarButtonMarker)>=0)
				{
					this.toolBarDesign.Items.Insert(this.toolBarDesign.Items.IndexOf(this.toolBarButtonMarker), this.markerWidthMenu);
				}
				this.toolBarButtonMarker.Dispose();

				for(int i=1; i<8; i++)
				{
					WidthMenuItem widthMenuItem = new WidthMenuItem();
					widthMenuItem.Width = i;
					if (widthMenuItem.Width == this.markerWidthMenuItem.Width)
					{
						widthMenuItem.Checked = true;
						this.markerWidthMenuItem = widthMenuItem;
					}
					else
					{
						widthMenuItem.Checked = false;
					}
					this.markerWidthMenu.Items.Add(widthMenuItem);
					widthMenuItem.Activate += new EventHandler(this.markerWidthChoose);
				}
				this.markerWidthMenu.Activate += new EventHandler(this.toolBarButtonMarker_Activate);
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Eraser counterpart of createWidthMenu, keeping its selection in eraserWidthMenuItem.
		/// </summary>
		private void createEraserWidthMenu()
		{
			try
			{
				this.eraserWidthMenu = new WidthMenu();
				this.eraserWidthMenu.Image = this.toolBarButtonEraser.Image;
				this.eraserWidthMenu.ToolTipText = this.eraserTooltip;
				if(this.toolBarDesign.Items.IndexOf(this.toolBarButtonEraser)>=0)
				{
					this.toolBarDesign.Items.Insert(this.toolBarDesign.Items.IndexOf(this.toolBarButtonEraser), this.eraserWidthMenu);
				}
				this.toolBarButtonEraser.Dispose();

				for(int i=1; i<8; i++)
				{
					WidthMenuItem widthMenuItem = new WidthMenuItem();
					widthMenuItem.Width = i;
					if (widthMenuItem.Width == this.eraserWidthMenuItem.Width)
					{
						widthMenuItem.Checked = true;
						this.eraserWidthMenuItem = widthMenuItem;
					}
					else
					{
						widthMenuItem.Checked = false;
					}
					this.eraserWidthMenu.Items.Add(widthMenuItem);
					widthMenuItem.Activate += new EventHandler(this.eraserWidthChoose);
				}
				this.eraserWidthMenu.Activate += new EventHandler(this.toolBarButtonEraser_Activate);
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Each builder reads its placeholder's image and then disposes the placeholder, so a
		/// second call would read from disposed items. loadPenMarkerColorTooltip needs the five
		/// menus created here.
		/// </summary>
		private void InitComboBoxes()
		{
			this.createColorMenu();
			this.createTextColorMenu();
			this.createWidthMenu();
			this.createMarkerWidthMenu();
			this.createEraserWidthMenu();
		}
		/// <summary>
		/// Acts only when updateServer is true. It then switches deviceID to pen or mouse mode
		/// through axPellabexX1 and repaints the scribble. With updateServer false, neither branch
		/// does anything.
		/// </summary>
		private void switchToPenMode(bool penMode, bool updateServer)
		{
			if (penMode == true)
			{
				if( updateServer == true )
				{
					axPellabexX1.SetDeviceMode(deviceID, (short) TabletDevEvents.PEN_MODE);
					m_scribble.Refresh();
				}
			}
			else if( updateServer == true )
			{
				axPellabexX1.SetDeviceMode(deviceID, (short) TabletDevEvents.MOUSE_MODE);
				m_scribble.Refresh();
			}
		}
		
		/// <summary>
		/// Converts degrees to radians and applies the standard rotation about the origin. Example:
		/// (10,0) at 90° gives cos ≈ 6e-17 and sin = 1, so Convert.ToInt32 rounds to (0,10). Point
		/// is a struct, so the caller's value is untouched and the rotated copy is returned.
		/// </summary>
		private System.Drawing.Point rotatePoint(System.Drawing.Point toRotate, double angle)
		{
			angle = angle/180 * Math.PI ;
			int rotX = Convert.ToInt32(toRotate.X * Math.Cos(angle) - toRotate.Y * Math.Sin(angle));
			int rotY = Convert.ToInt32(toRotate.X * Math.Sin(angle) + toRotate.Y * Math.Cos(angle));
			
			toRotate.X = rotX;
			toRotate.Y = rotY;
			
			return toRotate;
		}
		
		/// <summary>
		/// Reapplies the five tooltip strings. It throws if InitComboBoxes has not yet created the
		/// menus.
		/// </summary>
		private void loadPenMarkerColorTooltip()
		{
			this.widthMenu.ToolTipText = penTooltip;
			this.markerWidthMenu.ToolTipText = markerTooltip;
			this.eraserWidthMenu.ToolTipText = eraserTooltip;
			this.colorMenu.ToolTipText = colorTooltip;
			this.textColorMenu.ToolTipText = textcolorTooltip;
		}

		/// <summary>
		/// The status text and isConnected are set together here and in setConnectedLable, so the
		/// label always matches the flag.
		/// </summary>
		private void setNotConnectedLable()
		{
			this.statusBarItemConnection.Text = notConnectedLabel;
			isConnected = false;
		}
		
		private void setConnectedLable()
		{
			this.statusBarItemConnection.Text = connectedLabel;
			isConnected = true;
		}
		
		/// <summary>
		/// Resets the rotation count, then, for PRODUCT2, finds the pen's drive through the
		/// hardware IDs in HardwareID.xml beside the executable and offers it as the first place
		/// and initial folder. Any failure shows the generic open error and traces the message, and
		/// placesDialog.Reset is skipped in that case.
		/// </summary>
		private void openDocumentOperation()
		{
			try
			{
				bool bHaveDevice = false;
				string strPenDriveFolder ="";
				m_graphicsUtils.Rotatecount = 0;
				
				if (ProductInfo.m_ProductNumber == ProductInfo.PRODUCT_NUMBER.PRODUCT2)
				{
					USBDriverInfoClass usbDriverInfo = new USBDriverInfoClass();
					// A missing HardwareID.xml throws here and aborts the whole open through the
					// catch.
					HardwareIDXMLParser hardwareIDXMLParser = new HardwareIDXMLParser(new FileStream(System.Windows.Forms.Application.StartupPath + "\\HardwareID.xml", System.IO.FileMode.Open, System.IO.FileAccess.Read));
					string strDriveLetter = getDriveLetterByHW_ID(usbDriverInfo, hardwareIDXMLParser.HardwareIDList);
					if(!strDriveLetter.Trim().Equals(""))
					{
						bHaveDevice = true;
						strPenDriveFolder = strDriveLetter;
						// Strips the "\\?\" prefix and adds a trailing backslash. For example,
						// "\\?\E:" becomes "E:\".
						strPenDriveFolder = strPenDriveFolder.Replace(@"\\?\","");
						strPenDriveFolder += @"\";
					}
				}
				
				OpenDialogPlaces placesDialog = new OpenDialogPlaces();
				if(bHaveDevice)
				{
					placesDialog.Places.Add(strPenDriveFolder);
				}

				placesDialog.Places.Add(CSIDLPlace.Recent);
				placesDialog.Places.Add(CSIDLPlace.Desktop);
				placesDialog.Places.Add(CSIDLPlace.Personal);
				placesDialog.Places.Add(CSIDLPlace.MyComputer);
				if(!bHaveDevice)
				placesDialog.Places.Add(CSIDLPlace.MyNetworkPlaces);
				placesDialog.Init();

				placesDialog.OpenDialog.Filter = appName + " files (*.ant)|*.ant|Eli files (*.eli)|*.eli";
				// In real-time mode the ANT filter (index 1) is preselected; otherwise the ELI
				// filter (index 2) is.
				placesDialog.OpenDialog.FilterIndex = ((this.m_bRealTime == true) ? 1 : 2);
				placesDialog.OpenDialog.RestoreDirectory = true;

				if(bHaveDevice)
				{
					placesDialog.OpenDialog.InitialDirectory = strPenDriveFolder;
				}

				if (placesDialog.OpenDialog.ShowDialog() == DialogResult.OK)
				{
					string path = placesDialog.OpenDialog.FileName;
					// The extension is taken as the text after the last dot and compared in upper
					// case with the enum names. For example, "notes.v2.ant" gives "ANT".
					// "C:\my.dir\file" gives "dir\file", and a path with no dot gives one element;
					// both are rejected.
					String[] elements = path.Split('.');
					if (elements.Length > 1)
					{
						String lastElement = elements[elements.Length - 1];
						if (lastElement.ToUpper() == FILE_TYPE.ANT.ToString())
						{
							m_fileType = FILE_TYPE.ANT;
							OpenNewFile(placesDialog.OpenDialog.FileName, FILE_TYPE.ANT);
							this.updateUndoRedoSave(true);
						}
						else if(lastElement.ToUpper() == FILE_TYPE.ELI.ToString())
						{
							m_fileType = FILE_TYPE.ELI;
							OpenNewFile(placesDialog.OpenDialog.FileName, FILE_TYPE.ELI);
						}
						else
						{
							throw new Exception("Bad file name");
						}
					}
					else
					{
						throw new Exception("Bad file name");
					}
				}

				placesDialog.Reset();
				m_scribble.Focus();
			}
			catch (Exception e)
			{
				MessageBox.Show(messageboxErrorOpenFile, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Trace.WriteLine(e.Message);
			}
		}
		/// <summary>
		/// Tries the hardware IDs in list order and returns the first non-empty drive letter, or ""
		/// when the list is empty or nothing matches.
		/// </summary>
		private string getDriveLetterByHW_ID(USBDriverInfoClass usbDriverInfo, ArrayList hardwareIdList)
		{
			string strDriveLetter = "";
			for (int i = 0; i < hardwareIdList.Count; i++)
			{
				strDriveLetter = usbDriverInfo.GetDriveLetterByHW_ID((string)hardwareIdList[i]);
				if (!strDriveLetter.Equals(""))
				{
					return strDriveLetter;
				}
			}
			return strDriveLetter;
		}
		/// <summary>
		/// Returns without doing anything when newFileName equals CurFileName; this is an exact,
		/// case-sensitive comparison. Unsaved changes are offered for saving first, and Cancel
		/// aborts. A missing file only shows an error.
		/// </summary>
		private void OpenNewFile(string newFileName, FILE_TYPE fileType)
		{
			if (this.CurFileName.Equals(newFileName))
			{
				return;
			}

			if (m_scribble.Modified)
			{
				bool canContinue = SaveOperation();
				if (canContinue == false)
				{
					return;
				}
			}
			
			if (System.IO.File.Exists(newFileName))
			{
				if (fileType == FILE_TYPE.ANT)
				{
					try
					{
						using (FileStream fileStream = new FileStream(newFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
						{
							// Load and the Pages[0] read both run before m_scribble.Document is
							// replaced, so a failure here keeps the current document and lands in
							// the catch below.
							Document newDoc = new Document();
							newDoc.Load(fileStream);
							this.pageColor = newDoc.Pages[0].Stationery.BackgroundColor;
							m_scribble.Document = newDoc;
							this.m_FilePath = newFileName;
							this.m_FileName = Path.GetFileNameWithoutExtension(newFileName);
							this.CurFileName = newFileName;
							this.Text = newFileName + " - " + appName;
							Stationery stationery = m_scribble.Document.Pages[0].Stationery;
							// Right is checked after left, so when both margin lines are colored
							// the margin becomes RIGHT.
							this.margin = MARGIN.NONE;
							if (stationery.LeftMarginLineStyle == StationeryLineStyle.Colored)
							{
								this.margin = MARGIN.LEFT;
							}
							if (stationery.RightMarginLineStyle == StationeryLineStyle.Colored)
							{
								this.margin = MARGIN.RIGHT;
							}
							this.setMargin(this.margin, true);
							// Stationery names other than the three known ones fall back to
							// GRID.NONE, the same as "Blank".
							switch (stationery.DisplayName)
							{
								case "Narrow":
									{
										this.grid = GRID.LEGAL;
										break;
									}
								case "Small Grid":
									{
										this.grid = GRID.SQURES5X5;
										break;
									}
								case "Blank":
									{
										this.grid = GRID.NONE;
										break;
									}
								default:
									{
										this.grid = GRID.NONE;
										break;
									}
							}
							this.setGrid(this.grid, true);
							this.saveAllStationerySettings();
							// Cleared after margin, grid and settings are applied, so the freshly
							// loaded file starts out unmodified.
							this.m_scribble.Modified = false;
							this.updateAllThumbnails(true);
							this.m_scribble.Refresh();
							updateFilesRegistry(newFileName);
							m_scribble.PageIndex = 0;
							this.changeSelectedPage(m_scribble.PageIndex+1, false, true);
							this.setPreviosNextButtons();
							fileStream.Close();
							
							this.menuButtonItemPlayData.Enabled = false;
							m_graphicsUtils.Rotatecount = 0;
						}
					}
					catch (Exception e)
					{
						MessageBox.Show(this, this.messageboxUnableToOpenFile + " " + newFileName + "\n" + e.Message, this.messageboxErrorOpenFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// ELI import starts from a white page color and a new empty Document; the
					// current pages are cleared first.
					this.pageColor = Color.White;
					this.saveAllStationerySettings();
					this.m_bELIFileOpen = true;
					m_scribble.Document.Pages.Clear();
					Document newDoc = new Document();
					newDoc.Pages.Clear();
					m_scribble.Document = newDoc;

					this.m_FilePath = newFileName;
					this.m_FileName = Path.GetFileNameWithoutExtension(newFileName);
					this.CurFileName = newFileName;
					this.Text = newFileName + " - " + appName;
					this.choosePen(true);
					m_graphicsUtils.resetInkWidth();
					this.m_scribble.Refresh();

					this.m_progressDialog = new Progress();
					this.m_progressDialog.Text = this.importinglabel;
					m_scribble.PageIndex = 0;
					this.PageCount = 1;
					setPreviosNextButtons();

					// The point counters are zeroed before ReadRawFile so that only this file's
					// points are counted.
					m_amountOfCurrentEliPoints = 0;
					m_amountOfEliPoints = 0;
					this.m_skipFirstPage = true;

					m_amountOfEliPoints = axTPDFilter1.ReadRawFile(ref newFileName,0);
					// A count of zero or less means nothing was imported. One blank page is added
					// so the editor has a page, and the undo buffer is cleared afterwards so that
					// insertion cannot be undone.
					if (m_amountOfEliPoints > 0)
					{
						this.m_progressDialog.ShowDialog(this);
						updateFilesRegistry(newFileName);
					}
					else
					{
						this.m_bELIFileOpen = false;
						AddPage(false);
						m_scribble.ClearUndoRedoBuffer();
					}
					updateAllThumbnails(true);
				}
				// Runs for both formats, including after a failed ANT load.
				this.changeSelectedPage(1, false, true);
			}
			else
			{
				MessageBox.Show(this, this.messageboxfileDoesNotExsit, appName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Returns true when the caller may go on: Yes gives SaveFile's result, No gives true and
		/// discards the changes, and Cancel or any other result gives false.
		/// </summary>
		private bool SaveOperation()
		{
			DialogResult saveResult = MessageBox.Show(this, messageboxSaveChanges, appName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			
			switch (saveResult)
			{
				case DialogResult.Cancel:
					{
						return false;
					}
				case DialogResult.Yes:
					{
						return SaveFile(false);
					}
				case DialogResult.No:
					{
						return true;
					}
				default:
					{
						return false;
					}
			}
		}
		/// <summary>
		/// ELI documents, whether marked by m_fileType or by a ".eli" name, always go through Save
		/// As, so they are written as ANT and the .eli file is never overwritten. saveAs or an
		/// empty CurFileName also forces the dialog.
		/// </summary>
		private bool SaveFile(bool saveAs)
		{
			if (m_fileType == FILE_TYPE.ELI || this.CurFileName.ToLower().EndsWith(".eli"))
			{
				return SaveFileAs(); //ask for ANT format to save in
			}
			if ((this.CurFileName != "") && (!saveAs))
			{
				return SaveTheFile(this.CurFileName);
			}
			//FileName is "" so do Save As instead
			return SaveFileAs();
		}
		private bool SaveFileAs()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Title = "Save As";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.CheckPathExists = true;
			saveFileDialog.RestoreDirectory = true;
			saveFileDialog.DefaultExt = "ant";

			// With no path yet, or for ELI, the suggested name is built from the first page's
			// heading by UpdateFileName; otherwise the full previous path is offered.
			if (this.m_FilePath == null || this.m_FilePath.Length == 0 || m_fileType == FILE_TYPE.ELI)
			{
				UpdateFileName();
				saveFileDialog.FileName = this.m_FileName;
			}
			else
			{
				saveFileDialog.FileName = this.m_FilePath;
			}
			saveFileDialog.Filter = appName + " file (*.ant)|*.ant";
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The title changes to the chosen name before the save is attempted. SaveTheFile
				// sets it again to the full path on success.
				this.m_FileName = Path.GetFileName(saveFileDialog.FileName);
				this.Text = this.m_FileName + " - " + appName;
				if (saveFileDialog.FilterIndex > 1)
				{
					return false;
				}
				this.m_FilePath = saveFileDialog.FileName;
				// The extension is added if it is missing, so "Notes" becomes "Notes.ant".
				if (!this.m_FilePath.ToLower().EndsWith(".ant"))
				{
					this.m_FilePath = this.m_FilePath + ".ant";
				}
				return SaveTheFile(this.m_FilePath);
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// FileMode.Create truncates any existing file. On success it updates CurFileName, the
		/// title and m_fileType to ANT and returns true. On an exception it shows an error, returns
		/// false and leaves Modified set.
		/// </summary>
		private bool SaveTheFile(string newFileName)
		{
			try
			{
				using (FileStream fileStream = new FileStream(newFileName, FileMode.Create, FileAccess.ReadWrite))
				{
					int recognitionCount;
					this.statusBarItemRecognition.Text = "Saving the Document...";
					recognitionCount = m_recos.Count;
					// The dead zone is removed before the document is written. It is restored only
					// after a successful Save, and only in real-time mode.
					this.RemoveDeadZone();

					m_scribble.Modified = true;
					m_scribble.Document.Save(fileStream, false);
					if (m_bRealTime == true)
					{
						RestoreDeadZone();
					}
					this.statusBarItemRecognition.Text = "";

					m_scribble.Modified = false;
					updateFilesRegistry(newFileName);

					this.CurFileName = newFileName;
					this.Text = newFileName + " - " + appName;
					m_fileType = FILE_TYPE.ANT;
					
					fileStream.Close();
					return true;
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(
					this,
					this.messageboxUnableToSaveFile + " " + newFileName + "\n" + e.Message,
					this.messageboxErrorSavingFile, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// If there are unsaved changes the user is asked first, and Cancel sets e.Cancel to keep
		/// the form open. Otherwise the pen connection is closed, graphics are released in
		/// real-time mode and registry values are stored. Exceptions are only written to the
		/// console, so the form still closes.
		/// </summary>
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
	#region PROMPT TO SAVE
				if (m_scribble.Modified)
				{
					bool canContinue = SaveOperation(); //ask to save
					if (canContinue == false)
					{
						e.Cancel = true;  //they pressed cancel
						return;
					}
					this.closePellabexConnection();
				}
				else
				{
					this.closePellabexConnection();
				}
	#endregion
				this.closePellabexConnection();
				if (this.m_bRealTime == true)
				{
					m_graphicsUtils.ReleaseGraphics();
				}
				saveRegistryValues();
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
		}
		/// <summary>
		/// Builds a suggested m_FileName from elements in a fixed heading rectangle of the first
		/// page, in the order given by items.Sort(). If no text is found, m_FileName is left
		/// unchanged.
		/// </summary>
		private void UpdateFileName()
		{
			Stationery stationery = m_scribble.Document.Pages[0].Stationery;
			StringBuilder strBuild = new StringBuilder(); //build the name
			ArrayList items = new ArrayList();
			System.Drawing.Rectangle headingRegion = new System.Drawing.Rectangle(0, 0, 19049, 23000);
			items.AddRange(m_scribble.Document.Pages[0].DrawElementsInRectangle(headingRegion, 0.00000000000000000001f));
			items.AddRange(m_scribble.Document.Pages[0].InkElementsInRectangle(headingRegion, 90.0f));
			items.Sort();
			foreach (Element element in items)
			{
				if (element is TextElement)
				{
					string strEvent = (element as TextElement).GetPlainText();
					// Only text before the first newline is kept. Text that begins with a newline
					// (lineEnd 0) is kept whole.
					int lineEnd = strEvent.IndexOf(Environment.NewLine);
					if (lineEnd > 0)
						strEvent = strEvent.Substring(0, lineEnd); //this is the date
					strBuild.Append(strEvent);
					strBuild.Append(" ");
				}
				else if (element is InkParagraphElement)
				{
					foreach (InkLineElement line in element.Elements)
					{
						foreach (InkWordElement word in line.Elements)
						{
							strBuild.Append(word.Text);
							strBuild.Append(" ");
						}
						strBuild.Append(" ");
					}
				}
				else if (element is InkLineElement)
				{
					foreach (InkWordElement word in element.Elements)
					{
						strBuild.Append(word.Text);
						strBuild.Append(" ");
					}
					// This break leaves the loop over items, so nothing after the first ink line
					// is used.
					break;
				}
				else if (element is InkWordElement)
				{
					strBuild.Append((element as InkWordElement).Text);
					strBuild.Append(" ");
				}
			}
			if (strBuild.Length > 0)
			{
				this.m_FileName = strBuild.ToString().Trim();
				// Path-invalid characters, dots and both directory separators become '_', the
				// volume separator becomes '-', and the result is cut to 40 characters. For
				// example, "Notes: A/B 1.2" becomes "Notes- A_B 1_2".
				foreach (char ch in Path.InvalidPathChars)
				{
					this.m_FileName = this.m_FileName.Replace(ch, '_');
				}
				this.m_FileName = this.m_FileName.Replace('.', '_');
				this.m_FileName = this.m_FileName.Replace(Path.DirectorySeparatorChar, '_');
				this.m_FileName = this.m_FileName.Replace(Path.VolumeSeparatorChar, '-');
				this.m_FileName = this.m_FileName.Replace(Path.AltDirectorySeparatorChar, '_');
				if (this.m_FileName.Length > 40)
				{
					this.m_FileName = this.m_FileName.Substring(0, 40);
				}
			}
		}

		public void addPanelItem(Panel panel)
		{
			// When called off the UI thread, this re-invokes itself through the blocking Invoke,
			// and that call then takes the else branch. addLabelItem works the same way.
			if (this.dockableWindow1.InvokeRequired)
			{
				SetPanelDelegate cSetPanelDelegate = new SetPanelDelegate(this.addPanelItem);
				//only the thread that creat a control can access it,  so to access it outside we could invoke a method
				this.Invoke(cSetPanelDelegate, new object[] { panel }); 
			}
			else
			{
				this.dockableWindow1.Controls.Add(panel);
			}
		}
		public void addLabelItem(Label label)
		{
			if (this.dockableWindow1.InvokeRequired)
			{
				SetLabelDelegate cSetLabelDelegate = new SetLabelDelegate(this.addLabelItem);
				//only the thread that creat a control can access it,  so to access it outside we could invoke a method
				this.Invoke(cSetLabelDelegate, new object[] { label });
			}
			else
			{
				this.dockableWindow1.Controls.Add(label);
			}
		}

		/// <summary>
		/// Inserts a page after the current one, or appends it when the current page is last. It
		/// adds thumbnail controls when the new page is last, reselects the new page and refreshes
		/// the status and navigation buttons. bUpdateToolBar also refreshes undo, redo and save.
		/// </summary>
		public void AddPage(bool bUpdateToolBar)
		{
			bool bSelected = true;
			// This holds whenever PageIndex is 0 or more. It is false only for -1, when no page is
			// current.
			if (m_scribble.PageIndex + 1 > 0)
			{
				try
				{
					if (this.currentPanel != null)
					{
						this.currentPanel.BackColor = Color.White;
						this.currentLabelPage.BackColor = Color.White;
					}
				}
				catch (Exception e)
				{
					Console.WriteLine(e.ToString());
				}
			}
			if (PageCount > 1)
			{
				bool found = false;

				foreach (Control ctrl in this.dockableWindow1.Controls)//check if in the middle
				{
					if (ctrl.GetType().ToString()=="System.Windows.Forms.Panel" && !found)
					{
						Panel panel = (Panel)ctrl;
						if(!panel.Text.StartsWith("p"))
						{
							if (Convert.ToInt16(panel.Text) == m_scribble.PageIndex+1)
							{
								int yLocation = panel.Location.Y;
								found = true;
							}
						}
					}
				}
			}
			// With 3 pages and index 2, the new page goes in at 3 and becomes current. With index
			// 0, InsertPage(1) puts it right after the current page.
			if (m_scribble.PageIndex == m_scribble.Document.Pages.Count - 1)
			{
				m_scribble.InsertPage(m_scribble.Document.Pages.Count);
				m_scribble.PageIndex = m_scribble.Document.Pages.Count - 1;
			}
			else
			{
				// An empty document with PageIndex -1 already takes the first branch, because
				// Count - 1 is also -1, so this case is reached only for other indexes.
				if (m_scribble.Document.Pages.Count == 0)
				{
					m_scribble.InsertPage(0);
				}
				else
				{
					m_scribble.InsertPage(m_scribble.PageIndex + 1);
				}
			}
			PageCount++;
			if (m_scribble.PageIndex + 1 == PageCount)
			{
				Panel panel = new Panel();
				Panel thumbBox = new Panel();
				Label label = new Label();
				this.AddThumbnail((short)(m_scribble.PageIndex + 1), out panel, out thumbBox, out label);
				try
				{
					addLabelItem(label);
					addPanelItem(panel);
					// bSelected is never changed from true, so the new thumbnail panel is always
					// white.
					panel.BackColor = (bSelected ? Color.White : Color.FromArgb(122, 150, 223));
					panel.MouseUp += new MouseEventHandler(page_Click);
					thumbBox.MouseUp += new MouseEventHandler(page_Click);
					label.MouseUp += new MouseEventHandler(page_Click);
					thumbBox.Paint+= new PaintEventHandler(ThumbNail_Paint);
					
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.ToString());
				}
				updateAllThumbnails(true);
			}
			else
			{
				updateAllThumbnails(true);
			}
			updatePagesStatusBar();
			// Page numbers for changeSelectedPage are 1-based, hence the +1.
			changeSelectedPage(m_scribble.PageIndex + 1, false,true);
			
			if (bUpdateToolBar)
			{
				this.updateUndoRedoSave(false);
			}
			this.setPreviosNextButtons();
		}
	}
}
