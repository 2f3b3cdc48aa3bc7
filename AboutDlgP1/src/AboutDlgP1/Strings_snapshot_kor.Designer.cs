namespace AboutDlgP1 {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings_snapshot_kor {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_snapshot_kor() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AboutDlgP1.Strings-snapshot-kor", typeof(Strings_snapshot_kor).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AboutMenu {
            get {
                return ResourceManager.GetString("AboutMenu", resourceCulture);
            }
        }
        
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        internal static string buttonCancel {
            get {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }
        
        internal static string buttonOK {
            get {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }
        
        internal static string captureConfirmLabel {
            get {
                return ResourceManager.GetString("captureConfirmLabel", resourceCulture);
            }
        }
        
        internal static string captureTooltip {
            get {
                return ResourceManager.GetString("captureTooltip", resourceCulture);
            }
        }
        
        internal static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        internal static string closeTooltip {
            get {
                return ResourceManager.GetString("closeTooltip", resourceCulture);
            }
        }
        
        internal static string ColorsToolTip {
            get {
                return ResourceManager.GetString("ColorsToolTip", resourceCulture);
            }
        }
        
        internal static string CopyContext {
            get {
                return ResourceManager.GetString("CopyContext", resourceCulture);
            }
        }
        
        internal static string emailTooltip {
            get {
                return ResourceManager.GetString("emailTooltip", resourceCulture);
            }
        }
        
        internal static string eraserTooltip {
            get {
                return ResourceManager.GetString("eraserTooltip", resourceCulture);
            }
        }
        
        internal static string fullScreen {
            get {
                return ResourceManager.GetString("fullScreen", resourceCulture);
            }
        }
        
        internal static string HelpContents {
            get {
                return ResourceManager.GetString("HelpContents", resourceCulture);
            }
        }
        
        internal static string HelpMenu {
            get {
                return ResourceManager.GetString("HelpMenu", resourceCulture);
            }
        }
        
        internal static string markerTooltip {
            get {
                return ResourceManager.GetString("markerTooltip", resourceCulture);
            }
        }
        
        internal static string messageboxCloseApplication {
            get {
                return ResourceManager.GetString("messageboxCloseApplication", resourceCulture);
            }
        }
        
        internal static string messageboxfileDoesNotExsit {
            get {
                return ResourceManager.GetString("messageboxfileDoesNotExsit", resourceCulture);
            }
        }
        
        internal static string messageboxSavePicture {
            get {
                return ResourceManager.GetString("messageboxSavePicture", resourceCulture);
            }
        }
        
        internal static string messageInstallPDF {
            get {
                return ResourceManager.GetString("messageInstallPDF", resourceCulture);
            }
        }
        
        internal static string penTooltip {
            get {
                return ResourceManager.GetString("penTooltip", resourceCulture);
            }
        }
        
        internal static string printTooltip {
            get {
                return ResourceManager.GetString("printTooltip", resourceCulture);
            }
        }
        
        internal static string redoTooltip {
            get {
                return ResourceManager.GetString("redoTooltip", resourceCulture);
            }
        }
        
        internal static string SaveFile {
            get {
                return ResourceManager.GetString("SaveFile", resourceCulture);
            }
        }
        
        internal static string selectedArea {
            get {
                return ResourceManager.GetString("selectedArea", resourceCulture);
            }
        }
        
        internal static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }
        
        internal static string toolBarDesign {
            get {
                return ResourceManager.GetString("toolBarDesign", resourceCulture);
            }
        }
        
        internal static string ToolsMenu {
            get {
                return ResourceManager.GetString("ToolsMenu", resourceCulture);
            }
        }
        
        internal static string undoTooltip {
            get {
                return ResourceManager.GetString("undoTooltip", resourceCulture);
            }
        }
        
        internal static string URL {
            get {
                return ResourceManager.GetString("URL", resourceCulture);
            }
        }
        
        internal static string VersionNumber {
            get {
                return ResourceManager.GetString("VersionNumber", resourceCulture);
            }
        }
    }
}
