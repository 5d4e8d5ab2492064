/*
 * Copies or deletes a product's assembly files (each .dll, plus any .xml and .pdb beside it)
 * between a precompiled source tree and an assemblies folder, keeping only entries flagged for a
 * framework code of "20", "35", "40" or "45". It also runs an external tool, given by path, to add
 * or remove assemblies in the GAC, and judges success by the tool's exit code. InstallAssembliesES
 * and RemoveAssembliesES walk the same AssemblyCollection list and choose a subfolder by name
 * rules: Windows Phone version folders, MVC4 and MVC3 folders, a design folder, or the top level.
 * The current assembly name and whether it is selected live in instance fields, so they carry from
 * one entry to the next and across calls on the same object. Every method but RemoveAssembliesGAC
 * catches its own exceptions, writes them to AssemblyManager.log in the working directory and sets
 * Application.IsException.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace AssemblyManagerConsole
{
    /// <summary>
    /// Holds one LogManager and one AssemblyCollection for its whole lifetime; both ES methods log
    /// through the same LogManager and read the same collection list.
    /// </summary>
    public class GACProcess
    {
        //LogManger object declaration
        private LogManager log = new LogManager();
        //AssemblyCollection object declaration
        private AssemblyCollection ac = new AssemblyCollection();
        /// <summary>
        /// Holds the message passed to LogManager.LogMessageInstall; it is overwritten before each
        /// log call and, for missing files, is also appended to the console line.
        /// </summary>
        private string actionMessage = null;
        private bool success = false;
        private string assemblyMessage = null;
        /// <summary>
        /// Name of the entry being processed. It is kept as a field so the catch blocks can report
        /// which assembly was in progress when an exception left the loop; before the first entry
        /// it is null.
        /// </summary>
        private string assemblyName;
        private string logTrace;
        /// <summary>
        /// True while the current collection entry is selected for the chosen framework. The
        /// framework checks in the loops only ever set it to true, and each handled entry sets it
        /// back to false after its file step, which is what lets the next unflagged entry be
        /// skipped.
        /// </summary>
        private bool assemblyStatus;
        /// <summary>
        /// Display form of the framework code from FrameworkVersion; used only in the console
        /// trace.
        /// </summary>
        private string frameworkVersion;

        /// <summary>
        /// This method performs gac installation.
        /// </summary>
        /// <param name="gacpath">Path of gacutil.exe.</param>
        /// <param name="args">Arguments passed to gacutil.exe.</param>
        /// <returns>True for successful install.</returns>
        public bool InstallAssembliesGAC(string gacpath, string args)
        {
            // The Process is created outside the try so that its ExitCode can be read after the
            // try; the final return is reached only when no exception occurred.
            Process process = new Process();
            try
            {
                process.StartInfo.FileName = gacpath;
                process.StartInfo.Arguments = args;
                process.StartInfo.CreateNoWindow = true;
                // UseShellExecute must be false for RedirectStandardOutput to be allowed, and
                // CreateNoWindow keeps the tool from opening a console window.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                // WaitForExit has no timeout, so a tool that never exits blocks the caller.
                process.WaitForExit();

                // The tool's output is read to the end and discarded; the result depends only on
                // the exit code.
                process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                // Any exception from starting or waiting on the tool, such as a bad path, is
                // printed in full to the console, while only its Message goes to the log file.
                Console.WriteLine(ex.ToString());
                // AssemblyManager.log is a relative path, resolved against the process's current
                // directory. Appending to an existing file adds two line breaks first so entries
                // stay apart, while a new file starts directly with "Date Time :". Each entry ends
                // with a row of 65 asterisks.
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\n" + "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + ex.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                // Flags the failure on the shared Application state, so callers can see it as well
                // as the false return.
                Application.IsException = true;
                return false;
            }
            // Exit code 0 means success; any other code, e.g. 1, returns false and nothing is
            // logged.
            return (process.ExitCode == 0)? true : false;
        }

        /// <summary>
        /// This method performs gac uninstallation.
        /// </summary>
        /// <param name="gacpath">Path of gacutil.exe.</param>
        /// <param name="args">"gacutil.exe /u "Assembly Name" /f"</param>
        /// <returns>True for successful uninstall.</returns>
        public bool RemoveAssembliesGAC(string gacpath, string args)
        {
            // Unlike the install method, this one has no try/catch: a failure to start the tool
            // propagates to the caller. Output is not redirected here.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = gacpath;
            startInfo.Arguments = args;
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            Process process = Process.Start(startInfo);

            // Blocks until the tool exits, with no timeout; the exit code alone decides the
            // result, as in the install method.
            process.WaitForExit();
            return (process.ExitCode == 0) ? true : false;
        }

        /// <summary>
        /// This method performs assembly installation.
        /// </summary>
        /// <param name="sourceDir">Assemblies directory.</param>
        /// <param name="destinationDir">Destination directory.</param>
        /// <param name="config">Assemblies configuration value.</param>
        public void InstallAssembliesES(string sourceDir, string destinationDir, string config, string framework)
        {

            // Counts passes through the two-slot Windows Phone version loop. It is reset to 0 for
            // each phone entry, so the value 1 marks the first slot.
            int tempCurrent = 0;

            try
            {

                // For any framework other than "20", a design subfolder is made at the destination
                // when the source has one. Paths are joined by plain concatenation, so sourceDir
                // and destinationDir must end with a separator: "...\4.5\" + "design" gives
                // "...\4.5\design".
                if (!String.Equals(framework, "20") && !Directory.Exists(destinationDir + "design") && Directory.Exists(sourceDir + "design"))
                {
                    Directory.CreateDirectory(destinationDir + "design");
                }
                
                // FrameworkVersion maps the code to a display string, e.g. "40" to "4.0"; an
                // unknown code gives null, which prints as nothing in the trace line.
                frameworkVersion = FrameworkVersion(framework);
                actionMessage = "Installing specified assembly into the Assemblies folder";
                this.TraceMessage("\r\n");
                this.TraceMessage("Framework Version " + frameworkVersion + " has been detected.");
                this.TraceMessage("\r\n");

                // The config value only chooses the trace wording. Any value other than
                // "prebuilt", "debug" or "release" prints no line, and copying proceeds the same
                // way.
                if (String.Equals(config, "prebuilt"))
                    this.TraceMessage("Installing prebuilt assemblies into the assemblies folder......");
                else if(String.Equals(config, "debug") || String.Equals(config, "release"))
                    this.TraceMessage("Installing user assemblies into the assemblies folder......");

                // The destination is created only when the source exists, so a missing source
                // leaves no empty destination folder behind.
                if (!Directory.Exists(destinationDir))
                {
                    if (Directory.Exists(sourceDir))
                    {
                        Directory.CreateDirectory(destinationDir);
                    }
                }


                // Holds up to two Windows Phone version subfolders, "8.0\" and "7.1\"; an empty
                // slot is skipped by the copy loop below. It is cleared for each phone entry.
                string[] wp7tempversion = { "", "" };

                // This path is used only in the existence check below. The loop runs if either the
                // destination or the precompiled Windows Phone folder exists, so phone assemblies
                // can still be installed when destinationDir was not created.
                string wp8frameworkPath = EssentialStudios.StudioPath() + @"PrecompiledAssemblies\" + EssentialStudios.CurrentVersion + @"\" + "Windows Phone" + @"\";

                // check the assemblies directory exists or not
                if (Directory.Exists(destinationDir) || Directory.Exists(wp8frameworkPath))
                {
                    //collecting the assembly value from collection
                    foreach (AssemblyCollection.AssemblyInfo Assem in ac.Assembly)
                    {
                        // An entry named "InstallInfoLibrary" is passed over before the framework
                        // test, so it is never copied.
                        assemblyName = Assem.Name;

                        if (assemblyName == ("InstallInfoLibrary"))
                            continue;

                        // Each branch tests the entry's flag for the chosen framework, and a match
                        // sets assemblyStatus. For a code outside the four, none of these branches
                        // sets it.
                        if (framework == "20")
                        {
                            if (Assem.Framework20)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "35")
                        {
                            if (Assem.Framework35)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "40")
                        {
                            if (Assem.Framework40)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "45")
                        {
                            if (Assem.Framework45)
                            {
                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }

                        // Only selected entries reach the path rules. One branch of the chain
                        // below chooses the source and destination paths. The shared copy step
                        // after the chain then runs for every branch, including the phone and MVC
                        // ones.
                        if (assemblyStatus)
                        {
                            // Paths start empty. If a branch sets none, File.Exists on the empty
                            // path is false, so the shared step logs a missing-file warning that
                            // shows an empty path.
                            string sourceAssemblypath = string.Empty;
                            string destinationAssemblypath = string.Empty;
                            string sourceAssemblyXmlpath = string.Empty;
                            string sourceAssemblypdbpath = string.Empty;
                            string destinationAssemblyXmlpath = string.Empty;
                            string destinationAssemblypdbpath = string.Empty;
                            #region Windows Phone
                                // Checked first so this name, which contains "Design", is copied
                                // at the top level instead of falling into the design subfolder
                                // rule at the end of the chain.
                                if (assemblyName == ("Syncfusion.ReportDesigner.WPF"))
                                {
                                    sourceAssemblypath = sourceDir + assemblyName + ".dll";
                                    destinationAssemblypath = destinationDir + assemblyName + ".dll";

                                    sourceAssemblyXmlpath = sourceDir + assemblyName + ".xml";
                                    sourceAssemblypdbpath = sourceDir + assemblyName + ".pdb";

                                    destinationAssemblyXmlpath = destinationDir + assemblyName + ".xml";
                                    destinationAssemblypdbpath = destinationDir + assemblyName + ".pdb";
                                }
                                else
                                if (assemblyName.ToLower().Contains("phone") || assemblyName.ToLower().Contains("wp8") || assemblyName.ToLower().Contains("wp7"))
                                {
                                    // The slots and the counter are declared outside the entry
                                    // loop, so they are reset here for each phone entry.
                                    wp7tempversion[0] = "";
                                    wp7tempversion[1] = "";
                                    tempCurrent = 0;
                                    //Precompiled assemblies path for Windows Phone.
                                    string frameworkPath = EssentialStudios.StudioPath() + @"PrecompiledAssemblies\" + EssentialStudios.CurrentVersion + @"\" + "Windows Phone" + @"\";
                                    //Assemblies path for Windows Phone.
                                    string wp7frameworkPath = EssentialStudios.StudioPath() + @"Assemblies\" + "Windows Phone" + @"\";

                                    // The tests run in the order wp8, wp7, phone, so a name
                                    // containing both "wp8" and "phone" takes the 8.0 branch. For
                                    // wp8 and wp7, the destination version folder is created only
                                    // when the matching precompiled folder exists.
                                    if (assemblyName.ToLower().Contains("wp8"))
                                    {
                                        wp7tempversion[0] = "8.0\\";
                                        if (!Directory.Exists(wp7frameworkPath + wp7tempversion[0]))
                                        {
                                            if (Directory.Exists(frameworkPath + wp7tempversion[0]))
                                            {
                                                Directory.CreateDirectory(wp7frameworkPath + wp7tempversion[0]);
                                            }
                                        }

                                    }
                                    else if (assemblyName.ToLower().Contains("wp7"))
                                    {
                                        wp7tempversion[0] = "7.1\\";
                                        if (!Directory.Exists(wp7frameworkPath + wp7tempversion[0]))
                                        {
                                            if (Directory.Exists(frameworkPath + wp7tempversion[0]))
                                            {
                                                Directory.CreateDirectory(wp7frameworkPath + wp7tempversion[0]);
                                            }
                                        }
                                    }
                                    else if (assemblyName.ToLower().Contains("phone"))
                                    {

                                        // A plain phone name gets the versions already present
                                        // under the destination Windows Phone folder. If both 8.0
                                        // and 7.1 exist, both slots are filled; 7.1 alone fills
                                        // slot 0; if neither exists, both slots stay empty and no
                                        // paths are set. No folder is created here.
                                        if (Directory.Exists(wp7frameworkPath + "8.0"))
                                        {
                                            wp7tempversion[0] = "8.0\\";
                                            if (Directory.Exists(wp7frameworkPath + "7.1"))
                                            {
                                                wp7tempversion[1] = "7.1\\";
                                            }
                                        }
                                        else if (Directory.Exists(wp7frameworkPath + "7.1"))
                                        {
                                            wp7tempversion[0] = "7.1\\";
                                        }
                                    }




                                        // Each non-empty slot overwrites the six paths, so after
                                        // the loop they hold the last non-empty slot. For example,
                                        // a phone name with slots "8.0\" and "7.1\" copies the 8.0
                                        // files inside the loop on pass 1, and the shared step
                                        // after the chain copies the 7.1 files. A wp8 name without
                                        // "phone" fills only slot 0, copies nothing here, and is
                                        // copied by the shared step.
                                        foreach (string temp in wp7tempversion)
                                        {
                                            tempCurrent++;
                                            if (temp != "")
                                            {

                                                // Design assemblies of a version live in that
                                                // version's design subfolder. The destination design
                                                // folder is made only if the source design .dll
                                                // exists.
                                                if (assemblyName.Contains("design") || assemblyName.Contains("Design"))
                                                {
                                                    if (!Directory.Exists(wp7frameworkPath + temp + "design"))
                                                    {
                                                        if (File.Exists(frameworkPath + temp + "design\\" + assemblyName + ".dll"))
                                                        {
                                                            Directory.CreateDirectory(wp7frameworkPath + temp + "design");
                                                        }
                                                    }
                                                    sourceAssemblypath = frameworkPath + temp + "design\\" + assemblyName + ".dll";
                                                    destinationAssemblypath = wp7frameworkPath + temp + "design\\" + assemblyName + ".dll";

                                                    sourceAssemblyXmlpath = frameworkPath + temp + "design\\" + assemblyName + ".xml";
                                                    sourceAssemblypdbpath = frameworkPath + temp + "design\\" + assemblyName + ".pdb";

                                                    destinationAssemblyXmlpath = wp7frameworkPath + temp + "design\\" + assemblyName + ".xml";
                                                    destinationAssemblypdbpath = wp7frameworkPath + temp + "design\\" + assemblyName + ".pdb";
                                                }
                                                else
                                                {
                                                    // Other phone assemblies sit directly in the version
                                                    // folder, e.g. frameworkPath + "8.0\" + name +
                                                    // ".dll".
                                                    sourceAssemblypath = frameworkPath + temp + assemblyName + ".dll";
                                                    destinationAssemblypath = wp7frameworkPath + temp + assemblyName + ".dll";

                                                    sourceAssemblyXmlpath = frameworkPath + temp + assemblyName + ".xml";
                                                    sourceAssemblypdbpath = frameworkPath + temp + assemblyName + ".pdb";

                                                    destinationAssemblyXmlpath = wp7frameworkPath + temp + assemblyName + ".xml";
                                                    destinationAssemblypdbpath = wp7frameworkPath + temp + assemblyName + ".pdb";
                                                }
                                            }

                                            // Copying inside the loop happens only on the first
                                            // pass and only for names containing "phone"; this
                                            // installs the first of two versions before pass 2
                                            // replaces the paths. The shared step later copies and
                                            // logs again, so a phone entry with a single version
                                            // is copied and logged twice with the same paths.
                                            if (tempCurrent==1 && assemblyName.ToLower().Contains("phone"))
                                            {
                                                //To check the path for the dll file exists or not

                                                if (File.Exists(sourceAssemblypath))
                                                {
                                                    // Copy overwrites an existing destination file
                                                    // because its third argument is true. The .xml and
                                                    // .pdb companions are copied only when present, and
                                                    // their absence never causes a warning.
                                                    File.Copy(sourceAssemblypath, destinationAssemblypath, true);

                                                    if (File.Exists(sourceAssemblyXmlpath))
                                                    {
                                                        File.Copy(sourceAssemblyXmlpath, destinationAssemblyXmlpath, true);
                                                    }
                                                    if (File.Exists(sourceAssemblypdbpath))
                                                    {
                                                        File.Copy(sourceAssemblypdbpath, destinationAssemblypdbpath, true);
                                                    }

                                                    actionMessage = "Installing specific assembly into the assemblies folder.";
                                                    log.LogMessageInstall("Information", assemblyName, framework, actionMessage, "success");
                                                    logTrace = string.Format("Assembly :" + assemblyName + "  Sucessfully installed into the assemblies folder.");
                                                    Console.WriteLine(logTrace);
                                                    assemblyStatus = false;
                                                }
                                                else
                                                {
                                                    // A missing .dll is logged as a Warning with the
                                                    // result "failure.", and processing goes on.
                                                    actionMessage = "File not found in the disk path :" + sourceAssemblypath;
                                                    log.LogMessageInstall("Warning", assemblyName, framework, actionMessage, "failure.");
                                                    logTrace = string.Format("Assembly :" + assemblyName + actionMessage);
                                                    Console.WriteLine(logTrace);
                                                    assemblyStatus = false;
                                                }
                                            }                                          
                                        }
                                  }

                            #endregion
                                // To Install MVC dlls   
                            #region Mvc
                            else if (assemblyName.Contains("Mvc") || assemblyName.Contains("MVC"))
                            {
                                //To install MVC dlls for controls based on its framework version.
                                //To install MVC 4.0 dlls for framework 4.0 and 4.5
                                if (framework == "40" || framework == "45")
                                {
                                    //To check whether the directory MVC4 exists or not in "assemblies" folder.
                                    if (!Directory.Exists(destinationDir + "MVC4"))
                                    {
                                        //To check whether whether the directory MVC4 exists or not in the "precompiledassmblies" folder.
                                        if (Directory.Exists(sourceDir + "MVC4"))
                                        {
                                            Directory.CreateDirectory(destinationDir + "MVC4");
                                        }
                                    }
                                    // For frameworks "40" and "45", an MVC assembly is handled in
                                    // two folders: the MVC4 copy is done right here, and the MVC3
                                    // paths set below are copied by the shared step. For any other
                                    // framework this branch sets no paths, so the shared step logs
                                    // a not-found warning that shows an empty path.
                                    sourceAssemblypath = sourceDir + "MVC4" + "\\" + assemblyName + ".dll";
                                    destinationAssemblypath = destinationDir + "MVC4" + "\\" + assemblyName + ".dll";

                                    sourceAssemblyXmlpath = sourceDir + "MVC4" + "\\" + assemblyName + ".xml";
                                    sourceAssemblypdbpath = sourceDir + "MVC4" + "\\" + assemblyName + ".pdb";

                                    destinationAssemblyXmlpath = destinationDir + "MVC4" + "\\" + assemblyName + ".xml";
                                    destinationAssemblypdbpath = destinationDir + "MVC4" + "\\" + assemblyName + ".pdb";
                                    //To check whether the particular dll exists or not.
                                    if (File.Exists(sourceAssemblypath))
                                    {
                                        File.Copy(sourceAssemblypath, destinationAssemblypath, true);

                                        if (File.Exists(sourceAssemblyXmlpath))
                                        {
                                            File.Copy(sourceAssemblyXmlpath, destinationAssemblyXmlpath, true);
                                        }
                                        if (File.Exists(sourceAssemblypdbpath))
                                        {
                                            File.Copy(sourceAssemblypdbpath, destinationAssemblypdbpath, true);
                                        }

                                        actionMessage = "Installing specific assembly into the assemblies folder.";
                                        log.LogMessageInstall("Information", assemblyName,framework, actionMessage, "success");
                                        logTrace = string.Format("Assembly :" + assemblyName + "  Sucessfully installed into the assemblies folder.");
                                        Console.WriteLine(logTrace);
                                        assemblyStatus = false;
                                    }
                                    else
                                    {
                                        actionMessage = "File not found in the disk path :" + sourceAssemblypath;
                                        log.LogMessageInstall("Warning", assemblyName, framework,actionMessage, "failure.");
                                        logTrace = string.Format("Assembly :" + assemblyName + actionMessage);
                                        Console.WriteLine(logTrace);
                                        assemblyStatus = false;
                                    }
                                    //To check whether the directory MVC3 exists or not in "assemblies" folder.
                                    if (!Directory.Exists(destinationDir + "MVC3"))
                                    {
                                        //To check whether whether the directory MVC3 exists or not in the "precompiledassmblies" folder.
                                        if (Directory.Exists(sourceDir + "MVC3"))
                                        {
                                            Directory.CreateDirectory(destinationDir + "MVC3");
                                        }
                                    }

                                    // These MVC3 paths are the ones the shared copy step uses; the
                                    // MVC3 destination folder exists only if the source had one.
                                    sourceAssemblypath = sourceDir + "MVC3" + "\\" + assemblyName + ".dll";
                                    destinationAssemblypath = destinationDir + "MVC3" + "\\" + assemblyName + ".dll";

                                    sourceAssemblyXmlpath = sourceDir + "MVC3" + "\\" + assemblyName + ".xml";
                                    sourceAssemblypdbpath = sourceDir + "MVC3" + "\\" + assemblyName + ".pdb";

                                    destinationAssemblyXmlpath = destinationDir + "MVC3" + "\\" + assemblyName + ".xml";
                                    destinationAssemblypdbpath = destinationDir + "MVC3" + "\\" + assemblyName + ".pdb";
                                }
                            }
                            #endregion
                            #region Other Assemblies
                            else
                            {
                                // The design match is case-sensitive: "design" and "Design" match,
                                // but "DESIGN" does not. Matching names go to the design
                                // subfolder.
                                if (assemblyName.Contains("design") || assemblyName.Contains("Design"))
                                {
                                    // Syncfusion.DashboardDesigner.WPF contains "Design" but is
                                    // kept at the top level; this comparison is exact and
                                    // case-sensitive.
                                    if (!String.Equals(assemblyName, "Syncfusion.DashboardDesigner.WPF"))
                                    {
                                        sourceAssemblypath = sourceDir + "design\\" + assemblyName + ".dll";
                                        destinationAssemblypath = destinationDir + "design\\" + assemblyName + ".dll";

                                        sourceAssemblyXmlpath = sourceDir + "design\\" + assemblyName + ".xml";
                                        sourceAssemblypdbpath = sourceDir + "design\\" + assemblyName + ".pdb";

                                        destinationAssemblyXmlpath = destinationDir + "design\\" + assemblyName + ".xml";
                                        destinationAssemblypdbpath = destinationDir + "design\\" + assemblyName + ".pdb";
                                    }
                                    else
                                    {
                                        sourceAssemblypath = sourceDir + assemblyName + ".dll";
                                        destinationAssemblypath = destinationDir + assemblyName + ".dll";

                                        sourceAssemblyXmlpath = sourceDir + assemblyName + ".xml";
                                        sourceAssemblypdbpath = sourceDir + assemblyName + ".pdb";

                                        destinationAssemblyXmlpath = destinationDir + assemblyName + ".xml";
                                        destinationAssemblypdbpath = destinationDir + assemblyName + ".pdb";
                                    }
                                }
                                else
                                {
                                    // All remaining assemblies map straight across: name N goes
                                    // from sourceDir + N + ".dll" to destinationDir + N + ".dll",
                                    // with the same rule for .xml and .pdb.
                                    sourceAssemblypath = sourceDir + assemblyName + ".dll";
                                    destinationAssemblypath = destinationDir + assemblyName + ".dll";

                                    sourceAssemblyXmlpath = sourceDir + assemblyName + ".xml";
                                    sourceAssemblypdbpath = sourceDir + assemblyName + ".pdb";

                                    destinationAssemblyXmlpath = destinationDir + assemblyName + ".xml";
                                    destinationAssemblypdbpath = destinationDir + assemblyName + ".pdb";
                                }
                            }
                          #endregion
                            //To check the path for the dll file exists or not
                            if (File.Exists(sourceAssemblypath))
                            {
                                File.Copy(sourceAssemblypath, destinationAssemblypath, true);

                                if (File.Exists(sourceAssemblyXmlpath))
                                {
                                    File.Copy(sourceAssemblyXmlpath, destinationAssemblyXmlpath, true);
                                }
                                if (File.Exists(sourceAssemblypdbpath))
                                {
                                    File.Copy(sourceAssemblypdbpath, destinationAssemblypdbpath, true);
                                }

                                // Success and warning entries go to LogMessageInstall with a
                                // level, the name, the framework code, the message and a result
                                // text, and the same line is printed to the console.
                                actionMessage = "Installing specific assembly into the assemblies folder.";
                                log.LogMessageInstall("Information", assemblyName,framework, actionMessage, "success");
                                logTrace = string.Format("Assembly :" + assemblyName + "  Sucessfully installed into the assemblies folder.");
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                            else
                            {
                                // The MVC3 copy of this demo utility assembly may be absent; when
                                // it is, nothing is logged or printed.
                                if (sourceAssemblypath.Contains("MVC3\\Syncfusion.DemoUtility.MVC.dll"))
                                {

                                }
                                else
                                {
                                    actionMessage = "File not found in the disk path :" + sourceAssemblypath;
                                    log.LogMessageInstall("Warning", assemblyName,framework, actionMessage, "failure.");
                                    logTrace = string.Format("Assembly :" + assemblyName + actionMessage);
                                    Console.WriteLine(logTrace);
                                    assemblyStatus = false;
                                }
                            }

                            }
                        }
                    } 
                
                
            }
            catch (Exception e)
            {
                // An exception anywhere in the loop ends the whole install. The full exception
                // text is logged against the assembly being processed, Close and ReaderClose are
                // called on the LogManager, and then the short message is written to
                // AssemblyManager.log.
                log.LogMessageInstall("Error", assemblyName,framework, e.ToString(), "failure.");
                log.Close();
                log.ReaderClose();
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\n" + "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                }
                else
                { 
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                }

                // Because this method returns nothing, this flag is the only failure signal the
                // caller gets.
                Application.IsException = true;
            }
        }

        /// <summary>
        /// This method performs assembly uninstallation.
        /// </summary>
        /// <param name="sourceDir">Assemblies directory.</param>
        /// 
        public void RemoveAssembliesES(string sourceDir,string framework)
        {
            
            try
            {
                // Uses the same framework mapping and trace as the install; e.g. "35" prints
                // "Framework version 3.5 has been detected."
                frameworkVersion = FrameworkVersion(framework);
                actionMessage = "Uninstalling specified assembly from the assemblies folder.";
                this.TraceMessage("\r\n");
                this.TraceMessage("Framework version " + frameworkVersion + " has been detected.");
                this.TraceMessage("\r\n");
                this.TraceMessage(actionMessage);
                //To check the assemblies folder exists or not

                if (Directory.Exists(sourceDir))
                {
                    //collecting the assembly value from collection
                    foreach (AssemblyCollection.AssemblyInfo Assem in ac.Assembly)
                    {
                        // Entry selection mirrors the install loop: InstallInfoLibrary is skipped,
                        // and the per-framework flag sets assemblyStatus.
                        assemblyName = Assem.Name;

                        if (assemblyName == ("InstallInfoLibrary"))
                            continue;

                        if (framework == "20")
                        {
                            if (Assem.Framework20)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "35")
                        {
                            if (Assem.Framework35)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "40")
                        {
                            if (Assem.Framework40)
                            {

                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        else if (framework == "45")
                        {
                            if (Assem.Framework45)
                            {
                                assemblyName = Assem.Name;
                                assemblyStatus = true;
                            }
                        }
                        if (assemblyStatus)
                        {
                            // Paths start empty. If a branch sets none, the shared delete step
                            // below logs a not-found warning that shows an empty path.
                            string assemblypath = string.Empty;
                            string assemblyXmlpath = string.Empty;
                            string assemblypdbPath = string.Empty;
                            #region Windows Phone
                            // Checked first so this name, despite containing "Design", is removed
                            // from the top level of sourceDir.
                            if (assemblyName == ("Syncfusion.ReportDesigner.WPF"))
                            {
                                assemblypath = sourceDir + assemblyName + ".dll";
                                assemblyXmlpath = sourceDir + assemblyName + ".xml";
                                assemblypdbPath = sourceDir + assemblyName + ".pdb";
                            }
                            else if (assemblyName.ToLower().Contains("phone") || assemblyName.ToLower().Contains("wp8"))
                            {
                                // Names containing phone or wp8 (in any case) are looked up under
                                // "Windows Phone8\" inside sourceDir. wp7 names are not in this
                                // test and fall through to the later rules. If that folder is
                                // missing, the paths stay empty.
                                string frameworkPath = sourceDir + "Windows Phone8\\";
                                if (Directory.Exists(frameworkPath))
                                {
                                    if (assemblyName.Contains("design") || assemblyName.Contains("Design"))
                                    {
                                        assemblypath = frameworkPath +"design\\" + assemblyName + ".dll";
                                        assemblyXmlpath = frameworkPath + "design\\" + assemblyName + ".xml";
                                        assemblypdbPath = frameworkPath + "design\\" + assemblyName + ".pdb";
                                    }
                                    else
                                    {
                                        assemblypath = frameworkPath + assemblyName + ".dll";
                                        assemblyXmlpath = frameworkPath + assemblyName + ".xml";
                                        assemblypdbPath = frameworkPath + assemblyName + ".pdb";
                                    }
                                }
                            }
                          #endregion
                            #region Mvc
                          else if (assemblyName.Contains("Mvc") || assemblyName.Contains("MVC"))
                            {
                                // For "40" and "45", the MVC4 files are deleted here and the MVC3
                                // paths are left for the shared delete step; for other frameworks
                                // no paths are set.
                                if (framework == "40" || framework == "45")
                                {
                                    assemblypath = sourceDir + "MVC4" + "\\" + assemblyName + ".dll";
                                    assemblyXmlpath = sourceDir + "MVC4" + "\\" + assemblyName + ".xml";
                                    assemblypdbPath = sourceDir + "MVC4" + "\\" + assemblyName + ".pdb";
                                    // The .xml and .pdb are removed only when the .dll exists. The
                                    // .xml is deleted first, then the .dll, then the .pdb.
                                    if (File.Exists(assemblypath))
                                    {
                                        if (File.Exists(assemblyXmlpath))
                                        {
                                            File.Delete(assemblyXmlpath);
                                        }
                                        //To Delete the file.
                                        File.Delete(assemblypath);
                                        if (File.Exists(assemblypdbPath))
                                        {
                                            File.Delete(assemblypdbPath);
                                        }

                                        actionMessage = "Uninstalling specific assembly from the assemblies folder.";
                                        log.LogMessageInstall("Information", assemblyName,framework, actionMessage, "Success.");
                                        logTrace = string.Format("Assembly :" + assemblyName + "  sucessfully uninstalled from the assemblies folder.");
                                        Console.WriteLine(logTrace);
                                        assemblyStatus = false;
                                    }
                                    else
                                    {
                                        actionMessage = "File not found in the disk path :" + assemblypath;
                                        log.LogMessageInstall("Warning", assemblyName, framework, actionMessage, "failure.");
                                        logTrace = string.Format("Assembly :" + assemblyName + actionMessage);
                                        Console.WriteLine(logTrace);
                                        assemblyStatus = false;
                                    }

                                    assemblypath = sourceDir + "MVC3" + "\\" + assemblyName + ".dll";
                                    assemblyXmlpath = sourceDir + "MVC3" + "\\" + assemblyName + ".xml";
                                    assemblypdbPath = sourceDir + "MVC3" + "\\" + assemblyName + ".pdb";
                                }
                            }
                            #endregion
                            #region Other Assemblies
                            else
                            {
                                // Uses the same design rule as the install, except that the
                                // dashboard designer name is compared after lowering its case, so
                                // any casing of it stays at the top level.
                                if (assemblyName.Contains("design") || assemblyName.Contains("Design"))
                                {
                                    if (!assemblyName.ToLower().Equals("syncfusion.dashboarddesigner.wpf"))
                                    {
                                        assemblypath = sourceDir + "design\\" + assemblyName + ".dll";
                                        assemblyXmlpath = sourceDir + "design\\" + assemblyName + ".xml";
                                        assemblypdbPath = sourceDir + "design\\" + assemblyName + ".pdb";
                                    }
                                    else
                                    {
                                        assemblypath = sourceDir + assemblyName + ".dll";
                                        assemblyXmlpath = sourceDir + assemblyName + ".xml";
                                        assemblypdbPath = sourceDir + assemblyName + ".pdb";
                                    }
                                }
                                else
                                {
                                    assemblypath = sourceDir + assemblyName + ".dll";
                                    assemblyXmlpath = sourceDir + assemblyName + ".xml";
                                    assemblypdbPath = sourceDir + assemblyName + ".pdb";
                                }
                            }
                            #endregion
                            //To check whether the particular dll exists or not
                            if (File.Exists(assemblypath))
                            {
                                // This delete step is shared by the branches above. If the .dll is
                                // missing, nothing is deleted for that entry, even if an .xml or
                                // .pdb is present, and a Warning is logged instead.
                                if (File.Exists(assemblyXmlpath))
                                {
                                    File.Delete(assemblyXmlpath);
                                }
                                //To Delete the file.
                                File.Delete(assemblypath);
                                if (File.Exists(assemblypdbPath))
                                {
                                    File.Delete(assemblypdbPath);
                                }

                                actionMessage = "Uninstalling specific assembly from the assemblies folder.";
                                log.LogMessageInstall("Information", assemblyName, framework, actionMessage, "Success.");
                                logTrace = string.Format("Assembly :" + assemblyName + "  sucessfully uninstalled from the assemblies folder.");
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                            else
                            {
                                actionMessage = "File not found in the disk path :" + assemblypath;
                                log.LogMessageInstall("Warning", assemblyName, framework, actionMessage, "failure.");
                                logTrace = string.Format("Assembly :" + assemblyName + actionMessage);
                                Console.WriteLine(logTrace);
                                assemblyStatus = false;
                            }
                           
                        }
                    }
                    // Remove the folder in home package.
                    if (Application.arguments.Patch == null)
                    {
                        // When Application.arguments.Patch is null, the whole sourceDir is deleted
                        // recursively after the per-file pass, including files not in the
                        // collection. When Patch is set, only the listed files are removed.
                        if (Directory.Exists(sourceDir))
                        {
                            //To delete all .dll files exists in the directory.
                            Directory.Delete(sourceDir, true);

                        }
                    }
                }
                
                //Remove the assemblies folder when no framework folder is left
                string DeleteSourceDir = EssentialStudios.StudioPath() + @"Assemblies";
                // This check runs even when sourceDir did not exist. If none of the 2.0, 3.5, 4.0
                // or 4.5 folders is left under StudioPath() + "Assemblies", the GeckoWrapper
                // folder and then the whole Assemblies folder are deleted recursively, along with
                // anything else in it, such as the Windows Phone folder the install writes to.
                if (!Directory.Exists(DeleteSourceDir + "\\2.0") && !Directory.Exists(DeleteSourceDir + "\\3.5") && !Directory.Exists(DeleteSourceDir + "\\4.0") && !Directory.Exists(DeleteSourceDir + "\\4.5"))
                {
                    if (Directory.Exists(DeleteSourceDir + "\\GeckoWrapper"))
                    {
                        Directory.Delete(DeleteSourceDir + "\\GeckoWrapper", true);
                    }
                    if (Directory.Exists(DeleteSourceDir))
                    {
                        //To delete all .dll files exists in the directory.
                        Directory.Delete(DeleteSourceDir, true);
                    }
                }
            }
            catch (Exception e)
            {
                // As in the install, the catch logs the full exception for the current
                // assemblyName, calls Close and ReaderClose on the LogManager, writes the short
                // message to AssemblyManager.log and sets Application.IsException. The remaining
                // entries and the folder cleanup do not run.
                log.LogMessageInstall("Error", assemblyName, framework, e.ToString(), "Failure");
                log.Close();
                log.ReaderClose();
                if (File.Exists("AssemblyManager.log"))
                {
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\n" + "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                }
                else
                {
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                }


                Application.IsException = true;
            }
        }

        /// <summary>
        /// This method performs assemblies uninstallation.
        /// </summary>
        /// <param name="sourceDir">Assemblies directory.</param>
        /// 
        public void RemoveAllAssembliesES(string sourceDir, bool isthreefiveintwozero)
        {
            try
            {
                // When isthreefiveintwozero is true, the two trace lines are suppressed; the
                // deletion is the same either way.
                if (!isthreefiveintwozero)
                    this.TraceMessage("Uninstalling assemblies from the assemblies folder......");
                //To check the assemblies folder exists or not
                if (Directory.Exists(sourceDir))
                {
                    //To delete all .dll files exists in the directory.
                    Directory.Delete(sourceDir, true);
                }
                // "Done." is printed whether or not sourceDir existed, since a missing folder is
                // simply skipped.
                if (!isthreefiveintwozero)
                    this.TraceMessage("Done.");
            }
            catch (Exception e)
            {
                // Unlike the ES methods, this catch does not write to the LogManager. It prints
                // the exception and appends its message to AssemblyManager.log in the same format
                // as the other methods.
                Console.WriteLine(e.ToString());
                if (File.Exists("AssemblyManager.log"))
                    File.AppendAllText("AssemblyManager.log", "\r\n\r\n" + "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));
                else
                    File.WriteAllText("AssemblyManager.log", "Date Time : " + DateTime.Now.ToString() + "\r\n\r\n" + "Error Details : " + e.Message.ToString() + "\r\n\r\n" + new String('*', 65));


                Application.IsException = true;
            }
        }

        #region Private methods
        /// <summary>
        /// This method writes message to command line
        /// </summary>
        /// <param name="message">Specify the message.</param>
        private void TraceMessage(string message)
        {
            // Writes straight to the console. Passing "\r\n" gives a blank line in addition to the
            // line break WriteLine adds.
            Console.WriteLine(message);
        }
        #endregion

        /// <summary>
        /// Maps the framework code to its dotted display form: "20" to "2.0", "35" to "3.5", "40"
        /// to "4.0", "45" to "4.5". Any other value, including null, returns null. The four ifs are
        /// independent, but at most one can match.
        /// </summary>
        private string FrameworkVersion(string framework)
        {
            string version = null;
            if (framework == "20")
                version = "2.0";
            if (framework == "35")
                version = "3.5";
            if (framework == "40")
                version = "4.0";
            if (framework == "45")
                version = "4.5";

            return version;
        }
    }
}
