/*
 * Event data carrying two flags, a success result and a silent-mode setting, each readable and
 * writable after construction.
 */
using System;

namespace ZennoNor.Gallalix
{
    public class DeviceEventArgs : EventArgs
    {
        /// <summary>
        /// Both flags default to true, so the parameterless constructor reports a silent success
        /// and the one-argument constructor leaves silent mode on.
        /// </summary>
        private bool _success = true;
        private bool _silentMode = true;

        public DeviceEventArgs()
        {
        }

        public DeviceEventArgs(bool success)
        {
            _success = success;
        }

        public DeviceEventArgs(bool success, bool silentMode)
        {
            _success = success;
            _silentMode = silentMode;
        }

        public bool Success
        {
            get
            {
                return _success;

            }
            set
            {
                _success = value;
            }
        }

        public bool SilentMode
        {
            get
            {
                return _silentMode;

            }
            set
            {
                _silentMode = value;
            }
        }
    }
}
