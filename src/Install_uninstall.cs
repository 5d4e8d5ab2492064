/*
 * Installs and removes a fixed list of assemblies in the GAC for one chosen framework version,
 * writing progress to the console and results through a log object. AssemblyManager walks the
 * entries of an AssemblyCollection and keeps those flagged for the requested framework code ("20",
 * "35", "40" or "45"). For each kept entry it works out a file path or a fully specified assembly
 * name and hands a command string to GACProcess. Per-item state such as the current name, command
 * string and result lives in instance fields that every item and every public call overwrites.
 * EssentialStudios supplies the install folder, read from the registry for the running assembly's
 * version, and that version string, which Remove splices to name versioned assemblies. Any
 * exception ends the whole run, is logged, is appended to AssemblyManager.log in the working
 * directory, and sets Application.IsException.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;
using Syncfusion.Install.Utils;
using System.Reflection;
using Microsoft.Win32;
using System.Collections.Generic;


namespace AssemblyManagerConsole
{
    /// <summary>
    /// Manage the installation and uninstallation of a strong named assemblies to the GAC for the specified framework version.
    /// </summary>
    public class AssemblyManager
    {
        //---- instance varables ----
        string args;

        /// <summary>
        /// Result of the most recent GACProcess call; it is overwritten per assembly and only read
        /// right after it is set.
        /// </summary>
        bool success;

        /// <summary>
        /// Text passed to the log for each step; Install switches it between the success and
        /// failure wording, while Remove and RemoveAll set it once to the uninstall wording.
        /// </summary>
        string actionMessage = "Installing specific assembly into the GAC.";

        /// <summary>
        /// Name of the assembly being handled, kept in a field so the catch blocks can log which
        /// item was in progress when an exception ended the loop.
        /// </summary>
        string assemblyMessage;

        /// <summary>
        /// Runs the actual GAC install and removal commands; every method here passes it the GAC
        /// tool path plus one argument string per assembly.
        /// </summary>
        GACProcess gacpro = new GACProcess();

        /// <summary>
        /// Receives one Information, Warning or Error entry per assembly; the catch blocks close it
        /// before writing to the plain-text error file.
        /// </summary>
        LogManager log = new LogManager();

        /// <summary>
        /// Display form of the framework code such as "4.0", used only in the console banner.
        /// </summary>
        string frameworkVersion;

        /// <summary>
        /// Source of the assembly list; each entry carries a name and one flag per framework code
        /// that decides whether the entry is processed.
        /// </summary>
        AssemblyCollection ac = new AssemblyCollection();
       
        string assemblyName;

        /// <summary>
        /// Console line built after each install attempt or missing file.
        /// </summary>
        string logTrace;

        /// <summary>
        /// Set true when the current entry's flag matches the requested framework and set back to
        /// false after each install attempt or missing-file report; Install skips entries while it
        /// is false.
        /// </summary>
        bool assemblyStatus;

        /// <summary>
        /// Method to install the assemblies from the studio directory to the GAC.
        /// </summary>
        /// <param name="studioAssemlyPath">The path of installed product</param>
        /// <param name="GACPath">The path of GAC</param>
        /// <param name="action">command (/i or /u)</param>
        /// <param name="framework">version of framework</param>
        public void Install(string studioAssemlyPath, string GACPath, string action, string framework)
        {
            // Any exception, such as a failed file copy or a GAC call that throws, stops the loop
            // for all remaining assemblies and goes to the catch block.
            try
            {
                TraceMessage("\r\n");
                // Codes other than "20", "35", "40" and "45" give null here, so the banner prints
                // with an empty version and no entry's flag is matched below.
                frameworkVersion = FrameworkVersion(framework);
                TraceMessage("Framework Version " + frameworkVersion + " has been detected.");
                TraceMessage("\r\n");
                TraceMessage("Installing assemblies to the GAC...");
                TraceMessage("\r\n");
                foreach (AssemblyCollection.AssemblyInfo assemblyInfos in ac.Assembly)
                {
                    // The name is taken before the filter so the skip test below applies to every
                    // entry, whatever its framework flags.
                    assemblyName = assemblyInfos.Name;                   

                    // "Silverlight" and "VectorImages" are matched case-sensitively, the other
                    // four words in any case; for example "MyTheming.Wpf" is skipped because its
                    // lowercase form contains "theming".
                    if (assemblyName.Contains("Silverlight") || assemblyName.Contains("VectorImages") || assemblyName.ToLower().Contains("theming") || assemblyName.ToLower().Contains("phone") || assemblyName.ToLower().Contains("wp8") || assemblyName.ToLower().Contains("wp7"))
                    {
                        continue;
                    }

                    string projectReferencePath;
                    string unblockAssemblyPath;
                    string systemPath;

                    // Only the flag for the requested code is consulted; an entry without that
                    // flag leaves assemblyStatus unchanged.
                    if (framework == "20")
                    {
                        if (assemblyInfos.Framework20)
                        {
                            assemblyName = assemblyInfos.Name;
                            assemblyStatus = true;
                        }
                    }
                    else if (framework == "35")
                    {
                        if (assemblyInfos.Framework35)
                        {
                            assemblyName = assemblyInfos.Name;
                            assemblyStatus = true;
                        }
                    }
                    else if (framework == "40")
                    {
                        if (assemblyInfos.Framework40)
                        {
                            assemblyName = assemblyInfos.Name;
                            assemblyStatus = true;
                        }
                    }
                    else
                    {
                        if (framework == "45" && assemblyInfos.Framework45)
                        {
                            assemblyName = assemblyInfos.Name;
                            assemblyStatus = true;
                        }
                    }

                    // GeckoWrapper is handled before the assemblyStatus check, so it is copied and
                    // registered whenever its prebuilt file exists, regardless of framework flags.
                    if (assemblyName.ToLower() == "syncfusion.geckowrapper")
                    {
                        // StudioPath is joined by plain concatenation, so the registry value has
                        // to end with a backslash for these paths to resolve.
                        projectReferencePath = EssentialStudios.StudioPath() + @"precompiledassemblies\" + EssentialStudios.CurrentVersion + @"\GeckoWrapper\Syncfusion.GeckoWrapper.dll";

                        if (File.Exists(projectReferencePath))
                        {
                            unblockAssemblyPath = EssentialStudios.StudioPath() + @"XulRunner-2.0.sdk\bin\Syncfusion.GeckoWrapper.dll";

                            if (Directory.Exists(EssentialStudios.StudioPath() + @"XulRunner-2.0.sdk\bin"))
                            {
                                // The copy into the XulRunner bin folder happens only when that
                                // folder exists; true overwrites an older copy.
                                File.Copy(projectReferencePath, unblockAssemblyPath, true);
                            }

                            // CreateDirectory does nothing if the folder already exists, so the
                            // following copy always has a target folder.
                            Directory.CreateDirectory(EssentialStudios.StudioPath() + @"Assemblies\GeckoWrapper");

                            File.Copy(projectReferencePath, EssentialStudios.StudioPath() + @"Assemblies\GeckoWrapper\Syncfusion.GeckoWrapper.dll", true);

                            systemPath = Environment.GetFolderPath(Environment.SpecialFolder.System);

                            Console.WriteLine("Installing Syncfusion.GeckoWrapper.dll assembly");

                            Process process = new Process();

                            // regsvr32 is run from the system folder in silent mode (/s) on the
                            // XulRunner copy; the quotes keep a path with spaces as one argument,
                            // and WaitForExit makes registration finish before the next entry.
                            process.StartInfo.FileName = systemPath + @"\regsvr32.exe";
                            process.StartInfo.Arguments = @"/s " + "\"" + unblockAssemblyPath + "\"";
                            process.StartInfo.CreateNoWindow = true;
                            process.Start();
                            process.WaitForExit();
                            process.Close();
                        }
                    }
                    else if (!assemblyStatus || assemblyName.ToLower() == "geckohtmlrenderer")
                    {
                        continue;
                    }
                    else
                    {
                        if (assemblyName == "InstallInfoLibrary")
                        {
                            // This library is taken from the process's working directory, not from
                            // the studio assembly folder.
                            string currentDirectory = Environment.CurrentDirectory;

                            args = Path.Combine(currentDirectory, "InstallInfoLibrary.dll");
                        }
                        else if (assemblyName == "Syncfusion.ReportDesigner.WPF")
                        {
                            args = studioAssemlyPath + assemblyName + ".dll";
                        }
                        else
                        {
                            // Names containing "design" or "Design" are looked up in a "design"
                            // subfolder, except the dashboard designer, which sits in the main
                            // folder; studioAssemlyPath must therefore end with a separator.
                            if (assemblyName.Contains("design") || assemblyName.Contains("Design"))
                            {
                                if (!assemblyName.ToLower().Equals("syncfusion.dashboarddesigner.wpf"))
                                {
                                    args = studioAssemlyPath + "design\\" + assemblyName + ".dll";
                                }
                                else
                                {
                                    args = studioAssemlyPath + assemblyName + ".dll";
                                }
                            }
                            else if (assemblyName.Contains("Mvc") || assemblyName.Contains("MVC"))
                            {
                                // For 4.0 and 4.5 an MVC assembly is installed twice: first the
                                // copy in the MVC3 subfolder here, then args is pointed at the
                                // MVC4 subfolder and the shared step below installs that one.
                                if (framework == "40" || framework=="45")
                                {
                                    args = studioAssemlyPath + "MVC3\\" + assemblyName + ".dll";

                                    if (File.Exists(args))
                                    {
                                        assemblyMessage = assemblyName;
                                        // Quoting keeps a path with spaces as one argument; with
                                        // path C:\a b\X.dll the tool receives /i "C:\a b\X.dll".
                                        args = "\"" + args + "\"";
                                        args = string.Format("/i {0}", args);
                                        success = gacpro.InstallAssembliesGAC(GACPath, args);
                                        if (success)
                                        {
                                            actionMessage = "Installing specific assembly into the GAC.";
                                            log.LogMessageInstall("Information", assemblyMessage, framework, actionMessage, "success.");
                                            logTrace = string.Format("Assembly :" + assemblyName + "  sucessfully installed into the GAC.");
                                            Console.WriteLine(logTrace);
                                            assemblyStatus = false;
                                        }
                                        else
                                        {
                                            actionMessage = "Unable to install specific assembly into the GACs";
                                            log.LogMessageInstall("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                            logTrace = string.Format("Assembly :" + assemblyName + "  unable to install into the GAC.");
                                            Console.WriteLine(logTrace);
                                            assemblyStatus = false;
                                        }
                                    }
                                    else if (assemblyStatus && !(args.Contains("MVC3\\Syncfusion.DemoUtility.MVC")))
                                    {
                                        assemblyMessage = assemblyName;
                                        actionMessage = "File not found in the disk path :" + args;
                                        log.LogMessageInstall("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                        logTrace = string.Format("File not found in the disk path :" + args);
                                        Console.WriteLine(logTrace);
                                        assemblyStatus = false;
                                    }

                                    // Reached whether or not the MVC3 copy existed; assemblyStatus
                                    // may already be false here, which changes how a missing MVC4
                                    // file is reported below.
                                    args = studioAssemlyPath + "MVC4\\" + assemblyName + ".dll";
                                }
                                else
                                {
                                    args = studioAssemlyPath + assemblyName + ".dll";
                                }
                            }
                            else
                            {
                                args = studioAssemlyPath + assemblyName + ".dll";
                            }
                        }

                        // Shared install step for every path chosen above; the file check avoids
                        // calling the GAC tool on a path that does not exist.
                        if (File.Exists(args))
                        {
                            assemblyMessage = assemblyName;
                            args = "\"" + args + "\"";
                            args = string.Format("/i {0}", args);
                            success = gacpro.InstallAssembliesGAC(GACPath, args);
                            if (success)
                            {
                                actionMessage = "Installing specific assembly into the GAC.";
                                log.LogMessageInstall("Information", assemblyMessage, framework, actionMessage, "success.");
                                logTrace = string.Format("Assembly :" + assemblyName + "  sucessfully installed into the GAC.");
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                            else
                            {
                                actionMessage = "Unable to install specific assembly into the GACs";
                                log.LogMessageInstall("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                logTrace = string.Format("Assembly :" + assemblyName + "  unable to install into the GAC.");
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                        }
                        else
                        {
                            // For code "20" a missing file is reported only while the entry is
                            // still pending; for the other codes it is always reported.
                            if (framework == "20" && assemblyStatus)
                            {
                                assemblyMessage = assemblyName;
                                actionMessage = "File not found in the disk path :" + args;
                                log.LogMessageInstall("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                logTrace = string.Format("File not found in the disk path :" + args);
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                            else if (framework == "35" || framework == "40" || framework == "45")
                            {
                                assemblyMessage = assemblyName;
                                actionMessage = "File not found in the disk path :" + args;
                                log.LogMessageInstall("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                logTrace = string.Format("File not found in the disk path :" + args);
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // The error entry carries the last assembly name seen, then the log is closed, so
                // this instance cannot keep logging after an exception.
                log.LogMessageInstall("Error", assemblyMessage, framework, exception.ToString(), "failure.");
                log.Close();
                log.ReaderClose();
                // The file name is relative, so it is created in the current working directory;
                // later runs append to it, each entry ending in a row of 65 asterisks.
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }

                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                // Raises the process-wide flag other code can read to tell that the run ended with
                // an error.
                Application.IsException = true;
            }
        }


        /// <summary>
        /// Method to remove the assemblies from the GAC.
        /// </summary>
        /// <param name="GACPath">The path of GAC</param>
        /// <param name="action">command (/i or /u)</param>
        /// <param name="esversion">Essential studio version</param>
        /// <param name="framework">version of framework</param>
        public void Remove(string GACPath, string action, string esversion, string framework)
        {
            try
            {
                // Holds the fully specified name handed to the GAC tool; it is reassigned for
                // every entry that matches the framework.
                string msiFullName = string.Empty;
                frameworkVersion = FrameworkVersion(framework);
                actionMessage = "Uninstalling specified assembly from the GAC.";
                TraceMessage("\r\n");
                TraceMessage("Framework Version " + frameworkVersion + " has been detected.");
                TraceMessage("\r\n");
                TraceMessage("Uninstalling assemblies from the GAC...");
                // Unlike Install, Remove applies no name filter and has no GeckoWrapper case:
                // every entry flagged for the framework is removed by fully specified name.
                foreach (AssemblyCollection.AssemblyInfo assemblyInfos in ac.Assembly)
                {
                    // Reset to null each round so an entry not flagged for this framework is
                    // skipped instead of reusing the previous entry's name.
                    assemblyName = null;
                    if (framework == "20")
                    {
                        if (assemblyInfos.Framework20)
                        {
                            assemblyName = assemblyInfos.Name;
                        }
                    }
                    else if (framework == "35")
                    {
                        if (assemblyInfos.Framework35)
                        {
                            assemblyName = assemblyInfos.Name;
                        }
                    }
                    else if (framework == "40")
                    {
                        if (assemblyInfos.Framework40)
                        {
                            assemblyName = assemblyInfos.Name;
                        }
                    }
                    else
                    {
                        if (framework == "45" && assemblyInfos.Framework45)
                        {
                            assemblyName = assemblyInfos.Name;
                        }
                    }
                    if (assemblyName != null)
                    {
                        assemblyMessage = assemblyName;
                        // Satellite resource assemblies pass true as a third argument to
                        // GetFullySpecifiedAssemblyName; all other names use the two-argument
                        // form.
                        if (assemblyName.EndsWith("resources"))
                        {
                            msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, esversion, true);
                        }
                        else if (assemblyName == "InstallInfoLibrary")
                        {
                            msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, esversion.Remove(4, 2));
                            msiFullName = msiFullName.Replace("MSIL", "x86");
                        }
                        else if (assemblyName.Contains("Mvc") || assemblyName.Contains("MVC"))
                        {
                            if (framework == "35")
                            {
                                string mvc23IndividualAssemblyVersion;
                                if (EssentialStudios.CurrentVersion[2] == '.')
                                {
                                    mvc23IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 4) + "23" +
                                                                     EssentialStudios.CurrentVersion.Substring(4);
                                }
                                else
                                {
                                    mvc23IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 3) + "23" +
                                                                     EssentialStudios.CurrentVersion.Substring(3);
                                }

                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, mvc23IndividualAssemblyVersion);
                            }
                            else if (framework == "40")
                            {
                                // For 4.0 two versioned names are removed here, one built with
                                // "440" and one with "340", each logged on its own; the shared
                                // removal after this block then runs again with the name built
                                // last.
                                string mvc40IndividualAssemblyVersion;
                                if (EssentialStudios.CurrentVersion[2] == '.')
                                {
                                    mvc40IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 4) + "440" +
                                                                     EssentialStudios.CurrentVersion.Substring(4);
                                }
                                else
                                {
                                    mvc40IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 3) + "440" +
                                                                     EssentialStudios.CurrentVersion.Substring(3);
                                }
                                
                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, mvc40IndividualAssemblyVersion);
                                // action is prefixed with no separator added, so it must carry any
                                // switch and trailing space the GAC tool needs.
                                args = action + msiFullName;
                                success = gacpro.RemoveAssembliesGAC(GACPath, args);
                                if (success)
                                {
                                    log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                                }

                                else
                                {
                                    log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                }

                                string mvc35IndividualAssemblyVersion;

                                if (EssentialStudios.CurrentVersion[2] == '.')
                                {
                                    mvc35IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 4) + "340" +
                                                                     EssentialStudios.CurrentVersion.Substring(4);
                                }
                                else
                                {
                                    mvc35IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 3) + "340" +
                                                                     EssentialStudios.CurrentVersion.Substring(3);
                                }

                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, mvc35IndividualAssemblyVersion);
                                args = action + msiFullName;
                                success = gacpro.RemoveAssembliesGAC(GACPath, args);
                                if (success)
                                {
                                    log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                                }

                                else
                                {
                                    log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                }
                            }
                            else if (framework == "45")
                            {
                                string mvc45IndividualAssemblyVersion;

                                if (EssentialStudios.CurrentVersion[2] == '.')
                                {
                                    mvc45IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 4) + "445" + EssentialStudios.CurrentVersion.Substring(4);
                                }
                                else
                                {
                                    mvc45IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 3) + "445" + EssentialStudios.CurrentVersion.Substring(3);
                                }

                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, mvc45IndividualAssemblyVersion);

                                args = action + msiFullName;

                                success = gacpro.RemoveAssembliesGAC(GACPath, args);

                                if (success)
                                {
                                    log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                                }
                                else
                                {
                                    log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                }

                                string mvc4IndividualAssemblyVersion;

                                if (EssentialStudios.CurrentVersion[2] == '.')
                                {
                                    mvc4IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 4) + "345" + EssentialStudios.CurrentVersion.Substring(4);
                                }
                                else
                                {
                                    mvc4IndividualAssemblyVersion = EssentialStudios.CurrentVersion.Substring(0, 3) + "345" + EssentialStudios.CurrentVersion.Substring(3);
                                }

                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, mvc4IndividualAssemblyVersion);

                                args = action + msiFullName;

                                success = gacpro.RemoveAssembliesGAC(GACPath, args);
                                if (success)
                                {
                                    log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                                }

                                else
                                {
                                    log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                                }

                            }
                            else
                            {
                                // MVC entries under "20" fall back to the plain studio version,
                                // the same as non-MVC entries.
                                msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, esversion);
                            }
                        }

                        else
                        {
                            msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyName, esversion);
                        }

                        // Shared removal for every matched entry; for 4.0 and 4.5 MVC entries this
                        // is a further call with the name already built above.
                        args = action + msiFullName;

                        success = gacpro.RemoveAssembliesGAC(GACPath, args);

                        if (success)
                        {
                            log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                        }

                        else
                        {
                            log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                        }
                    }
                }

                // Printed only when the loop completes; an exception skips it.
                TraceMessage("Done");
            }

            catch (Exception exception)
            {
                log.LogMessageRemove("Error", assemblyMessage, framework, exception.ToString(), "failure.");
                log.Close();
                log.ReaderClose();
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }

                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                Application.IsException = true;
            }
        }

        /// <summary>
        /// Method to remove all the assemblies from the GAC.
        /// </summary>
        /// <param name="GACPath">The path of GAC</param>
        /// <param name="action">command (/i or /u)</param>
        /// <param name="framework">version of framework</param>
        /// <param name="isthreefiveintwozero">Checks three five into two zero condition</param>
        public void RemoveAll(string GACPath, string action, string framework, bool isthreefiveintwozero)
        {
            try
            {
                frameworkVersion = FrameworkVersion(framework);

                actionMessage = "Uninstalling specified assembly from the GAC.";

                TraceMessage("\r\n");

                TraceMessage("Framework Version " + frameworkVersion + " has been detected.");

                TraceMessage("\r\n");

                TraceMessage("Uninstalling assemblies from the GAC...");

                foreach (AssemblyCollection.AssemblyInfo assemblyInfos in ac.Assembly)
                {

                    // For 4.0 and 4.5 the versions to remove are read from the GAC_MSIL folders on
                    // disk rather than from the studio version, so every installed version of each
                    // listed assembly is found.
                    if (framework == "40" || framework == "45")
                    {
                        assemblyMessage = assemblyInfos.Name;

                        string msiFullName = string.Empty;
                        // GAC_MSIL is located under the root of the system drive, for example C:\
                        // + Windows\Microsoft.NET\assembly\GAC_MSIL.
                        string gacPath = Path.Combine(Path.GetPathRoot(Environment.SystemDirectory), @"Windows\Microsoft.NET\assembly\GAC_MSIL");

                        if (Directory.Exists(gacPath))
                        {
                            // Each assembly has a folder named after it, with one subfolder per
                            // installed version; if either folder is missing the entry is skipped
                            // silently.
                            string assemblyNamePath = Path.Combine(gacPath, assemblyInfos.Name);
                            if (Directory.Exists(assemblyNamePath))
                            {
                                string[] assemblyDirectories = Directory.GetDirectories(assemblyNamePath);
                                foreach (string directories in assemblyDirectories)
                                {
                                    string assemblyVersion = directories.Substring(directories.LastIndexOf('\\') + 6).Substring(0, directories.Substring(directories.LastIndexOf('\\') + 6).IndexOf('_'));
                                    // Only version folders holding exactly one file are removed;
                                    // an empty folder or one with several files is left untouched.
                                    if (Directory.GetFiles(directories).Length == 1)
                                    {
                                        if (assemblyInfos.Name.EndsWith("resources"))
                                        {
                                            msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyInfos.Name, assemblyVersion, true);
                                        }
                                        else
                                        {
                                            msiFullName = AssemblyUtils.GetFullySpecifiedAssemblyName(assemblyInfos.Name, assemblyVersion);
                                        }

                                        args = action + msiFullName;

                                        success = gacpro.RemoveAssembliesGAC(GACPath, args);

                                        if (success)
                                        {
                                            // Logged with the literal "4045" as the framework, so
                                            // 4.0 and 4.5 entries are indistinguishable in the
                                            // log.
                                            log.LogMessageRemove("Information", assemblyMessage, "4045", actionMessage, "success.");
                                        }

                                        else
                                        {
                                            log.LogMessageRemove("Warning", assemblyMessage, "4045", actionMessage, "failure.");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For "20", "35" and any other code, every entry in the collection is
                        // removed by its bare name, without checking its framework flags or a
                        // version.
                        assemblyName = assemblyInfos.Name;
                        assemblyMessage = assemblyName;
                        args = action + assemblyName;

                        success = gacpro.RemoveAssembliesGAC(GACPath, args);

                        if (success)
                        {
                            log.LogMessageRemove("Information", assemblyMessage, framework, actionMessage, "success.");
                        }

                        else
                        {
                            log.LogMessageRemove("Warning", assemblyMessage, framework, actionMessage, "failure.");
                        }
                    }
                }

                // Suppresses the closing "Done" when this call is one step of a larger run that
                // prints its own completion.
                if (!isthreefiveintwozero)
                {
                    TraceMessage("Done");
                }

            }

            catch (Exception exception)
            {
                log.LogMessageRemove("Error", assemblyMessage, framework, exception.ToString(), "failure.");
                log.Close();
                log.ReaderClose();
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }

                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exception.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                Application.IsException = true;
            }
        }

        /// <summary>
        /// Writes the message on its own line; the params array is not used in the output.
        /// </summary>
        void TraceMessage(string message, params object[] args)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Maps a framework code to its dotted form ("20" to "2.0", "35" to "3.5", "40" to "4.0",
        /// "45" to "4.5"); any other value, including null, returns null.
        /// </summary>
        private string FrameworkVersion(string framework)
        {
            string frameworkversion = null;
            try
            {
                if (framework == "20")
                {
                    frameworkversion = "2.0";
                }
                if (framework == "35")
                {
                    frameworkversion = "3.5";
                }
                if (framework == "40")
                {
                    frameworkversion = "4.0";
                }
                if (framework == "45")
                {
                    frameworkversion = "4.5";
                }
            }

            catch (Exception exp)
            {
                Console.WriteLine(exp.ToString());
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\nDate Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exp.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }

                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\nError Details : " + exp.Message.ToString() + "\r\n\r\n" + new string('*', 65));
                }
                Application.IsException = true;
            }
            return frameworkversion;
        }
    }

    /// <summary>
    /// Helper class to retrieve current essential studio version and path
    /// </summary>
    public static class EssentialStudios
    {
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose subkeys are named after installed version
        /// strings.
        /// </summary>
        private static string studioLocation = @"SOFTWARE\Syncfusion\Essential Suite\InstalledVersions";
        /// <summary>
        /// Computed once when the class is first used; it holds the same text as CurrentVersion, in
        /// the four-part form "major.minor.build.revision".
        /// </summary>
        private static string CurrentVersions = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        /// <summary>
        /// Cached result of StudioPath; it starts empty and keeps its last value when a later
        /// registry lookup fails.
        /// </summary>
        private static string path = string.Empty;

        /// <summary>
        /// Gets essential studio installation path. 
        /// </summary>
        /// <returns>returns Installation path of Essential Studio.</returns>
        public static string StudioPath()
        {
            // Opens the parent key first; when it or the version subkey is missing, the cached
            // path is returned unchanged, which is empty if no lookup has ever succeeded.
            RegistryKey studioKey = Registry.LocalMachine.OpenSubKey(studioLocation);
            if (studioKey != null)
            {
                RegistryKey versionKey = Registry.LocalMachine.OpenSubKey(studioLocation + "\\" + CurrentVersions);
                if (versionKey != null)
                    path = versionKey.GetValue("") as string;
            }
            return path;
        }

        /// <summary>
        /// Gets the Assembly version.
        /// </summary>
        public static string CurrentVersion
        {
            get
            {
                // Evaluated on each access; Install joins it into the GeckoWrapper path and Remove
                // inserts digit groups into it.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
    }
    
}
