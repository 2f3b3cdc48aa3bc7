namespace AboutDlgP1
{
    using System;


    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Strings_penink_pt
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_penink_pt()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AboutDlgP1.Strings-penink-pt", typeof(Strings_penink_pt).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AboutMenu
        {
            get
            {
                return ResourceManager.GetString("AboutMenu", resourceCulture);
            }
        }

        internal static string AddNewPageToolTip
        {
            get
            {
                return ResourceManager.GetString("AddNewPageToolTip", resourceCulture);
            }
        }

        internal static string AppName
        {
            get
            {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }

        internal static string BoldToolTip
        {
            get
            {
                return ResourceManager.GetString("BoldToolTip", resourceCulture);
            }
        }

        internal static string buttonApply
        {
            get
            {
                return ResourceManager.GetString("buttonApply", resourceCulture);
            }
        }

        internal static string buttonCancel
        {
            get
            {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }

        internal static string buttonOK
        {
            get
            {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }

        internal static string buttonRestoreDefault
        {
            get
            {
                return ResourceManager.GetString("buttonRestoreDefault", resourceCulture);
            }
        }

        internal static string CenterJustifyToolTip
        {
            get
            {
                return ResourceManager.GetString("CenterJustifyToolTip", resourceCulture);
            }
        }

        internal static string ColorsToolTip
        {
            get
            {
                return ResourceManager.GetString("ColorsToolTip", resourceCulture);
            }
        }

        internal static string connected
        {
            get
            {
                return ResourceManager.GetString("connected", resourceCulture);
            }
        }

        internal static string contextMenu
        {
            get
            {
                return ResourceManager.GetString("contextMenu", resourceCulture);
            }
        }

        internal static string ContextMenu1
        {
            get
            {
                return ResourceManager.GetString("ContextMenu1", resourceCulture);
            }
        }

        internal static string ContextRedo
        {
            get
            {
                return ResourceManager.GetString("ContextRedo", resourceCulture);
            }
        }

        internal static string ContextUndo
        {
            get
            {
                return ResourceManager.GetString("ContextUndo", resourceCulture);
            }
        }

        internal static string ConvertContext
        {
            get
            {
                return ResourceManager.GetString("ConvertContext", resourceCulture);
            }
        }

        internal static string ConvertToText
        {
            get
            {
                return ResourceManager.GetString("ConvertToText", resourceCulture);
            }
        }

        internal static string Copy
        {
            get
            {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        internal static string CopyContext
        {
            get
            {
                return ResourceManager.GetString("CopyContext", resourceCulture);
            }
        }

        internal static string CopyToolTip
        {
            get
            {
                return ResourceManager.GetString("CopyToolTip", resourceCulture);
            }
        }

        internal static string Cut
        {
            get
            {
                return ResourceManager.GetString("Cut", resourceCulture);
            }
        }

        internal static string CutContext
        {
            get
            {
                return ResourceManager.GetString("CutContext", resourceCulture);
            }
        }

        internal static string CutToolTip
        {
            get
            {
                return ResourceManager.GetString("CutToolTip", resourceCulture);
            }
        }

        internal static string Data
        {
            get
            {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }

        internal static string Delete
        {
            get
            {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        internal static string DeleteContext
        {
            get
            {
                return ResourceManager.GetString("DeleteContext", resourceCulture);
            }
        }

        internal static string DeletePage
        {
            get
            {
                return ResourceManager.GetString("DeletePage", resourceCulture);
            }
        }

        internal static string DeletePageContext
        {
            get
            {
                return ResourceManager.GetString("DeletePageContext", resourceCulture);
            }
        }

        internal static string Design
        {
            get
            {
                return ResourceManager.GetString("Design", resourceCulture);
            }
        }

        internal static string dockableWindowPages
        {
            get
            {
                return ResourceManager.GetString("dockableWindowPages", resourceCulture);
            }
        }

        internal static string EditMenu
        {
            get
            {
                return ResourceManager.GetString("EditMenu", resourceCulture);
            }
        }

        internal static string EmailToolTip
        {
            get
            {
                return ResourceManager.GetString("EmailToolTip", resourceCulture);
            }
        }

        internal static string EnterPageRange
        {
            get
            {
                return ResourceManager.GetString("EnterPageRange", resourceCulture);
            }
        }

        internal static string EraserToolTip
        {
            get
            {
                return ResourceManager.GetString("EraserToolTip", resourceCulture);
            }
        }

        internal static string Example
        {
            get
            {
                return ResourceManager.GetString("Example", resourceCulture);
            }
        }

        internal static string Exit
        {
            get
            {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }

        internal static string Export
        {
            get
            {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }

        internal static string exportDialogTitle
        {
            get
            {
                return ResourceManager.GetString("exportDialogTitle", resourceCulture);
            }
        }

        internal static string exportlabel
        {
            get
            {
                return ResourceManager.GetString("exportlabel", resourceCulture);
            }
        }

        internal static string fDirection
        {
            get
            {
                return ResourceManager.GetString("fDirection", resourceCulture);
            }
        }

        internal static string fFindLabel
        {
            get
            {
                return ResourceManager.GetString("fFindLabel", resourceCulture);
            }
        }

        internal static string fileisOpen
        {
            get
            {
                return ResourceManager.GetString("fileisOpen", resourceCulture);
            }
        }

        internal static string FileMenu
        {
            get
            {
                return ResourceManager.GetString("FileMenu", resourceCulture);
            }
        }

        internal static string Find
        {
            get
            {
                return ResourceManager.GetString("Find", resourceCulture);
            }
        }

        internal static string FindNext
        {
            get
            {
                return ResourceManager.GetString("FindNext", resourceCulture);
            }
        }

        internal static string FindTextToolTip
        {
            get
            {
                return ResourceManager.GetString("FindTextToolTip", resourceCulture);
            }
        }

        internal static string fMatchCase
        {
            get
            {
                return ResourceManager.GetString("fMatchCase", resourceCulture);
            }
        }

        internal static string fMatchWholeWord
        {
            get
            {
                return ResourceManager.GetString("fMatchWholeWord", resourceCulture);
            }
        }

        internal static string FontSizeToolTip
        {
            get
            {
                return ResourceManager.GetString("FontSizeToolTip", resourceCulture);
            }
        }

        internal static string FontsToolTip
        {
            get
            {
                return ResourceManager.GetString("FontsToolTip", resourceCulture);
            }
        }

        internal static string Formatting
        {
            get
            {
                return ResourceManager.GetString("Formatting", resourceCulture);
            }
        }

        internal static string fSearchDown
        {
            get
            {
                return ResourceManager.GetString("fSearchDown", resourceCulture);
            }
        }

        internal static string fSearchUp
        {
            get
            {
                return ResourceManager.GetString("fSearchUp", resourceCulture);
            }
        }

        internal static string Grid
        {
            get
            {
                return ResourceManager.GetString("Grid", resourceCulture);
            }
        }

        internal static string groupBox1
        {
            get
            {
                return ResourceManager.GetString("groupBox1", resourceCulture);
            }
        }

        internal static string groupBox2
        {
            get
            {
                return ResourceManager.GetString("groupBox2", resourceCulture);
            }
        }

        internal static string groupBox3
        {
            get
            {
                return ResourceManager.GetString("groupBox3", resourceCulture);
            }
        }

        internal static string groupBox4
        {
            get
            {
                return ResourceManager.GetString("groupBox4", resourceCulture);
            }
        }

        internal static string HelpContents
        {
            get
            {
                return ResourceManager.GetString("HelpContents", resourceCulture);
            }
        }

        internal static string HelpMenu
        {
            get
            {
                return ResourceManager.GetString("HelpMenu", resourceCulture);
            }
        }

        internal static string HyperLink
        {
            get
            {
                return ResourceManager.GetString("HyperLink", resourceCulture);
            }
        }

        internal static string importing
        {
            get
            {
                return ResourceManager.GetString("importing", resourceCulture);
            }
        }

        internal static string InsertHypContext
        {
            get
            {
                return ResourceManager.GetString("InsertHypContext", resourceCulture);
            }
        }

        internal static string InsertPage
        {
            get
            {
                return ResourceManager.GetString("InsertPage", resourceCulture);
            }
        }

        internal static string InsertPageContext
        {
            get
            {
                return ResourceManager.GetString("InsertPageContext", resourceCulture);
            }
        }

        internal static string InsertPageMenu
        {
            get
            {
                return ResourceManager.GetString("InsertPageMenu", resourceCulture);
            }
        }

        internal static string InsertPicContext
        {
            get
            {
                return ResourceManager.GetString("InsertPicContext", resourceCulture);
            }
        }

        internal static string InsertPicture
        {
            get
            {
                return ResourceManager.GetString("InsertPicture", resourceCulture);
            }
        }

        internal static string ItalicToolTip
        {
            get
            {
                return ResourceManager.GetString("ItalicToolTip", resourceCulture);
            }
        }

        internal static string labelData
        {
            get
            {
                return ResourceManager.GetString("labelData", resourceCulture);
            }
        }

        internal static string labelExplanation
        {
            get
            {
                return ResourceManager.GetString("labelExplanation", resourceCulture);
            }
        }

        internal static string labelHeight
        {
            get
            {
                return ResourceManager.GetString("labelHeight", resourceCulture);
            }
        }

        internal static string labelInTheFuture
        {
            get
            {
                return ResourceManager.GetString("labelInTheFuture", resourceCulture);
            }
        }

        internal static string labelWelcome
        {
            get
            {
                return ResourceManager.GetString("labelWelcome", resourceCulture);
            }
        }

        internal static string labelWidth
        {
            get
            {
                return ResourceManager.GetString("labelWidth", resourceCulture);
            }
        }

        internal static string lblHeading
        {
            get
            {
                return ResourceManager.GetString("lblHeading", resourceCulture);
            }
        }

        internal static string LeftJustifyToolTip
        {
            get
            {
                return ResourceManager.GetString("LeftJustifyToolTip", resourceCulture);
            }
        }

        internal static string LegalGrid
        {
            get
            {
                return ResourceManager.GetString("LegalGrid", resourceCulture);
            }
        }

        internal static string Margin
        {
            get
            {
                return ResourceManager.GetString("Margin", resourceCulture);
            }
        }

        internal static string MarginLeft
        {
            get
            {
                return ResourceManager.GetString("MarginLeft", resourceCulture);
            }
        }

        internal static string MarginNone
        {
            get
            {
                return ResourceManager.GetString("MarginNone", resourceCulture);
            }
        }

        internal static string MarginRight
        {
            get
            {
                return ResourceManager.GetString("MarginRight", resourceCulture);
            }
        }

        internal static string MarkerToolTip
        {
            get
            {
                return ResourceManager.GetString("MarkerToolTip", resourceCulture);
            }
        }

        internal static string menuBar
        {
            get
            {
                return ResourceManager.GetString("menuBar", resourceCulture);
            }
        }

        internal static string messageboxDeletePage
        {
            get
            {
                return ResourceManager.GetString("messageboxDeletePage", resourceCulture);
            }
        }

        internal static string messageboxDocNotSavedProperly
        {
            get
            {
                return ResourceManager.GetString("messageboxDocNotSavedProperly", resourceCulture);
            }
        }

        internal static string messageboxErrorOpenFile
        {
            get
            {
                return ResourceManager.GetString("messageboxErrorOpenFile", resourceCulture);
            }
        }

        internal static string messageboxErrorSavingFile
        {
            get
            {
                return ResourceManager.GetString("messageboxErrorSavingFile", resourceCulture);
            }
        }

        internal static string messageboxfileDoesNotExsit
        {
            get
            {
                return ResourceManager.GetString("messageboxfileDoesNotExsit", resourceCulture);
            }
        }

        internal static string messageboxFileIs
        {
            get
            {
                return ResourceManager.GetString("messageboxFileIs", resourceCulture);
            }
        }

        internal static string messageboxInstallPDF
        {
            get
            {
                return ResourceManager.GetString("messageboxInstallPDF", resourceCulture);
            }
        }

        internal static string messageboxSaveChanges
        {
            get
            {
                return ResourceManager.GetString("messageboxSaveChanges", resourceCulture);
            }
        }

        internal static string messageboxSaveToEmail
        {
            get
            {
                return ResourceManager.GetString("messageboxSaveToEmail", resourceCulture);
            }
        }

        internal static string messageboxSaveToExport
        {
            get
            {
                return ResourceManager.GetString("messageboxSaveToExport", resourceCulture);
            }
        }

        internal static string messageboxSaveToPicture
        {
            get
            {
                return ResourceManager.GetString("messageboxSaveToPicture", resourceCulture);
            }
        }

        internal static string messageboxUnableToOpenFile
        {
            get
            {
                return ResourceManager.GetString("messageboxUnableToOpenFile", resourceCulture);
            }
        }

        internal static string messageboxUnableToSaveFile
        {
            get
            {
                return ResourceManager.GetString("messageboxUnableToSaveFile", resourceCulture);
            }
        }

        internal static string messageboxYouDidntPlayAllData
        {
            get
            {
                return ResourceManager.GetString("messageboxYouDidntPlayAllData", resourceCulture);
            }
        }

        internal static string MouseModeToolTip
        {
            get
            {
                return ResourceManager.GetString("MouseModeToolTip", resourceCulture);
            }
        }

        internal static string NewFile
        {
            get
            {
                return ResourceManager.GetString("NewFile", resourceCulture);
            }
        }

        internal static string NewPageToolTip
        {
            get
            {
                return ResourceManager.GetString("NewPageToolTip", resourceCulture);
            }
        }

        internal static string NextPageToolTip
        {
            get
            {
                return ResourceManager.GetString("NextPageToolTip", resourceCulture);
            }
        }

        internal static string NoneGrid
        {
            get
            {
                return ResourceManager.GetString("NoneGrid", resourceCulture);
            }
        }

        internal static string notConnected
        {
            get
            {
                return ResourceManager.GetString("notConnected", resourceCulture);
            }
        }

        internal static string Note
        {
            get
            {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }

        internal static string OpenDocumentToolTip
        {
            get
            {
                return ResourceManager.GetString("OpenDocumentToolTip", resourceCulture);
            }
        }

        internal static string OpenFile
        {
            get
            {
                return ResourceManager.GetString("OpenFile", resourceCulture);
            }
        }

        internal static string PageMenu
        {
            get
            {
                return ResourceManager.GetString("PageMenu", resourceCulture);
            }
        }

        internal static string PageRange
        {
            get
            {
                return ResourceManager.GetString("PageRange", resourceCulture);
            }
        }

        internal static string Pages
        {
            get
            {
                return ResourceManager.GetString("Pages", resourceCulture);
            }
        }

        internal static string PageSetup
        {
            get
            {
                return ResourceManager.GetString("PageSetup", resourceCulture);
            }
        }

        internal static string PageSetupMenu
        {
            get
            {
                return ResourceManager.GetString("PageSetupMenu", resourceCulture);
            }
        }

        internal static string PagesThumbnails
        {
            get
            {
                return ResourceManager.GetString("PagesThumbnails", resourceCulture);
            }
        }

        internal static string Paste
        {
            get
            {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }

        internal static string PasteContext
        {
            get
            {
                return ResourceManager.GetString("PasteContext", resourceCulture);
            }
        }

        internal static string PasteToolTip
        {
            get
            {
                return ResourceManager.GetString("PasteToolTip", resourceCulture);
            }
        }

        internal static string PenToolTip
        {
            get
            {
                return ResourceManager.GetString("PenToolTip", resourceCulture);
            }
        }

        internal static string PlayData
        {
            get
            {
                return ResourceManager.GetString("PlayData", resourceCulture);
            }
        }

        internal static string PlayDataMenu
        {
            get
            {
                return ResourceManager.GetString("PlayDataMenu", resourceCulture);
            }
        }

        internal static string PlayDataNoteText
        {
            get
            {
                return ResourceManager.GetString("PlayDataNoteText", resourceCulture);
            }
        }

        internal static string Preferences
        {
            get
            {
                return ResourceManager.GetString("Preferences", resourceCulture);
            }
        }

        internal static string PreferencesMenu
        {
            get
            {
                return ResourceManager.GetString("PreferencesMenu", resourceCulture);
            }
        }

        internal static string PreviousPageToolTip
        {
            get
            {
                return ResourceManager.GetString("PreviousPageToolTip", resourceCulture);
            }
        }

        internal static string Print
        {
            get
            {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }

        internal static string PrintPreview
        {
            get
            {
                return ResourceManager.GetString("PrintPreview", resourceCulture);
            }
        }

        internal static string PrintToolTip
        {
            get
            {
                return ResourceManager.GetString("PrintToolTip", resourceCulture);
            }
        }

        internal static string Progress
        {
            get
            {
                return ResourceManager.GetString("Progress", resourceCulture);
            }
        }

        internal static string radioButtonAll
        {
            get
            {
                return ResourceManager.GetString("radioButtonAll", resourceCulture);
            }
        }

        internal static string radioButtonCurrent
        {
            get
            {
                return ResourceManager.GetString("radioButtonCurrent", resourceCulture);
            }
        }

        internal static string radioButtonInches
        {
            get
            {
                return ResourceManager.GetString("radioButtonInches", resourceCulture);
            }
        }

        internal static string radioButtonLandscape
        {
            get
            {
                return ResourceManager.GetString("radioButtonLandscape", resourceCulture);
            }
        }

        internal static string radioButtonMillimiters
        {
            get
            {
                return ResourceManager.GetString("radioButtonMillimiters", resourceCulture);
            }
        }

        internal static string radioButtonPageRange
        {
            get
            {
                return ResourceManager.GetString("radioButtonPageRange", resourceCulture);
            }
        }

        internal static string radioButtonPortrait
        {
            get
            {
                return ResourceManager.GetString("radioButtonPortrait", resourceCulture);
            }
        }

        internal static string RecentFiles
        {
            get
            {
                return ResourceManager.GetString("RecentFiles", resourceCulture);
            }
        }

        internal static string RecognizeAsTextToolTip
        {
            get
            {
                return ResourceManager.GetString("RecognizeAsTextToolTip", resourceCulture);
            }
        }

        internal static string Redo
        {
            get
            {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }

        internal static string RedoToolTip
        {
            get
            {
                return ResourceManager.GetString("RedoToolTip", resourceCulture);
            }
        }

        internal static string RemovePageToolTip
        {
            get
            {
                return ResourceManager.GetString("RemovePageToolTip", resourceCulture);
            }
        }

        internal static string restoreToDefault1
        {
            get
            {
                return ResourceManager.GetString("restoreToDefault1", resourceCulture);
            }
        }

        internal static string restoringDefault
        {
            get
            {
                return ResourceManager.GetString("restoringDefault", resourceCulture);
            }
        }

        internal static string RightJustifyToolTip
        {
            get
            {
                return ResourceManager.GetString("RightJustifyToolTip", resourceCulture);
            }
        }

        internal static string Rotate
        {
            get
            {
                return ResourceManager.GetString("Rotate", resourceCulture);
            }
        }

        internal static string RotateClockWise
        {
            get
            {
                return ResourceManager.GetString("RotateClockWise", resourceCulture);
            }
        }

        internal static string RotateInk
        {
            get
            {
                return ResourceManager.GetString("RotateInk", resourceCulture);
            }
        }

        internal static string RotateInkByAngle
        {
            get
            {
                return ResourceManager.GetString("RotateInkByAngle", resourceCulture);
            }
        }

        internal static string RotateInkTitle
        {
            get
            {
                return ResourceManager.GetString("RotateInkTitle", resourceCulture);
            }
        }

        internal static string SaveAsFile
        {
            get
            {
                return ResourceManager.GetString("SaveAsFile", resourceCulture);
            }
        }

        internal static string SaveFile
        {
            get
            {
                return ResourceManager.GetString("SaveFile", resourceCulture);
            }
        }

        internal static string SavePageAs
        {
            get
            {
                return ResourceManager.GetString("SavePageAs", resourceCulture);
            }
        }

        internal static string SaveToolTip
        {
            get
            {
                return ResourceManager.GetString("SaveToolTip", resourceCulture);
            }
        }

        internal static string SelectAll
        {
            get
            {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }

        internal static string SelectLanguage
        {
            get
            {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }

        internal static string SelectReceiverPosition
        {
            get
            {
                return ResourceManager.GetString("SelectReceiverPosition", resourceCulture);
            }
        }

        internal static string SendAsPDF
        {
            get
            {
                return ResourceManager.GetString("SendAsPDF", resourceCulture);
            }
        }

        internal static string SendFile
        {
            get
            {
                return ResourceManager.GetString("SendFile", resourceCulture);
            }
        }

        internal static string ShapeRecognizerToolTip
        {
            get
            {
                return ResourceManager.GetString("ShapeRecognizerToolTip", resourceCulture);
            }
        }

        internal static string Standard
        {
            get
            {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }

        internal static string strAddRemoveButton
        {
            get
            {
                return ResourceManager.GetString("strAddRemoveButton", resourceCulture);
            }
        }

        internal static string strToolsOptions
        {
            get
            {
                return ResourceManager.GetString("strToolsOptions", resourceCulture);
            }
        }

        internal static string strunableToExport
        {
            get
            {
                return ResourceManager.GetString("strunableToExport", resourceCulture);
            }
        }

        internal static string TextBulletsToolTip
        {
            get
            {
                return ResourceManager.GetString("TextBulletsToolTip", resourceCulture);
            }
        }

        internal static string TextColorToolTip
        {
            get
            {
                return ResourceManager.GetString("TextColorToolTip", resourceCulture);
            }
        }

        internal static string TextNumbersToolTip
        {
            get
            {
                return ResourceManager.GetString("TextNumbersToolTip", resourceCulture);
            }
        }

        internal static string toolBarDesign
        {
            get
            {
                return ResourceManager.GetString("toolBarDesign", resourceCulture);
            }
        }

        internal static string toolBarFormatText
        {
            get
            {
                return ResourceManager.GetString("toolBarFormatText", resourceCulture);
            }
        }

        internal static string toolBarPages
        {
            get
            {
                return ResourceManager.GetString("toolBarPages", resourceCulture);
            }
        }

        internal static string Toolbars
        {
            get
            {
                return ResourceManager.GetString("Toolbars", resourceCulture);
            }
        }

        internal static string ToolBarStandard
        {
            get
            {
                return ResourceManager.GetString("ToolBarStandard", resourceCulture);
            }
        }

        internal static string ToolsMenu
        {
            get
            {
                return ResourceManager.GetString("ToolsMenu", resourceCulture);
            }
        }

        internal static string UnderLineToolTip
        {
            get
            {
                return ResourceManager.GetString("UnderLineToolTip", resourceCulture);
            }
        }

        internal static string Undo
        {
            get
            {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }

        internal static string UndoToolTip
        {
            get
            {
                return ResourceManager.GetString("UndoToolTip", resourceCulture);
            }
        }

        internal static string URL
        {
            get
            {
                return ResourceManager.GetString("URL", resourceCulture);
            }
        }

        internal static string VersionNumber
        {
            get
            {
                return ResourceManager.GetString("VersionNumber", resourceCulture);
            }
        }

        internal static string ViewMenu
        {
            get
            {
                return ResourceManager.GetString("ViewMenu", resourceCulture);
            }
        }

        internal static string Zoom
        {
            get
            {
                return ResourceManager.GetString("Zoom", resourceCulture);
            }
        }

        internal static string ZoomToolTip
        {
            get
            {
                return ResourceManager.GetString("ZoomToolTip", resourceCulture);
            }
        }
    }
}
