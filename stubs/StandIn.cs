// Stand-in for the other Essential Studio programs that AssemblyManagerConsole starts
// (MultiTargetManagerConsole.exe, SyncfusionSilverlightSwitcher.exe): it adds a line with its own name and
// its arguments to StandIn.log in its working folder, and exits 0.
using System;
using System.IO;
using System.Text;
using System.Threading;

class StandIn
{
    static int Main(string[] args)
    {
        using (FileStream log = new FileStream("StandIn.log", FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
        {
            // Mono's FileMode.Append writes where the end was on opening, so the stand-ins that the tool starts
            // together would overwrite each other's line: they take turns under a lock instead.
            while (true)
            {
                try
                {
                    log.Lock(0, long.MaxValue);
                    break;
                }
                catch (IOException)
                {
                    Thread.Sleep(10);
                }
            }
            byte[] line = Encoding.UTF8.GetBytes(AppDomain.CurrentDomain.FriendlyName + " " + string.Join(" ", args) + Environment.NewLine);
            log.Seek(0, SeekOrigin.End);
            log.Write(line, 0, line.Length);
        }
        return 0;
    }
}
