/*
 * Runs a maintenance pass over the active devices once the gateway is ready. Each awake device is
 * told about the current gateway and fully synchronized. The gateway then cleans up its database,
 * a device search is queued, and a change report is queued when settings ask for one. A static
 * counter collapses a burst of queued tasks so that only the last one to run does the work.
 */
using System.Threading;

using ZennoNor.Logging;
using ZennoNor.Settings;
using ZennoNor.Gallalix;

namespace ZennoNor.Gallalix.Tasks {
    public class BackgroundMaintenanceTask : BackgroundTask {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Raised by each constructor and lowered by each DoWork; shared by every instance.
        /// </summary>
        private static int _count = 0;
        private bool _ignoreDbDelta = true;

        public BackgroundMaintenanceTask(bool ignoreDbDelta)
            : base() {
            Interlocked.Increment(ref _count);

            _ignoreDbDelta = ignoreDbDelta;
            _reportsProgress = true;
            _reportsStatus = true;
            _canCancel = false;
        }

        public override string Title {
            get {
                return "Performing maintenance.";
            }
        }

        protected override void DoWork() {
            // With three tasks constructed the counter is 3. The first two runs see 2 and 1 and
            // return, and only the third, seeing 0, performs maintenance.
            int i = Interlocked.Decrement(ref _count);
            if (i > 0) {
                return;
            }

            GallalixDeviceList sd = GallalixCore.IGallalixCore.ActiveDevices;
            if (sd == null) {
                return;
            }

            if (GallalixCore.IGallalixCore.GatewayStatus == GatewayStatus.GatewayReady) { //only do this if we have a stable, ready gateway
                IGallalixGateway gw = GallalixCore.IGallalixCore.GetCurrentGateway();
                if (gw != null) {
                    int count, maint;
                    // The device list stays locked for the whole loop, including the per-device
                    // gateway notification and sync calls.
                    lock (sd.SyncRoot) {
                        // The total passed to ReportProgress is one more than the device count;
                        // maint counts devices processed so far.
                        count = sd.Count + 1;
                        maint = 0;
                        foreach (IGallalixDevice device in sd.Values) {
                            // Sleeping devices are only logged.
                            if (!device.DeviceSleeps()) {
                                string localizedMessage = string.Format("Performing maintenance on {0}, {1}", device.DisplayName, device.Address.StringAddress());
                                ReportProgress(count, maint++, localizedMessage);
                                device.OnCurrentGatewayChanged(gw, true);
                                // _ignoreDbDelta comes from the constructor and is passed straight
                                // to SyncAll at normal priority.
                                device.SyncAll(_ignoreDbDelta, true, TaskPriority.Normal, true, true);
                            }
                            else {
                                log.WarnFormat("    Skip maintenance for sleeping device: {0} {1}", device.DisplayName, device.Address);
                            }
                        }
                    }

                    gw.GatewayPerformDBCleanup();
                    // The SpiderTask looks for devices that link databases refer to but that are
                    // not yet active.
                    GallalixCore.IGallalixCore.QueueBackgroundTask(new Tasks.SpiderTask(), TaskPriority.Normal);

                    if (GlobalSettings.Instance.CreateChangeReport) {
                        CreateChangeReportTask creatTask = new CreateChangeReportTask(GlobalSettings.Instance.ChangeReportEmails);
                        GallalixCore.IGallalixCore.QueueBackgroundTask(creatTask, TaskPriority.Normal);
                    }
                }
            }
            log.InfoFormat("    Finished {0}", Title);
        }
    }
}
