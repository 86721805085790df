// Stand-in for Windows' command interpreter cmd.exe, written from its one caller
// (DRADEZA.Utility.ExecuteProcessHiddenAndWaitForExitBat: "cmd.exe /c \"<batch file>\"", hidden,
// waited for). cmd.exe can't be had here: the script it is given is handed to Debian's /bin/sh
// (read without its carriage returns, so a file saved on Windows runs too), in the current folder,
// and its exit code is returned. The script's commands must be ones sh knows; nothing of the batch
// language is translated.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Cmd
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Everything after /c (or /k) is the command: one existing file is a script to run,
            // anything else a command line.
            int start = Array.FindIndex(args, a => a.Equals("/c", StringComparison.OrdinalIgnoreCase) || a.Equals("/k", StringComparison.OrdinalIgnoreCase));
            string[] command = args.Skip(start + 1).ToArray();
            if (command.Length == 0)
            {
                Console.Error.WriteLine("cmd stand-in: usage: cmd.exe /c <script or command>");
                return 1;
            }
            string script = command.Length == 1 && File.Exists(command[0])
                ? File.ReadAllText(command[0])
                : string.Join(" ", command);
            ProcessStartInfo shellStart = new ProcessStartInfo("/bin/sh", "-s")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
            };
            using (Process shell = Process.Start(shellStart))
            {
                shell.StandardInput.Write(script.Replace("\r", string.Empty) + "\n");
                shell.StandardInput.Close();
                shell.WaitForExit();
                return shell.ExitCode;
            }
        }
    }
}
