// Stand-in for the other Essential Studio programs that AssemblyManagerConsole starts
// (MultiTargetManagerConsole.exe, SyncfusionSilverlightSwitcher.exe): it adds a line with its own name and
// its arguments to StandIn.log in its working folder, and exits 0.
using System;
using System.IO;

class StandIn
{
    static int Main(string[] args)
    {
        using (StreamWriter log = new StreamWriter(new FileStream("StandIn.log", FileMode.Append, FileAccess.Write, FileShare.ReadWrite)))
        {
            log.WriteLine(AppDomain.CurrentDomain.FriendlyName + " " + string.Join(" ", args));
        }
        return 0;
    }
}
