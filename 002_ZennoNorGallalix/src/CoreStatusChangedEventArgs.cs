/*
 * Carries the core's status at the moment of the change, set once at construction and exposed
 * read-only through Status.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class CoreStatusChangedEventArgs : EventArgs
    {
        private CoreStatus _currentStatus;

        public CoreStatusChangedEventArgs(CoreStatus currentStatus)
        {
            _currentStatus = currentStatus;
        }

        public CoreStatus Status
        {
            get { return _currentStatus; }
        }
    }
}
