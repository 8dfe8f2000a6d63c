/*
 * Maps the parent device's responder database records to and from SwitchedIOLink objects for a
 * switched I/O channel. GetLinks turns each stored responder record into a link. Both CreateLink
 * overloads build PendingWrite links that are not yet stored. SaveLink adds a link as a new
 * record, and DeleteLink removes the first live record for the same controller and group. Data1
 * carries the link's flag as zero or nonzero.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Channels
{
    public class SwitchedIOChannel: Channel, IGallalixResponderChannel
    {
        public SwitchedIOChannel(IGallalixDevice parent, int ID): base(parent, ID)
        {
        }

        ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
        {
            List<ResponderLink> links = new List<ResponderLink>();     

            ReadOnlyCollection<DatabaseRecordInfo> records = _device.DatabaseManager.GetResponders();
            GallalixDatabaseRecord record;
            ResponderLink l;
            foreach(DatabaseRecordInfo r in records)
            {
                record = r.Record;
                // Any nonzero Data1 yields true and zero yields false, so 0xff and 0x01 read the
                // same; Data2 and Data3 are not used by this constructor.
                l = new SwitchedIOLink(this, record.DeviceID, r.LinkStatus, record.Group, (record.Data1 == 0 ? false : true));
                links.Add(l);
            }
            return links.AsReadOnly();
        }

        bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
        {
            bool ret = false;
            // True only when the link's responder equals this device's address, whatever its
            // group.
            if(link.Responder == _device.Address)
                ret = true;
            return ret;
        }
        ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
        {
            // The flag starts true, and the channel ID is narrowed to a byte, wrapping above 255.
            SwitchedIOLink ret = new SwitchedIOLink(this, controller.Device.Address, LinkStatus.PendingWrite, controller.Group, true, (byte)_channelID);
            return ret;
        }
        ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
        {
            SwitchedIOLink ret = new SwitchedIOLink(this, controller, LinkStatus.PendingWrite, group, true, (byte)_channelID);
            return ret;
        }

        bool IGallalixResponderChannel.SaveLink(ResponderLink link)
        {
            SwitchedIOLink l = link as SwitchedIOLink;
            if (l == null)
                return false;

            GallalixDatabaseRecordControl control = new ZennoNorGallalixDatabaseRecordcontrol(false);
            // Data1 is 0 when Off is set and 0xff otherwise, which GetLinks reads back as false
            // and true; Data2 is written as 0.
            byte data1 = 0xff;
            if (l.Off) data1 = 0;
            GallalixDatabaseRecord newRecord = new GallalixDatabaseRecord(control, l.Group, l.Controller.Address, data1, 0, l.Data3);

            bool ret = _device.DatabaseManager.AddRecord(newRecord);
            return ret;
        }

        bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
        {
            bool ret = false;
            ReadOnlyCollection<DatabaseRecordInfo> records = _device.DatabaseManager.GetResponders();
            GallalixDatabaseRecord r;
            foreach(DatabaseRecordInfo info in records)
            {
                r = info.Record;
                // Matches controller and group while skipping records pending delete, deletes only
                // the first hit and returns its result, or false if none matched.
                if((r.DeviceID == link.Controller) &&
                    (r.Group == link.Group) &&
                    (info.LinkStatus != LinkStatus.PendingDelete))
                    return _device.DatabaseManager.DeleteRecord(r);
            }
            return ret;
        }
    }
}
