/*
 * Reports one change to the active device list: whether a device was added or removed, and which
 * device. Both values are set at construction and are read-only afterwards.
 */
using System;


namespace ZennoNor.Gallalix
{
    public class ActiveDeviceListChangedEventArgs : EventArgs
    {
        public enum ActiveDeviceListChangeType
        {
            /// <summary>
            /// None is the first member, so it is the default value of the enum.
            /// </summary>
            None,
            DeviceAdded,
            DeviceRemoved
        }

        private ActiveDeviceListChangeType _changeType;
        private IDevice _device;

        public ActiveDeviceListChangedEventArgs(ActiveDeviceListChangeType changeType, IDevice device)
        {
            _changeType = changeType;
            _device = device;
        }

        public ActiveDeviceListChangeType ChangeType
        {
            get { return _changeType; }
        }

        public IDevice Device
        { 
            get { return _device; }
        }
    }
}
