namespace OBSPluginOutputFtp.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("OBSPluginOutputFtp.Properties.Resources", typeof(Resources).Assembly);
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
        internal static System.Drawing.Icon bee {
            get {
                object obj = ResourceManager.GetObject("bee", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_cancel_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-cancel-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_cancel_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-cancel-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_delete_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-delete-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_delete_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-delete-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_new_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-new-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_new_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-new-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_ok_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-ok-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_ok_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-ok-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_select_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-select-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_select_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-select-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_test_hover_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-test-hover-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap btn_vista_test_Off_130_30 {
            get {
                object obj = ResourceManager.GetObject("btn-vista-test-Off-130-30", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
