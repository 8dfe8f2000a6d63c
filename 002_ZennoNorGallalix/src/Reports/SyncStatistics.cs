/*
 * A mutable record of one sync run for a device: its attempt, start and end times, task type,
 * final status and error text, exposed through ISyncStatistics. Unlike the report classes, it has
 * no XML attributes, so nothing here fixes how it is serialized.
 */
using System;

namespace ZennoNor.Gallalix.Reports
{
    public class SyncStatistics : ISyncStatistics
    {
        #region Private Members

        private string _iid = string.Empty;
        private string _deviceName = string.Empty;
        private string _attempt = string.Empty;
        private string _error = string.Empty;
        /// <summary>
        /// Both times start at DateTime.MinValue until set. _type and _status start at the default
        /// zero value of their enum types.
        /// </summary>
        private DateTime _start = DateTime.MinValue;
        private DateTime _end = DateTime.MinValue;
        private TaskType _type;
        private TaskStatus _status;

        #endregion

        #region Public Members

        public string IID
        {
            get { return _iid; }
            set { _iid = value; }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        public string Attempt
        {
            get { return _attempt; }
            set { _attempt = value;  }
        }

        public DateTime StartTime
        {
            get { return _start; }
            set { _start = value; }
        }

        public DateTime EndTime
        {
            get { return _end; }
            set { _end = value; }
        }

        public TaskType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public TaskStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        #endregion
    }
}
