/*
 * Extracts an archive into a folder by running 7z.exe from the application start folder,
 * discarding its console output. The result is true only when the archive file exists and the
 * 7-Zip process exits with code zero.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using GlobalParams;

namespace CommonHelper
{
    public static class ZipFileHelper
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Unzip(string UnzipPath, string pathzipFile, bool isDeleteDir = true)
        {
            string FileName = Path.Combine(GlobalParams.GlobalStatic.AppStartPath, "7z.exe");
            Process p = new Process();
            ProcessStartInfo ProcessStartInfo = new ProcessStartInfo();
            ProcessStartInfo.FileName = FileName;
            // For archive a.zip and target out this builds x "a.zip" -o"out" -y: extract with full
            // paths into out, answering yes to every prompt.
            ProcessStartInfo.Arguments = string.Concat(new string[] { "x \"", pathzipFile, "\" -o\"", UnzipPath, "\" -y" });
            ProcessStartInfo.UseShellExecute = false;
            ProcessStartInfo.RedirectStandardOutput = true;
            ProcessStartInfo.RedirectStandardError = true;
            p.StartInfo = ProcessStartInfo;
            p.Exited += new EventHandler((e, o) => { });
            // The output and error lines are read and then dropped.
            p.OutputDataReceived += new DataReceivedEventHandler((e, o) => { });
            p.ErrorDataReceived += new DataReceivedEventHandler((e, o) => { });
            p.EnableRaisingEvents = true;

            if (File.Exists(pathzipFile))
            {
                // When isDeleteDir is true, the old target folder and everything in it is removed
                // first, so only the archive's files remain.
                if (isDeleteDir && Directory.Exists(UnzipPath))
                {
                    Directory.Delete(UnzipPath, true);
                }

                if (!Directory.Exists(UnzipPath))
                {
                    Directory.CreateDirectory(UnzipPath);
                }
                p.Start();
                // Standard output and error are redirected, so both are read asynchronously, which
                // lets WaitForExit return.
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                p.WaitForExit();
            }
            else
            {
                // A missing archive returns false without starting 7-Zip or touching the target
                // folder.
                return false;
            }
            // Any nonzero exit code, warnings included, gives false.
            return p.ExitCode == 0;
        }
    }
}
