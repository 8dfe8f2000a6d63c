/*
 * Records, per device, the last broadcast, cleanup and success-report messages seen in one
 * exchange, so connectivity and failures can be reported. Each Save method writes its own stage
 * under a shared lock and clears the later stages, so a new broadcast starts a fresh cycle and a
 * cleanup drops any earlier report. A DateTime.MinValue timestamp marks a stage as not received.
 * Log, IsError, Group and Command read that marker to decide what to print, whether the cycle
 * failed and which stage's values to return.
 */
using System;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Defines a code entity a manager use to track low level communication activities collecting information used for reporting connectivity and failure issues.
    /// </summary>
    public class CommunicationData 
    {

        #region Class Variables

        private static readonly ZennoNor.Logging.ILog reportLog = ZennoNor.Logging.LogManager.GetLogger("ReportLog");
        /// <summary>
        /// Seven fractional digits show the full tick resolution of DateTime, so closely spaced
        /// messages stay distinguishable in the log.
        /// </summary>
        private static String timeStampFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        /// <summary>
        /// MinValue here and in cleanupTime and reportTime means the stage has not been received;
        /// every reset and reader relies on this marker.
        /// </summary>
        private DateTime broadcastTime = DateTime.MinValue;
        private byte broadcastCommand;
        private byte broadcastGroup;
        private DateTime cleanupTime = DateTime.MinValue;
        private byte cleanupCommand;
        private byte cleanupGroup;
        private DateTime reportTime = DateTime.MinValue;
        private byte reportCommand;
        private byte reportGroup;
        private byte reportMembers;
        private byte reportErrors;
        /// <summary>
        /// Guards the Save methods, Log and the copy constructor; each instance gets its own lock
        /// object, which the copy constructor does not share with the source.
        /// </summary>
        private Object syncRoot = new Object();

        #endregion

        #region Constructor/Destructor


        public CommunicationData()
        {
        }

        /// <summary>
        /// Constructs a code entity a manager use to track low level communication activities collecting information used for reporting connectivity and failure issues.
        /// </summary>
        public CommunicationData(CommunicationData tracker)
        {
            lock (syncRoot)
            {
                this.broadcastTime = tracker.broadcastTime;
                this.broadcastCommand = tracker.broadcastCommand;
                this.broadcastGroup = tracker.broadcastGroup;
                this.cleanupTime = tracker.cleanupTime;
                this.cleanupCommand = tracker.cleanupCommand;
                this.cleanupGroup = tracker.cleanupGroup;
                this.reportTime = tracker.reportTime;
                this.reportCommand = tracker.reportCommand;
                this.reportGroup = tracker.reportGroup;
                this.reportMembers = tracker.reportMembers;
                this.reportErrors = tracker.reportErrors;
            }
        }

        #endregion

        #region Backup  methods


        /// <summary>
        /// Starts a new cycle: a broadcast whose Command1 is 0x11 through 0x14 becomes the current
        /// broadcast and wipes cleanup and report data; null messages and other commands leave
        /// state unchanged.
        /// </summary>
        public void SaveBroadcastData(GallalixMessage message)
        {
            lock (syncRoot)
            {
                if (message != null && message.Command1 > 0x10 && message.Command1 < 0x15)
                {
                    this.broadcastCommand = message.Command1;
                    this.broadcastGroup = message.ToAddress.AddressLow;
                    this.broadcastTime = message.Timestamp;

                    // Later stages are cleared so values from an earlier cycle cannot be logged or
                    // counted against this broadcast.
                    this.cleanupTime = DateTime.MinValue;
                    this.cleanupCommand = 0;
                    this.cleanupGroup = 0;

                    this.reportTime = DateTime.MinValue;
                    this.reportCommand = 0;
                    this.reportGroup = 0;
                    this.reportMembers = 0;
                    this.reportErrors = 0;
                }
            }
        }

        /// <summary>
        /// Records a cleanup, taking the command from Command1 and the group from Command2, whereas
        /// the broadcast takes its group from the destination address.
        /// </summary>
        public void SaveCleanupData(GallalixMessage message)
        {
            if (message != null)
            {
                lock (syncRoot)
                {
                    this.cleanupCommand = message.Command1;
                    this.cleanupGroup = message.Command2;
                    this.cleanupTime = message.Timestamp;

                    // A cleanup whose command or group differs from the stored broadcast drops
                    // that broadcast, so the cycle counts as missing its broadcast; e.g. broadcast
                    // 0x12 group 0x05 followed by cleanup 0x13 group 0x05 clears it.
                    if (this.cleanupCommand != this.broadcastCommand || this.cleanupGroup != this.broadcastGroup)
                    {
                        this.broadcastTime = DateTime.MinValue;
                        this.broadcastCommand = 0;
                        this.broadcastGroup = 0;
                    }

                    // Any report is cleared because a report only counts when it follows this
                    // cleanup.
                    this.reportTime = DateTime.MinValue;
                    this.reportCommand = 0;
                    this.reportGroup = 0;
                    this.reportMembers = 0;
                    this.reportErrors = 0;
                }
            }
        }

        /// <summary>
        /// Keeps only the first success report of a burst and returns true when it was stored. A
        /// report is taken when its high or low address byte differs from the stored one or it
        /// arrives more than one second later; e.g. stored at 10:00:00.000, a matching one at
        /// 10:00:00.800 is ignored while one at 10:00:01.500 replaces it.
        /// </summary>
        public bool SaveSuccessReportData(GallalixMessage message)
        {
            GallalixAddress address;
            if (message != null)
            {
                lock (syncRoot)
                {
                    address = message.ToAddress;

                    //  Test if data is from first report accounting for possible device number wrap
                    if (this.reportCommand != address.AddressHigh || this.reportGroup != address.AddressLow || this.reportTime.AddSeconds(1) < message.Timestamp)
                    {
                        // Report fields are unpacked from the destination address: high byte as
                        // command, low as group, mid as member count, with Command2 as error
                        // count.
                        this.reportCommand = address.AddressHigh;
                        this.reportGroup = address.AddressLow;
                        this.reportMembers = address.AddressMid;
                        this.reportErrors = message.Command2;
                        this.reportTime = message.Timestamp;

                        return true;
                    }
                }
            }
            // Null messages and repeats within the one-second window reach here and leave state
            // unchanged.
            return false;
        }

        /// <summary>
        /// Writes three lines to the report log, one per stage, each prefixed with the device's
        /// room, display name and address.
        /// </summary>
        public void Log(GallalixAddress deviceID)
        {
            String deviceName;
            IGallalixCore gallalixCore;
            IGallalixDevice device;

            lock (this.syncRoot)
            {
                deviceName = deviceID.StringAddress();
                gallalixCore = GallalixCore.IGallalixCore;
                device = gallalixCore.GetActiveDevice(deviceID);

                if (device != null)
                {
                    deviceName = device.Room + ", " + device.DisplayName + ", " + deviceName;
                }
                else
                {
                    // Two empty fields keep the columns aligned with the room and name written for
                    // a known device.
                    deviceName = ", , " + deviceName;
                }

                if (this.broadcastTime != DateTime.MinValue)
                {
                    // Group and command are printed as two-digit hex.
                    reportLog.InfoFormat("{0} ,Broadcast, {1}, {2:X2}, {3:X2}", deviceName, FormattedBroadcastTime, broadcastGroup, broadcastCommand);
                }
                else
                {
                    reportLog.Info(deviceName + " ,Broadcast, not received");
                }
                if (this.cleanupTime != DateTime.MinValue)
                {
                    reportLog.InfoFormat("{0} ,Cleanup, {1}, {2:X2}, {3:X2}", deviceName, FormattedCleanupTime, cleanupGroup, cleanupCommand);
                }
                else
                {
                    reportLog.Info(deviceName + " ,Cleanup, not received");
                }

                if (this.reportTime != DateTime.MinValue)
                {
                    // Members and errors follow the hex group and command in decimal.
                    reportLog.InfoFormat("{0} ,Success Report, {1}, {2:X2}, {3:X2}, {4}, {5}", deviceName, FormattedReportTime, reportGroup, reportCommand, this.reportMembers, this.reportErrors);
                }
                else
                {
                    reportLog.Info(deviceName + ", Success Report, not received");
                }
            }
        }

        public Boolean IsError
        {
            get
            {
                // A cycle counts as failed if any stage is missing or the report carries a nonzero
                // error count; only broadcast, cleanup and an error-free report together give
                // false.
                if (reportErrors > 0 || this.reportTime == DateTime.MinValue || this.cleanupTime == DateTime.MinValue || this.broadcastTime == DateTime.MinValue)
                    return true;

                return false;
            }
        }
        #endregion
        #region Accessor methods

        public DateTime BroadcastTime
        {
            get { return this.broadcastTime; }
        }

        public String FormattedBroadcastTime
        {
            get { return this.broadcastTime.ToString(timeStampFormat); }
        }

        public byte BroadcastCommand
        {
            get { return this.broadcastCommand; }
        }

        public byte BroadcastGroup
        {
            get { return this.broadcastGroup; }
        }

        public DateTime CleanupTime
        {
            get { return this.cleanupTime; }
        }

        public String FormattedCleanupTime
        {
            get { return this.cleanupTime.ToString(timeStampFormat); }
        }

        public byte CleanupCommand
        {
            get { return cleanupCommand; }
        }

        public byte CleanupGroup
        {
            get { return cleanupGroup; }
        }

        public DateTime ReportTime
        {
            get { return this.reportTime; }
        }

        public String FormattedReportTime
        {
            get { return this.reportTime.ToString(timeStampFormat); }
        }

        public byte ReportCommand
        {
            get { return this.reportCommand; }
        }

        public byte ReportGroup
        {
            get { return this.reportGroup; }
        }

        public byte ReportMembers
        {
            get { return this.reportMembers; }
        }

        public byte ReportErrors
        {
            get { return this.reportErrors; }
        }

        /// <summary>
        /// Returns the group of the latest stage received, checking report, then cleanup, then
        /// broadcast; with nothing received it still falls back to broadcastGroup.
        /// </summary>
        public byte Group
        {
            get
            {
                if (this.reportTime != DateTime.MinValue)
                    return this.reportGroup;

                if (this.cleanupTime != DateTime.MinValue)
                    return this.cleanupGroup;

                return this.broadcastGroup;
            }
        }

        /// <summary>
        /// Uses the same precedence as Group, applied to the command bytes.
        /// </summary>
        public byte Command
        {
            get
            {
                if (this.reportTime != DateTime.MinValue)
                    return this.reportCommand;

                if (this.cleanupTime != DateTime.MinValue)
                    return this.cleanupCommand;

                return this.broadcastCommand;
            }
        }

        #endregion


    }
}
