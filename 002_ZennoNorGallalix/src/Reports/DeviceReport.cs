/*
 * Wraps one DeviceTask for display and XML output. The task, written as the "task" element, is the
 * only member XmlSerializer writes. Every property is XmlIgnore: most forward to the task and its
 * TaskInfo, while Selected and Order hold list state that is never saved.
 */
using System;
using System.Xml.Serialization;

namespace ZennoNor.Gallalix.Reports
{
    public class DeviceReport
    {
        #region Private Members

        private bool _selected;
        private int _order;

        /// <summary>
        /// This is a public field so that XmlSerializer writes it. A null here, which the second
        /// constructor allows, makes every forwarding property throw.
        /// </summary>
        [XmlElement("task")]
        public DeviceTask _deviceTask;
        #endregion

        #region Constructors

        public DeviceReport()
        {
            _deviceTask = new DeviceTask();
        }

        /// <summary>
        /// Keeps the given task by reference, so any change made through this report is seen by
        /// every other holder of that task.
        /// </summary>
        public DeviceReport(DeviceTask reportItem)
        {
            _deviceTask = reportItem;
        }

        #endregion

        #region Public Properties

        [XmlIgnore]
        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        [XmlIgnore]
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        [XmlIgnore]
        public string IID
        {
            get { return _deviceTask.IID; }
            set { _deviceTask.IID = value; }
        }

        [XmlIgnore]
        public string Room
        {
            get { return _deviceTask.Room; }
            set { _deviceTask.Room = value; }
        }

        [XmlIgnore]
        public string DeviceName            
        {
            get { return _deviceTask.DeviceName; }
            set { _deviceTask.DeviceName = value; }
        }

        [XmlIgnore]
        public string TaskName
        {
            get { return _deviceTask.TaskName; }
            set { _deviceTask.TaskName = value; }
        }

        [XmlIgnore]
        public string StartTime
        {
            // Puts the time before the date for display, unlike the sortable form TaskInfomation
            // writes to XML.
            get { return _deviceTask.TaskInfo.StartTime.ToString("HH:mm:ss yyyy-MM-dd"); }
        }

        [XmlIgnore]
        public string EndTime
        {
            get { return _deviceTask.TaskInfo.EndTime.ToString("HH:mm:ss yyyy-MM-dd"); }
        }

        [XmlIgnore]
        public string Status            
        {
            get { return _deviceTask.TaskInfo.Status; }
            set { _deviceTask.TaskInfo.Status = value; }
        }

        [XmlIgnore]
        public string Duration
        {
            get 
            {
                // Only the minute, second and millisecond parts are printed, so whole hours and
                // days drop out. A span of 1 h 2 min 3.004 s gives "02m 03s 04ms", since D2 pads
                // to at least two digits.
                TimeSpan _duration = _deviceTask.TaskInfo.EndTime.Subtract(_deviceTask.TaskInfo.StartTime);

                return string.Format("{0:D2}m {1:D2}s {2:D2}ms", _duration.Minutes, 
                                                                 _duration.Seconds,
                                                                 _duration.Milliseconds);
            }
        }

        #endregion
    }
}
