namespace LMControlV3.Properties {
    
    
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("LMControlV3.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap download {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("download", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap upload {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("upload", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap _new {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("_new", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap save {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap open {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("open", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap close {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("close", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap Executable {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Executable", resourceCulture)));
            }
        }
    }
}
