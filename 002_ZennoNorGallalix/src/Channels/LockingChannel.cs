/*
 * Turns a locking device's responder records into LockingLinks and writes them back as one or two
 * records. A record's Data3 picks its bit in LinkType: 0 gives 1 and any other value gives 2. Its
 * Data1, 0 or 255, sets the direction flagged by ReversedLink. GetLinks merges records that share
 * a controller and group into a single link by OR-ing these bits, so a pair of records reads as
 * LinkType 3. SaveLink works the other way round: it first deletes the other-type record for a
 * single-type link, then adds one record for each bit that is set. Records are not filtered by
 * channel ID here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Channels
{
  /// <summary>
  /// Implements a channel for a locking device
  /// </summary>    
  public class LockingChannel : Channel, IGallalixResponderChannel
  {
    public LockingChannel(IGallalixDevice parent, Int32 ID)
      : base(parent, ID)
    {
    }

    #region IGallalixResponderChannel Members
    ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
    {
      List<ResponderLink> links = new List<ResponderLink>();

      ReadOnlyCollection<DatabaseRecordInfo> responders = _device.DatabaseManager.GetResponders();

      // These are reused on every pass; newLink is reset to true for each record.
      int i = 0;
      byte finalLinkType;
      bool newLink;

      foreach (DatabaseRecordInfo dri in responders)
      {
        GallalixDatabaseRecord link = dri.Record;
        newLink = true;

        if (link.Data3 == 0)
          finalLinkType = 1;
        else
          finalLinkType = 2;

        // Links built so far are searched in order for the same controller and group. For example,
        // records (controller A, group 1, Data3 0) and then (A, 1, Data3 1) give one link whose
        // LinkType goes from 1 to 1|2 = 3.
        for (i = 0; i < links.Count; i++)
        {
          LockingLink oldLink = links[i] as LockingLink;
          //update the old link
          if (oldLink != null && oldLink.Controller == link.DeviceID && oldLink.Group == link.Group)
          {
            oldLink.LinkType = (byte)(oldLink.LinkType | finalLinkType);
            newLink = false;
            break;
          }
        }
        if (newLink)
        {
          //add a new link
          LockingLink lLink = new LockingLink(this, link.DeviceID, dri.LinkStatus, link.Group, finalLinkType);
          // ReversedLink comes only from the first record seen for a controller and group, and
          // later merged records leave it alone. Reversed means Data1 255 on a Data3 1 record, or
          // Data1 0 on a Data3 0 record. This is the same layout SaveLink writes when ReversedLink
          // is true; any other Data1 value reads as not reversed.
          if ((link.Data1 == 255 && link.Data3 == 1) || (link.Data1 == 0 && link.Data3 == 0))
            lLink.ReversedLink = true;
          else
            lLink.ReversedLink = false;
          links.Add(lLink);
        }
      }

      return links.AsReadOnly();
    }

    /// <summary>
    /// Queries the device to determine if it is a reponder to a specific 
    /// controller link.
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
    {
      // True for any controller link whose responder is this device; no record is checked for
      // controller, group or channel.
      bool retVal = false;

      //First check the controller address
      if (link.Responder == _device.Address)
      {
        retVal = true;
      }
      return retVal;
    }

    ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
    {
      // A new link starts as LinkType 1, which SaveLink stores as a single Data3 0 record; it
      // stays PendingWrite until saved.
      LockingLink link = new LockingLink(this,
                                      controller.Device.Address,
                                      LinkStatus.PendingWrite,
                                      controller.Group,
                                      1);
      return link;
    }

    /// <summary>
    /// Creates a Locking Link that can be used to add a new link from this channel to 
    /// a device
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="group"></param>
    /// <returns></returns>
    ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
    {
      LockingLink link = new LockingLink(this,
                                      controller,
                                      LinkStatus.PendingWrite,
                                      group,
                                      1);
      return link;
    }

    /// <summary>
    /// Writes the Locking Link to the device
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    bool IGallalixResponderChannel.SaveLink(ResponderLink link)
    {
      LockingLink lLink = link as LockingLink;
      if (lLink == null)
      {
        return false;
      }

      IGallalixDatabaseManager databaseManager = _device.DatabaseManager;
      // One record control instance is shared by every record built in this method.
      GallalixDatabaseRecordControl recordControl = new ZennoNorGallalixDatabaseRecordcontrol(false);

      bool result1 = true;
      bool result2 = true;

      // A single-type link first asks for the deletion of the other type's record in the same
      // direction. For example, LinkType 1 not reversed deletes (Data1 0, Data3 1), and LinkType 2
      // reversed deletes (Data1 0, Data3 0). LinkType 3 skips this step, and DeleteRecord results
      // are ignored.
      if (lLink.LinkType == 1)
      {
        if (lLink.ReversedLink)
        {
          GallalixDatabaseRecord reverseRecord = new GallalixDatabaseRecord(recordControl,
                                                                            lLink.Group,
                                                                            (GallalixAddress)lLink.Controller.Address,
                                                                            (Byte)255,
                                                                            (Byte)0,
                                                                            (Byte)1);
          databaseManager.DeleteRecord(reverseRecord);
        }
        else
        {
          GallalixDatabaseRecord forwardRecord = new GallalixDatabaseRecord(recordControl,
                                                                            lLink.Group,
                                                                            (GallalixAddress)lLink.Controller.Address,
                                                                            (Byte)0,
                                                                            (Byte)0,
                                                                            (Byte)1);
          databaseManager.DeleteRecord(forwardRecord);
        }
      }
      else if (lLink.LinkType == 2)
      {
        if (lLink.ReversedLink)
        {
          GallalixDatabaseRecord reverseRecord = new GallalixDatabaseRecord(recordControl,
                                                                             lLink.Group,
                                                                             (GallalixAddress)lLink.Controller.Address,
                                                                             (Byte)0,
                                                                             (Byte)0,
                                                                             (Byte)0);
          databaseManager.DeleteRecord(reverseRecord);
        }
        else
        {
          GallalixDatabaseRecord forwardRecord = new GallalixDatabaseRecord(recordControl,
                                                                           lLink.Group,
                                                                           (GallalixAddress)lLink.Controller.Address,
                                                                           (Byte)255,
                                                                           (Byte)0,
                                                                           (Byte)0);
          databaseManager.DeleteRecord(forwardRecord);
        }
      }

      // Bit 1 adds a Data3 0 record with Data1 255, or 0 when reversed; bit 2 adds a Data3 1
      // record with the opposite Data1. For example, LinkType 3 not reversed adds (255, 0, 0) and
      // (0, 0, 1).
      if ((lLink.LinkType & 1) == 1)
      {
        byte unlock;
        if (lLink.ReversedLink)
        {
          unlock = 0;
        }
        else
        {
          unlock = 255;
        }
        GallalixDatabaseRecord newRecord = new GallalixDatabaseRecord(recordControl,
                                                                 lLink.Group,
                                                                 (GallalixAddress)lLink.Controller.Address,
                                                                 unlock,
                                                                 (Byte)0,
                                                                 (Byte)0);
        result1 = _device.DatabaseManager.AddRecord(newRecord);
      }

      if ((lLink.LinkType & 2) == 2)
      {
        byte unlock;
        if (lLink.ReversedLink)
        {
          unlock = 255;
        }
        else
        {
          unlock = 0;
        }
        GallalixDatabaseRecord newRecord = new GallalixDatabaseRecord(recordControl,
                                                                 lLink.Group,
                                                                 (GallalixAddress)lLink.Controller.Address,
                                                                 unlock,
                                                                 (Byte)0,
                                                                 (Byte)1);
        result2 = _device.DatabaseManager.AddRecord(newRecord);
      }

      // Both results start true, so a bit that is not set cannot fail the save; only the AddRecord
      // outcomes decide the return value.
      return result1 && result2;
    }

    bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
    {
      bool retVal = false;
      ReadOnlyCollection<DatabaseRecordInfo> responders = _device.DatabaseManager.GetResponders();
      foreach (DatabaseRecordInfo drec in responders)
      {
        GallalixDatabaseRecord record = drec.Record;
        // Only controller and group are compared, not Data3 or the channel, so both records of a
        // type-3 link are removed in one call. It returns true once any record matches, whatever
        // DeleteRecord returned.
        if (record.DeviceID == link.Controller &&
            record.Group == link.Group &&
            drec.LinkStatus != LinkStatus.PendingDelete)
        {
          _device.DatabaseManager.DeleteRecord(record);
          retVal = true;
        }
      }
      return retVal;
    }
    #endregion
  }
}
