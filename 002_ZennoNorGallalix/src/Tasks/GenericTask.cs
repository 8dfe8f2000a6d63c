/*
 * Runs an arbitrary delegate with a stored argument array as a titled background task, and can
 * queue itself.
 */
using System;

using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Tasks {
    public class GenericTask : BackgroundTask {
        Delegate _d = null;
        object[] _parameters = null;
        string _title = string.Empty;
        protected static readonly ILog log = LogManager.GetLogger("AppLog");

        public GenericTask(string title, Delegate d, object[] parameters)
            : base() {
            _title = title;
            _d = d;
            _parameters = parameters;
        }

        public override string Title {
            get { return _title; }
        }

        /// <summary>
        /// A cancellation requested before the task starts is honored by calling Cancel and
        /// returning without invoking the delegate. Once invoked, the delegate runs to the end.
        /// </summary>
        protected override void DoWork() {
            if (CancellationPending) {
                Cancel();
                return;
            }

            log.Debug("<<< " + _title);
            // DynamicInvoke binds the array by reflection, so its count and types must fit the
            // delegate's parameters or the call throws.
            _d.DynamicInvoke(_parameters);
            log.Debug(">>> " + _title + " ended.");
        }

        /// <summary>
        /// Returns whatever the core's queue reports for this task at the given priority.
        /// </summary>
        public bool Queue(TaskPriority priority) {
            return GallalixCore.IGallalixCore.QueueBackgroundTask(this, priority);
        }
    }
}
