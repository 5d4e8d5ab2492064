// Stand-in for SyncGacutil.exe and SyncGacutil_40.exe, the gacutil that AssemblyManagerConsole starts from its
// working folder as "/i path" or "/u full name". It hands the command on to Mono's gacutil, in the GAC folder
// that the SYNC_GAC_ROOT environment variable names (unset: Mono's own GAC), and exits with gacutil's code.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

class SyncGacutil
{
    static int Main(string[] args)
    {
        // Without arguments this stub throws, where Microsoft's gacutil prints its usage.
        string command = args[0];
        string target = string.Join(" ", args, 1, args.Length - 1);
        string folder = null;
        if (command == "/i")
        {
            // Mono's gacutil takes a file only under its assembly name.
            folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, AssemblyName.GetAssemblyName(target).Name + ".dll");
            File.Copy(target, copy);
            target = copy;
        }
        string arguments = command + " \"" + target + "\"";
        string root = Environment.GetEnvironmentVariable("SYNC_GAC_ROOT");
        if (!string.IsNullOrEmpty(root))
        {
            arguments += " -root \"" + root + "\"";
        }
        ProcessStartInfo startInfo = new ProcessStartInfo("gacutil", arguments);
        startInfo.UseShellExecute = false;
        Process gacutil = Process.Start(startInfo);
        gacutil.WaitForExit();
        if (folder != null)
        {
            Directory.Delete(folder, true);
        }
        return gacutil.ExitCode;
    }
}
