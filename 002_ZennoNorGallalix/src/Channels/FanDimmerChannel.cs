/*
 * Reads a device's responder database records as dimmable lighting links for one channel, and
 * writes or removes those records. A record belongs to this channel when its Data3 equals the
 * channel ID, and its Data1 and Data2 hold the on level and ramp rate. CreateLink builds a
 * PendingWrite link that is not yet stored, SaveLink turns a link back into a record for the
 * device's DatabaseManager, and DeleteLink removes the stored record that matches. Each method
 * calls GetResponders itself rather than keeping the list in a field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Channels
{
  /// <summary>
  /// Implements a channel for FanLinc
  /// </summary>    
  public class FanDimmerChannel : Channel, IGallalixResponderChannel
  {
    /// <summary>
    /// Both constructors pass on to Channel, which throws when parent is null; a channel built
    /// without a name takes its Name, UserName and DisplayName from the device.
    /// </summary>
    public FanDimmerChannel(IGallalixDevice parent, Int32 ID)
      : base(parent, ID)
    {
    }

    public FanDimmerChannel(IGallalixDevice parent,
                              Int32 ID, string name)
      : base(parent, ID, name)
    {
    }

    #region IGallalixResponderChannel Members
    ReadOnlyCollection<ResponderLink> IGallalixResponderChannel.GetLinks()
    {
      List<ResponderLink> links = new List<ResponderLink>();
      
      ReadOnlyCollection<DatabaseRecordInfo> responders = _device.DatabaseManager.GetResponders();
      
      foreach (DatabaseRecordInfo dri in responders)
      {
        GallalixDatabaseRecord r = dri.Record;
        //It is important the do this because we use this info to access
        //module information.
        if (r.Data3 == _channelID)
        {
          ResponderLink lightLink = new DimmableLightingLink(this,
                                                   r.DeviceID,
                                                   dri.LinkStatus,
                                                   r.Group,
                                                   (GallalixOnLevel)r.Data1,
                                                   (GallalixRampRate)r.Data2,
                                                   r.Data3);
          links.Add(lightLink);
        }
      }
      return links.AsReadOnly();
    }

    /// <summary>
    /// Queries the device to determin if it is a reponder to a specific 
    /// controller link.
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    bool IGallalixResponderChannel.DoesRespondTo(ControllerLink link)
    {
      bool retVal = false;

      //First check the controller address
      if (link.Responder == _device.Address)
      {
        //Next check to see if we have a link for the specific controller
        Byte channel = (Byte)_channelID;
        // Records are scanned only when the controller link targets this device's address. A match
        // needs the same controller address, this channel as a byte, the same group, and a record
        // control reporting InUse; the first match ends the loop.
        ReadOnlyCollection<DatabaseRecordInfo> rdicol = _device.DatabaseManager.GetResponders();
        foreach (DatabaseRecordInfo r in rdicol)
        {
          GallalixDatabaseRecord record = r.Record;
          if (record.DeviceID == link.Controller.Device.Address &&
              record.Data3 == channel &&
              record.Group == link.Controller.Group &&
              record.RecordControl.InUse)
          {
            retVal = true;
            break;
          }
        }
      }
      return retVal;
    }

    ResponderLink IGallalixResponderChannel.CreateLink(IGallalixControllerChannel controller)
    {
      // 0xFF and 0x1C are fixed starting values for on level and ramp rate, and the channel ID
      // goes into Data3 so that SaveLink writes the record under this channel.
      DimmableLightingLink link = new DimmableLightingLink(this,                                 
                                 controller.Device.Address,
                                 LinkStatus.PendingWrite,
                                 controller.Group,
                                 (GallalixOnLevel)0xFF,
                                 (GallalixRampRate)0x1C,
                                 (Byte)_channelID);
      return link;
    }

    /// <summary>
    /// Creates a Light Link that can be used to add a new link from this channel to 
    /// a device
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="group"></param>
    /// <returns></returns>
    ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
    {
      DimmableLightingLink link = new DimmableLightingLink(this, 
                                 controller,
                                 LinkStatus.PendingWrite,
                                 group,
                                 (GallalixOnLevel)0xFF,
                                 (GallalixRampRate)0x1C,
                                 (Byte)_channelID);
      return link;
    }
    
    /// <summary>
    /// Writes the Light Link to the device
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    bool IGallalixResponderChannel.SaveLink(ResponderLink link)
    {
      // Any link that is not a DimmableLightingLink is refused before the database manager is
      // touched.
      DimmableLightingLink lightLink = link as DimmableLightingLink;
      if (lightLink == null)
      {
        return false;
      }
      GallalixDatabaseRecordControl recordControl = new ZennoNorGallalixDatabaseRecordcontrol(false);
      // Data1 and Data2 take the link's on level and ramp rate, and Data3 takes the link's own
      // Data3 rather than the channel ID; the result is whatever AddRecord reports.
      GallalixDatabaseRecord record = new GallalixDatabaseRecord(recordControl,
                                                               lightLink.Group,
                                                               (GallalixAddress)lightLink.Controller.Address,
                                                               (Byte)lightLink.OnLevel,
                                                               (Byte)lightLink.RampRate,
                                                               lightLink.Data3);
      bool retVal = _device.DatabaseManager.AddRecord(record);
      return retVal;
    }

    bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
    {
      bool retVal = false;
      ReadOnlyCollection<DatabaseRecordInfo> responders = _device.DatabaseManager.GetResponders();
      // Only DimmableLightingLinks can be matched, because the match needs their Data3; other
      // links fall through and return false.
      DimmableLightingLink dll = link as DimmableLightingLink;
      if (dll != null)
      {
        foreach (DatabaseRecordInfo drec in responders)
        {
          // Controller, group and the link's Data3 must match, and records already PendingDelete
          // are passed over. Only the first remaining match is deleted, and DeleteRecord's result
          // is returned, so duplicate records need one call each.
          GallalixDatabaseRecord record = drec.Record;
          if (record.DeviceID == link.Controller &&
              record.Group == link.Group &&
              record.Data3 == dll.Data3 &&
              drec.LinkStatus != LinkStatus.PendingDelete)
          {
            return _device.DatabaseManager.DeleteRecord(record);
          }
        }
      }
      return retVal;
    }
    #endregion
  }
}
