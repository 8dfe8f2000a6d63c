using System;
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.Main
{
    static class Program
    {
        /// <summary>
        /// The main program: starts the core, shows the main window and saves and shuts down on close.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            IGallalixCore core = Startup.Start();
            try
            {
                Application.Run(new MainForm(core));
            }
            finally
            {
                Startup.Stop(core);
            }
        }
    }
}
