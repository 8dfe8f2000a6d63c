/*
 * Event data that carries the BackgroundTask whose completion is being reported, exposed read-only
 * through Task.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class BackgroundTaskCompletedEventArgs : EventArgs
    {
        BackgroundTask _task;

        public BackgroundTaskCompletedEventArgs(BackgroundTask task)
        {
            _task = task;
        }

        public BackgroundTask Task
        {
            get { return _task; }
        }

    }
}
