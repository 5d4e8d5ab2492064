using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace AssemblyManagerConsole.Tests
{
    /// <summary>
    /// Runs the built tool, or the host script of stubs/, as a process.
    /// </summary>
    public static class Tool
    {
        /// <summary>
        /// The folder that the build put the tool and Assemblies.xml in, beside the tests.
        /// </summary>
        public static readonly string BuildFolder = AppDomain.CurrentDomain.BaseDirectory;

        public static readonly string Repository = FindRepository();

        /// <summary>
        /// Runs a program with the arguments given; returns its exit code and what it printed.
        /// </summary>
        public static Tuple<int, string> Run(string program, params string[] args)
        {
            // Each argument is wrapped in quotes without escaping, so an argument must not contain
            // a double quote.
            ProcessStartInfo startInfo = new ProcessStartInfo(program, string.Join(" ", args.Select(a => "\"" + a + "\"")));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            // Every run sees the test build folder unless env overrides it.
            startInfo.EnvironmentVariables["AMC_BUILD"] = BuildFolder;
            using (Process process = Process.Start(startInfo))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output);
            }
        }

        private static string FindRepository()
        {
            string folder = BuildFolder;
            // Walks up until stubs/host.sh is found. At the file-system root, GetDirectoryName
            // gives null and Path.Combine throws.
            while (!File.Exists(Path.Combine(folder, "stubs", "host.sh")))
            {
                // BaseDirectory ends in a slash. Without TrimEnd, GetDirectoryName would give back
                // the same folder.
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            return folder;
        }
    }
}
