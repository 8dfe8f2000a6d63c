/*
 * Wraps a file-transfer delegate in a background task that passes it the file name and lets
 * outside callers report progress.
 */
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks {
    public class FileTransferTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        private FileTransferDelegate _delegate;
        private string _filename = string.Empty;
        string _displayName = string.Empty;
        string _title = string.Empty;
        public FileTransferTask(IGallalixDevice device, string filename, FileTransferDelegate myDelegate) {
            _filename = filename;
            _delegate = myDelegate;
            _displayName = device.DisplayName + " " + (string)device.Address;
        }

        public override string Title {
            // _title is empty until SetTitle is called, so until then the title starts with " for
            // ".
            get { return _title + " for " + _displayName; }
        }

        public void SetTitle(string newtitle) {
            _title = newtitle;
        }

        protected override void DoWork() {
            log.Info(Title);
            // The delegate must be non-null; the task does no cancel or pause checks of its own.
            _delegate(_filename);
            log.InfoFormat("Finished {0}", Title);
        }
        /// <summary>
        /// Hides the inherited ReportProgress with a public method that forwards to it, so code
        /// holding the task can report progress through it.
        /// </summary>
        public new void ReportProgress(int percentCompleted, string statusText) {
            base.ReportProgress(percentCompleted, statusText);
        }
    }
}
