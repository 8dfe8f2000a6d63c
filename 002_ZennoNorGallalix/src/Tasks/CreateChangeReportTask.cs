/*
 * Builds a change report. If an email account is configured and its stored credentials can be
 * decrypted, it mails the report file to the account's own address plus any extra recipients given
 * at construction.
 */
using System.IO;

using ZennoNor.Logging;
using ZennoNor.Settings;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using ZennoNor.Gallalix.Reports;
using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.Gallalix.Tasks {
    public class CreateChangeReportTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        private string _emails = string.Empty;

        public CreateChangeReportTask(string emails)
            : base() {

            _emails = emails;
        }

        public override string Title {
            get {
                return "Create Change Report";
            }
        }

        protected override void DoWork() {
            log.Info ("    Creating change report...");

            ChangeReportManager reportManager = new ChangeReportManager();
            reportManager.CreateReport();
            // The change count is read before Close; the report file path is read from the manager
            // after Close.
            int changeCount = reportManager.ChangeCount;
            reportManager.Close();

            EmailAccountManager maileditor = EmailAccountManager.Instance;
            // Without a usable account the report is still created, just not sent.
            if (maileditor.Configured && maileditor.CanDecrypt()) {
                log.Info ("    Sending change report...");

                string reportFile = reportManager.ReportFile;
                string subject = string.Format("HL change report {0}, {1} change(s)", Path.GetFileNameWithoutExtension(reportFile), changeCount);
                // Extra recipients are appended after a comma: with account a and extra "b,c" the
                // list becomes "a,b,c". A null or empty list sends to the account alone.
                string toAddress = string.IsNullOrEmpty(_emails) ? maileditor.Email : string.Format("{0},{1}", maileditor.Email, _emails);
                // The subject carries the report file name without its extension and the change
                // count; it is passed twice, with the report file as the last argument.
                maileditor.SendMail(toAddress, string.Empty, subject, subject, reportFile);
            }

            log.Info ("    Finished creating change report.");
        }
    }
}
