/*
 * Translates between the parent device's responder database records and DimmableLightingLink
 * objects for a dimmable lighting channel. GetLinks rebuilds links from the stored records. The
 * CreateLink overloads make new, unsaved links. SaveLink writes a link back as a new record, and
 * DeleteLink removes a matching one. The DatabaseManager on the device holds all link state, and
 * the channel keeps none of its own beyond what the base class holds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Channels
{
    public class DimmableLightingChannel: Channel, IGallalixResponderChannel
    {
        public DimmableLightingChannel(IGallalixDevice parent, int ID): base(parent, ID)
        {
        }

        public DimmableLightingChannel(IGallalixDevice parent, int ID, string name): base(parent, ID, name)
        {
        }

        ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
        {
            List<ResponderLink> links = new List<ResponderLink>();     

            // Every responder record on the device becomes a link: Data1 is cast to the on level,
            // Data2 to the ramp rate, and Data3 is passed through unchanged.
            ReadOnlyCollection<DatabaseRecordInfo> records = _device.DatabaseManager.GetResponders();
            GallalixDatabaseRecord record;
            ResponderLink l;
            foreach(DatabaseRecordInfo r in records)
            {
                record = r.Record;
                l = new DimmableLightingLink(this, record.DeviceID, r.LinkStatus, record.Group, (GallalixOnLevel)record.Data1, (GallalixRampRate)record.Data2, record.Data3);
                links.Add(l);
            }
            return links.AsReadOnly();
        }

        bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
        {
            // Only the responder address is compared; the link's group and channel play no part in
            // the answer.
            if (link.Responder != _device.Address) return false;
            return true;
        }

        ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
        {
            // New links start as PendingWrite with on level 0xff and ramp rate 31, and the channel
            // ID is narrowed to a byte for Data3, so ID 3 stores 3 while ID 300 wraps to 44.
            DimmableLightingLink ret = 
                new DimmableLightingLink(this, controller.Device.Address, LinkStatus.PendingWrite, controller.Group, (GallalixOnLevel)0xff, (GallalixRampRate)31, (byte)_channelID);
             return ret;
        }

        ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
        {
            DimmableLightingLink ret =
                new DimmableLightingLink(this, controller, LinkStatus.PendingWrite, group, (GallalixOnLevel)0xff, (GallalixRampRate)31, (byte)_channelID);
            return ret;
        }

        bool IGallalixResponderChannel.SaveLink(ResponderLink link)
        {
            DimmableLightingLink l = link as DimmableLightingLink;
            if (l == null)
                return false;

            GallalixDatabaseRecordControl control = new ZennoNorGallalixDatabaseRecordcontrol(false);

            // A fresh record is added rather than an existing one updated, and on level and ramp
            // rate go back into Data1 and Data2, the same slots GetLinks reads them from.
            GallalixDatabaseRecord newRecord = new GallalixDatabaseRecord(control, l.Group, l.Controller.Address, (byte)l.OnLevel, (byte)l.RampRate, l.Data3);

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
                // A record matches on controller address and group, and records already pending
                // delete are skipped; only the first match is deleted and its result returned, and
                // false comes back when nothing matches.
                if((r.DeviceID == link.Controller) &&
                    (r.Group == link.Group) &&
                    (info.LinkStatus != LinkStatus.PendingDelete))
                    return _device.DatabaseManager.DeleteRecord(r);
            }
            return ret;
        }
    }
}
