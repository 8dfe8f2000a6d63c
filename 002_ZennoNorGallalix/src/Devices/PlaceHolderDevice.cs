/*
 * Stands in for an address whose device type is not known, and always reports itself unreachable.
 * When forced to update, or when any message arrives from its address, it pings the address and
 * queues a high-priority auto-create task for it. A flag keeps at most one such task outstanding,
 * and the task's completion clears it. Registration with the gateway is deferred to a queued task.
 */
using System.Collections.Generic;
using ZennoNor.Gallalix.Channels;
using ZennoNor.Gallalix.Database;
using ZennoNor.Gallalix.Devices.GenericDevice;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Gallalix.Scripting;

using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Devices
{
    public class PlaceHolderDevice : GallalixDevice
    {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        private bool _discovering = false;

        public PlaceHolderDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            this._hasDatabase = false;
            this._deviceStatus = DeviceStatus.UnknownDevice;

            // Device info is filled with fixed category and subcategory bytes, plus firmware 0x00
            // with an empty name.
            this._deviceInfo = new GallalixDeviceInfo((GallalixCategory)0xFF, 
                (GallalixSubcategory)0x01, new GallalixFirmware(0x00, string.Empty));
        }

        /// <summary>
        /// Never contacts the device; each status update resets the status to UnknownDevice with
        /// fixed unreachable text.
        /// </summary>
        protected override void OnUpdateDeviceStatus()
        {
            _deviceStatus = DeviceStatus.UnknownDevice;
            _currentStatus = "This device is not reachable";
            _currentStatusDescription = "This device is not reachable";
        }

        protected override int WattageInternal
        {
            get { return -2; }
        }

        protected override void CreateDatabaseManager()
        {
            this.DatabaseManager = new NullDatabaseManager(); 
        }

        /// <summary>
        /// Only a forced update tries to resolve the device; a routine update does nothing.
        /// </summary>
        public override void OnUpdateDeviceInfo(bool forceUpdate)
        {
            if (forceUpdate)
            {
                log.TraceFormat("Trying to contact device at {0}", this._address.StringAddress());
                TrytoResolveDevice();
            }
        }

        /// <summary>
        /// Resolution starts before the message is handed to the base handler, so each message from
        /// the address can trigger it unless an attempt is already running.
        /// </summary>
        protected override void OnGallalixMessage(GallalixMessage message)
        {
            log.TraceFormat("Received message from unknown device at: {0}", this._address);
            TrytoResolveDevice();

            base.OnGallalixMessage(message);
        }

        protected override void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            log.TraceFormat("Received message from unknown device at: {0}", this._address);
            TrytoResolveDevice();

            base.OnGallalixExtendedMessage(message);
        }

        protected override void RegisterWithGateway(IGallalixGateway gateway)
        {
            // The gateway is looked up when the queued task runs, not now, and the address is
            // skipped if no gateway is current at that point.
            AddSelfToGatewayDelegate del = new AddSelfToGatewayDelegate(AddSelfToCurrentGateway);
            GenericTask task = new GenericTask(
                                    string.Format("Adding {0} for monitoring", this._address.StringAddress()),
                                    del, 
                                    null);
            task.Queue(TaskPriority.Normal);
        }

        private delegate void AddSelfToGatewayDelegate();
        private void AddSelfToCurrentGateway()
        {
            IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
            if (gateway != null) gateway.AddAddressForMonitoring(this._address);
        }

        private void TrytoResolveDevice()
        {
            // Returns early while an attempt is outstanding or when the device is inactive, so
            // repeated messages do not queue duplicate tasks.
            if (_discovering) return;
            if( !this._isActive ) return;

            _discovering = true;

            this.Ping(1);

            AutoCreateDeviceTask task = new AutoCreateDeviceTask(this._address);
            task.CompletedEvent += new BackgroundTaskCompletedHandler(autoCreate_CompletedEvent);

            GallalixCore.IGallalixCore.QueueBackgroundTask(task, TaskPriority.High);
        }

        private void autoCreate_CompletedEvent(object sender, BackgroundTaskCompletedEventArgs e)
        {
            // Unsubscribes before clearing the flag, so the finished task no longer calls back
            // into this device and the next message can start a new attempt.
            e.Task.CompletedEvent -= this.autoCreate_CompletedEvent;
            _discovering = false;
        }
    }
}
