/*
 * Converts between the parent device's responder database records and SwitchedLightingLink objects
 * for a switched lighting channel. GetLinks builds a link from each stored responder record. Both
 * CreateLink overloads return unsaved PendingWrite links. SaveLink stores a link as a new record,
 * and DeleteLink removes the first live record for the same controller and group. Data1 holds the
 * link's flag as zero or nonzero, and Data3 is carried through both ways.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Channels
{
    public class SwitchedLightingChannel: Channel, IGallalixResponderChannel
    {
        public SwitchedLightingChannel(IGallalixDevice parent, int ID): base(parent, ID)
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
                // Nonzero Data1 gives true and zero gives false, and Data3 is passed on; the ramp
                // rate in Data2 is not read.
                l = new SwitchedLightingLink(this, record.DeviceID, r.LinkStatus, record.Group, (record.Data1 == 0 ? false : true), record.Data3);
                links.Add(l);
            }
            return links.AsReadOnly();
        }

        bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
        {
            bool ret = false;
            // Only the responder address decides the answer; the group of the controller link is
            // ignored.
            if(link.Responder == _device.Address)
                ret = true;
            return ret;
        }
        ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
        {
            // The flag starts true, and Data3 is the channel ID cast to byte, so an ID of 256
            // would store 0.
            SwitchedLightingLink ret = new SwitchedLightingLink(this, controller.Device.Address, LinkStatus.PendingWrite, controller.Group, true, (byte)_channelID);
            return ret;
        }
        ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
        {
            SwitchedLightingLink ret = new SwitchedLightingLink(this, controller, LinkStatus.PendingWrite, group, true, (byte)_channelID);
            return ret;
        }

        bool IGallalixResponderChannel.SaveLink(ResponderLink link)
        {
            SwitchedLightingLink l = link as SwitchedLightingLink;
            if (l == null)
                return false;

            GallalixDatabaseRecordControl control = new ZennoNorGallalixDatabaseRecordcontrol(false);
            // An Off link is saved with Data1 0, any other with 0xff, so reloading through
            // GetLinks yields false or true respectively.
            byte data1 = 0xff;
            if (l.Off) data1 = 0;
            // Operation on- ramp rate is hardcoded to 31!
            GallalixDatabaseRecord newRecord = new GallalixDatabaseRecord(control, l.Group, l.Controller.Address, data1, 31, l.Data3);

            bool ret = _device.DatabaseManager.AddRecord(newRecord);
            return ret;
        }

        bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
        {
            bool ret = false;
            ReadOnlyCollection<DatabaseRecordInfo> records = _device.DatabaseManager.GetResponders();
            GallalixDatabaseRecord r;
            foreach (DatabaseRecordInfo info in records)
            {
                r = info.Record;
                // Only the first record matching controller and group that is not already pending
                // delete is removed; false is returned when no record qualifies.
                if ((r.DeviceID == link.Controller) &&
                    (r.Group == link.Group) &&
                    (info.LinkStatus != LinkStatus.PendingDelete))
                    return _device.DatabaseManager.DeleteRecord(r);
            }
            return ret;
        }
    }
}
