using System;
using Microsoft.Win32;

namespace Syncfusion.Install.Utils
{
    /// <summary>
    /// Tells which .NET Frameworks are installed, from what their setup writes into the registry.
    /// </summary>
    public static class Framework
    {
        /// <summary>
        /// Registry key of the .NET Framework setup
        /// </summary>
        private static string setupLocation = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";

        /// <summary>
        /// Lowest release number of .NET Framework 4.5
        /// </summary>
        private const int framework45Release = 378389;

        public static bool IsFramework20Installed
        {
            get { return SetupValue("v2.0.50727", "Install") == 1; }
        }

        public static bool IsFramework35Installed
        {
            get { return SetupValue("v3.5", "Install") == 1; }
        }

        public static bool IsFramework40Installed
        {
            get { return SetupValue(@"v4\Full", "Install") == 1; }
        }

        public static bool IsFramework45Installed
        {
            get { return SetupValue(@"v4\Full", "Release") >= framework45Release; }
        }

        public static bool IsFrameworkInstalled
        {
            get { return IsFramework20Installed || IsFramework35Installed || IsFramework40Installed || IsFramework45Installed; }
        }

        /// <summary>
        /// Reads a number that the setup of a framework wrote; 0 when there is none.
        /// </summary>
        private static int SetupValue(string version, string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(setupLocation + version))
            {
                return key == null ? 0 : Convert.ToInt32(key.GetValue(name, 0));
            }
        }
    }
}
