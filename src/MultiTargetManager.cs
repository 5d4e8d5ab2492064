/*
 * Removes registry entries for a named studio from every .NET Framework version under the local
 * machine hive. DeleteKey opens SOFTWARE\Microsoft\.NETFramework, walks each version's
 * AssemblyFoldersEx subkey, and deletes every subkey tree whose name matches the studio. Creating
 * an instance calls EssentialStudios.StudioPath() to set the studioPath field.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.IO;
using System.Security.AccessControl;

namespace AssemblyManagerConsole
{
    /// <summary>
    /// Path Studios - Microsoft.Win32.Registry Path . Syncfusion Studios nits the Multi-Framework Locations of Studios  
    /// </summary>
    public class MultiTargetManager
    {
        #region Fields

        /// <summary>
        /// Path Studios - Microsoft.Win32.Registry Path
        /// </summary>
        string studioPath = EssentialStudios.StudioPath();
        /// <summary>
        /// Syncfusion Studios - MicroSoft.Win32.Registry.LocalMachine
        /// </summary>
        RegistryKey key;

        #endregion

        #region Methods

        /// <summary>
        /// Deletes the keys.
        /// </summary>
        /// <param name="studioName">Name of the studio.</param>
        public void DeleteKey(string studioName)
        {
            // One try wraps both loops, so the first failure, such as missing rights for
            // full-control access, stops the rest of the versions and goes to the error log.
            try
            {
                /// Microsoft.Win32.Registry.LocalMachine
                RegistryKey key;
                /// SOFTWARE\\Microsoft\\.NETFramework
                string frameworkKeyPath = "SOFTWARE\\Microsoft\\.NETFramework";
                var assemblyFoldersExPath = string.Empty;
                /// Findinfg Syncfusion Studios in Registry
                key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(frameworkKeyPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                // OpenSubKey returns null when the path does not exist, so a machine without this
                // key skips all work.
                if (key != null && key.GetSubKeyNames().Length > 0)
                {
                    foreach (string version in key.GetSubKeyNames())
                    {
                        ///Open SubKeyTree In Studios -> Registryfolder
                        assemblyFoldersExPath = frameworkKeyPath + "\\" + version + "\\AssemblyFoldersEx";
                        // Versions with no AssemblyFoldersEx subkey yield null here and are
                        // skipped.
                        key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(assemblyFoldersExPath, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
                        if (key != null && key.GetSubKeyNames().Length > 0)
                        {
                            /// Syncfusion Studios In Path
                            foreach (string s in key.GetSubKeyNames())
                            {
                                // Only the subkey name is lowercased, so studioName must already
                                // be lower case to match. The trailing space keeps "ab" from
                                // matching a name that reads "syncfusion abc ...".
                                if (s.ToLower().Contains("syncfusion " + studioName + " "))
                                {
                                    // Deleting inside the loop is fine, because GetSubKeyNames
                                    // returned an array of names before the loop began.
                                    key.DeleteSubKeyTree(s);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Unlike LogManager, this error path does not echo the exception to the console;
                // it only appends to AssemblyManager.log and sets the flag.
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));

                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*',65));
                Application.IsException = true; 
            }
           

        }
        #endregion

    }
}
