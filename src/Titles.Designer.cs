namespace DskMain {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Titles {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Titles() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DskMain.Titles", typeof(Titles).Assembly);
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
        
        internal static string Company {
            get {
                return ResourceManager.GetString("Company", resourceCulture);
            }
        }
        
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        internal static string ExportOut {
            get {
                return ResourceManager.GetString("ExportOut", resourceCulture);
            }
        }
        
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        internal static string Houtai {
            get {
                return ResourceManager.GetString("Houtai", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Icon htgl {
            get {
                object obj = ResourceManager.GetObject("htgl", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        internal static string MainTitle {
            get {
                return ResourceManager.GetString("MainTitle", resourceCulture);
            }
        }
        
        internal static string NewWindow {
            get {
                return ResourceManager.GetString("NewWindow", resourceCulture);
            }
        }
        
        internal static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        internal static string Print58 {
            get {
                return ResourceManager.GetString("Print58", resourceCulture);
            }
        }
        
        internal static string PrintSetup {
            get {
                return ResourceManager.GetString("PrintSetup", resourceCulture);
            }
        }
        
        internal static string SaveCfgFailed {
            get {
                return ResourceManager.GetString("SaveCfgFailed", resourceCulture);
            }
        }
        
        internal static string Setting {
            get {
                return ResourceManager.GetString("Setting", resourceCulture);
            }
        }
        
        internal static string SuperGroup {
            get {
                return ResourceManager.GetString("SuperGroup", resourceCulture);
            }
        }
        
        internal static string SuperWarn {
            get {
                return ResourceManager.GetString("SuperWarn", resourceCulture);
            }
        }
        
        internal static string UserError {
            get {
                return ResourceManager.GetString("UserError", resourceCulture);
            }
        }
        
        internal static string View_Data {
            get {
                return ResourceManager.GetString("View_Data", resourceCulture);
            }
        }
        
        internal static string View_Pie {
            get {
                return ResourceManager.GetString("View_Pie", resourceCulture);
            }
        }
        
        internal static string View_Piller {
            get {
                return ResourceManager.GetString("View_Piller", resourceCulture);
            }
        }
        
        internal static string View_Poly {
            get {
                return ResourceManager.GetString("View_Poly", resourceCulture);
            }
        }
        
        internal static string WinView {
            get {
                return ResourceManager.GetString("WinView", resourceCulture);
            }
        }
    }
}
