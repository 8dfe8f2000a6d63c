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
  public class FanChannel : Channel, IGallalixResponderChannel
  {
    public FanChannel(IGallalixDevice parent, Int32 ID)
      : base(parent, ID)
    {
    }

    public FanChannel(IGallalixDevice parent,
                              Int32 ID, string name)
      : base(parent, ID, name)
    {
    }

    #region IGallalixResponderChannel Members
    /// <summary>
    /// Only records whose Data3 equals this channel ID belong to the channel. Data1 holds the fan
    /// speed, and each match becomes a FanLink whatever its link status.
    /// </summary>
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
          FanLink fr = new FanLink(this, r.DeviceID, dri.LinkStatus, r.Group, r.Data1);
          links.Add(fr);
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
        // The cast makes the comparison match Data3 as SaveLink writes it. An ID of 257 becomes 1.
        ReadOnlyCollection<DatabaseRecordInfo> rdicol = _device.DatabaseManager.GetResponders();
        foreach (DatabaseRecordInfo r in rdicol)
        {
          GallalixDatabaseRecord record = r.Record;
          // Only in-use records count. Controller address, channel and group must all match.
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
      // A new link starts as PendingWrite with speed 0xAA, which SaveLink writes to Data1 unless
      // the speed is changed first.
      FanLink link = new FanLink(this,                                 
                                 controller.Device.Address,
                                 LinkStatus.PendingWrite,
                                 controller.Group,
                                 (FanSpeed)0xAA);
      return link;
    }

    /// <summary>
    /// Creates a Fan Link that can be used to add a new link from this channel to 
    /// a device
    /// </summary>
    /// <param name="controller"></param>
    /// <param name="group"></param>
    /// <returns></returns>
    ResponderLink IGallalixResponderChannel.CreateLink(GallalixAddress controller, GallalixGroup group)
    {
      FanLink link = new FanLink(this, 
                                 controller,
                                 LinkStatus.PendingWrite,
                                 group,
                                 (FanSpeed)0xAA);
      return link;
    }
    
    /// <summary>
    /// Writes the Fan Link to the device
    /// </summary>
    /// <param name="link"></param>
    /// <returns></returns>
    bool IGallalixResponderChannel.SaveLink(ResponderLink link)
    {
      FanLink fanLink = link as FanLink;
      if (fanLink == null)
      {
        return false;
      }
      // Record layout: Data1 is the speed, Data2 is a fixed 28, and Data3 is the channel ID, the
      // field GetLinks and DoesRespondTo filter on.
      GallalixDatabaseRecordControl recordControl = new ZennoNorGallalixDatabaseRecordcontrol(false);
      GallalixDatabaseRecord record = new GallalixDatabaseRecord(recordControl,
                                                               fanLink.Group,
                                                               (GallalixAddress)fanLink.Controller.Address,
                                                               (Byte)fanLink.Speed,
                                                               28,
                                                               (Byte)_channelID);
      return _device.DatabaseManager.AddRecord(record);
    }

    /// <summary>
    /// Matches by controller, group and channel. It deletes the first record not already pending delete
    /// and returns false when none matches.
    /// </summary>
    bool IGallalixResponderChannel.DeleteLink(ResponderLink link)
    {
      bool retVal = false;
      ReadOnlyCollection<DatabaseRecordInfo> responders = _device.DatabaseManager.GetResponders();
      foreach (DatabaseRecordInfo drec in responders)
      {
        GallalixDatabaseRecord record = drec.Record;
        if (record.DeviceID == link.Controller &&
            record.Group == link.Group &&
            record.Data3 == (Byte)_channelID &&
            drec.LinkStatus != LinkStatus.PendingDelete)
        {
          return _device.DatabaseManager.DeleteRecord(record);
        }
      }
      return retVal;
    }
    #endregion
  }
}
