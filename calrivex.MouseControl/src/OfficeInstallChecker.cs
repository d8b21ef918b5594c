using System;
using Microsoft.Win32;

namespace calrivex.MouseControl
{
    /// <summary>
    /// Looks up installed Office applications in the registry
    /// (HKLM\SOFTWARE\Microsoft\Office\&lt;version&gt;\&lt;application&gt;\InstallRoot, value Path).
    /// </summary>
    public static class OfficeInstallChecker
    {
        public enum Microsoft
        {
            Office
        }

        private const string OFFICE_KEY = @"SOFTWARE\Microsoft\Office";

        /// <summary>
        /// Whether any version of the product is installed.
        /// </summary>
        public static bool IsInstalled(Microsoft product)
        {
            using (RegistryKey office = Registry.LocalMachine.OpenSubKey(OFFICE_KEY))
            {
                if (office == null)
                {
                    return false;
                }
                foreach (string version in office.GetSubKeyNames())
                {
                    if (IsInstalled(version, "Common"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Whether the application of the Office version ("16.0", "PowerPoint") is installed.
        /// </summary>
        internal static bool IsInstalled(string version, string application)
        {
            using (RegistryKey root = Registry.LocalMachine.OpenSubKey(OFFICE_KEY + @"\" + version + @"\" + application + @"\InstallRoot"))
            {
                return root != null && root.GetValue("Path") != null;
            }
        }
    }
}
