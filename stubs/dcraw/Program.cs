// Stand-in for the Windows dcraw.exe that the resizer carries as the resource VelteRix.dcraw.exe
// and runs to read RAW files. The Windows program can't be had or run here: this one hands its
// arguments on to the system's dcraw (Debian's package dcraw), copies dcraw's standard output
// byte for byte to its own and exits with dcraw's code.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace VelteRix
{
    static class Program
    {
        static int Main(string[] args)
        {
            Process dcraw = new Process
            {
                StartInfo =
                {
                    FileName = "dcraw",
                    Arguments = string.Join(" ", args.Select(a => "\"" + a + "\"")),
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };

            dcraw.Start();

            using (Stream output = Console.OpenStandardOutput())
                dcraw.StandardOutput.BaseStream.CopyTo(output);

            dcraw.WaitForExit();
            return dcraw.ExitCode;
        }
    }
}
