using System;
using System.Collections.ObjectModel;
using System.Globalization;

using ZennoNor.Utilities;
using ZennoNor.Logging;
using ZennoNor.Gallalix.Database;

namespace ZennoNor.Gallalix.Tasks
{
   /// <summary>
   /// This task will loop through and clear out all the link records of a device 
   /// </summary>
   public class FactoryResetDeviceTask : BackgroundTask
   {
      /// <summary>
      /// application log
      /// </summary>
      protected static readonly ILog Log = ZennoNor.Logging.LogManager.GetLogger("AppLog"); 

      /// <summary>
      /// The device whose all-link database is deleted
      /// </summary>
      protected IGallalixDevice _device = null;

      /// <summary>
      /// Title of the Task
      /// </summary>
      public override string Title
      {
         get
         {
            if (_device != null)
            {
               return string.Format("Deleting All-Link Database of {0} {1}",
                                    _device.DisplayName,
                                    _device.Address);
            }

            return string.Empty;
         }
      }

      /// <summary>
      /// returns the location of the first record in the all-link table
      /// only used internally
      /// </summary>
      protected GallalixMemoryAddress _firstAllLinkAddress = GallalixMemoryAddress.InvalidAddress;

      /// <summary>
      /// constructor
      /// </summary>
      /// <param name="device"></param>
      public FactoryResetDeviceTask(IGallalixDevice device)
      {
         // A null device is allowed. DoWork then does nothing and Title is empty.
         _device = device;

         if (device != null)
         {
            _deviceAddress = device.Address;
         }
      }
      /// <summary>
      /// Performs the Factory Reest
      /// </summary>
      protected override void DoWork()
      {
         if (_device != null && _device.HasDatabase)
         {
            Log.InfoFormat("<<< {0}", Title);

            string reportMessage;

            // Devices below engine version 1 are refused before anything is sent.
            if (_device.GallalixEngineVersion < 1)
            {
               //I2 database commands not supported in this device
               reportMessage = "This device does not support I2 database command. Task aborted.";
               _status = BackgroundTaskStatus.Canceled;
            }
            else
            {
                  int errorCount = 0;

                  try
                  {
                     IGallalixGateway curGw = GallalixCore.IGallalixCore.GetCurrentGateway();
                     if (curGw != null)
                     {
                        GallalixAddress gwAddr = curGw.GetGatewayDevice().Address;
                        IGallalixDatabaseManager manager = _device.DatabaseManager;
                        ReadOnlyCollection<DatabaseRecordInfo> records = manager.GetAllRecords();
                        _firstAllLinkAddress = manager.FirstAllLinkAddress;

                        // The same value is used for both hop counts.
                        int repeat = 3;
                        GallalixMessageFlags flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage,
                                                                       true, repeat, repeat);

                        //message we send to the modem that we just cut and paste for each record
                        GallalixExtendedMessage settingsMessage = new GallalixExtendedMessage(gwAddr, _deviceAddress, flags, 0x2F, 0);
                        settingsMessage.Data[1] = 2; // inidcates the Extended Data Message is all-link database
                        settingsMessage.Data[4] = 8; // number of bytes to manipulate (length) - always 8 for all-link record
                        // byte 5 is the Link Flags
                        // bytes 6,7,8 are data fields.  byte 9 is unsused in this message
                        //for Ramp Rate/On Level settings, byte 6 is the On Level, byte 7 is the Ramp Rate

                        int curDefaultLink = -1;
                        int curRec = 0;
                        int numRecords = records.Count;

                        // The count includes the deferred record. With 10 records and one gateway
                        // link, the loop reports 1 to 9 of 10 and the final step reports 10 of 10.
                        string statusFmt = "deleting record {0} of " + numRecords.ToString(CultureInfo.InvariantCulture);

                        for (int i = 0; i < numRecords; i++)
                        {
                           if (records[i].Record.RecordControl.Controller)
                           {
                              curRec++;
                              ReportProgress(numRecords, curRec, string.Format(statusFmt, curRec));
                              if (DeleteRecord(settingsMessage, i) == false)
                              {
                                 errorCount++;
                              }
                           }
                           else if (records[i].Record.DeviceID == gwAddr)
                           {
                              //if its an extra gateway record - we only want to keep one!
                              if (curDefaultLink == -1)
                              {
                                 curDefaultLink = i;//do not delete just yet! 
                              }
                              else
                              {
                                 curRec++;
                                 ReportProgress(numRecords, curRec, string.Format(statusFmt, curRec));
                                 if (DeleteRecord(settingsMessage, i) == false)
                                 {
                                    errorCount++;
                                 }
                              }
                           }
                           else
                           {
                              curRec++;
                              ReportProgress(numRecords, curRec, string.Format(statusFmt, curRec));
                              if (DeleteRecord(settingsMessage, i) == false)
                              {
                                 errorCount++;
                              }
                           }

                           // Stops at the first failed delete, and the deferred record is then not
                           // deleted.
                           if (errorCount > 0)
                           {
                              break;
                           }
                        }//for

                        if (errorCount == 0 && curDefaultLink > -1)
                        {
                           ReportProgress(numRecords, numRecords, string.Format(statusFmt, numRecords));
                           // This result is not counted in errorCount.
                           DeleteRecord(settingsMessage, curDefaultLink);
                        }

                        if (errorCount == 0)
                        {
                           reportMessage = "Succeeded";
                           _status = BackgroundTaskStatus.Completed;
                        }
                        else
                        {
                           reportMessage = "Failed: device stopped responding.";
                           _status = BackgroundTaskStatus.Failed;
                        }
                     }
                     else
                     {
                        _status = BackgroundTaskStatus.Failed;
                        reportMessage = "Unable to communicate with Gateway.";
                     }
                  }
                  catch (Exception e)
                  {
                     _status = BackgroundTaskStatus.Failed;
                     reportMessage = e.Message;
                     Log.Error("Exception occured: ", e);
                  }
            }

            // Every branch assigns reportMessage before this, and it goes out as the final status
            // at 100%.
            ReportProgress(100, reportMessage);
            Log.InfoFormat(">>> {0} ended.", Title);
         }
      }

      private bool DeleteRecord(GallalixExtendedMessage msgTemplate, int recordIndex)
      {
         // Records are 8 bytes apart, counting down from FirstAllLinkAddress, so index 3 is first
         // − 24. The index must come from the same table that was read.
         GallalixMemoryAddress addr = _firstAllLinkAddress - (GallalixMemoryAddress)(8 * recordIndex);
         // Two's complement of the sum, so 0x39 + MSB + LSB + checksum is 0 mod 256. For MSB 0x0F
         // and LSB 0xF8 the sum is 0x140 and the checksum is 0xC0.
         byte checkSum = (byte)(((0x39 + addr.AddressMSB + addr.AddressLSB) ^ 0xFF) + 0x01);
         msgTemplate.Data[2] = addr.AddressMSB;
         msgTemplate.Data[3] = addr.AddressLSB;
         msgTemplate.Data[13] = checkSum;

         //send settings to device
         GallalixCore.IGallalix.FactoryReset = true;
         GallalixCore.IGallalix.SendGallalixMessage(msgTemplate, 0);
         GallalixCore.IGallalix.FactoryReset = false;
         return true;
      }
   }
}
