/*
 * Collects DeviceReport items for XML serialization as a "reports" element with a version
 * attribute and a "tasks" element, and keeps a start time and an end time for the total elapsed
 * time. Adding and clearing items take a private lock.
 */
using System;
using System.Xml.Serialization;

using ZennoNor;
using ZennoNor.Gallalix;
using ZennoNor.Logging;
using ZennoNor.Settings;
using ZennoNor.Utilities;


namespace ZennoNor.Gallalix.Reports
{
    [XmlRoot(ElementName = "reports")]
    public class Reports
    {        
        [XmlAttribute(AttributeName = "version")]
        public string Version = "1.0";

        [XmlElement(ElementName = "tasks")]
        public AdvancedList<DeviceReport> _taskList;
        /// <summary>
        /// Public fields, so XmlSerializer writes them along with the list; the private lock object
        /// is not serialized.
        /// </summary>
        public DateTime _startTime;
        public DateTime _endTime;
        private object _lock = new object();

        public Reports()
        {
            lock (_lock)
            {
                _taskList = new AdvancedList<DeviceReport>();
            }
        }

        public void Reset()
        {
            lock (_lock)
            {
                _taskList.Clear();
            }
        }

        public void AddReport(DeviceReport report)
        {
            lock (_lock)
            {
                _taskList.Add(report);
            }
        }

        /// <summary>
        /// Returns _endTime minus _startTime. Both start at DateTime.MinValue, which gives zero,
        /// and the result is negative when the end is earlier than the start.
        /// </summary>
        public TimeSpan GetTotalElaspedTime()
        {
            TimeSpan result = new TimeSpan();
            lock (_taskList)
            {
                result = _endTime - _startTime;
            }
            return result;
        }
    }
}
