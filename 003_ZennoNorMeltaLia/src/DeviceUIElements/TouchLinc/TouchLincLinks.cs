/*
 * Keeps the link records between a master device and the devices named in its configuration in
 * step with that configuration. SaveLinks drives the work: it compares the configuration from the
 * last upload with the new one and deletes the links of rooms, device groups, scenes and devices
 * that were dropped. It then adds the links the new configuration asks for, each through
 * CreateLink as a pair of records, one in the controller's database and one in the responder's.
 * Afterwards the new configuration is written as both the settings file and the upload file, and
 * the upload copy is reloaded, so the next save compares against what was just written. ResetAll
 * removes every record, scene membership and file tied to the device.
 */
using System;
using System.Collections.Generic;
using ZennoNor.Gallalix.Database;
using System.Xml;
using ZennoNor.Settings;
using System.IO;
using ZennoNor.Utilities;
using ZennoNor.Logging;
using ZennoNor.Gallalix;
using System.Diagnostics;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    /// <summary>
    /// Built for one master device from two configurations: the one last uploaded and the one to be
    /// written.
    /// </summary>
    public class TouchLincLinks
    {
        #region Private Fields

        /// <summary>
        /// The master device. It is the controller of room, device-group and scene links and the
        /// responder of cross links.
        /// </summary>
        protected IGallalixDevice _device;
       

        /// <summary>
        /// Configuration being written. Every Create method reads it, and SaveLinks saves it to
        /// both files.
        /// </summary>
        private TouchLincConfig _newConfig;
        /// <summary>
        /// Configuration from the previous upload. The Delete methods compare it with _newConfig to
        /// find what was removed, and SaveLinks reloads it after each save.
        /// </summary>
        private TouchLincConfig _uploadConfig;

        /// <summary>
        /// Record control byte that CreateLink gives to the record written on the controller side
        /// of a link.
        /// </summary>
        private const byte CONTROL_DB_RECORDCONTROL = 0xE2;
        /// <summary>
        /// Record control byte that CreateLink gives to the record written on the responder side of
        /// a link.
        /// </summary>
        private const byte RESPOND_DB_RECORDCONTROL = 0xA2;

        /// <summary>
        /// Group the master uses as responder in cross links, both when they are created and when
        /// they are deleted.
        /// </summary>
        private const byte TL_MASTER_RESPONDER_GROUP = 0x00;
        #endregion

        #region Constructors

        public TouchLincLinks(IGallalixDevice device, TouchLincConfig uploadedConfig, TouchLincConfig newConfig)
        {
            Debug.Assert(device != null && newConfig != null && uploadedConfig != null, "(device != null && newConfig != null && oldConfig != null  ) is FALSE!");

            // The assert only acts in debug builds, so this check is what makes release builds
            // reject a null argument; after construction none of the three fields is null.
            if ((device != null) && (newConfig != null) && (uploadedConfig != null))
            {
                _device = device;
                _newConfig = newConfig;
                _uploadConfig = uploadedConfig;
            }
            else
            {
                throw new Exception("(device != null && newConfig != null && oldConfig != null  ) is FALSE!");
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns a pair: the key counts synchronized links and the value counts all links. Both
        /// the master's in-use records and, for each remote device, the remote records that name
        /// the master are counted. Example: the master has two consecutive records for device A,
        /// one synchronized, and A holds two records naming the master, both synchronized. A is
        /// visited once, giving total 2 + 2 = 4 and active 1 + 2 = 3.
        /// </summary>
        public KeyValuePair<int, int> GetTouchLincLinkCounts()
        {
            int activeLinkCount = 0;
            int totalLinkCount = 0;
            GallalixAddress lastRemoteDeviceAddress = null;

            // Every in-use record of the master adds one to the total, and one to the active count
            // when it is synchronized.
            foreach (DatabaseRecordInfo record in _device.DatabaseManager.GetAllInUseRecords()) 
            {
              
                if (record.LinkStatus == LinkStatus.Synchronized)
                {
                    activeLinkCount++;
                } 
                totalLinkCount++;

                //Only count the actual remote address once per group per scene for the link count.
                if (lastRemoteDeviceAddress != record.Record.DeviceID)
                {
                    // A remote device is looked at only when its address differs from the previous
                    // record's. A device whose records are not adjacent is therefore visited, and
                    // its records counted, once per run.
                    lastRemoteDeviceAddress = record.Record.DeviceID;
                    if (record.Record != null)
                    {
                        // GetActiveDevice yields null for a device that is not active, and such a
                        // device adds only the master's own records.
                        IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(record.Record.DeviceID);
                        if (remoteDevice != null)
                        {
                            foreach (DatabaseRecordInfo localRecord in remoteDevice.DatabaseManager.GetAllInUseRecords())
                            {
                                // Only remote records that point back at this master count as the
                                // other side of a link.
                                if (localRecord.Record.DeviceID == _device.Address)
                                {
                                    totalLinkCount++;
                                    if (localRecord.LinkStatus == LinkStatus.Synchronized)
                                    {
                                        activeLinkCount++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return new KeyValuePair<int,int>(activeLinkCount, totalLinkCount);
        }
       

        /// <summary>
        /// Sends pending database changes to a device, but only when its database is dirty. A null
        /// device is ignored.
        /// </summary>
        private void SynchronizeDeviceDB(IGallalixDevice device)
        {
            if (device != null && device.DatabaseManager.IsDatabaseDirty())
            {
                device.SyncDatabase(false, true, TaskPriority.High, true, false);
            }
        }

        /// <summary>
        /// Synchronizes all in-use records of this master device
        /// </summary>
        public void SynchronizePendingLinks()
        {
            if (_device != null)
            {
                // The master is synchronized first, then every device named by one of its records.
                SynchronizeDeviceDB(_device);
                // Walks all records, not only the in-use ones used elsewhere. Each record names a
                // remote device, which is synchronized if active.
                foreach (DatabaseRecordInfo record in _device.DatabaseManager.GetAllRecords())
                {
                    if (record.Record != null)
                    {
                        IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(record.Record.DeviceID);
                        if (remoteDevice != null)
                        {
                            SynchronizeDeviceDB(remoteDevice);
                        }
                    }
                }
            
            }
        }
        /// <summary>
        /// Replaces the links of the last upload with those of the new configuration and saves the configuration
        /// </summary>
        /// <param name="startSynchronizing">true to synchronize the pending links with the devices right away</param>
        public void SaveLinks(bool startSynchronizing)
        {
            // With an earlier upload file, links removed since then are deleted first. Without
            // one, the new configuration becomes the first upload file, so there is nothing to
            // delete.
            if (_uploadConfig.FileExists)
            {
                DeleteCrossLinks();
                DeleteRoomGroupLinks();
                DeleteSceneLinks();
            }
            else
            {
                _newConfig.Save(Common.GetUploadFilePath(_device.Address.Address)); //create the initial upload file
                // Reloaded so that _uploadConfig reflects the file just written.
                _uploadConfig.Load();
            }
            // Deletions run before creations. DeleteLink matches on address and group, so a link
            // recreated with the same pair is not removed by the delete pass.
            CreateRoomGroupLinks();
            CreateDeviceGroupLinks();
            CreateSceneLinks();
            CreateCrossLinks();

            // Synchronizing, when asked for, happens before the files are rewritten.
            if (startSynchronizing)
            {
                SynchronizePendingLinks();
            }

            // Both files receive the new configuration. The reload makes it the baseline that the
            // next SaveLinks compares against.
            _newConfig.Save(Common.GetSettingsFilePath(_device.Address.Address));
            _newConfig.Save(Common.GetUploadFilePath(_device.Address.Address));
            _uploadConfig.Load();
        }

        /// <summary>
        /// For each room with a groupId, links the master as controller in that group to every
        /// active device listed in the room. Rooms without groupId are skipped.
        /// </summary>
        public void CreateRoomGroupLinks()
        {
            foreach (XmlNode roomNode in _newConfig.Rooms)
            {
                if (roomNode.Attributes["groupId"] != null)
                {

                    string roomId = roomNode.Attributes["id"].Value;
                    // Convert.ToByte throws for values that are not numbers or lie outside 0–255,
                    // for example "300".
                    byte? roomGroupId = Convert.ToByte(roomNode.Attributes["groupId"].Value);

                    foreach (XmlElement device in _newConfig.GetRoomDevices(roomId))
                    {
                        string deviceAddress = device.Attributes["id"].Value;
                        // Devices that are not active are skipped without error.
                        IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(deviceAddress));

                        if (remoteDevice != null)
                        {
                            // A missing or empty onlevel means full level 0xFF; any other value
                            // goes through Common.ConvertOnlevelToByte.
                            byte onLevel = string.IsNullOrEmpty(device.GetAttribute("onlevel")) ? (byte)0xFF : Common.ConvertOnlevelToByte(device.Attributes["onlevel"].Value);
                            byte rampRate = Common.ConvertRampRateForDatabase(device.GetAttribute("rampRate"));
                            // Room group links always use responder group 1, while device group
                            // links may take responderGroupId from the XML.
                            byte responderGroupId = 0x01;

                            CreateLink(_device, roomGroupId.Value, remoteDevice, responderGroupId, onLevel, rampRate);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes no database records. For each scene with a groupId it adds the master to the
        /// SceneManager scene as both controller and responder in that group. Scene ids must parse
        /// as uint, and scenes the manager doesn't know are skipped.
        /// </summary>
        public void CreateSceneLinks()
        {
            foreach (XmlNode sceneNode in _newConfig.Scenes)
            {
                string sceneId = sceneNode.Attributes["id"].Value;
                if (sceneNode.Attributes["groupId"] != null)
                {
                    byte? groupId = byte.Parse(sceneNode.Attributes["groupId"].Value);

                    Scene scene = SceneManager.Instance.GetScene(uint.Parse(sceneId));
                    if (scene != null)
                    {
                        // DeleteSceneLinks rebuilds a member with the same arguments to get its
                        // MemberID, so the two calls must keep matching arguments.
                        SceneMember updatedMember = new SceneMember(_device.Address, groupId.Value, true, true);
                        updatedMember.IsController = true;
                        updatedMember.IsResponder = true;
                        scene.AddMember(updatedMember);
                    }
                }
            }
        }

        /// <summary>
        /// For each device element that carries its own groupId, links the master as controller in
        /// that group to the device. The device responds in group 1 unless responderGroupId gives
        /// another.
        /// </summary>
        public void CreateDeviceGroupLinks()
        {

            foreach (XmlElement device in _newConfig.RoomDevices)
            {
                if (device.Attributes["groupId"] != null)
                {
                    string roomId = device.ParentNode.Attributes["id"].Value;
                    string deviceAddress = device.Attributes["id"].Value;
                    byte? deviceGroupId = Convert.ToByte(device.Attributes["groupId"].Value);
                    IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(deviceAddress));

                    if (remoteDevice != null)
                    {
                        byte onLevel = string.IsNullOrEmpty(device.GetAttribute("onlevel")) ? (byte)0xFF : Common.ConvertOnlevelToByte(device.GetAttribute("onlevel"));
                        byte rampRate = Common.ConvertRampRateForDatabase(device.GetAttribute("rampRate"));
                        byte responderGroupId = 0x01;
                        
                        // GetAttribute returns an empty string for a missing attribute, so
                        // TryParse fails and group 1 is used. Examples: "3" gives 3, while "" or
                        // "256" give 1.
                        if (!byte.TryParse(device.GetAttribute("responderGroupId"), out responderGroupId))
                        {
                            responderGroupId = 0x01;
                        }

                        CreateLink(_device, deviceGroupId.Value, remoteDevice, responderGroupId, onLevel, rampRate);
                    }


                }
            }
        }

      
        /// <summary>
        /// each 'Device' node has its own cross link to the TouchLinc. :(
        /// </summary>
        public void CreateCrossLinks()
        {
            IGallalixDevice masterRespDevice = GallalixCore.IGallalixCore.GetActiveDevice(_device.Address);

            // Cross links run the other way: each room device is the controller in its group 1,
            // and the master responds in group 0 with level 0xFF and ramp rate 31. A device listed
            // in more than one room gets one CreateLink call per listing.
            foreach (XmlNode device in _newConfig.RoomDevices)
            {
                string deviceAddress = device.Attributes["id"].Value;
                IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(deviceAddress));
                
                if (remoteDevice != null)
                {
                    //creates a link from the master controller, to the slave responder.
                    CreateLink(remoteDevice, (byte)0x01, _device, TL_MASTER_RESPONDER_GROUP, (byte)0xFF, (byte)31); 
                }
            }

            // Alert devices get the same cross link as room devices.
            foreach (XmlNode alert in _newConfig.Alerts)
            {
                string deviceAddress = alert.Attributes["id"].Value;
                IGallalixDevice remoteDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(deviceAddress));

                if (remoteDevice != null)
                {
                    //creates a link from the master controller, to the slave responder.
                    CreateLink(remoteDevice, (byte)0x01, _device, TL_MASTER_RESPONDER_GROUP, (byte)0xFF, (byte)31); 
                }
            }
        }


        /// <summary>
        /// Writes both halves of a link. The controller record carries the responder's address, the
        /// retry count from GlobalSettings, a mask of 0 and controlGroup. The responder record
        /// carries the controller's address, onLevel, rampRate and respondGroup. Both records use
        /// controlGroup as their group, which lets DeleteLink find either half by that group. If
        /// either device is null, nothing is written.
        /// </summary>
        private  void CreateLink(IGallalixDevice controlDevice, byte controlGroup, IGallalixDevice respondDevice, byte respondGroup, byte onLevel, byte rampRate)
        {
            if (respondDevice != null && controlDevice != null)
            {
                controlDevice.DatabaseManager.AddRecord(new GallalixDatabaseRecord(
                    new GallalixDatabaseRecordControl(CONTROL_DB_RECORDCONTROL),
                    new GallalixGroup(controlGroup),
                    respondDevice.Address,
                    GlobalSettings.Instance.FirmwareRetryNumber,
                    (byte)0, //mask
                    controlGroup
                    ));
                respondDevice.DatabaseManager.AddRecord(new GallalixDatabaseRecord(
                    new GallalixDatabaseRecordControl(RESPOND_DB_RECORDCONTROL),
                    new GallalixGroup(controlGroup),
                    controlDevice.Address,
                    onLevel,
                    rampRate,
                    respondGroup
                    ));
            }
        }


        /// <summary>
        /// Removes both halves of a link by address and group. Devices are looked up from their
        /// address strings. Matching uses only the other device's address, controlGroup and the
        /// controller flag; respondGroup takes no part in it.
        /// </summary>
        private void DeleteLink(string controllerAddress, byte controlGroup, string responderAddress, byte respondGroup)
        {

            IGallalixDevice controllerDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(controllerAddress));
            IGallalixDevice responderDevice = GallalixCore.IGallalixCore.GetActiveDevice(GallalixAddress.FromString(responderAddress));

            // A side whose device is not active is skipped, and the other side is still cleaned.
            if (controllerDevice != null)
            {
                foreach (DatabaseRecordInfo record in controllerDevice.DatabaseManager.GetAllInUseRecords())
                {
                    GallalixDatabaseRecord toDelte = (GallalixDatabaseRecord)record;
                    // The controller flag keeps a responder record with the same address and
                    // group, such as the other direction of a cross link, from being deleted here.
                    if ((toDelte.DeviceID == (GallalixAddress)responderAddress) && (toDelte.Group.GroupByte == controlGroup) && (toDelte.RecordControl.Controller))
                    {
                        controllerDevice.DatabaseManager.DeleteRecord(toDelte);
                    }
                }
            }


            if (responderDevice != null)
            {
                foreach (DatabaseRecordInfo record in responderDevice.DatabaseManager.GetAllInUseRecords())
                {
                    GallalixDatabaseRecord toDelte = (GallalixDatabaseRecord)record;
                    if ((toDelte.DeviceID == (GallalixAddress)controllerAddress) && (toDelte.Group.GroupByte == controlGroup) && (!toDelte.RecordControl.Controller))
                    {
                        responderDevice.DatabaseManager.DeleteRecord(toDelte);
                    }
                }
            }


        }

        /// <summary>
        /// For each old room with a groupId, a room in the new configuration with the same groupId
        /// counts as the same room. Devices that left it lose their room group link and device
        /// group link, and kept devices whose groupId changed lose only the old device group link.
        /// If no new room has that groupId, every old device loses both links.
        /// </summary>
        public void DeleteRoomGroupLinks()
        {
            if (!_uploadConfig.FileExists)
            {
                return;
            }

            foreach (XmlNode roomNode in _uploadConfig.Rooms)
            {
                if (roomNode.Attributes["groupId"] != null)
                {

                    string roomId = roomNode.Attributes["id"].Value;
                    byte roomGroupId = byte.Parse(roomNode.Attributes["groupId"].Value);
                    bool roomStillExists = false;

                    // Rooms are matched by groupId, not by id. A room that kept its groupId under
                    // another id still counts as existing.
                    foreach (XmlNode newRoomNode in _newConfig.Rooms)
                    {
                        if (newRoomNode.Attributes["groupId"] != null)
                        {
                            byte newRoomGroupId = 0;

                            // A new room whose groupId doesn't parse as a byte never matches.
                            if (byte.TryParse(newRoomNode.Attributes["groupId"].Value, out newRoomGroupId) && roomGroupId == newRoomGroupId)
                            {
                                roomStillExists = true;

                                // Old devices are the "device" children of the room node in the
                                // upload file.
                                foreach (XmlNode deviceNode in roomNode.SelectNodes("device"))
                                {
                                    bool deviceStillExists = false;
                                    // New devices are looked up with the old room's id.
                                    foreach (XmlNode newDeviceNode in _newConfig.GetRoomDevices(roomId))
                                    {
                                        if (newDeviceNode.Attributes["id"].Value == deviceNode.Attributes["id"].Value)
                                        {
                                            deviceStillExists = true;
                                            // A device whose own groupId changed or was removed loses its old device group link.
                                            if (deviceNode.Attributes["groupId"] != null && (newDeviceNode.Attributes["groupId"] == null || newDeviceNode.Attributes["groupId"].Value != deviceNode.Attributes["groupId"].Value))
                                            {
                                                // Device group links are deleted with responder
                                                // group 1, whatever responderGroupId was used when
                                                // they were created.
                                                DeleteLink((string)_device.Address, byte.Parse(deviceNode.Attributes["groupId"].Value), deviceNode.Attributes["id"].Value, 0x01);
                                            }
                                            break;
                                        }
                                    }

                                    // The device was taken out of the room: both its room group
                                    // link and its device group link go.
                                    if (!deviceStillExists)
                                    {
                                        string deviceId = deviceNode.Attributes["id"].Value;
                                        DeleteLink((string)_device.Address, roomGroupId, deviceId, 0x01);
                                        byte? deviceGroupId = deviceNode.Attributes["groupId"] != null ? byte.Parse(deviceNode.Attributes["groupId"].Value) : (byte?)null;

                                        if (deviceGroupId != null)
                                        {
                                            DeleteLink((string)_device.Address, deviceGroupId.Value, deviceId, 0x01);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //The room has been deleted, delete all the links...
                    if (!roomStillExists)
                    {
                        // Same deletions as for a device that left a room, applied to every device
                        // of the vanished room.
                        foreach (XmlNode deviceNode in roomNode.SelectNodes("device"))
                        {
                            string deviceId = deviceNode.Attributes["id"].Value;
                            DeleteLink((string)_device.Address, roomGroupId, deviceId, 0x01);
                            byte? deviceGroupId = deviceNode.Attributes["groupId"] != null ? byte.Parse(deviceNode.Attributes["groupId"].Value) : (byte?)null;

                            if (deviceGroupId != null)
                            {
                                DeleteLink((string)_device.Address, deviceGroupId.Value, deviceId, 0x01);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Only scenes whose id is absent from the new configuration are handled; the master's
        /// membership in each such scene is removed.
        /// </summary>
        public void DeleteSceneLinks()
        {
            if (!_uploadConfig.FileExists)
            {
                return;
            }

            foreach(XmlNode sceneNode in _uploadConfig.Scenes)
            {
                string sceneId = sceneNode.Attributes["id"].Value;
                bool sceneStillExists = false;
                
                foreach (XmlNode newSceneNode in _newConfig.Scenes)
                {
                    string newSceneId = newSceneNode.Attributes["id"].Value;
                    if (newSceneId == sceneId)
                    {
                        sceneStillExists = true;
                    }
                }

                if (!sceneStillExists && sceneNode.Attributes["groupId"] != null)
                {
                    // A removed scene without a groupId attribute in the upload file never had the
                    // controller added as a member, so it is skipped.
                    byte groupId = byte.Parse(sceneNode.Attributes["groupId"].Value);

                    Scene scene = SceneManager.Instance.GetScene(uint.Parse(sceneId));
                    if (scene != null)
                    {
                        // MemberID is rebuilt from the same arguments CreateSceneLinks used, so it
                        // names the member added there.
                        string memberId = new SceneMember(_device.Address, groupId, true, true).MemberID;
                        scene.RemoveMember(memberId, false);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the cross link of each room device or alert device whose id appears nowhere in
        /// the new configuration. The check spans all rooms, so a device moved between rooms keeps
        /// its link. Unlike the other Delete methods it doesn't check FileExists; SaveLinks calls
        /// it only when the upload file exists.
        /// </summary>
        public void DeleteCrossLinks()
        {
            foreach (XmlNode roomNode in _uploadConfig.RoomDevices)
            {
                bool oldDeviceExistInNewConfig = false;
                string deviceID = roomNode.Attributes["id"].Value;

                foreach (XmlNode newRoomNode in _newConfig.RoomDevices)
                {
                    if (deviceID == newRoomNode.Attributes["id"].Value)
                    {
                        oldDeviceExistInNewConfig = true;
                        break;
                    }
                }

                if (!oldDeviceExistInNewConfig)
                {
                    // The old device is the controller in group 1 and the master the responder,
                    // mirroring CreateCrossLinks.
                    DeleteLink(roomNode.Attributes["id"].Value, 0x01, _device.Address.Address, TL_MASTER_RESPONDER_GROUP);
                }
            }

            foreach (XmlNode alertNode in _uploadConfig.Alerts)
            {
                bool oldDeviceExistInNewConfig = false;
                string deviceID = alertNode.Attributes["id"].Value;

                foreach (XmlNode newAlertNode in _newConfig.Alerts)
                {
                    if (deviceID == newAlertNode.Attributes["id"].Value)
                    {
                        oldDeviceExistInNewConfig = true;
                        break;
                    }
                }

                if (!oldDeviceExistInNewConfig)
                {
                    DeleteLink(deviceID, 0x01, _device.Address.Address, TL_MASTER_RESPONDER_GROUP);
                }
            }

        }

        /// <summary>
        /// Clears everything tied to the device: its own in-use records, every active device's
        /// records naming it, its scene memberships and both configuration files. Each device is
        /// synchronized after its records are removed.
        /// </summary>
        public void ResetAll()
        {
            //Delete all records
            foreach (DatabaseRecordInfo currrentRecord in _device.DatabaseManager.GetAllInUseRecords())
            {
                _device.DatabaseManager.DeleteRecord((GallalixDatabaseRecord)currrentRecord);
            }

            foreach (IGallalixDevice device in GallalixCore.IGallalixCore.ActiveDevices.Values)
            {
                // Removes the other half of each of the master's links from every active device.
                device.DatabaseManager.DeleteAllRecordsForAddress(_device.Address);
                SynchronizeDeviceDB(device);
            }

            //Delete all scene links
            foreach (Scene scene in SceneManager.Instance.GetAllScenes())
            {
                foreach (SceneMember member in scene.GetAllMembers())
                {
                    if (member.MemberAddress == _device.Address)
                    {
                        scene.RemoveMember(member.MemberID, true);
                    }
                }

            }

            // The master is synchronized after its records and scene memberships are gone.
            SynchronizeDeviceDB(_device);


            //Delete the configuration files
            string settingsFilePath = Common.GetSettingsFilePath(_device.Address.Address);
            string uploadFilePath = Common.GetUploadFilePath(_device.Address.Address);

            // Either file may be absent, for example when no save has happened yet.
            if (System.IO.File.Exists(settingsFilePath))
            {
                System.IO.File.Delete(settingsFilePath);
            }

            if (System.IO.File.Exists(uploadFilePath))
            {
                System.IO.File.Delete(uploadFilePath);
            }
        }

        #endregion
    }
}
