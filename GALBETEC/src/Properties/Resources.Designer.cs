namespace GALBETEC.Properties {
    using System;

    /// <summary>
    /// Strongly typed access to the program's resources (Resources.resx).
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GALBETEC.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Tray icon while pen events are relayed.</summary>
        internal static System.Drawing.Icon desk_galbetec_on {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("desk_galbetec_on", resourceCulture))); }
        }

        /// <summary>Tray icon when the application information could not be read.</summary>
        internal static System.Drawing.Icon desk_galbetec_off {
            get { return ((System.Drawing.Icon)(ResourceManager.GetObject("desk_galbetec_off", resourceCulture))); }
        }
    }
}
