namespace MiveTo.Properties {
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        #region Constructors
        internal Resources() {
        }
        #endregion

        #region Properties
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MiveTo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        #endregion
        
        internal static string fmtErrorConnecting {
            get {
                return ResourceManager.GetString("fmtErrorConnecting", resourceCulture);
            }
        }
        
        internal static string ScanResultText00 {
            get {
                return ResourceManager.GetString("ScanResultText00", resourceCulture);
            }
        }
        
        internal static string ScanResultText01 {
            get {
                return ResourceManager.GetString("ScanResultText01", resourceCulture);
            }
        }
        
        internal static string ScanResultText02 {
            get {
                return ResourceManager.GetString("ScanResultText02", resourceCulture);
            }
        }
        
        internal static string ScanResultText03 {
            get {
                return ResourceManager.GetString("ScanResultText03", resourceCulture);
            }
        }
        
        internal static string ScanResultText04 {
            get {
                return ResourceManager.GetString("ScanResultText04", resourceCulture);
            }
        }
        
        internal static string ScanResultText05 {
            get {
                return ResourceManager.GetString("ScanResultText05", resourceCulture);
            }
        }
        
        internal static string ScanResultText06 {
            get {
                return ResourceManager.GetString("ScanResultText06", resourceCulture);
            }
        }
        
        internal static string ScanResultText07 {
            get {
                return ResourceManager.GetString("ScanResultText07", resourceCulture);
            }
        }
        
        internal static string ScanResultText08 {
            get {
                return ResourceManager.GetString("ScanResultText08", resourceCulture);
            }
        }
        
        internal static string ScanResultText09 {
            get {
                return ResourceManager.GetString("ScanResultText09", resourceCulture);
            }
        }
        
        internal static string ScanResultText10 {
            get {
                return ResourceManager.GetString("ScanResultText10", resourceCulture);
            }
        }
        
        internal static string ScanResultText11 {
            get {
                return ResourceManager.GetString("ScanResultText11", resourceCulture);
            }
        }
        
        internal static string ScanResultText12 {
            get {
                return ResourceManager.GetString("ScanResultText12", resourceCulture);
            }
        }
        
        internal static string ScanResultText13 {
            get {
                return ResourceManager.GetString("ScanResultText13", resourceCulture);
            }
        }
        
        internal static string ScanResultText14 {
            get {
                return ResourceManager.GetString("ScanResultText14", resourceCulture);
            }
        }
        
        internal static string ScanResultText15 {
            get {
                return ResourceManager.GetString("ScanResultText15", resourceCulture);
            }
        }
        
        internal static string ScanResultText16 {
            get {
                return ResourceManager.GetString("ScanResultText16", resourceCulture);
            }
        }
        
        internal static string ScanResultText17 {
            get {
                return ResourceManager.GetString("ScanResultText17", resourceCulture);
            }
        }
        
        internal static string ScanResultText18 {
            get {
                return ResourceManager.GetString("ScanResultText18", resourceCulture);
            }
        }
        
        internal static string ScanResultText20 {
            get {
                return ResourceManager.GetString("ScanResultText20", resourceCulture);
            }
        }
        
        internal static string ScanResultText21 {
            get {
                return ResourceManager.GetString("ScanResultText21", resourceCulture);
            }
        }
        
        internal static string ScanResultText22 {
            get {
                return ResourceManager.GetString("ScanResultText22", resourceCulture);
            }
        }
        
        internal static string strAbortButton {
            get {
                return ResourceManager.GetString("strAbortButton", resourceCulture);
            }
        }
        
        internal static string strCancelButton {
            get {
                return ResourceManager.GetString("strCancelButton", resourceCulture);
            }
        }
        
        internal static string strEdit {
            get {
                return ResourceManager.GetString("strEdit", resourceCulture);
            }
        }
        
        internal static string strErrorConnecting {
            get {
                return ResourceManager.GetString("strErrorConnecting", resourceCulture);
            }
        }
        
        internal static string strFatalApplicationError {
            get {
                return ResourceManager.GetString("strFatalApplicationError", resourceCulture);
            }
        }
        
        internal static string strFreeLoading {
            get {
                return ResourceManager.GetString("strFreeLoading", resourceCulture);
            }
        }
        
        internal static string strFreeUnloading {
            get {
                return ResourceManager.GetString("strFreeUnloading", resourceCulture);
            }
        }
        
        internal static string strLocation {
            get {
                return ResourceManager.GetString("strLocation", resourceCulture);
            }
        }
        
        internal static string strNew {
            get {
                return ResourceManager.GetString("strNew", resourceCulture);
            }
        }
        
        internal static string strNewLoadLocationSelected {
            get {
                return ResourceManager.GetString("strNewLoadLocationSelected", resourceCulture);
            }
        }
        
        internal static string strNoButton {
            get {
                return ResourceManager.GetString("strNoButton", resourceCulture);
            }
        }
        
        internal static string strNoFlight {
            get {
                return ResourceManager.GetString("strNoFlight", resourceCulture);
            }
        }
        
        internal static string strNotConnected {
            get {
                return ResourceManager.GetString("strNotConnected", resourceCulture);
            }
        }
        
        internal static string strNotInitialized {
            get {
                return ResourceManager.GetString("strNotInitialized", resourceCulture);
            }
        }
        
        internal static string strOkButton {
            get {
                return ResourceManager.GetString("strOkButton", resourceCulture);
            }
        }
        
        internal static string strRetryButton {
            get {
                return ResourceManager.GetString("strRetryButton", resourceCulture);
            }
        }
        
        internal static string strSelectLocation {
            get {
                return ResourceManager.GetString("strSelectLocation", resourceCulture);
            }
        }
        
        internal static string strSelectUnloadLocation {
            get {
                return ResourceManager.GetString("strSelectUnloadLocation", resourceCulture);
            }
        }
        
        internal static string strSettingsChanged {
            get {
                return ResourceManager.GetString("strSettingsChanged", resourceCulture);
            }
        }
        
        internal static string strSpecifyFlight {
            get {
                return ResourceManager.GetString("strSpecifyFlight", resourceCulture);
            }
        }
        
        internal static string strTagNotFound {
            get {
                return ResourceManager.GetString("strTagNotFound", resourceCulture);
            }
        }
        
        internal static string strTooManyQueued {
            get {
                return ResourceManager.GetString("strTooManyQueued", resourceCulture);
            }
        }
        
        internal static string strUnkFlightMode {
            get {
                return ResourceManager.GetString("strUnkFlightMode", resourceCulture);
            }
        }
        
        internal static string strValidating {
            get {
                return ResourceManager.GetString("strValidating", resourceCulture);
            }
        }
        
        internal static string strYesButton {
            get {
                return ResourceManager.GetString("strYesButton", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Blue_magnifier {
            get {
                object obj = ResourceManager.GetObject("Blue_magnifier", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Stop_v2 {
            get {
                object obj = ResourceManager.GetObject("Stop_v2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Yes_v3 {
            get {
                object obj = ResourceManager.GetObject("Yes_v3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
