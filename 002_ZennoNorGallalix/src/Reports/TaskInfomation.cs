/*
 * Carries the status text and the start and end times of one task as XML attributes. The
 * serializer ignores the DateTime properties; the string "Internal" properties convert them to and
 * from text on write and read.
 */
using System;
using System.Xml.Serialization;

namespace ZennoNor.Gallalix.Reports
{
    public class TaskInfomation
    {
        #region Private Members

        private string _status = string.Empty;
        private string _error = string.Empty;
        private DateTime _startTime = DateTime.MinValue;
        private DateTime _endTime = DateTime.MinValue;

        #endregion

        #region Public Members

        [XmlAttribute("start", DataType = "string")]
        public string StartTimeInternal
        {
            // Writes a fixed invariant-culture form with seven fractional digits and no offset, so
            // DateTime.MinValue becomes "0001-01-01T00:00:00.0000000". The setter parses that text
            // back through XmlConvert in UTC mode.
            get { return _startTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture); }
            set { _startTime = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Utc); }
        }

        [XmlAttribute("end", DataType = "string")]
        public string EndTimeInternal
        {
            get { return _endTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture); }
            set { _endTime = System.Xml.XmlConvert.ToDateTime(value, System.Xml.XmlDateTimeSerializationMode.Utc); }
        }

        [XmlAttribute("status", DataType = "string")]
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        [XmlIgnore]
        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        [XmlIgnore]
        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        #endregion
    }
}
