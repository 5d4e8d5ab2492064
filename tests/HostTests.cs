/*
 * Runs the built tool end to end through stubs/host.sh. The script sets up a temporary host with
 * studio, program, gac and registry folders, then starts the tool with the job's arguments. Each
 * test reads the outcome back from the host's GAC folder, the studio Assemblies folders and the
 * per-framework log files. Tests that must change files first call LayOut or LayOutWith, then Run
 * against the same host. Each test has its own host folder, and Dispose deletes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace AssemblyManagerConsole.Tests
{
    /// <summary>
    /// The jobs, each run through the real tool in a host that stubs/host.sh lays out.
    /// </summary>
    public class HostTests : IDisposable
    {
        const string Version = "11.3.0.30";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own host folder.
        /// </summary>
        readonly string host = Path.Combine(Path.GetTempPath(), "amc-host-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The Name attribute of every element in the build's Assemblies.xml. Every full-install
        /// test checks each of these names.
        /// </summary>
        static readonly string[] names = XDocument.Load(Path.Combine(Tool.BuildFolder, "Assemblies.xml"))
            .Root.Elements().Select(e => (string)e.Attribute("Name")).ToArray();

        static readonly string Script = Path.Combine(Tool.Repository, "stubs", "host.sh");

        string Studio { get { return Path.Combine(host, "studio"); } }

        string Program { get { return Path.Combine(host, "program"); } }

        string StudioKey
        {
            // A lowercase path inside the host's registry folder. InstallPrebuilt expects its
            // parent to hold no subfolders after the install, and RemoveAllEmptiesTheGac creates
            // it and expects the tool to delete it.
            get { return Path.Combine(host, "registry/LocalMachine/software/microsoft/.netframework/v4.0.30319/assemblyfoldersex/syncfusion essential studio " + Version); }
        }

        public void Dispose()
        {
            Directory.Delete(host, true);
        }

        Tuple<int, string> Run(string compileMode, string action, string framework, string patch = null)
        {
            string[] args = { Script, host, "/version:" + Version, "/compilemode:" + compileMode, "/action:" + action, "/framework:" + framework };
            // /PatchId is added only when a patch is given. Tool.Run quotes each argument, so the
            // paths may contain spaces.
            return Tool.Run("bash", args.Concat(patch == null ? new string[0] : new[] { "/PatchId:" + patch }).ToArray());
        }

        /// <summary>
        /// Lays out the host; the tool, started without arguments, only prints its usage.
        /// </summary>
        void LayOut()
        {
            // Passes no job arguments, so only the host gets set up.
            Tool.Run("bash", Script, host);
        }

        /// <summary>
        /// Lays out the host with these Assemblies.xml entries in place of the build's, a sample of each included.
        /// </summary>
        void LayOutWith(params string[] entries)
        {
            // A private build folder, so the replaced Assemblies.xml does not touch the real build
            // that other tests read.
            string build = Path.Combine(host, "build");
            Directory.CreateDirectory(build);
            foreach (string file in new[] { "AssemblyManagerConsole.exe", "AssemblyManagerConsole.exe.config" })
            {
                File.Copy(Path.Combine(Tool.BuildFolder, file), Path.Combine(build, file));
            }
            // The entries are wrapped in a single Assemblies root element.
            File.WriteAllLines(Path.Combine(build, "Assemblies.xml"), new[] { "<Assemblies>" }.Concat(entries).Concat(new[] { "</Assemblies>" }));
            // Tool.Run sets AMC_BUILD to the real build for the env process; env then overrides it
            // with this folder for the script.
            Tool.Run("env", "AMC_BUILD=" + build, "bash", Script, host);
        }

        /// <summary>
        /// The versions of an assembly in the host's GAC.
        /// </summary>
        string[] Gac(string name)
        {
            string folder = Path.Combine(host, "gac", "mono", "gac", name);
            // Each version folder's name starts with the version and is followed by '_', so
            // splitting on '_' keeps the version. The versions are sorted so arrays compare in a
            // fixed order, and an assembly with no folder gives an empty array.
            return Directory.Exists(folder) ? Directory.GetDirectories(folder).Select(d => Path.GetFileName(d).Split('_')[0]).OrderBy(v => v).ToArray() : new string[0];
        }

        string Log(string framework)
        {
            // The tool writes one log per framework in the program folder, and the framework
            // digits are part of the file name.
            return File.ReadAllText(Path.Combine(Program, "Syncfusion.AssemblyManager." + framework + ".txt"));
        }

        void AssertInstalled(string name, string framework, string dotted)
        {
            Assert.Contains(Version.Insert(4, framework), Gac(name));
            Assert.True(File.Exists(Path.Combine(Studio, @"Assemblies\" + dotted + @"\" + name + ".dll")), name + " in Assemblies " + dotted);
            Assert.Contains("Information: Assembly : " + name + " Framework : " + framework + " Action: Installing specific assembly into the GAC. Status: success.", Log(framework));
            Assert.Contains("Information: Assembly : " + name + " Framework : " + framework + " Action: Installing specific assembly into the assemblies folder. Status: success", Log(framework));
        }

        [Fact]
        public void InstallPrebuilt()
        {
            // Both frameworks are given in one run, separated by a comma.
            var result = Run("prebuilt", "install", "45,40");

            Assert.Equal(0, result.Item1);
            foreach (string name in names)
            {
                AssertInstalled(name, "45", "4.5");
                AssertInstalled(name, "40", "4.0");
            }
            Assert.Empty(Directory.GetDirectories(Path.GetDirectoryName(StudioKey)));
            string standIns = Path.Combine(Program, "StandIn.log");
            // The other program's line may land after the tool has exited. The loop polls up to
            // 100 times at 100 ms, about ten seconds, before the assertion below reports a missing
            // line.
            for (int i = 0; i < 100 && !(File.Exists(standIns) && File.ReadAllText(standIns).Contains("MultiTargetManagerConsole.exe 4.5")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(@"..\MultiTargetManager\MultiTargetManagerConsole.exe 4.5", File.ReadAllText(standIns));
        }

        [Fact]
        public void InstallDebugTakesTheUserAssemblies()
        {
            LayOut();
            // The pattern matches the lowercase names the host was given. With every precompiled
            // entry gone, a debug install must take its assemblies from elsewhere.
            foreach (string entry in Directory.GetFileSystemEntries(Studio, "precompiledassemblies*"))
            {
                if (Directory.Exists(entry)) Directory.Delete(entry); else File.Delete(entry);
            }

            var result = Run("debug", "install", "45");

            Assert.Equal(0, result.Item1);
            Assert.Contains("Installing user assemblies into the assemblies folder", result.Item2);
            foreach (string name in names)
            {
                AssertInstalled(name, "45", "4.5");
            }
        }

        [Fact]
        public void GacutilThatDoesNotStartFailsEachAssemblyAndTheCopiesGoOn()
        {
            LayOut();
            // Framework 45 is installed with the _40 gacutil, so removing that file makes every
            // GAC install for 45 fail.
            File.Delete(Path.Combine(Program, "SyncGacutil_40.exe"));

            var result = Run("prebuilt", "install", "45");

            // The GAC failures turn the exit code to 1, yet the copies into Assemblies\4.5 still
            // happen.
            Assert.Equal(1, result.Item1);
            foreach (string name in names)
            {
                Assert.Contains("Warning: Assembly : " + name + " Framework : 45 Action: Unable to install specific assembly into the GACs Status: failure.", Log("45"));
                Assert.True(File.Exists(Path.Combine(Studio, @"Assemblies\4.5\" + name + ".dll")), name + " in Assemblies 4.5");
            }
        }

        [Fact]
        public void EachPhoneAssemblyGoesToBothWindowsPhoneVersions()
        {
            string[] phones = { "Syncfusion.Chart.Phone", "Syncfusion.Grid.Phone" };
            // Both phone entries are marked only for framework 45.
            LayOutWith(phones.Select(n => "<Assembly Name=\"" + n + "\" Framework20=\"false\" Framework35=\"false\" Framework40=\"false\" Framework45=\"true\" />").ToArray());
            foreach (string version in new[] { "8.0", "7.1" })
            {
                Directory.CreateDirectory(Path.Combine(Studio, @"Assemblies\Windows Phone\" + version));
                foreach (string name in phones)
                {
                    // Each file holds its own phone version as text, so the checks below can tell
                    // which source reached which folder.
                    File.WriteAllText(Path.Combine(Studio, @"PrecompiledAssemblies\" + Version + @"\Windows Phone\" + version + @"\" + name + ".dll"), version);
                }
            }

            var result = Run("prebuilt", "install", "45");

            Assert.Equal(0, result.Item1);
            foreach (string name in phones)
            {
                Assert.Equal("8.0", File.ReadAllText(Path.Combine(Studio, @"Assemblies\Windows Phone\8.0\" + name + ".dll")));
                Assert.Equal("7.1", File.ReadAllText(Path.Combine(Studio, @"Assemblies\Windows Phone\7.1\" + name + ".dll")));
            }
        }

        [Fact]
        public void MvcAssemblyOn20And35TakesItsOwnFile()
        {
            // Shared.Mvc is listed only for 2.0 and 3.5. Core is listed for all four frameworks,
            // but only 3.5 and 2.0 are installed.
            LayOutWith("<Assembly Name=\"Syncfusion.Shared.Mvc\" Framework20=\"true\" Framework35=\"true\" Framework40=\"false\" Framework45=\"false\" />",
                "<Assembly Name=\"Syncfusion.Core\" Framework20=\"true\" Framework35=\"true\" Framework40=\"true\" Framework45=\"true\" />");

            var install = Run("prebuilt", "install", "35,20");

            Assert.Equal(0, install.Item1);
            Assert.Equal(new[] { "11.320.0.30", "11.335.0.30" }, Gac("Syncfusion.Shared.Mvc"));
            Assert.Equal(new[] { "11.320.0.30", "11.335.0.30" }, Gac("Syncfusion.Core"));

            var remove = Run("prebuilt", "remove", "20");

            Assert.Equal(0, remove.Item1);
            Assert.Equal(new[] { "11.335.0.30" }, Gac("Syncfusion.Shared.Mvc"));
            Assert.Equal(new[] { "11.335.0.30" }, Gac("Syncfusion.Core"));
        }

        [Fact]
        public void RemoveTakesOutOneFramework()
        {
            // This install only sets the scene, so its result is not checked.
            Run("prebuilt", "install", "45,40");

            var result = Run("prebuilt", "remove", "45");

            Assert.Equal(0, result.Item1);
            foreach (string name in names)
            {
                Assert.Equal(new[] { "11.340.0.30" }, Gac(name));
                Assert.False(File.Exists(Path.Combine(Studio, @"Assemblies\4.5\" + name + ".dll")));
                Assert.True(File.Exists(Path.Combine(Studio, @"Assemblies\4.0\" + name + ".dll")));
                Assert.Contains("Information: Assembly : " + name + " Framework : 45 Action: Uninstalling specified assembly from the GAC. Status: success.", Log("45"));
            }
            // A full remove deletes the framework's Assemblies folder, unlike the patch remove
            // below.
            Assert.False(Directory.Exists(Path.Combine(Studio, @"Assemblies\4.5\")));
        }

        [Fact]
        public void RemoveAllEmptiesTheGac()
        {
            Run("prebuilt", "install", "45,35,20");
            // Creating the key lets the test check that removeall deletes it.
            Directory.CreateDirectory(StudioKey);

            // Only 35 and 20 are named, yet every name's GAC folder must end up empty, the 4.5
            // versions included.
            var result = Run("prebuilt", "removeall", "35,20");

            Assert.Equal(0, result.Item1);
            foreach (string name in names)
            {
                Assert.Empty(Gac(name));
                Assert.Contains("Information: Assembly : " + name + " Framework : 35 Action: Uninstalling specified assembly from the GAC. Status: success.", Log("35"));
            }
            Assert.False(Directory.Exists(StudioKey));
        }

        [Fact]
        public void PatchInstallsAndRemovesOnlyItsAssemblies()
        {
            Run("prebuilt", "install", "40");
            // XmlDocument.Load reads the path as a URI, in which Mono turns the backslashes into real folders.
            string patch = Path.Combine(Studio, "Backup Assemblies", "Patch", "P1");
            Directory.CreateDirectory(patch);
            // The patch lists only Syncfusion.Core, and only for framework 45.
            File.WriteAllText(Path.Combine(patch, "PatchAssemblies.xml"),
                "<Assemblies><Assembly Name=\"Syncfusion.Core\" Framework20=\"false\" Framework35=\"false\" Framework40=\"false\" Framework45=\"true\" /></Assemblies>");

            var install = Run("prebuilt", "install", "45", "P1");

            Assert.Equal(0, install.Item1);
            Assert.Equal(new[] { "11.340.0.30", "11.345.0.30" }, Gac("Syncfusion.Core"));
            Assert.Equal(new[] { "11.340.0.30" }, Gac("Syncfusion.Shared.Base"));
            Assert.DoesNotContain("Syncfusion.Shared.Base", Log("45"));

            var remove = Run("prebuilt", "remove", "45", "P1");

            Assert.Equal(0, remove.Item1);
            // The patch remove drops only Core's 4.5 version. The 4.5 Assemblies folder stays,
            // while a full remove deletes it.
            Assert.Equal(new[] { "11.340.0.30" }, Gac("Syncfusion.Core"));
            Assert.False(File.Exists(Path.Combine(Studio, @"Assemblies\4.5\Syncfusion.Core.dll")));
            Assert.True(Directory.Exists(Path.Combine(Studio, @"Assemblies\4.5\")));
        }

        [Fact]
        public void FrameworkThatTheRegistryDoesNotShowIsSkipped()
        {
            LayOut();
            // Replaces the v4\Full values with Install alone. The Release read then gives 0, so
            // 4.0 counts as installed and 4.5 does not.
            File.WriteAllText(Path.Combine(host, "registry/LocalMachine/software/microsoft/net framework setup/ndp/v4/full/values.xml"),
                "<values><value name=\"Install\" type=\"int\">1</value></values>");

            var result = Run("prebuilt", "install", "45,40");

            Assert.Equal(0, result.Item1);
            // A framework the registry does not show is not even announced in the output.
            Assert.DoesNotContain("Framework Version 4.5", result.Item2);
            Assert.False(Directory.Exists(Path.Combine(Studio, @"Assemblies\4.5\")));
            foreach (string name in names)
            {
                Assert.DoesNotContain("11.345.0.30", Gac(name));
                AssertInstalled(name, "40", "4.0");
            }
        }

        [Fact]
        public void MissingAssemblyIsLoggedAndTheOthersInstall()
        {
            LayOut();
            // The log message joins Studio and this path with "/" and keeps the backslashes as
            // written.
            string missing = @"precompiledassemblies\" + Version + @"\4.5\Syncfusion.Grid.Windows.dll";
            File.Delete(Path.Combine(Studio, missing));

            var result = Run("prebuilt", "install", "45");

            // A missing file is logged as a warning but still leaves exit code 0, while a gacutil
            // that does not start gives 1.
            Assert.Equal(0, result.Item1);
            Assert.Contains("Warning: Assembly : Syncfusion.Grid.Windows Framework : 45 Action: File not found in the disk path :" + Studio + "/" + missing, Log("45"));
            Assert.Empty(Gac("Syncfusion.Grid.Windows"));
            foreach (string name in names.Where(n => n != "Syncfusion.Grid.Windows"))
            {
                AssertInstalled(name, "45", "4.5");
            }
        }
    }
}
