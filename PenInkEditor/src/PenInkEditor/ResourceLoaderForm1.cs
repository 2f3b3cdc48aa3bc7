/*
 * Puts a language onto the main editor window. Load opens the named string table in the assembly
 * that ProductInfo.setCurrentProduct loaded and writes each menu text, toolbar tooltip and message
 * string onto Form1's single instance. It also swaps the application name inside the window
 * caption, then sets right-to-left from the language list. Any exception along the way is printed
 * to the console and reported as false. The window is then left partly in the new language,
 * because the texts set before the failure stay.
 */
namespace PenInkEditor
{
	using System;
	using System.Resources;
	using System.Windows.Forms;
	using PELLABEX.PELLABEXProperties;

	/// <summary>
	/// Sets every text of the editor's window from the penink string table of the language chosen.
	/// </summary>
	public class ResourceLoaderForm1 : IResourceLoader
	{
		/// <summary>
		/// The base name of the string table last asked for. Load replaces it before anything else,
		/// so it changes even when the load then fails.
		/// </summary>
		private string m_languageFile;

		public ResourceLoaderForm1(string languageFile)
		{
			m_languageFile = languageFile;
		}

		/// <summary>
		/// Returns true only when every step ran without throwing.
		/// </summary>
		public bool Load(string newLanguageFile)
		{
			try
			{
				m_languageFile = newLanguageFile;
				// ProductInfo.m_AboutDlgAsm must already be loaded; if it is null, the lookups
				// fail and Load returns false. A base name with no table in that assembly makes
				// the first GetString throw. A key the table lacks comes back from GetString as
				// null.
				ResourceManager rm = new ResourceManager(m_languageFile, ProductInfo.m_AboutDlgAsm);
				Form1 form = Form1.instance();

				// The old name is read before AppName overwrites it, so the caption can trade the
				// old name for the new one and keep the rest of its text. For example, with old
				// name "A" and new name "B", a caption "notes - A" becomes "notes - B". If the old
				// name is null or empty, Replace throws and Load fails at this point.
				string oldAppName = Form1.appName;
				Form1.appName = rm.GetString("AppName");
				form.Text = form.Text.Replace(oldAppName, Form1.appName);

				// File menu
				form.menuItem1.Text = rm.GetString("FileMenu");
				// From here each line is a single key lookup put straight onto a control. Renaming
				// a key in the string tables means renaming it here as well.
				form.menuItemNewFile.Text = rm.GetString("NewFile");
				form.menuItemOpen.Text = rm.GetString("OpenFile");
				form.menuItemSave.Text = rm.GetString("SaveFile");
				form.menuItemSaveAs.Text = rm.GetString("SaveAsFile");
				form.menuButtonItemExport.Text = rm.GetString("Export");
				form.menuButtonItemSendasPDF.Text = rm.GetString("SendAsPDF");
				form.menuButtonItemSendFile.Text = rm.GetString("SendFile");
				form.menuItemPrint.Text = rm.GetString("Print");
				form.menuButtonItemPrintPreview.Text = rm.GetString("PrintPreview");
				form.menuButtonItemRecentFiles.Text = rm.GetString("RecentFiles");
				form.menuItem_Exit.Text = rm.GetString("Exit");

				// Edit menu
				form.menuItem2.Text = rm.GetString("EditMenu");
				form.menuItemUndo.Text = rm.GetString("Undo");
				form.menuItemRedo.Text = rm.GetString("Redo");
				form.menuItemCut.Text = rm.GetString("Cut");
				form.menuItemCopy.Text = rm.GetString("Copy");
				form.menuItemPaste.Text = rm.GetString("Paste");
				form.menuItemDelete.Text = rm.GetString("Delete");
				form.menuButtonItemFind.Text = rm.GetString("Find");
				form.menuButtonItemFindNext.Text = rm.GetString("FindNext");
				form.menuButtonItemRotateInk.Text = rm.GetString("RotateInk");
				form.menuButtonItemConvertToText.Text = rm.GetString("ConvertToText");
				form.menuButtonItemInsertPicture.Text = rm.GetString("InsertPicture");
				form.menuButtonItemInsertHyperLink.Text = rm.GetString("InsertHypContext");

				// View menu
				form.menuBarItem6.Text = rm.GetString("ViewMenu");
				form.menuButtonItemZoom.Text = rm.GetString("Zoom");
				form.menuButtonItemGrid.Text = rm.GetString("Grid");
				form.menuButtonItemNoneGrid.Text = rm.GetString("NoneGrid");
				form.menuButtonItemLegalGrid.Text = rm.GetString("LegalGrid");
				form.menuButtonItemMargin.Text = rm.GetString("Margin");
				form.menuButtonItemMarginNone.Text = rm.GetString("MarginNone");
				form.menuButtonItemMarginLeft.Text = rm.GetString("MarginLeft");
				form.menuButtonItemMarginRight.Text = rm.GetString("MarginRight");
				form.menuButtonToolbars.Text = rm.GetString("Toolbars");
				form.menuButtonItemStandard.Text = rm.GetString("Standard");
				form.menuButtonItemDesign.Text = rm.GetString("Design");
				form.menuButtonItemPages.Text = rm.GetString("Pages");
				form.menuButtonItemFormatText.Text = rm.GetString("Formatting");
				form.menuButtonItemPagesThumbnails.Text = rm.GetString("PagesThumbnails");

				// Page menu
				form.menuItem3.Text = rm.GetString("PageMenu");
				form.menuButtonItemInsertPage.Text = rm.GetString("InsertPage");
				form.menuButtonItemDeletePage.Text = rm.GetString("DeletePage");
				form.smenuButtonItemSavePageAs.Text = rm.GetString("SavePageAs");
				// The menu has its own key, PlayDataMenu. The PlayData dialog uses PlayData for
				// its title and its Play button.
				form.menuButtonItemPlayData.Text = rm.GetString("PlayDataMenu");

				// Tools and Help menus
				form.menuBarItemTools.Text = rm.GetString("ToolsMenu");
				form.menuButtonItemPreferences.Text = rm.GetString("PreferencesMenu");
				form.menuButtonItemSelectLanguage.Text = rm.GetString("SelectLanguage");
				form.menuButtonItemSetRecevierPosition.Text = rm.GetString("SelectReceiverPosition");
				form.menuItem4.Text = rm.GetString("HelpMenu");
				form.menuButtonItemHelp.Text = rm.GetString("HelpContents");
				form.menuItemAbout.Text = rm.GetString("AboutMenu");

				// context menus
				form.menuBar1.Text = rm.GetString("menuBar");
				form.contextMenu1.Text = rm.GetString("ContextMenu1");
				form.contextMenuBarItem1.Text = rm.GetString("contextMenu");
				// The context menu items read their own keys, such as ContextUndo rather than
				// Undo, so the two menus can be worded differently.
				form.menuItemContextUndo.Text = rm.GetString("ContextUndo");
				form.menuItemContextRedo.Text = rm.GetString("ContextRedo");
				form.menuButtonItemCutContext.Text = rm.GetString("CutContext");
				form.menuButtonItemCopyContext.Text = rm.GetString("CopyContext");
				form.menuButtonItemPasteContext.Text = rm.GetString("PasteContext");
				form.menuButtonItemDeleteContext.Text = rm.GetString("DeleteContext");
				form.menuButtonItemSelectAll.Text = rm.GetString("SelectAll");
				form.menuButtonItemConvertToTextContext.Text = rm.GetString("ConvertContext");
				form.menuButtonItemInsertPictureContext.Text = rm.GetString("InsertPicContext");
				form.menuButtonItemInsertHyperLinkContext.Text = rm.GetString("InsertHypContext");
				form.menuButtonItemInsertPageContext.Text = rm.GetString("InsertPageContext");
				form.menuButtonItemDeletePageContext.Text = rm.GetString("DeletePageContext");

				// toolbars
				form.toolBarStandard.Text = rm.GetString("ToolBarStandard");
				form.toolBarDesign.Text = rm.GetString("toolBarDesign");
				form.toolBarPages.Text = rm.GetString("toolBarPages");
				form.toolBarFormatText.Text = rm.GetString("toolBarFormatText");
				// Toolbar buttons take their translated strings as tooltips, not as button text.
				form.buttonNewPage.ToolTipText = rm.GetString("NewPageToolTip");
				form.buttonOpenDocument.ToolTipText = rm.GetString("OpenDocumentToolTip");
				form.buttonSave.ToolTipText = rm.GetString("SaveToolTip");
				form.buttonEmail.ToolTipText = rm.GetString("EmailToolTip");
				form.buttonPrint.ToolTipText = rm.GetString("PrintToolTip");
				form.buttonCut.ToolTipText = rm.GetString("CutToolTip");
				form.buttonCopy.ToolTipText = rm.GetString("CopyToolTip");
				form.buttonPaste.ToolTipText = rm.GetString("PasteToolTip");
				form.dropDownMenuUndo.ToolTipText = rm.GetString("UndoToolTip");
				form.dropDownMenuRedo.ToolTipText = rm.GetString("RedoToolTip");
				form.comboBoxZoom.ToolTipText = rm.GetString("ZoomToolTip");
				form.buttonItemMouseMode.ToolTipText = rm.GetString("MouseModeToolTip");
				form.buttonItemShapeRecognizer.ToolTipText = rm.GetString("ShapeRecognizerToolTip");
				form.buttonItemRemovePage.ToolTipText = rm.GetString("RemovePageToolTip");
				form.buttonItemNewPage.ToolTipText = rm.GetString("AddNewPageToolTip");
				form.buttonItemPreviousPage.ToolTipText = rm.GetString("PreviousPageToolTip");
				form.buttonItemNextPage.ToolTipText = rm.GetString("NextPageToolTip");
				form.comboBoxItemFonts.ToolTipText = rm.GetString("FontsToolTip");
				form.comboBoxItemFontSize.ToolTipText = rm.GetString("FontSizeToolTip");
				form.buttonItemBold.ToolTipText = rm.GetString("BoldToolTip");
				form.buttonItemItalic.ToolTipText = rm.GetString("ItalicToolTip");
				form.buttonItemUnderLine.ToolTipText = rm.GetString("UnderLineToolTip");
				form.buttonItemLeftJustify.ToolTipText = rm.GetString("LeftJustifyToolTip");
				form.buttonItemCenterJustify.ToolTipText = rm.GetString("CenterJustifyToolTip");
				form.buttonItemRightJustify.ToolTipText = rm.GetString("RightJustifyToolTip");
				form.buttonItemTextNumbers.ToolTipText = rm.GetString("TextNumbersToolTip");
				form.buttonItemTextBullets.ToolTipText = rm.GetString("TextBulletsToolTip");
				form.buttonItemRecognizeAsText.ToolTipText = rm.GetString("RecognizeAsTextToolTip");
				form.buttonItemFindText.ToolTipText = rm.GetString("FindTextToolTip");
				// These seven strings are only stored on the form here; no control is changed by
				// these lines.
				form.penTooltip = rm.GetString("PenToolTip");
				form.markerTooltip = rm.GetString("MarkerToolTip");
				form.eraserTooltip = rm.GetString("EraserToolTip");
				form.colorTooltip = rm.GetString("ColorsToolTip");
				form.textcolorTooltip = rm.GetString("TextColorToolTip");
				form.strAddRemoveButton = rm.GetString("strAddRemoveButton");
				form.strToolsOptions = rm.GetString("strToolsOptions");

				// the page thumbnails and the status bar
				form.dockableWindow1.Text = rm.GetString("dockableWindowPages");
				form.strPages = rm.GetString("Pages") + " ";
				form.strZoom = rm.GetString("Zoom") + " ";
				form.connectedLabel = rm.GetString("connected");
				form.notConnectedLabel = rm.GetString("notConnected");

				// the messages
				form.messageboxfileDoesNotExsit = rm.GetString("messageboxfileDoesNotExsit");
				form.messageboxUnableToOpenFile = rm.GetString("messageboxUnableToOpenFile");
				form.messageboxErrorOpenFile = rm.GetString("messageboxErrorOpenFile");
				form.messageboxSaveChanges = rm.GetString("messageboxSaveChanges");
				form.messageboxDocNotSavedProperly = rm.GetString("messageboxDocNotSavedProperly");
				form.messageboxUnableToSaveFile = rm.GetString("messageboxUnableToSaveFile");
				form.messageboxErrorSavingFile = rm.GetString("messageboxErrorSavingFile");
				form.messageboxDeletePage = rm.GetString("messageboxDeletePage");
				form.messageboxSaveToEmail = rm.GetString("messageboxSaveToEmail");
				form.messageboxSaveToPicture = rm.GetString("messageboxSaveToPicture");
				form.messageboxSaveToExport = rm.GetString("messageboxSaveToExport");
				form.messageboxFileIs = rm.GetString("messageboxFileIs");
				form.strInstallPDF = rm.GetString("messageboxInstallPDF");
				form.exportDialogTitle = rm.GetString("exportDialogTitle");
				form.exportlabel = rm.GetString("exportlabel");
				form.importinglabel = rm.GetString("importing");
				form.strunableToExport = rm.GetString("strunableToExport");
				form.strfileisOpen = rm.GetString("fileisOpen");

				// the Find dialog
				form.strFind = rm.GetString("FindTextToolTip");
				form.strFindLabel = rm.GetString("fFindLabel");
				form.strFindNext = rm.GetString("FindNext");
				form.strMatchCase = rm.GetString("fMatchCase");
				form.strMatchWholeWord = rm.GetString("fMatchWholeWord");
				form.strDirection = rm.GetString("fDirection");
				form.strSearchUp = rm.GetString("fSearchUp");
				form.strSearchDown = rm.GetString("fSearchDown");
				form.strCancelButton = rm.GetString("buttonCancel");

				// right to left for the languages written so
				Type langType = ProductInfo.m_AboutDlgAsm.GetType(ProductInfo.langType);
				foreach (object lang in ProductInfo.languagesArrayList)
				{
					// string.Equals(object) matches only a string of the same value, compared case
					// by case. An entry whose ResourceFile is "AboutDlgP1.Strings-penink-en"
					// matches that base name exactly, while one differing only in letter case does
					// not.
					if (m_languageFile.Equals(langType.GetMethod("get_ResourceFile").Invoke(lang, null)))
					{
						// When no entry matches, the direction stays as the previous language left
						// it. When several entries match, the last one wins.
						form.IsRightToLeft = (bool)langType.GetMethod("get_IsRightToLeft").Invoke(lang, null);
						form.RightToLeft = form.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
					}
				}
				// Frees the resource sets this manager loaded, once every string has been read.
				// This call is skipped when an earlier step throws.
				rm.ReleaseAllResources();
			}
			catch (Exception ex)
			{
				// Fields and controls set before the exception keep their new texts, and
				// m_languageFile already names the new table.
				Console.WriteLine(ex.ToString());
				return false;
			}
			// Reached only when no step threw.
			return true;
		}
	}
}
