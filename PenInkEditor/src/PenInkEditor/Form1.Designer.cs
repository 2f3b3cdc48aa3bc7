using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Agilix.Ink.Recognition;
using Agilix.Ink.Recognition.CoreRecognition;
using TD.SandBar;
using System.Runtime.InteropServices;
using System.IO;
using Agilix.Ink.Filters;
using welleZa;
using System.Timers;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using System.Net.Mail;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using TD.Eyefinder;

namespace PenInkEditor
{
	public partial class Form1 : System.Windows.Forms.Form , IMessageFilter
	{
		#region Form Controls
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.sandBarManager1 = new TD.SandBar.SandBarManager(this.components);
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.toolBarFormatText = new TD.SandBar.ToolBar();
            this.comboBoxItemFonts = new TD.SandBar.ComboBoxItem();
            this.comboBoxItemFontSize = new TD.SandBar.ComboBoxItem();
            this.buttonItemBold = new TD.SandBar.ButtonItem();
            this.buttonItemItalic = new TD.SandBar.ButtonItem();
            this.buttonItemUnderLine = new TD.SandBar.ButtonItem();
            this.dropDownMenuItemTextColor = new TD.SandBar.DropDownMenuItem();
            this.buttonItemLeftJustify = new TD.SandBar.ButtonItem();
            this.buttonItemCenterJustify = new TD.SandBar.ButtonItem();
            this.buttonItemRightJustify = new TD.SandBar.ButtonItem();
            this.buttonItemTextNumbers = new TD.SandBar.ButtonItem();
            this.buttonItemTextBullets = new TD.SandBar.ButtonItem();
            this.buttonItemRecognizeAsText = new TD.SandBar.ButtonItem();
            this.buttonItemFindText = new TD.SandBar.ButtonItem();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.menuItem1 = new TD.SandBar.MenuBarItem();
            this.menuItemNewFile = new TD.SandBar.MenuButtonItem();
            this.menuItemOpen = new TD.SandBar.MenuButtonItem();
            this.menuItemSave = new TD.SandBar.MenuButtonItem();
            this.menuItemSaveAs = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemExport = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemSendasPDF = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemSendFile = new TD.SandBar.MenuButtonItem();
            this.menuItemPrint = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemPrintPreview = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemRecentFiles = new TD.SandBar.MenuButtonItem();
            this.menuItem_Exit = new TD.SandBar.MenuButtonItem();
            this.menuItem2 = new TD.SandBar.MenuBarItem();
            this.menuItemUndo = new TD.SandBar.MenuButtonItem();
            this.menuItemRedo = new TD.SandBar.MenuButtonItem();
            this.menuItemCut = new TD.SandBar.MenuButtonItem();
            this.menuItemCopy = new TD.SandBar.MenuButtonItem();
            this.menuItemPaste = new TD.SandBar.MenuButtonItem();
            this.menuItemDelete = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemFind = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemFindNext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemRotateInk = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemConvertToText = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemInsertPicture = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemInsertHyperLink = new TD.SandBar.MenuButtonItem();
            this.menuBarItem6 = new TD.SandBar.MenuBarItem();
            this.menuButtonItemZoom = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom400 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom200 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom175 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom150 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom125 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom100 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom75 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemZoom50 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemGrid = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemNoneGrid = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemLegalGrid = new TD.SandBar.MenuButtonItem();
            this.menuButtonItem5X5Grid = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemMargin = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemMarginNone = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemMarginLeft = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemMarginRight = new TD.SandBar.MenuButtonItem();
            this.menuButtonToolbars = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemStandard = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemDesign = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemPages = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemFormatText = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemPagesThumbnails = new TD.SandBar.MenuButtonItem();
            this.menuItem3 = new TD.SandBar.MenuBarItem();
            this.menuButtonItemInsertPage = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemDeletePage = new TD.SandBar.MenuButtonItem();
            this.smenuButtonItemSavePageAs = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemPlayData = new TD.SandBar.MenuButtonItem();
            this.menuBarItemTools = new TD.SandBar.MenuBarItem();
            this.menuButtonItemPreferences = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemSelectLanguage = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemSetRecevierPosition = new TD.SandBar.MenuButtonItem();
            this.menuItem4 = new TD.SandBar.MenuBarItem();
            this.menuButtonItemHelp = new TD.SandBar.MenuButtonItem();
            this.menuItemAbout = new TD.SandBar.MenuButtonItem();
            this.contextMenu1 = new TD.SandBar.ContextMenuBarItem();
            this.menuItemContextUndo = new TD.SandBar.MenuButtonItem();
            this.menuItemContextRedo = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemCutContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemCopyContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemPasteContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemDeleteContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemSelectAll = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemConvertToTextContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemInsertPictureContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemInsertHyperLinkContext = new TD.SandBar.MenuButtonItem();
            this.contextMenuBarItem1 = new TD.SandBar.ContextMenuBarItem();
            this.menuButtonItemInsertPageContext = new TD.SandBar.MenuButtonItem();
            this.menuButtonItemDeletePageContext = new TD.SandBar.MenuButtonItem();
            this.toolBarStandard = new TD.SandBar.ToolBar();
            this.buttonNewPage = new TD.SandBar.ButtonItem();
            this.buttonOpenDocument = new TD.SandBar.ButtonItem();
            this.buttonSave = new TD.SandBar.ButtonItem();
            this.buttonEmail = new TD.SandBar.ButtonItem();
            this.buttonPrint = new TD.SandBar.ButtonItem();
            this.buttonCut = new TD.SandBar.ButtonItem();
            this.buttonCopy = new TD.SandBar.ButtonItem();
            this.buttonPaste = new TD.SandBar.ButtonItem();
            this.dropDownMenuUndo = new TD.SandBar.ButtonItem();
            this.dropDownMenuRedo = new TD.SandBar.ButtonItem();
            this.comboBoxZoom = new TD.SandBar.ComboBoxItem();
            this.toolBarDesign = new TD.SandBar.ToolBar();
            this.toolBarButtonPen = new TD.SandBar.DropDownMenuItem();
            this.toolBarButtonMarker = new TD.SandBar.ButtonItem();
            this.dropDownMenuItemColors = new TD.SandBar.DropDownMenuItem();
            this.toolBarButtonEraser = new TD.SandBar.ButtonItem();
            this.buttonItemMouseMode = new TD.SandBar.ButtonItem();
            this.buttonItemShapeRecognizer = new TD.SandBar.ButtonItem();
            this.toolBarPages = new TD.SandBar.ToolBar();
            this.buttonItemRemovePage = new TD.SandBar.ButtonItem();
            this.buttonItemNewPage = new TD.SandBar.ButtonItem();
            this.buttonItemPreviousPage = new TD.SandBar.ButtonItem();
            this.buttonItemNextPage = new TD.SandBar.ButtonItem();
            this.menuButtonItemStandAlone = new TD.SandBar.MenuButtonItem();
            this.toolBarStandAlone = new TD.SandBar.ToolBar();
            this.buttonItemPlay = new TD.SandBar.ButtonItem();
            this.buttonItemStop = new TD.SandBar.ButtonItem();
            this.buttonItemErase = new TD.SandBar.ButtonItem();
            this.statusBar2 = new TD.SandBar.StatusBar();
            this.statusBarItemPages = new TD.SandBar.StatusBarItem();
            this.statusBarItemZoom = new TD.SandBar.StatusBarItem();
            this.statusBarItemConnection = new TD.SandBar.StatusBarItem();
            this.statusBarItemRecognition = new TD.SandBar.StatusBarItem();
            this.menuBarItem1 = new TD.SandBar.MenuBarItem();
            this.menuBarItem2 = new TD.SandBar.MenuBarItem();
            this.menuBarItem3 = new TD.SandBar.MenuBarItem();
            this.menuBarItem4 = new TD.SandBar.MenuBarItem();
            this.menuBarItem5 = new TD.SandBar.MenuBarItem();
            this.sandDockManager1 = new TD.SandDock.SandDockManager();
            this.dockableWindow1 = new TD.SandDock.DockableWindow();
            this.dockContainer1 = new TD.SandDock.DockContainer();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.savePageAsFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openPictureFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.timerEmail = new System.Timers.Timer();
            this.menuButtonItemOfflinePlayDisplayMode = new TD.SandBar.MenuButtonItem();
            this.timerFocus = new System.Windows.Forms.Timer(this.components);
            this.timerFirstLoad = new System.Windows.Forms.Timer(this.components);
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.documentPresentation1 = new TD.Eyefinder.DocumentPresentation();
            this.axTPDFilter1 = new AxTPDFilterLib.AxTPDFilter();
            this.m_scribble = new Agilix.Ink.Scribble.Scribble();
            this.axPellabexX1 = new AxJalvaRex.AxPellabexX();
            this.topSandBarDock.SuspendLayout();
            this.dockContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerEmail)).BeginInit();
            this.documentPresentation1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axTPDFilter1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axPellabexX1)).BeginInit();
            this.SuspendLayout();
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.OwnerForm = this;
            this.sandBarManager1.Renderer = new TD.SandBar.Office2002Renderer();
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Guid = new System.Guid("65aecebd-d8a5-439d-bab5-392c0dd014b9");
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 75);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 410);
            this.leftSandBarDock.TabIndex = 7;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Guid = new System.Guid("139f4f0e-5989-40c9-a725-c2069a49fb7c");
            this.rightSandBarDock.Location = new System.Drawing.Point(856, 75);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 410);
            this.rightSandBarDock.TabIndex = 8;
            // 
            // bottomSandBarDock
            // 
            this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomSandBarDock.Guid = new System.Guid("4e934cf7-686b-4342-83d7-8f1e78910efd");
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 485);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(856, 0);
            this.bottomSandBarDock.TabIndex = 9;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.toolBarFormatText);
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBarDesign);
            this.topSandBarDock.Controls.Add(this.toolBarStandard);
            this.topSandBarDock.Controls.Add(this.toolBarPages);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Guid = new System.Guid("8dec02df-a701-432f-9c11-2c1b6324b526");
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(856, 75);
            this.topSandBarDock.TabIndex = 10;
            // 
            // toolBarFormatText
            // 
            this.toolBarFormatText.DockLine = 2;
            this.toolBarFormatText.Guid = new System.Guid("d9bf665c-d68e-4596-aac4-35a90f5b0097");
            this.toolBarFormatText.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.comboBoxItemFonts,
            this.comboBoxItemFontSize,
            this.buttonItemBold,
            this.buttonItemItalic,
            this.buttonItemUnderLine,
            this.dropDownMenuItemTextColor,
            this.buttonItemLeftJustify,
            this.buttonItemCenterJustify,
            this.buttonItemRightJustify,
            this.buttonItemTextNumbers,
            this.buttonItemTextBullets,
            this.buttonItemRecognizeAsText,
            this.buttonItemFindText});
            this.toolBarFormatText.Location = new System.Drawing.Point(2, 49);
            this.toolBarFormatText.Name = "toolBarFormatText";
            this.toolBarFormatText.Renderer = new TD.SandBar.WhidbeyRenderer();
            this.toolBarFormatText.Size = new System.Drawing.Size(512, 26);
            this.toolBarFormatText.TabIndex = 15;
            this.toolBarFormatText.Text = "Formatting";
            this.toolBarFormatText.VisibleChanged += new System.EventHandler(this.toolBarFormatText_VisibleChanged);
            this.toolBarFormatText.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBarFormatText_ButtonClick);
            // 
            // comboBoxItemFonts
            // 
            this.comboBoxItemFonts.ControlHeight = 21;
            this.comboBoxItemFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxItemFonts.MinimumControlWidth = 130;
            this.comboBoxItemFonts.ToolTipText = "Font";
            // 
            // comboBoxItemFontSize
            // 
            this.comboBoxItemFontSize.ControlHeight = 21;
            this.comboBoxItemFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxItemFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.comboBoxItemFontSize.MinimumControlWidth = 60;
            this.comboBoxItemFontSize.ToolTipText = "Font Size";
            // 
            // buttonItemBold
            // 
            this.buttonItemBold.BeginGroup = true;
            this.buttonItemBold.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemBold.Icon")));
            this.buttonItemBold.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemBold.Image")));
            this.buttonItemBold.ToolTipText = "Bold";
            this.buttonItemBold.Activate += new System.EventHandler(this.buttonItemBold_Activate);
            // 
            // buttonItemItalic
            // 
            this.buttonItemItalic.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemItalic.Icon")));
            this.buttonItemItalic.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemItalic.Image")));
            this.buttonItemItalic.ToolTipText = "Italic";
            this.buttonItemItalic.Activate += new System.EventHandler(this.buttonItemItalic_Activate);
            // 
            // buttonItemUnderLine
            // 
            this.buttonItemUnderLine.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemUnderLine.Icon")));
            this.buttonItemUnderLine.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemUnderLine.Image")));
            this.buttonItemUnderLine.ToolTipText = "Underline";
            this.buttonItemUnderLine.Activate += new System.EventHandler(this.buttonItemUnderLine_Activate);
            // 
            // dropDownMenuItemTextColor
            // 
            this.dropDownMenuItemTextColor.Icon = ((System.Drawing.Icon)(resources.GetObject("dropDownMenuItemTextColor.Icon")));
            this.dropDownMenuItemTextColor.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuItemTextColor.Image")));
            this.dropDownMenuItemTextColor.ToolTipText = "Font Color";
            // 
            // buttonItemLeftJustify
            // 
            this.buttonItemLeftJustify.BeginGroup = true;
            this.buttonItemLeftJustify.Checked = true;
            this.buttonItemLeftJustify.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemLeftJustify.Icon")));
            this.buttonItemLeftJustify.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemLeftJustify.Image")));
            this.buttonItemLeftJustify.ToolTipText = "Align Left";
            this.buttonItemLeftJustify.Activate += new System.EventHandler(this.buttonItemLeftJustify_Activate);
            // 
            // buttonItemCenterJustify
            // 
            this.buttonItemCenterJustify.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemCenterJustify.Icon")));
            this.buttonItemCenterJustify.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemCenterJustify.Image")));
            this.buttonItemCenterJustify.ToolTipText = "Center";
            this.buttonItemCenterJustify.Activate += new System.EventHandler(this.buttonItemCenterJustify_Activate);
            // 
            // buttonItemRightJustify
            // 
            this.buttonItemRightJustify.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemRightJustify.Icon")));
            this.buttonItemRightJustify.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemRightJustify.Image")));
            this.buttonItemRightJustify.ToolTipText = "Align Right";
            this.buttonItemRightJustify.Activate += new System.EventHandler(this.buttonItemRightJustify_Activate);
            // 
            // buttonItemTextNumbers
            // 
            this.buttonItemTextNumbers.BeginGroup = true;
            this.buttonItemTextNumbers.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemTextNumbers.Icon")));
            this.buttonItemTextNumbers.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemTextNumbers.Image")));
            this.buttonItemTextNumbers.ToolTipText = "Numbering";
            this.buttonItemTextNumbers.Activate += new System.EventHandler(this.buttonItemTextNumbers_Activate);
            // 
            // buttonItemTextBullets
            // 
            this.buttonItemTextBullets.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemTextBullets.Icon")));
            this.buttonItemTextBullets.Image = ((System.Drawing.Image)(resources.GetObject("buttonItemTextBullets.Image")));
            this.buttonItemTextBullets.ToolTipText = "Bullets";
            this.buttonItemTextBullets.Activate += new System.EventHandler(this.buttonItemTextBullets_Activate);
            // 
            // buttonItemRecognizeAsText
            // 
            this.buttonItemRecognizeAsText.BeginGroup = true;
            this.buttonItemRecognizeAsText.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemRecognizeAsText.Icon")));
            this.buttonItemRecognizeAsText.ToolTipText = "Convert To Text";
            this.buttonItemRecognizeAsText.Activate += new System.EventHandler(this.buttonItemRecognizeAsText_Activate);
            // 
            // buttonItemFindText
            // 
            this.buttonItemFindText.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemFindText.Icon")));
            this.buttonItemFindText.ToolTipText = "Find ...";
            this.buttonItemFindText.Activate += new System.EventHandler(this.buttonItemFindText_Activate);
            // 
            // menuBar1
            // 
            this.menuBar1.Guid = new System.Guid("fdb8510c-eb23-41bb-809d-56e643b4a280");
            this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItem1,
            this.menuItem2,
            this.menuBarItem6,
            this.menuItem3,
            this.menuBarItemTools,
            this.menuItem4,
            this.contextMenu1,
            this.contextMenuBarItem1});
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.OwnerForm = this;
            this.menuBar1.Renderer = new TD.SandBar.Office2002Renderer();
            this.menuBar1.Size = new System.Drawing.Size(854, 23);
            this.menuBar1.TabIndex = 0;
            this.menuBar1.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.menuBar1_ButtonClick);
            // 
            // menuItem1
            // 
            this.menuItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItemNewFile,
            this.menuItemOpen,
            this.menuItemSave,
            this.menuItemSaveAs,
            this.menuButtonItemExport,
            this.menuButtonItemSendasPDF,
            this.menuButtonItemSendFile,
            this.menuItemPrint,
            this.menuButtonItemPrintPreview,
            this.menuButtonItemRecentFiles,
            this.menuItem_Exit});
            this.menuItem1.Text = "&File";
            // 
            // menuItemNewFile
            // 
            this.menuItemNewFile.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuItemNewFile.Text = "&New";
            this.menuItemNewFile.Activate += new System.EventHandler(this.menuItemNewFile_Activate);
            // 
            // menuItemOpen
            // 
            this.menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuItemOpen.Text = "&Open...";
            this.menuItemOpen.Activate += new System.EventHandler(this.menuItemOpen_Activate);
            // 
            // menuItemSave
            // 
            this.menuItemSave.BeginGroup = true;
            this.menuItemSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuItemSave.Text = "&Save";
            this.menuItemSave.Activate += new System.EventHandler(this.menuItemSave_Activate);
            // 
            // menuItemSaveAs
            // 
            this.menuItemSaveAs.Text = "Save &As...";
            this.menuItemSaveAs.Activate += new System.EventHandler(this.menuItemSaveAs_Activate);
            // 
            // menuButtonItemExport
            // 
            this.menuButtonItemExport.Text = "&Export";
            this.menuButtonItemExport.Activate += new System.EventHandler(this.menuButtonItemExport_Activate);
            // 
            // menuButtonItemSendasPDF
            // 
            this.menuButtonItemSendasPDF.Text = "E&mail As PDF";
            this.menuButtonItemSendasPDF.Activate += new System.EventHandler(this.menuButtonItemSendasPDF_Activate);
            // 
            // menuButtonItemSendFile
            // 
            this.menuButtonItemSendFile.Enabled = false;
            this.menuButtonItemSendFile.Text = "Send File";
            this.menuButtonItemSendFile.Visible = false;
            this.menuButtonItemSendFile.Activate += new System.EventHandler(this.menuButtonItemSendFile_Activate);
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.BeginGroup = true;
            this.menuItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuItemPrint.Text = "&Print...";
            this.menuItemPrint.Activate += new System.EventHandler(this.menuItemPrint_Activate);
            // 
            // menuButtonItemPrintPreview
            // 
            this.menuButtonItemPrintPreview.Enabled = false;
            this.menuButtonItemPrintPreview.Text = "Print Preview";
            this.menuButtonItemPrintPreview.Visible = false;
            // 
            // menuButtonItemRecentFiles
            // 
            this.menuButtonItemRecentFiles.BeginGroup = true;
            this.menuButtonItemRecentFiles.Text = "&Recent Files";
            // 
            // menuItem_Exit
            // 
            this.menuItem_Exit.BeginGroup = true;
            this.menuItem_Exit.Text = "E&xit";
            this.menuItem_Exit.Activate += new System.EventHandler(this.menuItem_Exit_Activate);
            // 
            // menuItem2
            // 
            this.menuItem2.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItemUndo,
            this.menuItemRedo,
            this.menuItemCut,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItemDelete,
            this.menuButtonItemFind,
            this.menuButtonItemFindNext,
            this.menuButtonItemRotateInk,
            this.menuButtonItemConvertToText,
            this.menuButtonItemInsertPicture,
            this.menuButtonItemInsertHyperLink});
            this.menuItem2.Text = "&Edit";
            this.menuItem2.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuItem2_BeforePopup);
            // 
            // menuItemUndo
            // 
            this.menuItemUndo.Enabled = false;
            this.menuItemUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuItemUndo.Text = "Undo";
            this.menuItemUndo.Activate += new System.EventHandler(this.menuItemUndo_Activate);
            // 
            // menuItemRedo
            // 
            this.menuItemRedo.Enabled = false;
            this.menuItemRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.menuItemRedo.Text = "Redo";
            this.menuItemRedo.Activate += new System.EventHandler(this.menuItemRedo_Activate);
            // 
            // menuItemCut
            // 
            this.menuItemCut.BeginGroup = true;
            this.menuItemCut.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuItemCut.Text = "Cut";
            this.menuItemCut.Activate += new System.EventHandler(this.menuItemCut_Activate);
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemCopy.Text = "Copy";
            this.menuItemCopy.Activate += new System.EventHandler(this.menuItemCopy_Activate);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuItemPaste.Text = "Paste";
            this.menuItemPaste.Activate += new System.EventHandler(this.menuItemPaste_Activate);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Text = "Delete";
            this.menuItemDelete.Activate += new System.EventHandler(this.menuItemDelete_Activate);
            // 
            // menuButtonItemFind
            // 
            this.menuButtonItemFind.BeginGroup = true;
            this.menuButtonItemFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.menuButtonItemFind.Text = "Find...";
            this.menuButtonItemFind.Activate += new System.EventHandler(this.menuButtonItemFind_Activate);
            // 
            // menuButtonItemFindNext
            // 
            this.menuButtonItemFindNext.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.menuButtonItemFindNext.Text = "Find Next";
            this.menuButtonItemFindNext.Activate += new System.EventHandler(this.menuButtonItemFindNext_Activate);
            // 
            // menuButtonItemRotateInk
            // 
            this.menuButtonItemRotateInk.BeginGroup = true;
            this.menuButtonItemRotateInk.Text = "&Rotate Ink";
            this.menuButtonItemRotateInk.Activate += new System.EventHandler(this.menuButtonItemRotateInk_Activate);
            // 
            // menuButtonItemConvertToText
            // 
            this.menuButtonItemConvertToText.Text = "Convert To &Text";
            this.menuButtonItemConvertToText.Activate += new System.EventHandler(this.menuButtonItemConvertToText_Activate);
            // 
            // menuButtonItemInsertPicture
            // 
            this.menuButtonItemInsertPicture.BeginGroup = true;
            this.menuButtonItemInsertPicture.Text = "&Insert Picture";
            this.menuButtonItemInsertPicture.Activate += new System.EventHandler(this.menuButtonItemInsertPicture_Activate);
            // 
            // menuButtonItemInsertHyperLink
            // 
            this.menuButtonItemInsertHyperLink.Text = "Insert &Hyperlink";
            this.menuButtonItemInsertHyperLink.Activate += new System.EventHandler(this.menuButtonItemInsertHyperLink_Activate);
            // 
            // menuBarItem6
            // 
            this.menuBarItem6.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemZoom,
            this.menuButtonItemGrid,
            this.menuButtonItemMargin,
            this.menuButtonToolbars,
            this.menuButtonItemPagesThumbnails});
            this.menuBarItem6.Text = "&View";
            // 
            // menuButtonItemZoom
            // 
            this.menuButtonItemZoom.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemZoom400,
            this.menuButtonItemZoom200,
            this.menuButtonItemZoom175,
            this.menuButtonItemZoom150,
            this.menuButtonItemZoom125,
            this.menuButtonItemZoom100,
            this.menuButtonItemZoom75,
            this.menuButtonItemZoom50});
            this.menuButtonItemZoom.Text = "Zoom";
            // 
            // menuButtonItemZoom400
            // 
            this.menuButtonItemZoom400.Text = "400%";
            this.menuButtonItemZoom400.Activate += new System.EventHandler(this.menuButtonItemZoom400_Activate);
            // 
            // menuButtonItemZoom200
            // 
            this.menuButtonItemZoom200.Text = "200%";
            this.menuButtonItemZoom200.Activate += new System.EventHandler(this.menuButtonItemZoom200_Activate);
            // 
            // menuButtonItemZoom175
            // 
            this.menuButtonItemZoom175.Text = "175%";
            this.menuButtonItemZoom175.Activate += new System.EventHandler(this.menuButtonItemZoom175_Activate);
            // 
            // menuButtonItemZoom150
            // 
            this.menuButtonItemZoom150.Text = "150%";
            this.menuButtonItemZoom150.Activate += new System.EventHandler(this.menuButtonItemZoom150_Activate);
            // 
            // menuButtonItemZoom125
            // 
            this.menuButtonItemZoom125.Text = "125%";
            this.menuButtonItemZoom125.Activate += new System.EventHandler(this.menuButtonItemZoom125_Activate);
            // 
            // menuButtonItemZoom100
            // 
            this.menuButtonItemZoom100.Text = "100%";
            this.menuButtonItemZoom100.Activate += new System.EventHandler(this.menuButtonItemZoom100_Activate);
            // 
            // menuButtonItemZoom75
            // 
            this.menuButtonItemZoom75.Text = "75%";
            this.menuButtonItemZoom75.Activate += new System.EventHandler(this.menuButtonItemZoom75_Activate);
            // 
            // menuButtonItemZoom50
            // 
            this.menuButtonItemZoom50.Text = "50%";
            this.menuButtonItemZoom50.Activate += new System.EventHandler(this.menuButtonItemZoom50_Activate);
            // 
            // menuButtonItemGrid
            // 
            this.menuButtonItemGrid.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemNoneGrid,
            this.menuButtonItemLegalGrid,
            this.menuButtonItem5X5Grid});
            this.menuButtonItemGrid.Text = "Grid";
            // 
            // menuButtonItemNoneGrid
            // 
            this.menuButtonItemNoneGrid.Text = "None";
            this.menuButtonItemNoneGrid.Activate += new System.EventHandler(this.menuButtonItemNoneGrid_Activate);
            // 
            // menuButtonItemLegalGrid
            // 
            this.menuButtonItemLegalGrid.Text = "Legal";
            this.menuButtonItemLegalGrid.Activate += new System.EventHandler(this.menuButtonItemLegalGrid_Activate);
            // 
            // menuButtonItem5X5Grid
            // 
            this.menuButtonItem5X5Grid.Text = "5X5";
            this.menuButtonItem5X5Grid.Activate += new System.EventHandler(this.menuButtonItem5X5Grid_Activate);
            // 
            // menuButtonItemMargin
            // 
            this.menuButtonItemMargin.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemMarginNone,
            this.menuButtonItemMarginLeft,
            this.menuButtonItemMarginRight});
            this.menuButtonItemMargin.Text = "Margin";
            // 
            // menuButtonItemMarginNone
            // 
            this.menuButtonItemMarginNone.Text = "None";
            this.menuButtonItemMarginNone.Activate += new System.EventHandler(this.menuButtonItemMarginNone_Activate);
            // 
            // menuButtonItemMarginLeft
            // 
            this.menuButtonItemMarginLeft.Text = "Left";
            this.menuButtonItemMarginLeft.Activate += new System.EventHandler(this.menuButtonItemMarginLeft_Activate);
            // 
            // menuButtonItemMarginRight
            // 
            this.menuButtonItemMarginRight.Text = "Right";
            this.menuButtonItemMarginRight.Activate += new System.EventHandler(this.menuButtonItemMarginRight_Activate);
            // 
            // menuButtonToolbars
            // 
            this.menuButtonToolbars.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemStandard,
            this.menuButtonItemDesign,
            this.menuButtonItemPages,
            this.menuButtonItemFormatText});
            this.menuButtonToolbars.Text = "Toolbars";
            // 
            // menuButtonItemStandard
            // 
            this.menuButtonItemStandard.Checked = true;
            this.menuButtonItemStandard.Text = "Standard";
            this.menuButtonItemStandard.Activate += new System.EventHandler(this.menuButtonItemStandard_Activate);
            // 
            // menuButtonItemDesign
            // 
            this.menuButtonItemDesign.Checked = true;
            this.menuButtonItemDesign.Text = "Design";
            this.menuButtonItemDesign.Activate += new System.EventHandler(this.menuButtonItemDesign_Activate);
            // 
            // menuButtonItemPages
            // 
            this.menuButtonItemPages.Checked = true;
            this.menuButtonItemPages.Text = "Pages";
            this.menuButtonItemPages.Activate += new System.EventHandler(this.menuButtonItemPages_Activate);
            // 
            // menuButtonItemFormatText
            // 
            this.menuButtonItemFormatText.Checked = true;
            this.menuButtonItemFormatText.Text = "Formatting";
            this.menuButtonItemFormatText.Activate += new System.EventHandler(this.menuButtonItemFormatText_Activate);
            // 
            // menuButtonItemPagesThumbnails
            // 
            this.menuButtonItemPagesThumbnails.Checked = true;
            this.menuButtonItemPagesThumbnails.Text = "Pages Thumbnails";
            this.menuButtonItemPagesThumbnails.Activate += new System.EventHandler(this.menuButtonItemPagesThumbnails_Activate);
            // 
            // menuItem3
            // 
            this.menuItem3.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemInsertPage,
            this.menuButtonItemDeletePage,
            this.smenuButtonItemSavePageAs,
            this.menuButtonItemPlayData});
            this.menuItem3.Text = "&Page";
            this.menuItem3.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuItem3_BeforePopup);
            // 
            // menuButtonItemInsertPage
            // 
            this.menuButtonItemInsertPage.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.menuButtonItemInsertPage.Text = "&Insert Page";
            this.menuButtonItemInsertPage.Activate += new System.EventHandler(this.menuButtonItemInsertPage_Activate);
            // 
            // menuButtonItemDeletePage
            // 
            this.menuButtonItemDeletePage.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.menuButtonItemDeletePage.Text = "&Delete Page";
            this.menuButtonItemDeletePage.Activate += new System.EventHandler(this.menuButtonItemDeletePage_Activate);
            // 
            // smenuButtonItemSavePageAs
            // 
            this.smenuButtonItemSavePageAs.BeginGroup = true;
            this.smenuButtonItemSavePageAs.Text = "&Save Page As";
            this.smenuButtonItemSavePageAs.Activate += new System.EventHandler(this.smenuButtonItemSavePageAs_Activate);
            // 
            // menuButtonItemPlayData
            // 
            this.menuButtonItemPlayData.BeginGroup = true;
            this.menuButtonItemPlayData.Enabled = false;
            this.menuButtonItemPlayData.Text = "Play &Data";
            this.menuButtonItemPlayData.Activate += new System.EventHandler(this.menuButtonItemPlayData_Activate);
            // 
            // menuBarItemTools
            // 
            this.menuBarItemTools.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemPreferences,
            this.menuButtonItemSelectLanguage,
            this.menuButtonItemSetRecevierPosition});
            this.menuBarItemTools.Text = "&Tools";
            // 
            // menuButtonItemPreferences
            // 
            this.menuButtonItemPreferences.Text = "&Preferences";
            this.menuButtonItemPreferences.Activate += new System.EventHandler(this.menuButtonItemPreferences_Activate);
            // 
            // menuButtonItemSelectLanguage
            // 
            this.menuButtonItemSelectLanguage.Text = "&Select Language";
            // 
            // menuButtonItemSetRecevierPosition
            // 
            this.menuButtonItemSetRecevierPosition.Text = "Set Receiver Position";
            this.menuButtonItemSetRecevierPosition.Activate += new System.EventHandler(this.menuButtonItemSetRecevierPosition_Activate);
            // 
            // menuItem4
            // 
            this.menuItem4.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemHelp,
            this.menuItemAbout});
            this.menuItem4.Text = "&Help";
            this.menuItem4.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.menuItem4_BeforePopup);
            // 
            // menuButtonItemHelp
            // 
            this.menuButtonItemHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.menuButtonItemHelp.Text = "&Help Contents";
            this.menuButtonItemHelp.Activate += new System.EventHandler(this.menuButtonItemHelp_Activate);
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.BeginGroup = true;
            this.menuItemAbout.Text = "&About...";
            this.menuItemAbout.Activate += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuItemContextUndo,
            this.menuItemContextRedo,
            this.menuButtonItemCutContext,
            this.menuButtonItemCopyContext,
            this.menuButtonItemPasteContext,
            this.menuButtonItemDeleteContext,
            this.menuButtonItemSelectAll,
            this.menuButtonItemConvertToTextContext,
            this.menuButtonItemInsertPictureContext,
            this.menuButtonItemInsertHyperLinkContext});
            this.contextMenu1.Text = "(contextMenu1)";
            this.contextMenu1.Activate += new System.EventHandler(this.contextMenu1_Activate);
            this.contextMenu1.BeforePopup += new TD.SandBar.MenuItemBase.BeforePopupEventHandler(this.contextMenu1_BeforePopup);
            // 
            // menuItemContextUndo
            // 
            this.menuItemContextUndo.Enabled = false;
            this.menuItemContextUndo.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
            this.menuItemContextUndo.Text = "Undo";
            this.menuItemContextUndo.Activate += new System.EventHandler(this.menuItemContextUndo_Activate);
            // 
            // menuItemContextRedo
            // 
            this.menuItemContextRedo.Enabled = false;
            this.menuItemContextRedo.Shortcut = System.Windows.Forms.Shortcut.CtrlY;
            this.menuItemContextRedo.Text = "Redo";
            this.menuItemContextRedo.Activate += new System.EventHandler(this.menuItemContextRedo_Activate);
            // 
            // menuButtonItemCutContext
            // 
            this.menuButtonItemCutContext.BeginGroup = true;
            this.menuButtonItemCutContext.Enabled = false;
            this.menuButtonItemCutContext.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
            this.menuButtonItemCutContext.Text = "Cut";
            this.menuButtonItemCutContext.Activate += new System.EventHandler(this.menuButtonItemCutContext_Activate);
            // 
            // menuButtonItemCopyContext
            // 
            this.menuButtonItemCopyContext.Enabled = false;
            this.menuButtonItemCopyContext.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuButtonItemCopyContext.Text = "Copy";
            this.menuButtonItemCopyContext.Activate += new System.EventHandler(this.menuButtonItemCopyContext_Activate);
            // 
            // menuButtonItemPasteContext
            // 
            this.menuButtonItemPasteContext.Enabled = false;
            this.menuButtonItemPasteContext.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.menuButtonItemPasteContext.Text = "Paste";
            this.menuButtonItemPasteContext.Activate += new System.EventHandler(this.Paste_Activate);
            // 
            // menuButtonItemDeleteContext
            // 
            this.menuButtonItemDeleteContext.Text = "Delete";
            this.menuButtonItemDeleteContext.Activate += new System.EventHandler(this.menuButtonItemDeleteContext_Activate);
            // 
            // menuButtonItemSelectAll
            // 
            this.menuButtonItemSelectAll.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuButtonItemSelectAll.Text = "Select All";
            this.menuButtonItemSelectAll.Activate += new System.EventHandler(this.menuButtonItemSelectAll_Activate);
            // 
            // menuButtonItemConvertToTextContext
            // 
            this.menuButtonItemConvertToTextContext.BeginGroup = true;
            this.menuButtonItemConvertToTextContext.Text = "Convert To Text";
            this.menuButtonItemConvertToTextContext.Activate += new System.EventHandler(this.menuButtonItemConvertToTextContext_Activate);
            // 
            // menuButtonItemInsertPictureContext
            // 
            this.menuButtonItemInsertPictureContext.BeginGroup = true;
            this.menuButtonItemInsertPictureContext.Text = "Insert Picture";
            this.menuButtonItemInsertPictureContext.Activate += new System.EventHandler(this.menuButtonItemInsertPictureContext_Activate);
            // 
            // menuButtonItemInsertHyperLinkContext
            // 
            this.menuButtonItemInsertHyperLinkContext.Text = "Insert Hyperlink";
            this.menuButtonItemInsertHyperLinkContext.Activate += new System.EventHandler(this.menuButtonItemInsertHyperLinkContext_Activate);
            // 
            // contextMenuBarItem1
            // 
            this.contextMenuBarItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuButtonItemInsertPageContext,
            this.menuButtonItemDeletePageContext});
            // 
            // menuButtonItemInsertPageContext
            // 
            this.menuButtonItemInsertPageContext.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.menuButtonItemInsertPageContext.Text = "Insert Page";
            this.menuButtonItemInsertPageContext.Activate += new System.EventHandler(this.menuButtonItemInsertPageContext_Activate);
            // 
            // menuButtonItemDeletePageContext
            // 
            this.menuButtonItemDeletePageContext.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.menuButtonItemDeletePageContext.Text = "Delete Page";
            this.menuButtonItemDeletePageContext.Activate += new System.EventHandler(this.menuButtonItemDeletePageContext_Activate);
            // 
            // toolBarStandard
            // 
            this.toolBarStandard.DockLine = 1;
            this.toolBarStandard.Guid = new System.Guid("ed9f58af-3894-46ce-915d-3931cdfcb1c8");
            this.toolBarStandard.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.buttonNewPage,
            this.buttonOpenDocument,
            this.buttonSave,
            this.buttonEmail,
            this.buttonPrint,
            this.buttonCut,
            this.buttonCopy,
            this.buttonPaste,
            this.dropDownMenuUndo,
            this.dropDownMenuRedo,
            this.comboBoxZoom});
            this.toolBarStandard.Location = new System.Drawing.Point(127, 23);
            this.toolBarStandard.Name = "toolBarStandard";
            this.toolBarStandard.Renderer = new TD.SandBar.WhidbeyRenderer();
            this.toolBarStandard.Size = new System.Drawing.Size(365, 26);
            this.toolBarStandard.TabIndex = 12;
            this.toolBarStandard.Text = "Standard";
            this.toolBarStandard.VisibleChanged += new System.EventHandler(this.toolBarStandard_VisibleChanged);
            // 
            // buttonNewPage
            // 
            this.buttonNewPage.Image = ((System.Drawing.Image)(resources.GetObject("buttonNewPage.Image")));
            this.buttonNewPage.ToolTipText = "New Blank Document";
            this.buttonNewPage.Activate += new System.EventHandler(this.buttonNewPage_Activate);
            // 
            // buttonOpenDocument
            // 
            this.buttonOpenDocument.Image = ((System.Drawing.Image)(resources.GetObject("buttonOpenDocument.Image")));
            this.buttonOpenDocument.ToolTipText = "Open";
            this.buttonOpenDocument.Activate += new System.EventHandler(this.buttonOpenDocument_Activate);
            // 
            // buttonSave
            // 
            this.buttonSave.Enabled = false;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ToolTipText = "Save";
            this.buttonSave.Activate += new System.EventHandler(this.buttonSave_Activate);
            // 
            // buttonEmail
            // 
            this.buttonEmail.Image = ((System.Drawing.Image)(resources.GetObject("buttonEmail.Image")));
            this.buttonEmail.ItemImportance = TD.SandBar.ItemImportance.Infrequent;
            this.buttonEmail.ToolTipText = "E-mail";
            this.buttonEmail.Activate += new System.EventHandler(this.buttonEmail_Activate);
            // 
            // buttonPrint
            // 
            this.buttonPrint.BeginGroup = true;
            this.buttonPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrint.Image")));
            this.buttonPrint.ToolTipText = "Print";
            this.buttonPrint.Activate += new System.EventHandler(this.buttonPrint_Activate);
            // 
            // buttonCut
            // 
            this.buttonCut.BeginGroup = true;
            this.buttonCut.Enabled = false;
            this.buttonCut.Image = ((System.Drawing.Image)(resources.GetObject("buttonCut.Image")));
            this.buttonCut.ToolTipText = "Cut";
            this.buttonCut.Activate += new System.EventHandler(this.buttonCut_Activate);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Enabled = false;
            this.buttonCopy.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopy.Image")));
            this.buttonCopy.ToolTipText = "Copy";
            this.buttonCopy.Activate += new System.EventHandler(this.buttonCopy_Activate);
            // 
            // buttonPaste
            // 
            this.buttonPaste.Enabled = false;
            this.buttonPaste.Image = ((System.Drawing.Image)(resources.GetObject("buttonPaste.Image")));
            this.buttonPaste.ToolTipText = "Paste";
            this.buttonPaste.Activate += new System.EventHandler(this.buttonPaste_Activate);
            // 
            // dropDownMenuUndo
            // 
            this.dropDownMenuUndo.BeginGroup = true;
            this.dropDownMenuUndo.Enabled = false;
            this.dropDownMenuUndo.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuUndo.Image")));
            this.dropDownMenuUndo.ToolTipText = "Undo";
            this.dropDownMenuUndo.Activate += new System.EventHandler(this.dropDownMenuUndo_Activate);
            // 
            // dropDownMenuRedo
            // 
            this.dropDownMenuRedo.Enabled = false;
            this.dropDownMenuRedo.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuRedo.Image")));
            this.dropDownMenuRedo.ToolTipText = "Redo";
            this.dropDownMenuRedo.Activate += new System.EventHandler(this.dropDownMenuRedo_Activate);
            // 
            // comboBoxZoom
            // 
            this.comboBoxZoom.BeginGroup = true;
            this.comboBoxZoom.ControlHeight = 21;
            this.comboBoxZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZoom.Items.AddRange(new object[] {
            "400%",
            "200%",
            "175%",
            "150%",
            "125%",
            "100%",
            "75%",
            "50%"});
            this.comboBoxZoom.MinimumControlWidth = 80;
            this.comboBoxZoom.ToolTipText = "Zoom";
            // 
            // toolBarDesign
            // 
            this.toolBarDesign.DockLine = 1;
            this.toolBarDesign.Guid = new System.Guid("ecd2c701-545a-4c1e-99ff-03ddce109c7c");
            this.toolBarDesign.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.toolBarButtonPen,
            this.toolBarButtonMarker,
            this.dropDownMenuItemColors,
            this.toolBarButtonEraser,
            this.buttonItemMouseMode,
            this.buttonItemShapeRecognizer});
            this.toolBarDesign.Location = new System.Drawing.Point(494, 23);
            this.toolBarDesign.MenuAnimation = TD.SandBar.TopLevelMenuItemBase.MenuAnimation.Slide;
            this.toolBarDesign.Name = "toolBarDesign";
            this.toolBarDesign.Renderer = new TD.SandBar.Office2007Renderer();
            this.toolBarDesign.Size = new System.Drawing.Size(191, 26);
            this.toolBarDesign.TabIndex = 1;
            this.toolBarDesign.Text = "Design";
            this.toolBarDesign.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
            this.toolBarDesign.VisibleChanged += new System.EventHandler(this.toolBarDesign_VisibleChanged);
            // 
            // toolBarButtonPen
            // 
            this.toolBarButtonPen.Icon = ((System.Drawing.Icon)(resources.GetObject("toolBarButtonPen.Icon")));
            this.toolBarButtonPen.ImageIndex = 0;
            this.toolBarButtonPen.ToolTipText = "Pen";
            this.toolBarButtonPen.Activate += new System.EventHandler(this.toolBarButtonPen_Activate);
            // 
            // toolBarButtonMarker
            // 
            this.toolBarButtonMarker.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonMarker.Image")));
            this.toolBarButtonMarker.ImageIndex = 1;
            this.toolBarButtonMarker.ToolTipText = "Marker";
            this.toolBarButtonMarker.Activate += new System.EventHandler(this.toolBarButtonMarker_Activate);
            // 
            // dropDownMenuItemColors
            // 
            this.dropDownMenuItemColors.Image = ((System.Drawing.Image)(resources.GetObject("dropDownMenuItemColors.Image")));
            this.dropDownMenuItemColors.ToolTipText = "Color";
            // 
            // toolBarButtonEraser
            // 
            this.toolBarButtonEraser.BeginGroup = true;
            this.toolBarButtonEraser.Image = ((System.Drawing.Image)(resources.GetObject("toolBarButtonEraser.Image")));
            this.toolBarButtonEraser.ImageIndex = 2;
            this.toolBarButtonEraser.ToolTipText = "Eraser";
            this.toolBarButtonEraser.Activate += new System.EventHandler(this.toolBarButtonEraser_Activate);
            // 
            // buttonItemMouseMode
            // 
            this.buttonItemMouseMode.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemMouseMode.Icon")));
            this.buttonItemMouseMode.ToolTipText = "Edit";
            this.buttonItemMouseMode.Activate += new System.EventHandler(this.buttonItemMouseMode_Activate);
            // 
            // buttonItemShapeRecognizer
            // 
            this.buttonItemShapeRecognizer.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemShapeRecognizer.Icon")));
            this.buttonItemShapeRecognizer.ToolTipText = "Shape Recognizer";
            this.buttonItemShapeRecognizer.Activate += new System.EventHandler(this.buttonItemShapeRecognizer_Activate);
            // 
            // toolBarPages
            // 
            this.toolBarPages.DockLine = 1;
            this.toolBarPages.Guid = new System.Guid("30cd2eba-3d0c-4c08-9c3f-e844a8c30ab6");
            this.toolBarPages.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.buttonItemRemovePage,
            this.buttonItemNewPage,
            this.buttonItemPreviousPage,
            this.buttonItemNextPage});
            this.toolBarPages.Location = new System.Drawing.Point(2, 23);
            this.toolBarPages.Name = "toolBarPages";
            this.toolBarPages.Renderer = new TD.SandBar.WhidbeyRenderer();
            this.toolBarPages.Size = new System.Drawing.Size(123, 26);
            this.toolBarPages.TabIndex = 13;
            this.toolBarPages.Text = "Pages";
            this.toolBarPages.VisibleChanged += new System.EventHandler(this.toolBarPages_VisibleChanged);
            this.toolBarPages.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.toolBarPages_ButtonClick);
            // 
            // buttonItemRemovePage
            // 
            this.buttonItemRemovePage.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemRemovePage.Icon")));
            this.buttonItemRemovePage.ToolTipText = "Delete Page";
            this.buttonItemRemovePage.Activate += new System.EventHandler(this.buttonItemRemovePage_Activate);
            // 
            // buttonItemNewPage
            // 
            this.buttonItemNewPage.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemNewPage.Icon")));
            this.buttonItemNewPage.ToolTipText = "Insert Page";
            this.buttonItemNewPage.Activate += new System.EventHandler(this.buttonItemNewPage_Activate);
            // 
            // buttonItemPreviousPage
            // 
            this.buttonItemPreviousPage.BeginGroup = true;
            this.buttonItemPreviousPage.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemPreviousPage.Icon")));
            this.buttonItemPreviousPage.ToolTipText = "Previous Page";
            this.buttonItemPreviousPage.Activate += new System.EventHandler(this.buttonItemPreviousPage_Activate);
            // 
            // buttonItemNextPage
            // 
            this.buttonItemNextPage.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemNextPage.Icon")));
            this.buttonItemNextPage.ToolTipText = "Next Page";
            this.buttonItemNextPage.Activate += new System.EventHandler(this.buttonItemNextPage_Activate);
            // 
            // menuButtonItemStandAlone
            // 
            this.menuButtonItemStandAlone.Checked = true;
            this.menuButtonItemStandAlone.Text = "Stand Alone";
            this.menuButtonItemStandAlone.Activate += new System.EventHandler(this.menuButtonItemStandAlone_Activate);
            // 
            // toolBarStandAlone
            // 
            this.toolBarStandAlone.DockLine = 1;
            this.toolBarStandAlone.Guid = new System.Guid("bd41358a-60a7-4b23-9798-e9cc9dfe437e");
            this.toolBarStandAlone.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.buttonItemPlay,
            this.buttonItemStop,
            this.buttonItemErase});
            this.toolBarStandAlone.Location = new System.Drawing.Point(127, 23);
            this.toolBarStandAlone.Name = "toolBarStandAlone";
            this.toolBarStandAlone.Size = new System.Drawing.Size(93, 26);
            this.toolBarStandAlone.TabIndex = 14;
            this.toolBarStandAlone.Text = "Stand Alone";
            // 
            // buttonItemPlay
            // 
            this.buttonItemPlay.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemPlay.Icon")));
            this.buttonItemPlay.ToolTipText = "Play";
            // 
            // buttonItemStop
            // 
            this.buttonItemStop.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemStop.Icon")));
            this.buttonItemStop.ToolTipText = "Stop";
            // 
            // buttonItemErase
            // 
            this.buttonItemErase.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItemErase.Icon")));
            this.buttonItemErase.ToolTipText = "Erase";
            // 
            // statusBar2
            // 
            this.statusBar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar2.Guid = new System.Guid("f185cb68-3e25-44ea-a6f8-502493302b29");
            this.statusBar2.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.statusBarItemPages,
            this.statusBarItemZoom,
            this.statusBarItemConnection,
            this.statusBarItemRecognition});
            this.statusBar2.Location = new System.Drawing.Point(0, 485);
            this.statusBar2.Name = "statusBar2";
            this.statusBar2.OwnerForm = this;
            this.statusBar2.Size = new System.Drawing.Size(856, 19);
            this.statusBar2.TabIndex = 11;
            this.statusBar2.Text = "statusBar2";
            // 
            // statusBarItemPages
            // 
            this.statusBarItemPages.Text = "Page 1/1";
            // 
            // statusBarItemZoom
            // 
            this.statusBarItemZoom.Text = "Zoom 100%";
            // 
            // statusBarItemConnection
            // 
            this.statusBarItemConnection.Stretch = true;
            this.statusBarItemConnection.Visible = false;
            this.statusBarItemConnection.Activate += new System.EventHandler(this.statusBarItemConnection_Activate);
            // 
            // statusBarItemRecognition
            // 
            this.statusBarItemRecognition.Text = "";
            this.statusBarItemRecognition.Activate += new System.EventHandler(this.statusBarItemRecognition_Activate);
            // 
            // menuBarItem1
            // 
            this.menuBarItem1.Text = "&File";
            // 
            // menuBarItem2
            // 
            this.menuBarItem2.Text = "&Edit";
            // 
            // menuBarItem3
            // 
            this.menuBarItem3.Text = "&View";
            // 
            // menuBarItem4
            // 
            this.menuBarItem4.MdiWindowList = true;
            this.menuBarItem4.Text = "&Window";
            // 
            // menuBarItem5
            // 
            this.menuBarItem5.Text = "&Help";
            // 
            // sandDockManager1
            // 
            this.sandDockManager1.DockSystemContainer = this;
            this.sandDockManager1.OwnerForm = this;
            // 
            // dockableWindow1
            // 
            this.dockableWindow1.AllowFloat = false;
            this.dockableWindow1.AutoScroll = true;
            this.dockableWindow1.BackColor = System.Drawing.Color.White;
            this.dockableWindow1.Guid = new System.Guid("9bb1d03c-e6f9-4036-a43f-76d3b9a70129");
            this.dockableWindow1.Location = new System.Drawing.Point(0, 18);
            this.dockableWindow1.Name = "dockableWindow1";
            this.dockableWindow1.ShowOptions = false;
            this.dockableWindow1.Size = new System.Drawing.Size(146, 368);
            this.dockableWindow1.TabIndex = 0;
            this.dockableWindow1.Text = "Pages";
            this.dockableWindow1.Closing += new TD.SandDock.DockControlClosingEventHandler(this.dockableWindow1_Closing);
            this.dockableWindow1.Resize += new System.EventHandler(this.dockableWindow1_Resize);
            this.dockableWindow1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dockableWindow1_KeyDown);
            // 
            // dockContainer1
            // 
            this.dockContainer1.Controls.Add(this.dockableWindow1);
            this.dockContainer1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockContainer1.LayoutSystem = new TD.SandDock.SplitLayoutSystem(146, 410, System.Windows.Forms.Orientation.Horizontal, new TD.SandDock.LayoutSystemBase[] {
            new TD.SandDock.ControlLayoutSystem(146, 410, new TD.SandDock.DockControl[] {
            this.dockableWindow1}, this.dockableWindow1)});
            this.dockContainer1.Location = new System.Drawing.Point(0, 75);
            this.dockContainer1.Manager = this.sandDockManager1;
            this.dockContainer1.Name = "dockContainer1";
            this.dockContainer1.Size = new System.Drawing.Size(150, 410);
            this.dockContainer1.TabIndex = 15;
            // 
            // timerEmail
            // 
            this.timerEmail.Interval = 20D;
            this.timerEmail.SynchronizingObject = this;
            this.timerEmail.Elapsed += new System.Timers.ElapsedEventHandler(this.timerEmail_Elapsed);
            // 
            // menuButtonItemOfflinePlayDisplayMode
            // 
            this.menuButtonItemOfflinePlayDisplayMode.Text = "Offline -  Play Mode";
            this.menuButtonItemOfflinePlayDisplayMode.Activate += new System.EventHandler(this.menuButtonItemOfflinePlayDisplayMode_Activate);
            // 
            // timerFocus
            // 
            this.timerFocus.Interval = 200;
            this.timerFocus.Tick += new System.EventHandler(this.timerFocus_Tick);
            // 
            // timerFirstLoad
            // 
            this.timerFirstLoad.Interval = 250;
            this.timerFirstLoad.Tick += new System.EventHandler(this.timerFirstLoad_Tick);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.LargeChange = 5;
            this.hScrollBar1.Location = new System.Drawing.Point(3, 390);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(683, 17);
            this.hScrollBar1.SmallChange = 5;
            this.hScrollBar1.TabIndex = 6;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.LargeChange = 5;
            this.vScrollBar1.Location = new System.Drawing.Point(686, 3);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 404);
            this.vScrollBar1.SmallChange = 5;
            this.vScrollBar1.TabIndex = 5;
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            this.vScrollBar1.SizeChanged += new System.EventHandler(this.vScrollBar1_SizeChanged);
            // 
            // documentPresentation1
            // 
            this.documentPresentation1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.documentPresentation1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.documentPresentation1.BorderSize = 1;
            this.documentPresentation1.Controls.Add(this.hScrollBar1);
            this.documentPresentation1.Controls.Add(this.vScrollBar1);
            this.documentPresentation1.Controls.Add(this.axTPDFilter1);
            this.documentPresentation1.Controls.Add(this.m_scribble);
            this.documentPresentation1.Controls.Add(this.axPellabexX1);
            this.documentPresentation1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentPresentation1.InactiveInnerBorderColor = System.Drawing.SystemColors.ControlDark;
            this.documentPresentation1.Location = new System.Drawing.Point(150, 75);
            this.documentPresentation1.Name = "documentPresentation1";
            this.documentPresentation1.Size = new System.Drawing.Size(706, 410);
            this.documentPresentation1.TabIndex = 14;
            this.documentPresentation1.Text = "documentPresentation1";
            this.documentPresentation1.Resize += new System.EventHandler(this.documentPresentation1_Resize);
            // 
            // axTPDFilter1
            // 
            this.axTPDFilter1.BackColor = System.Drawing.SystemColors.Window;
            this.axTPDFilter1.Enabled = true;
            this.axTPDFilter1.Location = new System.Drawing.Point(528, 280);
            this.axTPDFilter1.Name = "axTPDFilter1";
            this.axTPDFilter1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axTPDFilter1.OcxState")));
            this.axTPDFilter1.Size = new System.Drawing.Size(100, 50);
            this.axTPDFilter1.TabIndex = 4;
            this.axTPDFilter1.Visible = false;
            this.axTPDFilter1.TPDPoint += new AxTPDFilterLib._DTPDFilterEvents_TPDPointEventHandler(this.axTPDFilter1_TPDPoint);
            // 
            // m_scribble
            // 
            this.m_scribble.AllowDrop = true;
            this.m_scribble.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_scribble.BackColor = System.Drawing.Color.White;
            this.m_scribble.BackgroundAnalyze = false;
            this.m_scribble.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_scribble.ForceSwapFont = new System.Drawing.Font("Times New Roman", 10F);
            this.m_scribble.Location = new System.Drawing.Point(36, 52);
            this.m_scribble.Name = "m_scribble";
            this.m_scribble.ScrollingDirections = Agilix.Ink.ScrollingDirections.None;
            this.m_scribble.Size = new System.Drawing.Size(520, 160);
            this.m_scribble.TabIndex = 3;
            this.m_scribble.Text = "m_scribble";
            this.m_scribble.PageChanged += new System.EventHandler(this.m_scribble_PageChanged);
            this.m_scribble.Paint += new System.Windows.Forms.PaintEventHandler(this.m_scribble_Paint);
            this.m_scribble.SelectionChanged += new Agilix.Ink.SelectionEventHandler(this.m_scribble_SelectionChanged);
            this.m_scribble.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_scribble_MouseClick);
            this.m_scribble.Resize += new System.EventHandler(this.m_scribble_Resize);
            this.m_scribble.Layout += new System.Windows.Forms.LayoutEventHandler(this.m_scribble_Layout);
            this.m_scribble.Leave += new System.EventHandler(this.m_scribble_Leave);
            this.m_scribble.StrokesAdded += new Agilix.Ink.StrokeSelectionEventHandler(this.m_scribble_StrokesAdded);
            this.m_scribble.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_scribble_KeyDown);
            this.m_scribble.Click += new System.EventHandler(this.m_scribble_Click);
            // 
            // axPellabexX1
            // 
            this.axPellabexX1.Enabled = true;
            this.axPellabexX1.Location = new System.Drawing.Point(440, 288);
            this.axPellabexX1.Name = "axPellabexX1";
            this.axPellabexX1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axPellabexX1.OcxState")));
            this.axPellabexX1.Size = new System.Drawing.Size(36, 36);
            this.axPellabexX1.TabIndex = 0;
            this.axPellabexX1.DeviceRemoveComplete += new AxJalvaRex._DPellabexXEvents_DeviceRemoveCompleteEventHandler(this.axPellabexX1_DeviceRemoveComplete);
            this.axPellabexX1.EnumDevice += new AxJalvaRex._DPellabexXEvents_EnumDeviceEventHandler(this.axPellabexX1_EnumDevice);
            this.axPellabexX1.ReceivePoint += new AxJalvaRex._DPellabexXEvents_ReceivePointEventHandler(this.onRecivePoint);
            this.axPellabexX1.DeviceArrival += new AxJalvaRex._DPellabexXEvents_DeviceArrivalEventHandler(this.axPellabexX1_DeviceArrival);
            this.axPellabexX1.DeviceTimeOut += new AxJalvaRex._DPellabexXEvents_DeviceTimeOutEventHandler(this.axPellabexX1_DeviceTimeOut);
            // 
            // Form1
            // 
            this.AllowDrop = true;
            this.ClientSize = new System.Drawing.Size(856, 504);
            this.Controls.Add(this.documentPresentation1);
            this.Controls.Add(this.dockContainer1);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Controls.Add(this.statusBar2);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pen&Ink Editor";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.DragLeave += new System.EventHandler(this.Form1_DragLeave);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.Enter += new System.EventHandler(this.Form1_Enter);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.Form1_Layout);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Leave += new System.EventHandler(this.Form1_Leave);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Form1_DragEnter);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Form1_DragOver);
            this.topSandBarDock.ResumeLayout(false);
            this.dockContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timerEmail)).EndInit();
            this.documentPresentation1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axTPDFilter1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axPellabexX1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region Top level controls

		#region MainMenu
        #endregion

        #region Other
        #endregion
		#endregion

        #region Scribble Controls
        #endregion

       
    }
}
