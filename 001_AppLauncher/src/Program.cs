using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace AppLauncher
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Aguarda 2s antes de iniciar o aplicativo
            Thread.Sleep(2000);

            // Caminho absoluto do HouseLinc.exe, calculado a partir da localização
            // deste launcher.
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string exe = Path.Combine(dir, "HouseLinc.exe");
            // A missing executable is not an error; the launcher exits silently without starting
            // anything.
            if (File.Exists(exe))
            {
                // The launcher does not wait for the started process and exits immediately.
                Process.Start(exe);
            }
        }
    }
}
