/*
 * Checks the launcher by running its built executable under mono in two fresh temporary folders.
 * One folder holds a shell script named as the program the launcher starts, and the other holds
 * nothing else. The launcher must exit with code 0 in both folders. It must also return before the
 * script has finished, and it must leave the folder without the script holding only itself.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace ZennoNor.Tests
{
    public class LauncherTests
    {
        /// <summary>
        /// Runs a built program of the suite under mono in dir, with input as its whole stdin, and
        /// returns it once it has exited; its stdout is left unread in the pipe.
        /// </summary>
        internal static Process RunBuilt(string program, string dir, string input)
        {
            // The path is quoted so that a base directory containing spaces stays one argument to
            // mono.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\"")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            Process p = Process.Start(info);
            p.StandardInput.Write(input);
            // Closing stdin ends the input, so a program that reads it sees end of input instead
            // of waiting.
            p.StandardInput.Close();
            p.WaitForExit();
            return p;
        }

        internal static string TempDir()
        {
            // The N format gives a GUID without dashes, making each folder name unique.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void StartsHouseLincBesideItWithoutWaitingAndExitsQuietlyWithoutIt()
        {
            string with = TempDir(), without = TempDir();
            foreach (string dir in new[] { with, without })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "001_AppLauncher.exe"), Path.Combine(dir, "001_AppLauncher.exe"));
            string houseLinc = Path.Combine(with, "HouseLinc.exe");
            // The script sleeps three seconds before it creates its ".ran" marker, so the marker
            // shows when it has finished.
            File.WriteAllText(houseLinc, "#!/bin/sh\nsleep 3; touch \"$0.ran\"\n");
            // The script needs its execute bit before it can be started.
            Process.Start("chmod", "+x " + houseLinc).WaitForExit();

            Stopwatch clock = Stopwatch.StartNew();
            Assert.Equal(0, RunBuilt(Path.Combine(with, "001_AppLauncher.exe"), with, "").ExitCode);
            // At least two seconds have passed, yet the marker below is still missing, so the
            // launcher returned before the script's three seconds were up.
            Assert.True(clock.ElapsedMilliseconds >= 2000);
            Assert.False(File.Exists(houseLinc + ".ran"));
            // Polls for up to 100 × 100 ms, ten seconds, for the started script to finish.
            for (int i = 0; i < 100 && !File.Exists(houseLinc + ".ran"); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(houseLinc + ".ran"));

            Assert.Equal(0, RunBuilt(Path.Combine(without, "001_AppLauncher.exe"), without, "").ExitCode);
            // Without the script the launcher creates no file beside itself.
            Assert.Equal(new[] { "001_AppLauncher.exe" }, Directory.GetFiles(without).Select(Path.GetFileName));
        }
    }
}
