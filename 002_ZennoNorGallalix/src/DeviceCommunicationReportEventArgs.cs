/*
 * Pairs a device address with the communication data reported for it; both values are set at
 * construction and can only be read afterwards, through DeviceID and Data.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class DeviceCommunicationReportEventArgs : EventArgs
    {
        GallalixAddress deviceID;
        CommunicationData commData;

        public DeviceCommunicationReportEventArgs(GallalixAddress deviceID,
                CommunicationData data)
        {
            this.deviceID = deviceID;
            commData = data;
        }

        public GallalixAddress DeviceID
        {
            get { return deviceID; }
        }

        public CommunicationData Data
        {
            get { return commData; }
        }
    }
}
