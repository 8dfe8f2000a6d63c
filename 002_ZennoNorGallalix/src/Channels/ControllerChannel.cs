/*
 * Stands for one controller group on a device and reads and changes that device's controller
 * records through its DatabaseManager. Each lookup takes a fresh list from GetControllers and
 * matches records on the channel's group. Retry and delete lookups also match the responder
 * address and skip records pending deletion. New links exist only in memory with PendingWrite
 * status until SaveLink adds a record.
 */
using System;
using System.Collections.Generic;
using ZennoNor.Gallalix.Database;
using System.Collections.ObjectModel;

namespace ZennoNor.Gallalix.Channels
{
    public class ControllerChannel : Channel, IGallalixControllerChannel
    {
        /// <summary>
        /// Both constructors reject null and InvalidGroup, so every built instance holds a usable
        /// group and never keeps this default.
        /// </summary>
        protected GallalixGroup _group = GallalixGroup.InvalidGroup;

        public ControllerChannel(IGallalixDevice parent, int ID, GallalixGroup group)
            : base(parent, ID)
        {
            if ((group == null) ||
                (group == GallalixGroup.InvalidGroup))
            {
                throw new ArgumentException("Invalid group");
            }

            _group = group;
        }

        public ControllerChannel(IGallalixDevice parent, int ID, 
                                 GallalixGroup group, 
                                 string name)
            : base(parent, ID, name)
        {
            if ((group == null) ||
                (group == GallalixGroup.InvalidGroup))
            {
                throw new ArgumentException("Invalid group");
            }

            _group = group;
        }

        /// <summary>
        /// Returns Data1 of the first record with this responder and group that is not
        /// PendingDelete. If no record matches, it falls back to the global FirmwareRetryNumber, so
        /// callers always get a value.
        /// </summary>
        public byte GetAppRetry(ControllerLink link)
        {
            ReadOnlyCollection<DatabaseRecordInfo> controllers = _device.DatabaseManager.GetControllers();

            GallalixDatabaseRecord rec;
            byte appRetry;
            foreach (DatabaseRecordInfo info in controllers)
            {
                rec = info.Record;

                if (rec.DeviceID == link.Responder && rec.Group == _group &&
                    info.LinkStatus != LinkStatus.PendingDelete)
                {
                    // found our link.
                    appRetry = rec.Data1;
                    return appRetry;
                }
            }
            return ZennoNor.Settings.GlobalSettings.Instance.FirmwareRetryNumber;
        }

        #region IGallalixControllerChannel Members

        GallalixGroup IGallalixControllerChannel.Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Builds a new list on each call and filters on group alone. Records pending write or
        /// delete are therefore included, and each record's status is carried into its link.
        /// </summary>
        ReadOnlyCollection<ControllerLink> IGallalixControllerChannel.GetLinks()
        {
             List<ControllerLink> tmp = new List<ControllerLink>();
            ReadOnlyCollection<DatabaseRecordInfo> controllers = _device.DatabaseManager.GetControllers();

            foreach (DatabaseRecordInfo rec in controllers)
            {
                // only add controllers from this group
                if (rec.Record.Group == _group)
                {
                    ControllerLink link = new ControllerLink(this, rec.Record.DeviceID, rec.LinkStatus);
                    tmp.Add(link);
                }
            }

            return tmp.AsReadOnly();
        }

        /// <summary>
        /// Decided without a database lookup: true only when the link's controller address equals
        /// this device's address and its group equals this channel's group.
        /// </summary>
        bool IGallalixControllerChannel.DoesControl(ResponderLink link)
        {
            bool retVal = false;

            if ((link.Controller == _device.Address) &&
                (link.Group == _group))
            {
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Nothing is written here; the link stays PendingWrite until it is passed to SaveLink.
        /// </summary>
        ControllerLink IGallalixControllerChannel.CreateLink(IGallalixResponderChannel responder)
        {
            ControllerLink link = new ControllerLink(this, responder.Device.Address, LinkStatus.PendingWrite);

            return link;
        }

        ControllerLink IGallalixControllerChannel.CreateLink(GallalixAddress responder)
        {
            ControllerLink link = new ControllerLink(this, responder, LinkStatus.PendingWrite);

            return link;
        }

        bool IGallalixControllerChannel.SaveLink(ControllerLink link)
        {
            bool retVal = false;

            // The global retry number is stored for every new record, whatever value an existing
            // record holds.
            byte appRetry = ZennoNor.Settings.GlobalSettings.Instance.FirmwareRetryNumber;

            GallalixDatabaseRecordControl dbControl = new ZennoNorGallalixDatabaseRecordcontrol(true);

            // The group comes from the link's controller channel, not from _group, and is also
            // passed again as a byte in the last data argument.
            GallalixDatabaseRecord rec = new GallalixDatabaseRecord
                (dbControl, link.Controller.Group, link.Responder, appRetry, 0x1F, ((byte)link.Controller.Group));

            retVal = _device.DatabaseManager.AddRecord(rec);

            return retVal;
        }

        /// <summary>
        /// Removes only the first matching record that is not already pending deletion, and returns
        /// false when none matches.
        /// </summary>
        bool IGallalixControllerChannel.DeleteLink(ControllerLink link)
        {
            bool retVal = false;

            ReadOnlyCollection<DatabaseRecordInfo> controllers = _device.DatabaseManager.GetControllers();

            GallalixDatabaseRecord rec;
            foreach (DatabaseRecordInfo info in controllers)
            {
                rec = info.Record;
                if (rec.DeviceID == link.Responder && rec.Group == _group &&
                    info.LinkStatus != LinkStatus.PendingDelete)
                {
                    // Delete our link.
                    retVal = _device.DatabaseManager.DeleteRecord(rec);
                    return retVal;
                }
            }
            return retVal;
        }

        #endregion
    }
}
