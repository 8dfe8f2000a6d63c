using System;
using System.Windows.Forms;
using HLogCollector;

namespace HLogCollector
{
    /// <summary>
    /// Value type holding the mail fields; its strings are null until Deserialize or
    /// SetDefaultValues assigns them.
    /// </summary>
    struct AppSettings
    {
        public string ToField;
        public string CcField;
        public string Subject;
        public string Body;
    } // struct AppSettings

    /// <summary>
    /// Explicit numeric values keep each member's integer fixed if the enum is reordered.
    /// </summary>
    public enum CallerApp
    {
        User=0,
        HouseLinc=1,
        SCC=2
    } // enum CallerApp 

    /// <summary>
    /// Load via Deserialize, read Settings, and save with Serialize; SetDefaultValues clears all
    /// four fields.
    /// </summary>
    interface IAppPersistence
    {
        bool Deserialize();
        bool Serialize(AppSettings settings);
        void SetDefaultValues();
        AppSettings Settings { get; }
    } // interface IAppPersistence

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new TheLogCollector());
        } // Main()
    } // class Program
} // namespace
