/*
 * Classifies a link pair, builds display text for its problem, and repairs it. GetLinkProblem
 * looks only at which side of the pair is absent, and uses the other side's stored address to look
 * the missing device up in the core. FixLinkProblem runs that diagnosis again and hands the result
 * to one private Fix method. Each Fix method either creates and saves the missing link through a
 * device channel, or queues a search, info refresh or database sync as a background task. The only
 * state the methods share is the static logger, so every call works on the GallalixLink it is
 * given.
 */
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Links
{
    /// <summary>
    /// Diagnoses an GallalixLink that pairs a controller-side and a responder-side entry, and queues
    /// tasks that try to repair it.
    /// </summary>
    public class LinkDiagnostics
    {
        /// <summary>
        /// Used only for the debug traces written when a missing controller link or responder link
        /// is rebuilt.
        /// </summary>
        private static ILog _log = LogManager.GetLogger("AppLog");

        /// <summary>
        /// A side that is present and not Synchronized overrides the result, and the controller
        /// side is checked last so its status wins. For example, responder PendingDelete and
        /// controller Synchronized gives PendingDelete. A pair with both sides null reports
        /// Synchronized.
        /// </summary>
        public static LinkStatus GetCombinedLinkStatus(GallalixLink link)
        {
            LinkStatus status = LinkStatus.Synchronized;

            if (link.ResponderLink != null && link.ResponderLink.LinkStatus != LinkStatus.Synchronized)
            {
                status = link.ResponderLink.LinkStatus;
            }
            if (link.ControllerLink != null && link.ControllerLink.LinkStatus != LinkStatus.Synchronized)
            {
                status = link.ControllerLink.LinkStatus;
            }
            return status;
        }

        /// <summary>
        /// The link must not be null. A pair is complete only when both sides exist and carry their
        /// Controller and Responder endpoints. An incomplete pair is still accepted when either
        /// side that is present is PendingDelete. For example, no controller side plus a responder
        /// side in PendingDelete returns true.
        /// </summary>
        public static bool IsValidLink(GallalixLink link)
        {
            bool valid = true;

            if (link.ControllerLink == null || link.ControllerLink.Controller == null
                || link.ResponderLink == null || link.ResponderLink.Responder == null)
            {
                valid = false;
            }

            if (!valid)
            {
                // it's ok if these are missing if the status is pending delete
                if (link.ControllerLink != null && link.ControllerLink.LinkStatus == LinkStatus.PendingDelete)
                {
                    valid = true;
                }
                if (link.ResponderLink != null && link.ResponderLink.LinkStatus == LinkStatus.PendingDelete)
                {
                    valid = true;
                }
            }

            return valid;
        }

        /// <summary>
        /// GetLinkProblem in this class yields None and the six Missing and Unknown values.
        /// CanFixLinkProblem accepts every value except None and IgnoreLinkError.
        /// </summary>
        public enum LinkProblems
        {
            None,
            ControllerLinkMissing,
            ControllerNotSynchronized,
            ControllerDeviceMissing,
            ControllerDeviceUnknown,
            ResponderLinkMissing,
            ResponderNotSynchronized,
            ResponderDeviceMissing,
            ResponderDeviceUnknown,
            IgnoreLinkError
        }


        /// <summary>
        /// Read-only display text for one problem: a title, a longer explanation, and the label for
        /// the repair action. The label is empty when no repair is offered, as for None and the
        /// default case.
        /// </summary>
        public class LinkProblemDescription
        {
            private string _title				= string.Empty;
            private string _description			= string.Empty;
            private string _fixDescription		= string.Empty;

            public LinkProblemDescription(string title, string description, string fixDescription)
            {
                _title = title;
                _description = description;
                _fixDescription = fixDescription;
            }

            public string Title
            {
                get { return _title; }
            }

            public string Description
            {
                get { return _description; }
            }

            public string FixDescription
            {
                get { return _fixDescription; }
            }
        }

        /// <summary>
        /// First resolves display names for both ends, then formats the text that matches the
        /// problem. The link must not be null. The NotSynchronized cases also need the opposite
        /// side present, because they read the address from it.
        /// </summary>
        public static LinkDiagnostics.LinkProblemDescription GetProblemDescription(GallalixLink link, LinkProblems problem)
        {
            LinkProblemDescription description = null;

            // Supply last known string addresses for displaying descriptions, in case
            // the device isn't in the HouseLinc database.
            string responderAddressString = string.Empty;
            string controllerAddressString = string.Empty;

            if (link.ControllerLink != null && link.ControllerLink.Controller != null
                && link.ControllerLink.Controller.Device != null)
            {
                controllerAddressString = link.ControllerLink.Controller.Device.DisplayName;
            }
            if (link.ResponderLink != null && link.ResponderLink.Responder != null
                && link.ResponderLink.Responder.Device != null)
            {
                responderAddressString = link.ResponderLink.Responder.Device.DisplayName;
            }
            // If the responder device can't be resolved, its address comes from the
            // controller-side entry, which records the responder it targets. The same cross-over
            // is used for the controller address below.
            if (string.IsNullOrEmpty(responderAddressString) && link.ControllerLink != null)
            {
                responderAddressString = ((GallalixAddress)link.ControllerLink.Responder).StringAddress();
            }
            if (string.IsNullOrEmpty(controllerAddressString) && link.ResponderLink != null)
            {
                controllerAddressString = ((GallalixAddress)link.ResponderLink.Controller).StringAddress();
            }

            switch (problem)
            {
                case LinkProblems.None:
                    description = new LinkProblemDescription("No problem", "There is no problem here that we know of.", string.Empty);
                    break;
                
                // A device that is absent and a device with UnknownDevice status get the same
                // text, and both offer a search by address.
                case LinkProblems.ControllerDeviceMissing:
                case LinkProblems.ControllerDeviceUnknown:
                    description = new LinkProblemDescription("Controller Missing",
                        string.Format("The controller device with ID {0} is missing or is not configured in HouseLinc.\r\n\r\nHouseLinc can search for this device.", controllerAddressString),
                        string.Format("Search for {0}", controllerAddressString));
                    break;
                
                case LinkProblems.ControllerLinkMissing:
                    description = new LinkProblemDescription("Controller Link Missing",
                        string.Format("{0} is not properly linked to {1}.\r\n\r\nHouseLinc can fix this problem by trying to create the missing links.", responderAddressString, controllerAddressString),
                        "Create Link");
                    break;
                
                case LinkProblems.ResponderDeviceMissing:
                case LinkProblems.ResponderDeviceUnknown:
                    description = new LinkProblemDescription("Responder Missing",
                        string.Format("The responder device with ID {0} is missing or is not configured in HouseLinc.\r\n\r\nHouseLinc can search for this device.", responderAddressString),
                        string.Format("Search for {0}", responderAddressString));
                    break;
                
                case LinkProblems.ResponderLinkMissing:
                    description = new LinkProblemDescription("Responder Link Missing",
                        string.Format("{0} is not properly linked to {1}.\r\n\r\nHouseLinc can fix this problem by trying to create the missing links with default configuration.", controllerAddressString, responderAddressString),
                        "Create Link");
                    break;

                // A live device name is preferred over the fallback address string when the
                // controller's address still resolves to an active device.
                case LinkProblems.ControllerNotSynchronized:
                    string controllerName = controllerAddressString;
                    IGallalixDevice controllerDevice = GallalixCore.IGallalixCore.GetActiveDevice(link.ResponderLink.Controller);
                    if (controllerDevice != null)
                    {
                        controllerName = controllerDevice.DisplayName;
                    }
                    description = new LinkProblemDescription("Controller Not Synchronized",
                        string.Format("{0} is not synchronized, and HouseLinc can't determine if this link is valid.\r\n\r\nHouseLinc can synchronize {1} to try to resolve this problem", controllerName, controllerName),
                        string.Format("Synchronize {0}", controllerName));
                    break;

                case LinkProblems.ResponderNotSynchronized:
                    string responderName = responderAddressString;
                    IGallalixDevice responderDevice = GallalixCore.IGallalixCore.GetActiveDevice(link.ControllerLink.Responder);
                    if (responderDevice != null)
                    {
                        responderName = responderDevice.DisplayName;
                    }
                    description = new LinkProblemDescription("Responder Not Synchronized",
                        string.Format("{0} is not synchronized, and HouseLinc can't determine if this link is valid.\r\n\r\nHouseLinc can synchronize {1} to try to resolve this problem", responderName, responderName),
                        string.Format("Synchronize {0}", responderName));
                    break;

                // Reached by IgnoreLinkError and any other unlisted value. The enum name serves as
                // both title and description, with no repair label.
                default:
                    description = new LinkProblemDescription(problem.ToString(), problem.ToString(), string.Empty);
                    break;
            }

            return description;
        }

        /// <summary>
        /// When the controller side is absent, its device is looked up by the controller address
        /// stored on the responder side. No active device gives DeviceMissing, a device with
        /// UnknownDevice status gives DeviceUnknown, and otherwise only the entry is missing,
        /// giving LinkMissing. The responder branch mirrors this. At least one side must exist.
        /// When both exist the result is None, whatever their status.
        /// </summary>
        public static LinkProblems GetLinkProblem(GallalixLink link)
        {
            if (link.ControllerLink == null)
            {
                // the controller link is missing.
                IGallalixDevice controller = null;
                controller = GallalixCore.IGallalixCore.GetActiveDevice(link.ResponderLink.Controller);
                if (controller == null)
                {
                    return LinkProblems.ControllerDeviceMissing;
                }
                else if (controller.DeviceStatus == DeviceStatus.UnknownDevice)
                {
                    return LinkProblems.ControllerDeviceUnknown;
                }
                else
                {
                    return LinkProblems.ControllerLinkMissing;
                }
            }
            else if (link.ResponderLink == null)
            {
                // the responder link is missing
                IGallalixDevice responder = GallalixCore.IGallalixCore.GetActiveDevice(link.ControllerLink.Responder);
                if (responder == null)
                {
                    return LinkProblems.ResponderDeviceMissing;
                }
                else if (responder.DeviceStatus == DeviceStatus.UnknownDevice)
                {
                    return LinkProblems.ResponderDeviceUnknown;
                }
                else
                {
                    return LinkProblems.ResponderLinkMissing;
                }
            }
            return LinkProblems.None;
        }

        /// <summary>
        /// Returns true for the six Missing and Unknown values and both NotSynchronized values. It
        /// returns false for None and IgnoreLinkError.
        /// </summary>
        public static bool CanFixLinkProblem(LinkProblems problem)
        {
            if (problem == LinkProblems.ControllerLinkMissing ||
                problem == LinkProblems.ResponderLinkMissing)
            {
                return true;
            }
            else if (problem == LinkProblems.ControllerDeviceMissing ||
                problem == LinkProblems.ResponderDeviceMissing)
            {
                return true;
            }
            else if (problem == LinkProblems.ControllerDeviceUnknown ||
                problem == LinkProblems.ResponderDeviceUnknown)
            {
                return true;
            }
            else if (problem == LinkProblems.ControllerNotSynchronized ||
                problem == LinkProblems.ResponderNotSynchronized)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes syncPending as true, so a repair may also queue database syncs, device searches
        /// or info refreshes.
        /// </summary>
        public static bool FixLinkProblem(GallalixLink link)
        {
            return FixLinkProblem(link, true);
        }

        /// <summary>
        /// The problem is diagnosed again here rather than passed in, so the repair follows the
        /// link's current state. A null link or a None result returns false. True means a link was
        /// saved, a task was requested, or, for NotSynchronized, the problem was accepted.
        /// </summary>
        public static bool FixLinkProblem(GallalixLink link, bool syncPending)
        {
            if (link == null)
            {
                return false;
            }
            LinkProblems problem = GetLinkProblem(link);
            bool retVal = false;
            switch (problem)
            {
                case LinkProblems.ControllerLinkMissing:
                    retVal = FixControllerMissing(link, syncPending);
                    break;

                case LinkProblems.ResponderLinkMissing:
                    retVal = FixResponderMissing(link, syncPending);
                    break;

                case LinkProblems.ControllerDeviceMissing:
                    retVal = FixControllerDeviceMissing(link, syncPending);
                    break;

                case LinkProblems.ResponderDeviceMissing:
                    retVal = FixResponderDeviceMissing(link, syncPending);
                    break;

                case LinkProblems.ControllerDeviceUnknown:
                    retVal = FixControllerDeviceUnknown(link, syncPending);
                    break;

                case LinkProblems.ResponderDeviceUnknown:
                    retVal = FixResponderDeviceUnknown(link, syncPending);
                    break;

                case LinkProblems.ControllerNotSynchronized:
                    retVal = FixControllerDeviceNotSynchronized(link, syncPending);
                    break;

                case LinkProblems.ResponderNotSynchronized:
                    retVal = FixResponderDeviceNotSynchronized(link, syncPending);
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Refuses when the responder side is missing or PendingDelete, since there is nothing to
        /// rebuild from. Looks up the controller by the address the responder side stores. When
        /// reached through FixLinkProblem, that device was just found to exist. The new link
        /// targets the responder address recorded on the responder side.
        /// </summary>
        private static bool FixControllerMissing(GallalixLink link, bool syncPending)
        {
            bool retVal = false;
            if (link.ResponderLink == null || link.ResponderLink.LinkStatus == LinkStatus.PendingDelete)
            {
                return false;
            }
            _log.Debug("Fixing missing controller link...");
            IGallalixDevice controller = GallalixCore.IGallalixCore.GetActiveDevice(link.ResponderLink.Controller);
            IGallalixControllerChannel[] controllerChannels = controller.GetControllerChannels();

            IGallalixControllerChannel controllerChannel = null;
            // locate the right channel
            foreach (IGallalixControllerChannel channel in controllerChannels)
            {
                if (channel.Group == link.ResponderLink.Group)
                {
                    controllerChannel = channel;
                    break;
                }
            }
            // If no channel's Group matches the responder entry's group, the first channel is
            // used. A device with no channels creates nothing and returns false.
            if (controllerChannel == null && controllerChannels.Length > 0)
            {
                // just use the first channel
                controllerChannel = controllerChannels[0];
            }
            if (controllerChannel != null)
            {
                ControllerLink newLink = controllerChannel.CreateLink(link.ResponderLink.Responder);
                if (newLink != null)
                {
                    retVal = controllerChannel.SaveLink(newLink);
                    if (retVal)
                    {
                        if (syncPending)
                        {
                            // The sync is queued only after a successful save and only when
                            // syncPending is set, at Normal priority. The device-level repairs
                            // below use High.
                            controllerChannel.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
                        }
                    }
                    // The new entry is attached to the pair whether or not SaveLink succeeded. The
                    // return value carries the save result.
                    link.ControllerLink = newLink;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Mirrors FixControllerMissing, but always uses the first responder channel without
        /// matching groups, and tolerates a null channel array. The new link points back at the
        /// controller address on the controller side.
        /// </summary>
        private static bool FixResponderMissing(GallalixLink link, bool syncPending)
        {
            bool retVal = false;
            if (link.ControllerLink == null || link.ControllerLink.LinkStatus == LinkStatus.PendingDelete)
            {
                return false;
            }
            IGallalixDevice responder = GallalixCore.IGallalixCore.GetActiveDevice(link.ControllerLink.Responder);
            IGallalixResponderChannel[] responderChannels = responder.GetResponderChannels();
            if (responderChannels != null && responderChannels.Length > 0)
            {
                ResponderLink newLink = responderChannels[0].CreateLink(link.ControllerLink.Controller);
                if (newLink != null)
                {
                    _log.Debug("Fixing missing responder link...");
                    retVal = responderChannels[0].SaveLink(newLink);
                    if (retVal)
                    {
                        if (syncPending)
                        {
                            responderChannels[0].Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
                        }
                    }
                    link.ResponderLink = newLink;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Acts only when syncPending is set. It then queues a High-priority auto-create task for
        /// the controller address and returns true even when that address is null and nothing is
        /// queued.
        /// </summary>
        private static bool FixControllerDeviceMissing(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                // we can attempt to autocreate 
                if (link.ResponderLink.Controller != null)
                {
                    SearchForDevice(link.ResponderLink.Controller);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the controller case, but searches for the responder address recorded on the
        /// controller side.
        /// </summary>
        private static bool FixResponderDeviceMissing(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                if (link.ControllerLink.Responder != null)
                {
                    SearchForDevice(link.ControllerLink.Responder);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only when syncPending is set, refreshing the controller's device info. It returns
        /// true even if the device no longer resolves and RefreshDevice does nothing.
        /// </summary>
        private static bool FixControllerDeviceUnknown(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                if (link.ResponderLink.Controller != null)
                {
                    RefreshDevice(link.ResponderLink.Controller);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same as the controller case, refreshing the responder address recorded on the controller
        /// side.
        /// </summary>
        private static bool FixResponderDeviceUnknown(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                if (link.ControllerLink.Responder != null)
                {
                    RefreshDevice(link.ControllerLink.Responder);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other Fix methods, this returns true even when syncPending is false and no
        /// sync is requested.
        /// </summary>
        private static bool FixControllerDeviceNotSynchronized(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                if (link.ResponderLink.Controller != null)
                {
                    SynchDevice(link.ResponderLink.Controller);
                }
            }
            return true;
        }

        /// <summary>
        /// Same as the controller case, syncing the responder address recorded on the controller
        /// side.
        /// </summary>
        private static bool FixResponderDeviceNotSynchronized(GallalixLink link, bool syncPending)
        {
            if (syncPending)
            {
                if (link.ControllerLink.Responder != null)
                {
                    SynchDevice(link.ControllerLink.Responder);
                }
            }
            return true;
        }

        /// <summary>
        /// Queues the task on the core's background queue at High priority and returns at once,
        /// without waiting for the device to appear.
        /// </summary>
        private static void SearchForDevice(GallalixAddress address)
        {
            AutoCreateDeviceTask task = new AutoCreateDeviceTask(address);
            GallalixCore.IGallalixCore.QueueBackgroundTask(task, TaskPriority.High);
        }

        /// <summary>
        /// Does nothing when the address no longer maps to an active device.
        /// </summary>
        private static void RefreshDevice(GallalixAddress address)
        {
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(address);
            if (device != null)
            {
                device.UpdateDeviceInfo(true, false, TaskPriority.High);
            }
        }

        /// <summary>
        /// Uses the same SyncDatabase arguments as the link repairs, except for High priority. Does
        /// nothing if the device is not active.
        /// </summary>
        private static void SynchDevice(GallalixAddress address)
        {
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(address);
            if (device != null)
            {
                device.SyncDatabase(false, true, TaskPriority.High, false, false);
            }
        }

    }
}
