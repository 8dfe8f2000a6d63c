/*
 * Holds the XML attributes of one task element (type, device, room and name) plus its "info"
 * child, built from a TaskInfomation. DeviceReport reads and writes all of these through its
 * forwarding properties.
 */
using System.Xml.Serialization;

namespace ZennoNor.Gallalix.Reports
{
    public class DeviceTask
    {
        #region Private Members

        private TaskInfomation _taskInfo;
        private string _iid = string.Empty;
        private string _room = string.Empty;
        private string _deviceName = string.Empty;
        private string _taskType = string.Empty;

        #endregion

        #region Constructors

        public DeviceTask()
        {
            _taskInfo = new TaskInfomation();
        }

        public DeviceTask(string taskType) : this()
        {
            _taskType = taskType;
        }

        /// <summary>
        /// This constructor does not chain to the default constructor, so a null argument leaves
        /// TaskInfo null. The string fields still start empty from their initializers.
        /// </summary>
        public DeviceTask(TaskInfomation taskInfo)
        {
            _taskInfo = taskInfo;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Serialized as "type", while the backing field is _taskType; the taskType constructor
        /// sets the same value.
        /// </summary>
        [XmlAttribute("type")]
        public string TaskName
        {
            get { return _taskType; }
            set { _taskType = value; }
        }

        [XmlAttribute("device")]
        public string IID
        {
            get { return _iid; }
            set { _iid = value; }
        }

        [XmlAttribute("room")]
        public string Room
        {
            get { return _room; }
            set { _room = value; }
        }
        
        [XmlAttribute("name")]
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }

        [XmlElement("info")]
        public TaskInfomation TaskInfo
        {
            get { return _taskInfo; }
            set { _taskInfo = value; }
        }

        #endregion
    }
}
