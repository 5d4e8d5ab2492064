/*
 * Reads /name:value switches and, for each framework version listed in /framework, installs or
 * removes assemblies for that version. For each version, Main first builds the source folder, the
 * destination folder and the GAC tool name into static fields, then calls Action, which reads them
 * and hands them to AssemblyManager and GACProcess. A second pass handles removeall and deletes a
 * registry key for every listed version. On install, Main then starts a multi-target helper with
 * the highest usable listed framework and, for version 40, a Silverlight switcher. Any caught
 * failure is written to AssemblyManager.log and sets IsException, which turns the exit code to 1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Syncfusion.Install.Utils;

namespace AssemblyManagerConsole
{
    /// <summary>
    /// All working state is static and shared by Main and Action; an instance is created only to
    /// call MaxFramework and GetHighestSilverlightVersion.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// Holds the /framework list after Main splits it on commas, so "40,35,20" becomes three
        /// entries; the initial four-slot array is replaced by that split.
        /// </summary>
        static string[] frameworkVer = new string[4];
        /// <summary>
        /// Source folder for the current version: reset from the compile-mode base before each
        /// version, given that version's subfolder, then read by Action.
        /// </summary>
        static string studioPreAssemlyPath = string.Empty;
        /// <summary>
        /// Name of the GAC tool passed to AssemblyManager: SyncGacutil.exe for 20 and 35,
        /// SyncGacutil_40.exe for 40 and 45.
        /// </summary>
        static string gacPath = string.Empty;
        /// <summary>
        /// Switch passed to the GAC tool, "/i " for install and "/u " for remove and removeall; the
        /// trailing space is part of the value.
        /// </summary>
        static string action = string.Empty;
        /// <summary>
        /// Framework-specific assembly version, computed in Action only when the action is remove.
        /// </summary>
        private static string esversion;
        /// <summary>
        /// Destination folder for the current version under the studio Assemblies directory, for
        /// example StudioPath() + Assemblies\4.0\; it does not depend on the compile mode.
        /// </summary>
        static string studioAssemlyPath = string.Empty;
        /// <summary>
        /// Set to true in the removeall pass when version 20 is handled on a machine with 3.5
        /// installed; because it is static, it stays true for every version processed after that
        /// one.
        /// </summary>
        static bool isthreefiveintwozero = false;
        /// <summary>
        /// Highest usable framework from the list, rewritten from "40" to "4.0" style before it is
        /// passed to the multi-target helper.
        /// </summary>
        static string multiTargetFrameworkVersion;
        
        /// <summary>
        /// Parsed switches; Main must assign this before the first Action call, since Action reads
        /// arguments.Action.
        /// </summary>
        public static Arguments arguments;
        /// <summary>
        /// Shared by Action for install and remove and by Main's removeall pass.
        /// </summary>
        private static AssemblyManager asm;
        /// <summary>
        /// Copied from /compilemode as prebuilt, debug or release and handed to
        /// InstallAssembliesES; any other mode leaves it null.
        /// </summary>
        private static string compileType;
        /// <summary>
        /// Set by any caught failure here or in Arguments. Failures do not stop the run; they only
        /// make Main return 1 at the end.
        /// </summary>
        public static bool IsException = false;
  

        /// <summary>
        /// Returns Maximum Framework from the input list
        /// </summary>
        public int MaxFramework(string[] values)
        {
            // Each entry is parsed as an integer, so an entry such as "4.0" makes Convert.ToInt32
            // throw a FormatException, which reaches the catch in Main.
            int[] array = new int[values.Length];

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = Convert.ToInt32(values[i]);
            }


            // Keeps the largest entry whose framework is installed; only 20, 35, 40 and 45 are
            // recognized, and other entries are skipped. Example: 40,35,20 with 4.0 missing but
            // 3.5 installed. 40 fails its installed check and max stays 0, 35 passes and sets max
            // to 35, and 20 is smaller, so the result is 35. If no entry qualifies, the result is
            // 0.
            int max = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (max < array[i])
                {
                    // An entry of 20 counts here only when 2.0 itself is installed, whereas Main's
                    // first pass also handles 20 when only 3.5 is present.
                    if (Framework.IsFramework45Installed && array[i].ToString() == "45")
                    {
                        max = 45;
                    }
                    else if (Framework.IsFramework40Installed && array[i].ToString() == "40")
                    {
                        max = 40;
                    }
                    else if (Framework.IsFramework35Installed && array[i].ToString() == "35")
                    {
                        max = 35;
                    }
                    else if (Framework.IsFramework20Installed && array[i].ToString() == "20")
                    {
                        max = 20;
                    }
                }
            }
            return max;
        }

        /// <summary>
        ///  Syncfusion Assemblies install/remove operations.
        /// </summary>
        /// <param name="args">This holds the each argument values.</param>
        static int Main(string[] args)
        {
            // Counts switches with the same pattern that Arguments uses. Words not shaped like
            // /name or /name:value are ignored, so they neither count nor get parsed.
            int argumentCount = 0;
            Regex rg = new Regex(@"^/(?<name>\w+)(?::(?<value>.+))?$", RegexOptions.Compiled);
            try
            {
                // With no arguments at all, Main prints usage and returns 0.
                if (args.Length == 0)
                {
                    Console.WriteLine("Invalid arguments");
                    TraceUsage();
                    return 0;
                }
                else
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        Match match = rg.Match(args[i]);
                        if (match.Success)
                        {
                            argumentCount++;
                        }
                    }


                    // Only the number of well-formed switches is checked, not their names. The
                    // usage example /version /compilemode /action /framework gives four, and one
                    // extra switch is allowed. Any other count prints usage and returns 0.
                    if (argumentCount == 4 || argumentCount == 5)
                    {
                        Application application = new Application();
                        LogManager logManager = new LogManager();

                        // A repeated switch name still counts twice above, so it passes the check;
                        // Arguments then logs the duplicate and sets IsException, but the run goes
                        // on.
                        arguments = new Arguments(args);
                        GACProcess gacProcess = new GACProcess();
                        asm = new AssemblyManager();
                        MultiTargetManager registryProcess = new MultiTargetManager();
                        // Chooses the base source folder: precompiledassemblies for prebuilt,
                        // UserAssemblies for debug and release, each followed by the current
                        // studio version. Any other mode leaves the path empty.
                        if (arguments.CompileMode == "prebuilt")
                        {
                            compileType = "prebuilt";
                            studioPreAssemlyPath = EssentialStudios.StudioPath() + @"precompiledassemblies\" + EssentialStudios.CurrentVersion;
                        }
                        else if (arguments.CompileMode == "debug")
                        {
                            compileType = "debug";
                            studioPreAssemlyPath = EssentialStudios.StudioPath() + @"UserAssemblies\" + EssentialStudios.CurrentVersion;
                        }
                        else if (arguments.CompileMode == "release")
                        {
                            compileType = "release";
                            studioPreAssemlyPath = EssentialStudios.StudioPath() + @"UserAssemblies\" + EssentialStudios.CurrentVersion;
                        } 
                        // Saves the base path so each version below can reset studioPreAssemlyPath
                        // before appending its own subfolder; without the reset, a second version
                        // would get both subfolders appended.
                        string preAssemblyPath = studioPreAssemlyPath;
                        // If /framework is absent, ArgumentValue returns null and Split throws,
                        // which ends in the outer catch.
                        frameworkVer = arguments.Framework.Split(',');

                        // First pass, for each listed version: delete its log, set the two folders
                        // and the tool name, then call Action. Example: prebuilt and 40 give a
                        // source of StudioPath() + precompiledassemblies\ + CurrentVersion + \4.0\
                        // and a destination of StudioPath() + Assemblies\4.0\.
                        foreach (string version in frameworkVer)
                        {
                            logManager.DeleteLogFile(version);

                            // Versions are handled only if some framework is installed; otherwise
                            // the message is printed once per listed version.
                            if (Framework.IsFrameworkInstalled)
                            {
                                // Version 20 is handled when either 2.0 or 3.5 is installed, but
                                // gacPath is assigned here only when 2.0 itself is present.
                                if (version == "20")
                                {
                                    if (Framework.IsFramework20Installed || Framework.IsFramework35Installed)
                                    {
                                        studioPreAssemlyPath = preAssemblyPath;

                                        // Prebuilt assemblies sit directly under the version
                                        // folder, while debug and release each add their own
                                        // subfolder.
                                        if (arguments.CompileMode == "prebuilt")
                                        {
                                            studioPreAssemlyPath += @"\2.0\";
                                        }
                                        else if (arguments.CompileMode == "debug")
                                        {
                                            studioPreAssemlyPath += @"\2.0\debug\";
                                        }
                                        else if (arguments.CompileMode == "release")
                                        {
                                            studioPreAssemlyPath += @"\2.0\release\";
                                        } 
                                        studioAssemlyPath = EssentialStudios.StudioPath();
                                        studioAssemlyPath += @"Assemblies\2.0\";
                                        if (Framework.IsFramework20Installed)
                                        {
                                            gacPath = "SyncGacutil.exe";
                                        } 
                                        
                                        // Action reads the static fields just set, so they must be
                                        // assigned before this call.
                                        Action(version);
                                        
                                    }

                                }
                                // 3.5 uses the same GAC tool as 2.0 but its own 3.5 subfolders.
                                if (version == "35" && Framework.IsFramework35Installed)
                                {
                                    
                                    studioPreAssemlyPath = preAssemblyPath;
                                    
                                    if (arguments.CompileMode == "prebuilt")
                                    {
                                        studioPreAssemlyPath += @"\3.5\";
                                    }
                                    else if (arguments.CompileMode == "debug")
                                    {
                                        studioPreAssemlyPath += @"\3.5\debug\";
                                    }
                                    else if (arguments.CompileMode == "release")
                                    {
                                        studioPreAssemlyPath += @"\3.5\release\";
                                    } 
                                    studioAssemlyPath = EssentialStudios.StudioPath();
                                    studioAssemlyPath += @"Assemblies\3.5\";

                                    if (Framework.IsFramework35Installed)
                                    {
                                        gacPath = "SyncGacutil.exe";
                                    }
                                    
                                    Action(version);
                                }

                                // 4.0 and 4.5 both switch the tool to SyncGacutil_40.exe.
                                if (version == "40" && Framework.IsFramework40Installed)
                                {
                                   
                                    studioPreAssemlyPath = preAssemblyPath;
                                   
                                    if (arguments.CompileMode == "prebuilt")
                                    {
                                        studioPreAssemlyPath += @"\4.0\";
                                    }
                                    else if (arguments.CompileMode == "debug")
                                    {
                                        studioPreAssemlyPath += @"\4.0\debug\";
                                    }
                                    else if (arguments.CompileMode == "release")
                                    {
                                        studioPreAssemlyPath += @"\4.0\release\";
                                    } 
                                    studioAssemlyPath = EssentialStudios.StudioPath();
                                    studioAssemlyPath += @"Assemblies\4.0\";
                                   
                                    if (Framework.IsFramework40Installed)
                                    {
                                        gacPath = "SyncGacutil_40.exe";
                                    }
                                       
                                    Action(version);
                                }
                                // 4.5 has its own subfolders but shares the 4.0 tool.
                                if (version == "45" && Framework.IsFramework45Installed)
                                {
                                    studioPreAssemlyPath = preAssemblyPath;
                                   
                                    if (arguments.CompileMode == "prebuilt")
                                    {
                                        studioPreAssemlyPath += @"\4.5\";
                                    }
                                    else if (arguments.CompileMode == "debug")
                                    {
                                        studioPreAssemlyPath += @"\4.5\debug\";
                                    }
                                    else if (arguments.CompileMode == "release")
                                    {
                                        studioPreAssemlyPath += @"\4.5\release\";
                                    } 
                                    studioAssemlyPath = EssentialStudios.StudioPath();
                                    studioAssemlyPath += @"Assemblies\4.5\";

                                    if (Framework.IsFramework45Installed)
                                    {
                                        gacPath = "SyncGacutil_40.exe";
                                    }

                                    Action(version);
                                }
                            }
                            else if (!Framework.IsFrameworkInstalled)
                            {
                                Console.WriteLine("Framework is not installed.Atleast you should have the Framework 2.0");
                            }
                        }

                        // Second pass, for removeall, which Action ignores. For each listed
                        // version that is installed, it calls AssemblyManager.RemoveAll with "/u "
                        // and then RemoveAllAssembliesES on the whole Assemblies folder rather
                        // than a per-version subfolder.
                        foreach (string version in frameworkVer)
                        {
                            if (arguments.Action.ToLower() == "removeall")
                            {
                                if (version == "45" && Framework.IsFramework45Installed)
                                {
                                    gacPath = "SyncGacutil_40.exe";
                                    action = "/u ";
                                    asm.RemoveAll(gacPath, action, version, isthreefiveintwozero);
                                    gacProcess.RemoveAllAssembliesES(EssentialStudios.StudioPath() + "Assemblies", isthreefiveintwozero);
                                }

                                if (version == "40" && Framework.IsFramework40Installed)
                                {
                                    gacPath = "SyncGacutil_40.exe";
                                    action = "/u ";
                                    asm.RemoveAll(gacPath, action, version, isthreefiveintwozero);
                                    gacProcess.RemoveAllAssembliesES(EssentialStudios.StudioPath() + "Assemblies", isthreefiveintwozero);
                                }
                                if (version == "35" && Framework.IsFramework35Installed)
                                {
                                    gacPath = "SyncGacutil.exe";
                                    action = "/u ";
                                    asm.RemoveAll(gacPath, action, version, isthreefiveintwozero);
                                    gacProcess.RemoveAllAssembliesES(EssentialStudios.StudioPath() + "Assemblies", isthreefiveintwozero);
                                }

                                // For 20, 3.5 takes precedence. If 3.5 is installed, the flag is
                                // raised before both calls, so they run with isthreefiveintwozero
                                // set to true. Only when 3.5 is absent does the plain 2.0 check
                                // apply.
                                if (version == "20")
                                {
                                    gacPath = "SyncGacutil.exe";
                                    action = "/u ";
                                    if (Framework.IsFramework35Installed)
                                    {
                                        isthreefiveintwozero = true;
                                        asm.RemoveAll(gacPath, action, version, isthreefiveintwozero);
                                        gacProcess.RemoveAllAssembliesES(EssentialStudios.StudioPath() + @"Assemblies", isthreefiveintwozero);
                                    }
                                    else if (Framework.IsFramework20Installed)
                                    {
                                        asm.RemoveAll(gacPath, action, version, isthreefiveintwozero);
                                        gacProcess.RemoveAllAssembliesES(EssentialStudios.StudioPath() + @"Assemblies", isthreefiveintwozero);
                                    }
                                }
                            }
                            // Runs for every listed version, whatever the action, so this key is
                            // deleted once per entry.
                            registryProcess.DeleteKey("essential studio");
                        }
                        // Example: 40,35,20 with 4.0 installed gives 40, which becomes "4.0"
                        // below. When nothing qualifies, "0" matches none of the cases and is kept
                        // as it is.
                        multiTargetFrameworkVersion = application.MaxFramework(frameworkVer).ToString();

                        if (multiTargetFrameworkVersion == "35")
                        {
                            multiTargetFrameworkVersion = "3.5";
                        }
                        if (multiTargetFrameworkVersion == "20")
                        {
                            multiTargetFrameworkVersion = "2.0";
                        }
                        if (multiTargetFrameworkVersion == "40")
                        {
                            multiTargetFrameworkVersion = "4.0";
                        }

                        if (multiTargetFrameworkVersion == "45")
                        {
                            multiTargetFrameworkVersion = "4.5";
                        }

                        // Only install launches the multi-target helper; remove and removeall end
                        // after the passes above.
                        if (arguments.Action.ToLower() == "install")
                        {
                            try
                            {
                                // On install, Action has already deleted the orubase key for each
                                // handled version; it is deleted once more here before the helper
                                // starts.
                                registryProcess.DeleteKey("orubase");

                                //Multi Target Manager Console process execution
                                Process multiTargetProcess = new Process();

                                ProcessStartInfo startInfo = new ProcessStartInfo();
                             
                                // Relative path to the helper, which gets the dotted framework
                                // version, such as "4.5", as its only argument.
                                startInfo.FileName = @"..\MultiTargetManager\MultiTargetManagerConsole.exe";

                                startInfo.Arguments = multiTargetFrameworkVersion;

                                startInfo.UseShellExecute = false;

                                startInfo.RedirectStandardOutput = true;

                                multiTargetProcess.StartInfo = startInfo;

                                multiTargetProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                                multiTargetProcess.StartInfo.CreateNoWindow = true;

                                // Started hidden and not waited for, so this program can exit
                                // before the helper finishes.
                                multiTargetProcess.Start(); 
                            }
                            catch (Exception ex)
                            {
                                // The log is appended to, with two leading blank lines, when it
                                // exists and created otherwise; each entry ends with a row of 65
                                // asterisks. A launch failure is only logged and flagged, and the
                                // Silverlight step below still runs.
                                if (File.Exists("AssemblyManager.log"))
                                {
                                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                                }
                                else
                                {
                                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                                }
                                IsException = true;
                            }

                        }
                        // The Silverlight switcher runs only on install and only for a listed
                        // version 40.
                        foreach (string version in frameworkVer)
                        {
                            if (arguments.Action.ToLower() == "install" && version == "40")
                            {
                                try
                                {
                                    registryProcess.DeleteKey("orubase");
                                    string highestSilverlightVersion = application.GetHighestSilverlightVersion();
                                    Process silverlightSwitcherProcess = new Process();
                                    ProcessStartInfo startInfo = new ProcessStartInfo();
                                    startInfo.FileName = @"..\SilverlightVersionSwitcher\SyncfusionSilverlightSwitcher.exe";
                                    // The switcher is launched only when its executable exists,
                                    // with the highest Silverlight folder name followed by
                                    // "false", for example "silverlight5 false".
                                    if (File.Exists(@"..\SilverlightVersionSwitcher\SyncfusionSilverlightSwitcher.exe"))
                                    {
                                        startInfo.Arguments = highestSilverlightVersion + " false";

                                        startInfo.UseShellExecute = false;

                                        startInfo.RedirectStandardOutput = true;

                                        silverlightSwitcherProcess.StartInfo = startInfo;

                                        silverlightSwitcherProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                                        silverlightSwitcherProcess.StartInfo.CreateNoWindow = true;

                                        silverlightSwitcherProcess.Start();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    if (File.Exists("AssemblyManager.log"))
                                    {
                                        File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                                    }
                                    else
                                    {
                                        File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                                    }
                                    IsException = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        Console.WriteLine("Invalid arguments");
                        TraceUsage();
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions not caught inside the steps above land here: they are printed in
                // full, logged by message only and flagged.
                Console.WriteLine(ex.ToString());
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                }
                IsException = true;

            }
            // 1 means at least one step failed and was logged; 0 covers success and the usage
            // cases.
            if (IsException)
                return 1;
            return 0;
        }

        
        /// <summary>
        /// Printed when the switches are missing or their count is wrong; Main returns 0 after it.
        /// </summary>
        private static void TraceUsage()
        {
            Console.WriteLine("Usage: AssemblyManagerConsole.exe");
            Console.WriteLine("Example: AssemblyManagerConsole.exe /version:9.2.0.137 /compilemode:prebuilt /action:removeall /framework:40,35,20");
            Console.WriteLine("Version denotes the version of Syncfusion Assemblies that has to be installed.");
            Console.WriteLine("The Compile Mode argument’s input has to be /compilemode:prebuilt or /compilemode:release.");
            Console.WriteLine("The Action argument’s input has to be /action:install or /action:remove or /action:removeall.");
            Console.WriteLine("The Framework argument’s input has to be /framework:40,35,20.");
            Console.WriteLine("Copyright, Syncfusion.");
        }
        /// <summary>
        /// Get highest version installed.
        /// </summary>
        /// <returns> Highest version installed Silverlight depending on that returns Silverlight folder name.</returns>
        private string GetHighestSilverlightVersion()
        {
            // Falls back to silverlight4 when neither SDK path is found or on error; silverlight5
            // wins whenever its path is found, whether or not 4 is also present.
            string highestVersion = "silverlight4";
            try
            {
                var silverlight4 = Silverlight4();
                var silverlight5 = Silverlight5();
                
                if (silverlight5 != null && silverlight4 != null)
                {
                    highestVersion = "silverlight5";
                }
                else if (silverlight5 != null)
                {
                    highestVersion = "silverlight5";
                }
                else if (silverlight4 != null)
                {
                    highestVersion = "silverlight4";
                }
                return highestVersion;
            }
            catch (Exception ex)
            {
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                }
                return "silverlight4";
            }

        }

        /// <summary>
        /// Checks whether the Silverlight 4 SDK is installed or not
        /// </summary>
        private string Silverlight4()
        {
            try
            {
                string silverlight4Path = null;
                Microsoft.Win32.RegistryKey sl_reg;
                // ProgramFiles(x86) is defined only on 64-bit Windows, so its presence selects the
                // Wow6432Node registry view where 32-bit software is registered.
                string programFilesX86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                if (programFilesX86 == null)
                {
                    sl_reg =
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            @"SOFTWARE\Microsoft\Microsoft SDKs\Silverlight\v4.0\Install Path");
                }
                else
                {
                    sl_reg =
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            @"SOFTWARE\Wow6432Node\Microsoft\Microsoft SDKs\Silverlight\v4.0\Install Path");
                }

                // Both the key and the value are named Install Path; a missing key or value leaves
                // null, which the caller reads as not installed.
                if (sl_reg != null)
                {
                    silverlight4Path = (string)sl_reg.GetValue("Install Path");
                }

                return silverlight4Path;
            }
            catch (Exception)
            {
                // Any registry error is treated as not installed.
                return null;
            }
        }

        /// <summary>
        /// Checks whether the Silverlight 5 SDK is installed or not
        /// </summary>
        private string Silverlight5()
        {
            try
            {
                string silverlight5Path = null;
                Microsoft.Win32.RegistryKey sl_reg;
                // Same lookup as Silverlight4, but under v5.0.
                string programFilesX86 = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                if (programFilesX86 == null)
                {
                    sl_reg =
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            @"SOFTWARE\Microsoft\Microsoft SDKs\Silverlight\v5.0\Install Path");
                }
                else
                {
                    sl_reg =
                        Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                            @"SOFTWARE\Wow6432Node\Microsoft\Microsoft SDKs\Silverlight\v5.0\Install Path");
                }

                if (sl_reg != null)
                {
                    silverlight5Path = (string)sl_reg.GetValue("Install Path");
                }

                return silverlight5Path;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// This is for framework Action
        /// Install or Remove
        /// </summary>
        public static void Action(string version)
        {
            // Uses the static paths, tool name and compileType that Main set for this version.
            // Install deletes the orubase key, then calls AssemblyManager.Install with "/i " and
            // GACProcess.InstallAssembliesES. Remove builds the assembly version from this
            // framework and the current studio version, then calls Remove and RemoveAssembliesES.
            // Any other action, including removeall, does nothing here.
            try
            {
                GACProcess gacProcess = new GACProcess();

                if (arguments.Action.ToLower() == "install")
                {
                    MultiTargetManager registryProcess = new MultiTargetManager();
                    registryProcess.DeleteKey("orubase");
                    action = "/i ";
                    asm.Install(studioPreAssemlyPath, gacPath, action, version);
                    gacProcess.InstallAssembliesES(studioPreAssemlyPath, studioAssemlyPath, compileType, version);

                }
                else if (arguments.Action.ToLower() == "remove")
                {                    
                    action = "/u ";
                    esversion = AssemblyUtils.FrameworkAssemblyVersion(version, EssentialStudios.CurrentVersion);
                    asm.Remove(gacPath, action, esversion, version);
                    gacProcess.RemoveAssembliesES(studioAssemlyPath, version);
                }
            }
            catch (Exception ex)
            {
                // Errors are contained per version: they are printed, logged and flagged for exit
                // code 1, and Main moves on to the next listed version.
                Console.WriteLine(ex.ToString());
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + ex.Message.ToString() + "\r\n\r\n" + new string('*', 65));

                }
                IsException = true;
            }
        }

        
    }
}
