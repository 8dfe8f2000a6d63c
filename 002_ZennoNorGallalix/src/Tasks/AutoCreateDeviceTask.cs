using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks {
    /// <summary>
    /// Looks up a device at an address, creates it, and if activation succeeds queues a full sync
    /// at high priority, which reads the device's and the gateway's links first.
    /// </summary>
    public class AutoCreateDeviceTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        private GallalixAddress _address = GallalixAddress.InvalidAddress;

        public AutoCreateDeviceTask(GallalixAddress address) {
            _reportsProgress = true;
            _reportsStatus = false;
            _canCancel = true;
            _canPause = true;
            _address = address;
        }

        public override string Title {
            get {
                return string.Format("Looking for device {0}", _address);
            }
        }
        protected override void DoWork() {
            ReportProgress(10, "Starting Search...");
            log.Notice(Title);
            
            GallalixDeviceIdentity identity = GallalixCore.IGallalixCore.GetDeviceIdentity(_address);
            if (identity != null) {
                ReportProgress(60, "Device found");
                DeviceCreationResult createResult = GallalixCore.IGallalixCore.CreateDevice(identity);
                if (createResult.Success) {
                    // Reports completion once created, even if activation then fails.
                    ReportProgress(100, "Device found");
                    DeviceActivationResult actResult = GallalixCore.IGallalixCore.ActivateDevice(createResult.Device);
                    // The links the device and the gateway hold are read before the new ones are
                    // written beside them.
                    if(actResult.Success) {
                        createResult.Device.SyncAll(true, true, TaskPriority.High, false, false);
                        IGallalixDevice gateway = GallalixCore.IGallalixCore.GetCurrentGateway() as IGallalixDevice;
                        if(gateway != null) {
                            gateway.SyncDatabase(true, true, TaskPriority.High, false, false);
                        }
                    }
                }
                else {
                    ReportProgress(100, "Unable to create device");
                }
            }
            else {
                ReportProgress(100, "Unable to find the device");
                log.NoticeFormat("Unable to find a device at {0}", _address.StringAddress());
            }
            log.NoticeFormat("Finished {0}", Title);
        }
    }
}
