namespace AboutDlgP1 {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings_properties_jap {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings_properties_jap() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AboutDlgP1.Strings-properties-jap", typeof(Strings_properties_jap).Assembly);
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
        
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        internal static string BrowseApplication {
            get {
                return ResourceManager.GetString("BrowseApplication", resourceCulture);
            }
        }
        
        internal static string buttonApply {
            get {
                return ResourceManager.GetString("buttonApply", resourceCulture);
            }
        }
        
        internal static string buttonCancel {
            get {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }
        
        internal static string buttonEdit {
            get {
                return ResourceManager.GetString("buttonEdit", resourceCulture);
            }
        }
        
        internal static string buttonOK {
            get {
                return ResourceManager.GetString("buttonOK", resourceCulture);
            }
        }
        
        internal static string buttonRemove {
            get {
                return ResourceManager.GetString("buttonRemove", resourceCulture);
            }
        }
        
        internal static string buttonRestettoDefaults {
            get {
                return ResourceManager.GetString("buttonRestettoDefaults", resourceCulture);
            }
        }
        
        internal static string checkBoxEnablePenTipasLeftMousebutton {
            get {
                return ResourceManager.GetString("checkBoxEnablePenTipasLeftMousebutton", resourceCulture);
            }
        }
        
        internal static string DigitalPenMouseDeviceManager {
            get {
                return ResourceManager.GetString("DigitalPenMouseDeviceManager", resourceCulture);
            }
        }
        
        internal static string FastLabel {
            get {
                return ResourceManager.GetString("FastLabel", resourceCulture);
            }
        }
        
        internal static string groupBoxCustomApplicationLaunch {
            get {
                return ResourceManager.GetString("groupBoxCustomApplicationLaunch", resourceCulture);
            }
        }
        
        internal static string groupBoxMouseModes {
            get {
                return ResourceManager.GetString("groupBoxMouseModes", resourceCulture);
            }
        }
        
        internal static string groupBoxMouseMotionSpeed {
            get {
                return ResourceManager.GetString("groupBoxMouseMotionSpeed", resourceCulture);
            }
        }
        
        internal static string groupBoxMouseSwitch {
            get {
                return ResourceManager.GetString("groupBoxMouseSwitch", resourceCulture);
            }
        }
        
        internal static string groupBoxPenTip {
            get {
                return ResourceManager.GetString("groupBoxPenTip", resourceCulture);
            }
        }
        
        internal static string groupBoxTabletPC {
            get {
                return ResourceManager.GetString("groupBoxTabletPC", resourceCulture);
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
        
        internal static string inactiveZone {
            get {
                return ResourceManager.GetString("inactiveZone", resourceCulture);
            }
        }
        
        internal static string LabelBottomButton {
            get {
                return ResourceManager.GetString("LabelBottomButton", resourceCulture);
            }
        }
        
        internal static string LabelCustomApplicationLaunch {
            get {
                return ResourceManager.GetString("LabelCustomApplicationLaunch", resourceCulture);
            }
        }
        
        internal static string LabelDoubleClick {
            get {
                return ResourceManager.GetString("LabelDoubleClick", resourceCulture);
            }
        }
        
        internal static string LabelFlicks {
            get {
                return ResourceManager.GetString("LabelFlicks", resourceCulture);
            }
        }
        
        internal static string LabelHandWritingRec {
            get {
                return ResourceManager.GetString("LabelHandWritingRec", resourceCulture);
            }
        }
        
        internal static string LabelPenInputDev {
            get {
                return ResourceManager.GetString("LabelPenInputDev", resourceCulture);
            }
        }
        
        internal static string LabelPowerPoint {
            get {
                return ResourceManager.GetString("LabelPowerPoint", resourceCulture);
            }
        }
        
        internal static string LabelTabletPCSet {
            get {
                return ResourceManager.GetString("LabelTabletPCSet", resourceCulture);
            }
        }
        
        internal static string LabelTopButton {
            get {
                return ResourceManager.GetString("LabelTopButton", resourceCulture);
            }
        }
        
        internal static string LabelWord {
            get {
                return ResourceManager.GetString("LabelWord", resourceCulture);
            }
        }
        
        internal static string messageboxfileDoesNotExsit {
            get {
                return ResourceManager.GetString("messageboxfileDoesNotExsit", resourceCulture);
            }
        }
        
        internal static string messageInstallPDF {
            get {
                return ResourceManager.GetString("messageInstallPDF", resourceCulture);
            }
        }
        
        internal static string messageRestoreToDefault1 {
            get {
                return ResourceManager.GetString("messageRestoreToDefault1", resourceCulture);
            }
        }
        
        internal static string messageRestoreToDefault2 {
            get {
                return ResourceManager.GetString("messageRestoreToDefault2", resourceCulture);
            }
        }
        
        internal static string messageRestoring {
            get {
                return ResourceManager.GetString("messageRestoring", resourceCulture);
            }
        }
        
        internal static string MouseSettingTab {
            get {
                return ResourceManager.GetString("MouseSettingTab", resourceCulture);
            }
        }
        
        internal static string radioButtonAbsolute {
            get {
                return ResourceManager.GetString("radioButtonAbsolute", resourceCulture);
            }
        }
        
        internal static string radioButtonBottom {
            get {
                return ResourceManager.GetString("radioButtonBottom", resourceCulture);
            }
        }
        
        internal static string radioButtonFast {
            get {
                return ResourceManager.GetString("radioButtonFast", resourceCulture);
            }
        }
        
        internal static string radioButtonMedium {
            get {
                return ResourceManager.GetString("radioButtonMedium", resourceCulture);
            }
        }
        
        internal static string radioButtonRelative {
            get {
                return ResourceManager.GetString("radioButtonRelative", resourceCulture);
            }
        }
        
        internal static string radioButtonSlow {
            get {
                return ResourceManager.GetString("radioButtonSlow", resourceCulture);
            }
        }
        
        internal static string radioButtonTop {
            get {
                return ResourceManager.GetString("radioButtonTop", resourceCulture);
            }
        }
        
        internal static string ReceiverSettingLabel {
            get {
                return ResourceManager.GetString("ReceiverSettingLabel", resourceCulture);
            }
        }
        
        internal static string ReceiverSettingTab {
            get {
                return ResourceManager.GetString("ReceiverSettingTab", resourceCulture);
            }
        }
        
        internal static string SelectApplication {
            get {
                return ResourceManager.GetString("SelectApplication", resourceCulture);
            }
        }
        
        internal static string SelectApplicationFile {
            get {
                return ResourceManager.GetString("SelectApplicationFile", resourceCulture);
            }
        }
        
        internal static string SelectAppToQuickLaunch {
            get {
                return ResourceManager.GetString("SelectAppToQuickLaunch", resourceCulture);
            }
        }
        
        internal static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }
        
        internal static string SlowLabel {
            get {
                return ResourceManager.GetString("SlowLabel", resourceCulture);
            }
        }
        
        internal static string TabletPCTab {
            get {
                return ResourceManager.GetString("TabletPCTab", resourceCulture);
            }
        }
        
        internal static string ToolsMenu {
            get {
                return ResourceManager.GetString("ToolsMenu", resourceCulture);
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
        
        internal static string WheelSettingsTab {
            get {
                return ResourceManager.GetString("WheelSettingsTab", resourceCulture);
            }
        }
    }
}
