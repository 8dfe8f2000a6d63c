/*
 * Wraps one IBackgroundTaskNotify listener so that calls made on worker threads reach it through
 * an AsyncOperation. The operation is created in the constructor and captures the synchronization
 * context current at that time. Each public On method posts its arguments to a matching private
 * callback, which unpacks them and calls the listener; if there is no operation, the callback is
 * called directly. Dispose ends the operation, and the manager disposes the proxy when a listener
 * is unregistered.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace ZennoNor.Gallalix.Tasks
{
    class BackgroundTaskNotifyProxy : IDisposable
    {

        #region private instances
        /// <summary>
        /// Post queues the callback on the captured context and returns without waiting for it to
        /// run.
        /// </summary>
        private AsyncOperation _op;
        private IBackgroundTaskNotify _notify;

        /// <summary>
        /// The delegates are created once in the constructor and reused for every post.
        /// </summary>
        private readonly SendOrPostCallback _progressReporter ;
        private readonly SendOrPostCallback _taskCompletedReporter;
        private readonly SendOrPostCallback _taskStartingReporter;
        private readonly SendOrPostCallback _taskQueueInReporter;
        private readonly SendOrPostCallback _taskQueueOutReporter;
        private readonly SendOrPostCallback _erroroccurred;

        #endregion

        public BackgroundTaskNotifyProxy(IBackgroundTaskNotify notify)
        {
            _notify = notify;
            _op = AsyncOperationManager.CreateOperation(this);
            _progressReporter = new SendOrPostCallback(ProgressReporter);
            _taskCompletedReporter = new SendOrPostCallback(CompletionReporter);
            _taskStartingReporter = new SendOrPostCallback(TaskStartReporter);
            _erroroccurred = new SendOrPostCallback(ErrorReporter);
            _taskQueueInReporter = new SendOrPostCallback(TaskQueueInReporter);
            _taskQueueOutReporter = new SendOrPostCallback(TaskQueueOutReporter);
        }

        public IBackgroundTaskNotify Notify
        {
            get { return _notify; }
        }

        public void OnTaskStarting(BackgroundTask task)
        {
            if (_op != null)
            {
                _op.Post(_taskStartingReporter, task);
            }
            else
            {
                _taskStartingReporter(task);
            }
        }

        /// <summary>
        /// A SendOrPostCallback takes one argument, so the values are packed in the order task,
        /// percent, text that ProgressReporter reads.
        /// </summary>
        public void OnReportProgress(BackgroundTask task, int percentCompleted, string statusText)
        {
            Object[] arguments = new Object[] { task, percentCompleted, statusText };
            if (_op != null)
            {
                _op.Post(_progressReporter, arguments);
            }
            else
            {
                _progressReporter(arguments);
            }
        }

        public void OnTaskCompleted(BackgroundTask task)
        {
            if (_op != null)
            {
                _op.Post(_taskCompletedReporter, task);
            }
            else
            {
                _taskCompletedReporter(task);
            }
        }

        public void OnErrorOccurred(string errormsg)
        {
            if (_op != null)
            {
                _op.Post(_erroroccurred, errormsg);
            }
            else
            {
                _erroroccurred(errormsg);
            }
        }

        /// <summary>
        /// The task and priority are posted as an array. TaskQueueInReporter reads the priority
        /// from index 1 and uses Normal when there is no second element.
        /// </summary>
        public void OnTaskQueueIn(BackgroundTask task, TaskPriority prioriry)
        {
            if (_op != null)
            {
                _op.Post(_taskQueueInReporter, new Object[] { task, prioriry});
            }
            else
            {
                _taskQueueInReporter(task);
            }
        }

        public void OnTaskQueueOut(BackgroundTask task, TaskPriority prioriry)
        {
            if (_op != null)
            {
                _op.Post(_taskQueueOutReporter, new Object[] { task, prioriry});
            }
            else
            {
                _taskQueueOutReporter(task);
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Once the operation is completed it must not be posted to again; the manager removes the
        /// proxy from its dictionary, under the listener lock, before calling this.
        /// </summary>
        public void Dispose()
        {
            if (_op != null)
            {
                _op.OperationCompleted();
            }
        }
        #endregion

        #region private functions
        private void ProgressReporter(Object arg)
        {
            Object[] arguments = arg as Object[];
            _notify.OnReportProgress(arguments[0] as BackgroundTask, (int)arguments[1], (string)arguments[2]);
        }

        /// <summary>
        /// A null argument is ignored, so the listener is not called.
        /// </summary>
        private void CompletionReporter(Object arg)
        {
            if (arg != null)
            {
                BackgroundTask task = arg as BackgroundTask;
                _notify.OnTaskCompleted(task);
            }
        }

        private void TaskStartReporter(Object arg)
        {
            BackgroundTask task = arg as BackgroundTask;
            _notify.OnTaskStarting(task);
        }

        internal void ErrorReporter(Object arg)
        {
            string errormsg = arg as string;
            _notify.OnErrorOccured(errormsg);
        }

        /// <summary>
        /// Reading the argument as Array accepts the object array that OnTaskQueueIn posts.
        /// Priority falls back to Normal when only one element is present.
        /// </summary>
        private void TaskQueueInReporter(Object arg)
        {
            Array args = arg as Array;
            BackgroundTask task = args.GetValue(0) as BackgroundTask;
            TaskPriority tp = TaskPriority.Normal;
            if (args.Length > 1)
            {
                tp = (TaskPriority)args.GetValue(1);
            }
            _notify.OnTaskQueueIn(task, tp);
        }

        private void TaskQueueOutReporter(Object arg)
        {
            Array args = arg as Array;
            BackgroundTask task = args.GetValue(0) as BackgroundTask;
            TaskPriority tp = TaskPriority.Normal;
            if (args.Length > 1)
            {
                tp = (TaskPriority)args.GetValue(1);
            }
            _notify.OnTaskQueueOut(task, tp);
        }
        #endregion
    }
}
