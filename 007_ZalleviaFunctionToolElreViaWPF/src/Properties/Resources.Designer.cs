namespace Zallevia.FunctionTool.ElreViaWPF.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Zallevia.FunctionTool.ElreViaWPF.Properties.Resources", typeof(Resources).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Single Cycle&quot;.
        /// </summary>
        public static string Elrevia_WPF_ApplicationState_debug_step {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ApplicationState_debug_step", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Halt on Breakpoint&quot;.
        /// </summary>
        public static string Elrevia_WPF_ApplicationState_halt_on_bp {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ApplicationState_halt_on_bp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Running&quot;.
        /// </summary>
        public static string Elrevia_WPF_ApplicationState_run {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ApplicationState_run", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Single Simulation Cycle&quot;.
        /// </summary>
        public static string Elrevia_WPF_ApplicationState_single_cycle {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ApplicationState_single_cycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Stopped&quot;.
        /// </summary>
        public static string Elrevia_WPF_ApplicationState_stop {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ApplicationState_stop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        public static string Elrevia_WPF_ButtonCloseExtraWindow {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ButtonCloseExtraWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close all but this.
        /// </summary>
        public static string Elrevia_WPF_CloseAllEditorsButThis {
            get {
                return ResourceManager.GetString("Elrevia_WPF_CloseAllEditorsButThis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close editor.
        /// </summary>
        public static string Elrevia_WPF_CloseEditor {
            get {
                return ResourceManager.GetString("Elrevia_WPF_CloseEditor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Connected&quot;.
        /// </summary>
        public static string Elrevia_WPF_DeviceState_Connected {
            get {
                return ResourceManager.GetString("Elrevia_WPF_DeviceState_Connected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable device.
        /// </summary>
        public static string Elrevia_WPF_DisableDevice {
            get {
                return ResourceManager.GetString("Elrevia_WPF_DisableDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Display device properties.
        /// </summary>
        public static string Elrevia_WPF_DisplayPropertyToolTip {
            get {
                return ResourceManager.GetString("Elrevia_WPF_DisplayPropertyToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This element cannot be dropped..
        /// </summary>
        public static string Elrevia_WPF_DropError {
            get {
                return ResourceManager.GetString("Elrevia_WPF_DropError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable device.
        /// </summary>
        public static string Elrevia_WPF_EnableDevice {
            get {
                return ResourceManager.GetString("Elrevia_WPF_EnableDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Encryption Password.
        /// </summary>
        public static string Elrevia_WPF_EncryptionPasswordCaption {
            get {
                return ResourceManager.GetString("Elrevia_WPF_EncryptionPasswordCaption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project contains encrypted objects. Enter the password to access the content..
        /// </summary>
        public static string Elrevia_WPF_EncryptionPasswordMessage {
            get {
                return ResourceManager.GetString("Elrevia_WPF_EncryptionPasswordMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incomplete.
        /// </summary>
        public static string Elrevia_WPF_Incomplete {
            get {
                return ResourceManager.GetString("Elrevia_WPF_Incomplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Menu.
        /// </summary>
        public static string Elrevia_WPF_Menu {
            get {
                return ResourceManager.GetString("Elrevia_WPF_Menu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object does not exist..
        /// </summary>
        public static string Elrevia_WPF_ObjectDoesNotExist {
            get {
                return ResourceManager.GetString("Elrevia_WPF_ObjectDoesNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select object in Navigator.
        /// </summary>
        public static string Elrevia_WPF_SelectObjectInNavigator {
            get {
                return ResourceManager.GetString("Elrevia_WPF_SelectObjectInNavigator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some objects were skipped..
        /// </summary>
        public static string Elrevia_WPF_SomeObjectsWereSkipped {
            get {
                return ResourceManager.GetString("Elrevia_WPF_SomeObjectsWereSkipped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This page is undocked..
        /// </summary>
        public static string Elrevia_WPF_TextBlockPageUndocked {
            get {
                return ResourceManager.GetString("Elrevia_WPF_TextBlockPageUndocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undock.
        /// </summary>
        public static string Elrevia_WPF_Undock {
            get {
                return ResourceManager.GetString("Elrevia_WPF_Undock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string Elrevia_WPF_Unknown {
            get {
                return ResourceManager.GetString("Elrevia_WPF_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workspace.
        /// </summary>
        public static string Elrevia_WPF_Workspace {
            get {
                return ResourceManager.GetString("Elrevia_WPF_Workspace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Symbol).
        /// </summary>
        public static System.Drawing.Icon Empty {
            get {
                object obj = ResourceManager.GetObject("Empty", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Icon similar to (Icon).
        /// </summary>
        public static System.Drawing.Icon Search {
            get {
                object obj = ResourceManager.GetObject("Search", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
