using System;
using System.Collections.Generic;

using ZennoNor.Gallalix;

using ZennoNor.Gallalix.Scripting;

using ZennoNor.TouchLinc;
using System.Xml;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    /// <summary>
    /// Simple class to facilitate TouchLinc XML file handling.
    /// </summary>
    public class TouchLincConfig
    {
        /// <summary>
        /// Written into the root's "version" attribute each time Create rebuilds the document, so
        /// every save stamps this value.
        /// </summary>
        private const string _version = "1.18";

        // Variables
        /// <summary>
        /// Main XML document that reflects the contents of the config file.
        /// </summary>
        private XmlDocument _xmlDoc = new XmlDocument();

        /// <summary>
        /// Path to the config file
        /// </summary>
        private string _filePath = string.Empty;

        /// <summary>
        /// TouchLinc gateway associated with this config
        /// </summary>
        private IGallalixDevice _touchLincGateway;

        /// <summary>
        /// HouseLinc gateway associated with this config
        /// </summary>
        private IGallalixDevice _houseLincGateway;

        /// <summary>
        /// Used to track XmlNodes, where key is the room id.
        /// Used primarily when devices are removed from a room and then later re-added,
        /// which is basically the same as re-ordering a device.  
        /// </summary>
        Dictionary<string, List<XmlNode>> _cachedRoomNodes = new Dictionary<string, List<XmlNode>>();


        /// <summary>
        /// Occurs after each successful save to the config file
        /// </summary>
        public event EventHandler OnSave;

        /// <summary>
        /// The document is loaded only when the file is already on disk. Otherwise it stays empty,
        /// and the list accessors return empty lists rather than null.
        /// </summary>
        public TouchLincConfig(string filePath, IGallalixDevice touchLincGateway, IGallalixDevice houseLincGateway)
        {
            _filePath = filePath;
            _touchLincGateway = touchLincGateway;
            _houseLincGateway = houseLincGateway;
            if (FileExists)
                Load();
        }

        /// <summary>
        /// Loads the config file into a new XML document.
        /// </summary>
        public void Load()
        {
            _xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities named in the file are not fetched while
            // loading.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.Load(_filePath);
        }

        /// <summary>
        /// Sets the groupId attribute on input node to an available value.  This can be used when adding
        /// new rooms, devices or scenes.
        /// </summary>
        /// <param name="node"></param>
        /// <returns>Assigned group id, or null (if none available)</returns>
        public byte? SetGroup(XmlNode node)
        { 
            // Takes the lowest free group id from 1 to 254. For example, with 1, 2 and 4 in use, 3
            // is assigned. Rooms, room devices and scenes share this one pool.
            for (int i = 1; i < 255; i++)
            {
                if (!GroupIdExists((byte)i))
                {
                    // AddAttribute appends, and the attribute collection replaces any existing
                    // attribute of the same name, so a groupId already on the node is overwritten.
                    AddAttribute(_xmlDoc,node, "groupId", i.ToString());
                    return (byte)i;
                }
            }
            // This throws and never returns null. Callers that check for null still get the
            // exception when all 254 ids are taken.
            throw new Exception("Cannot add more devices/rooms/scenes. Maximum capacity reached!");
        }

        /// <summary>
        /// Gets all devices in all rooms that have a group id specified.
        /// </summary>
        /// <param name="touchLinc"></param>
        /// <param name="includeRooms"></param>
        /// <returns></returns>
        public static Dictionary<int, TouchLincItem> GetAllItemsWithGroupId(IGallalixDevice touchLinc, bool includeRooms)
        {
            // This builds its own config from the settings file on disk. Unsaved edits in another
            // instance are not seen here.
            string filePath = Common.GetSettingsFilePath(touchLinc.Address);

            // Get the house linc, only used for naming.
            IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
            IGallalixDevice houseLinc = null;
            // The HouseLinc device is optional. If it cannot be found, the config is built without
            // a second gateway.
            try { houseLinc = gateway.GetGatewayDevice(); }
            catch { }

            TouchLincConfig config = new TouchLincConfig(filePath, touchLinc, houseLinc);

            // Key is group id
            Dictionary<int, TouchLincItem> items = new Dictionary<int, TouchLincItem>();

            // When no file exists, the result is an empty dictionary.
            if (config.FileExists)
            {
                foreach (XmlNode roomNode in config.Rooms)
                {
                    // Rooms
                    if (includeRooms && roomNode.Attributes["groupId"] != null)
                    {
                        TouchLincItem item = new TouchLincItem(roomNode);
                        // The first item seen for a group id wins. The scan order is room, then
                        // that room's devices, then scenes, so a duplicate id found later is
                        // dropped.
                        if (!items.ContainsKey((int)item.GroupId.Value))
                            items[(int)item.GroupId.Value] = item;
                    }

                    // Devices
                    foreach (XmlNode node in roomNode.ChildNodes)
                    {
                        if (node.Attributes["groupId"] != null)
                        {
                            TouchLincItem item = new TouchLincItem(node);
                            if (!items.ContainsKey((int)item.GroupId.Value))
                                items[(int)item.GroupId.Value] = item;
                        }
                    }
                }

                // Scenes
                foreach (XmlNode node in config.Scenes)
                {
                    if (node.Attributes["groupId"] != null)
                    {
                        TouchLincItem item = new TouchLincItem(node);
                        if (!items.ContainsKey((int)item.GroupId.Value))
                            items[(int)item.GroupId.Value] = item;
                    }
                }
            }

            return items;
        }

        #region Cameras
        /// <summary>
        /// Updates only the icon for the specified camera.
        /// </summary>
        /// <param name="cameraId"></param>
        /// <param name="icon"></param>
        public void UpdateCameraIcon(string cameraId, string icon)
        {
            var cameraXml = GetCamera(cameraId, false);
            if (cameraXml != null)
                cameraXml.SetAttribute("icon", icon);
        }

        public void SaveCamera(int cameraId, string icon)
        {
            var cameraXml = GetCamera(cameraId.ToString(), true);

            // Clears every attribute and child of the camera element, then restores "id". The
            // settings helper then rewrites the stored fields.
            cameraXml.RemoveAll();
            cameraXml.SetAttribute("id", cameraId.ToString());

            ZennoNor.Settings.ISettingNode xmlNode = new ZennoNor.Settings.XmlSettingNode(this, cameraXml);
            ZennoNor.Gallalix.Devices.Camera camera = ZennoNor.Gallalix.Devices.GenericDeviceManager.FindCamera(cameraId);
            // When the camera is unknown, the element is left with only its id. The icon is written
            // back only when a camera is found.
            if (camera != null)
            {
                ZennoNor.Gallalix.Devices.GenericDeviceSettingsHelper.SaveDevice(xmlNode, camera);
                // An empty or null icon leaves the element without an "icon" attribute.
                if(!string.IsNullOrEmpty(icon))
                    cameraXml.SetAttribute("icon", icon);
            }
        }

        public void UpdateCamera(int cameraId)
        {
            // Passing true creates the element if it is missing. In that case the element has no
            // icon and the read yields an empty string.
            var node = this.GetCamera(cameraId.ToString(), true);
            string icon = node != null ? node.GetAttribute("icon") : null;
            SaveCamera(cameraId, icon);
        }

        /// <summary>
        /// Gets the camera element based on the camera '@id' attribute.  If 'create' is true, and there 
        /// is not an existing camera, a new one will be created.
        /// </summary>
        /// <param name="cameraId"></param>
        /// <param name="create"></param>
        /// <returns></returns>
        public XmlElement GetCamera(string cameraId, bool create)
        {
            foreach (XmlElement node in GetCameras())
                if (node.GetAttribute("id") == cameraId)
                    return node;

            // A new camera element is appended under the first "cameras" element in the document.
            // GetCameras, called above, has already created that element if it was missing.
            if (create && this._xmlDoc != null)
            {
                XmlElement cameraXml = this._xmlDoc.CreateElement("camera");
                AddAttribute(_xmlDoc, cameraXml, "id", cameraId);
                this._xmlDoc.SelectSingleNode("//cameras").AppendChild(cameraXml);
                return cameraXml;
            }
            return null;
        }

        public void RemoveCamera(int cameraId)
        {
            if (_xmlDoc != null && _xmlDoc.DocumentElement != null)
            {
                // The id is an int, so it is formatted as digits and needs no quoting or escaping
                // in the XPath.
                string xpath = string.Format("//camera[@id='{0}']", cameraId);
                var nodes = _xmlDoc.SelectNodes(xpath);
                // All camera elements with this id are removed, both under "cameras" and inside
                // rooms, because "//" matches at any depth.
                foreach (XmlElement node in nodes)
                    node.ParentNode.RemoveChild(node);
            }
        }

        /// <summary>
        /// Removes the room camera XML node with matching cameraID value.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="cameraId"></param>
        public void RemoveRoomCamera(string roomId, string cameraId)
        {
            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
                foreach (XmlNode node in roomNode.ChildNodes)
                {
                    // Only the first matching camera in the room is removed.
                    if (node.Name == "camera" && node.Attributes["id"].Value == cameraId)
                    {
                        node.ParentNode.RemoveChild(node);
                        break;
                    }
                }
            }
        }

        public int GetCameraMaxId()
        {
            int max = 0;
            foreach (var node in GetCameras())
            {
                int id;
                // An id that does not parse is counted as 0, so it never raises the maximum. With
                // no cameras, the result is 0.
                int.TryParse(node.Attributes["id"].Value, out id);
                if (id > max)
                    max = id;
            }
            return max;
        }

        #endregion

        /// <summary>
        /// Decrement order values on elements that have *higher* order value.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="order"></param>
        private void ShiftRoomOrder(string roomId, int order)
        {
            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
                foreach (XmlNode node in roomNode.ChildNodes)
                {
                    int curOrder = int.Parse(node.Attributes["order"].Value);
                    if (curOrder > order)
                        node.Attributes["order"].Value = "" + (curOrder - 1);
                }
            }
        }

        /// <summary>
        /// Creates a new document and save it to the _filePath location.  Note: Existing document will be overwritten.
        /// </summary>
        public void Create()
        {
            // Builds a fresh document and copies each section from the current document as raw
            // inner XML. The current document stays in place until the final assignment, so Rooms,
            // Scenes and the other accessors here still read the old content.
            XmlElement childNode;
            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration("1.0", "utf-8", null);
            document.InsertBefore(declaration, document.DocumentElement);

            // Add 'touchlinc' node
            XmlElement element = document.CreateElement("touchlinc");
            // The existing name is kept across rebuilds. The default applies only when the current
            // document has no root name.
            string name = TouchLincName == null ? "My TouchLinc" : TouchLincName;
            AddAttribute(document, element, "name", name);
            AddAttribute(document, element, "version", _version);
            document.AppendChild(element);

            // 'gateway'
            childNode = document.CreateElement("gateway");

            // "gateway" and "gateway2" are written only when the matching device was given to the
            // constructor. They are not copied from the old document.
            if (_touchLincGateway != null)
            {
                AddAttribute(document, childNode, "id", _touchLincGateway.Address.Address);
                AddAttribute(document, childNode, "devcat", _touchLincGateway.DeviceInfo.Category);
                AddAttribute(document, childNode, "subcat", _touchLincGateway.DeviceInfo.SubCategory);
                element.AppendChild(childNode);
            }

            if (_houseLincGateway != null)
            {
                childNode = document.CreateElement("gateway2");
                AddAttribute(document, childNode, "id", _houseLincGateway.Address.Address);
                AddAttribute(document, childNode, "devcat", _houseLincGateway.DeviceInfo.Category);
                AddAttribute(document, childNode, "subcat", _houseLincGateway.DeviceInfo.SubCategory);
                element.AppendChild(childNode);
            }

            // 'rooms'
            childNode = document.CreateElement("rooms");
            element.AppendChild(childNode);
            if (Rooms != null && Rooms.Count > 0)
                childNode.InnerXml = Rooms[0].ParentNode.InnerXml;

            // 'scenes'
            childNode = document.CreateElement("scenes");
            element.AppendChild(childNode);
            if (Scenes != null && Scenes.Count > 0)
                childNode.InnerXml = Scenes[0].ParentNode.InnerXml;

            // 'devices'
            childNode = document.CreateElement("devices");
            element.AppendChild(childNode);
            if (Devices != null && Devices.Count > 0)
                childNode.InnerXml = Devices[0].ParentNode.InnerXml;
            else
                CreateDeviceElements();

            // 'events'
            childNode = document.CreateElement("events");
            element.AppendChild(childNode);
            if (Events != null && Events.Count > 0)
                childNode.InnerXml = Events[0].ParentNode.InnerXml;
            else
                CreateEventElements();

            // 'types'
            childNode = document.CreateElement("types");
            element.AppendChild(childNode);

            // Remove this line, if we add new element types...
            childNode.InnerXml = "<type id=\"2\" name=\"iolinc\" />";

            // alerts
            childNode = document.CreateElement("alerts");
            element.AppendChild(childNode);
            if (Alerts != null && Alerts.Count > 0)
                childNode.InnerXml = Alerts[0].ParentNode.InnerXml;

            // cameras
            childNode = document.CreateElement("cameras");
            element.AppendChild(childNode);
            var cameras = GetCameras();
            // GetCameras creates an empty "cameras" element in the old document if it has none.
            if (cameras.Length > 0)
                childNode.InnerXml = cameras[0].ParentNode.InnerXml;

            // Any XmlNode references taken before this call belong to the old document from here
            // on.
            _xmlDoc = document;
        }

        /// <summary>
        /// Runs through Rooms on HLGateway, then adds entries to TouchLinc xml file
        /// </summary>
        public void FillRoomsWithHouseLincInfo()
        {
            // Create, just in case ...
            Create();

            // Room ids are assigned as "1", "2" and so on in the order the HouseLinc rooms are
            // listed. Any room already under one of these ids is added again with the same id.
            int i = 0;

            foreach (KeyValuePair<string, List<IGallalixDevice>> kp in Common.RoomWithDevices)
            {
                i++;
                string roomId = i + "";

                // look for file and give icon based on room name, or use generic if no file matching name exists
                string icon = ZennoNor.TouchLinc.TouchLincIcons.RoomIcon.GetIconFileFromName(kp.Key);
                string roomName = Common.InsertLineBreaks(kp.Key);

               
                /// Add the room as an element of the parent Rooms node in the file doc.  Repeat for each room. 
                /// Values added here are from HouseLinc gateway file
                AddRoom(roomId, null, roomName, icon, i);
			
                // for each device, add it as an element of the parent Room node in the Rooms element of the file
                int j = 0;
                foreach (IGallalixDevice d in kp.Value)
                {
                    // Device order within each room starts at 1. Each device gets the next free
                    // group id, and the TouchLinc channel for that id is named after the device.
                    AddRoomDevice(roomId, d.Address.Address, ButtonAttribute.Toggle, d.DisplayName, null, null, ++j, null, 0);
                }
            }
            CreateDeviceElements();

            // Save runs PurgeUnusedItems and Create again before writing.
            Save();
        }

        /// <summary>
        /// Adds an element that corresponds to each event that has been added to rooms.  
        /// </summary>
        public void CreateEventElements()
        {
            foreach (XmlNode n in Rooms)
            {
                string roomId = n.Attributes["id"].Value;
                var eventNodes = GetRoomEvents(roomId);

                foreach(XmlNode ev in eventNodes)
                {
                    string eventId = ev.Attributes["id"].Value; //Ids are already proper XML format
			
			        // Event ids must be numeric, or uint.Parse throws. Events whose script no
			        // longer exists are skipped.
			        uint id = uint.Parse(eventId);
			        Script se = ScriptManager.Instance.GetScript(id);
			        if(se != null)
				        SaveEvent(eventId, se.Name, TouchLincIcons.GENERIC_ICON_NAME);
		        }
            }
        }

        /// <summary>
        /// Adds an element that corresponds to each device that has been added to rooms, named after
        /// the active device.
        /// </summary>
        public void CreateDeviceElements()
        {
            foreach (XmlNode n in RoomDevices)
            {
                string address = n.Attributes["id"].Value;

                // The computed type is not used here. SaveDevice works out the type again when it
                // adds a device.
                TouchLincConfig.ElementType type = GetElementType(address);

                IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(address);
                if (device != null)
                {
                    // Only devices that the core still reports as active get a top-level entry.
                    // The responder group 0 means the entry is looked up by id alone.
                    this.SaveDevice(address,
                        TouchLincIcons.DeviceIcon.GetIconFileFromName(device.DisplayName),
                        device.DisplayName,
                        0);
                }
            }
        }

        /// <summary>
        /// Does a general check to see if this device should be classified as a specal TouchLinc element type
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public TouchLincConfig.ElementType GetElementType(GallalixAddress id)
        {
            // The InsteonAddress parameter also receives string ids from SaveDevice, through a
            // conversion defined on that type.
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(id);
            if (Common.IsIOLincDevice(device))
                return TouchLincConfig.ElementType.IOLinc;
            return TouchLincConfig.ElementType.None;
        }

       /// <summary>
        /// Removes rooms/sceens/devices/events that are no longer in the HouseLinc network. 
        /// </summary>
        public void PurgeUnusedItems()
        {
            // Remove devices from config, if they do not come back from GetActiveDevice.
            foreach (XmlNode n in Devices)
            {
                string id = n.Attributes["id"].Value;
                if (GallalixCore.IGallalixCore.GetActiveDevice(id) == null)
                {
                    n.ParentNode.RemoveChild(n);
                    continue;
                }
                // Just check to see if device 
                IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(id);
                // IOLinc devices always end up with type 2, whether or not the attribute was
                // present before.
                if (device != null && Common.IsIOLincDevice(device))
                {
                    //type is set to declare IOLinc.
                    if (n.Attributes["type"] == null)
                        AddAttribute(_xmlDoc, n, "type", ((int)ElementType.IOLinc).ToString());
                    else
                        n.Attributes["type"].Value = ((int)ElementType.IOLinc).ToString();
                }
            }

            // Remove events from config, if their script no longer exists.
            foreach (XmlNode e in Events)
            {
                string id = e.Attributes["id"].Value;
                // Event and scene ids must parse as uint, or this method throws.
                if (Common.GetScript(uint.Parse(id)) == null)
                {
                    e.ParentNode.RemoveChild(e);
                }
            }

            // Remove scenes from config, if the scene no longer exists.
            foreach (XmlNode s in Scenes)
            {
                string id = s.Attributes["id"].Value;
                if (SceneManager.Instance.GetScene(uint.Parse(id)) == null)
                {
                    s.ParentNode.RemoveChild(s);
                }
            }
		
            // Remove all rooms/scenes/devices/events elements that do not exist anymore.
            foreach (XmlNode r in Rooms)
            {
                foreach (XmlNode rChild in r.ChildNodes)
                {
                    if (rChild.Name == "device")
                    {
                        string id = rChild.Attributes["id"].Value;
                        // Device references are matched by id alone. Any remaining top-level entry
                        // with that id keeps every responder-group variant in the room.
                        XmlNode node = GetXmlNodeByDeviceId(id);
                        if (node == null)
                            rChild.ParentNode.RemoveChild(rChild);
                    }
                    else if (rChild.Name == "event")
                    {
                        string id = rChild.Attributes["id"].Value;
                        XmlNode eventNode = GetEvent(id);
                        if (eventNode == null)
                            rChild.ParentNode.RemoveChild(rChild);
                    }
                    else if (rChild.Name == "scene")
                    {
                        string id = rChild.Attributes["id"].Value;
                        XmlNode sceneNode = GetScene(id);
                        if (sceneNode == null)
                            rChild.ParentNode.RemoveChild(rChild);
                    }
                }
            }

            // Remove all scene elements, if not in use anymore.
            foreach (XmlNode s in Scenes)
            {
                string id = s.Attributes["id"].Value;
                if (!SceneInUse(id))
                    s.ParentNode.RemoveChild(s);
            }

            // Remove all device elements, if not in use anymore.
            foreach (XmlNode d in Devices)
            {
                string id = d.Attributes["id"].Value;
                if (!DeviceInUse(id))
                    d.ParentNode.RemoveChild(d);
            }

            // Remove all event elements, if not in use anymore.
            foreach (XmlNode e in Events)
            {
                string id = e.Attributes["id"].Value;
                if (!EventInUse(id))
                    e.ParentNode.RemoveChild(e);
            }

            // Remove any cameras that are no longer present.
            foreach (XmlElement cameraXml in GetCameras())
            {
                int cameraId;
                if (int.TryParse(cameraXml.GetAttribute("id"), out cameraId))
                {
                    if (ZennoNor.Gallalix.Devices.GenericDeviceManager.FindCamera(cameraId) == null)
                        this.RemoveCamera(cameraId);
                    else
                    {
                        // Camera exists, but no room is assigned to it.
                        if (_xmlDoc.SelectNodes(string.Format("//room/camera[@id=\"{0}\"]", cameraId)).Count == 0)
                            this.RemoveCamera(cameraId);
                    }
                }
            }


            // Remove any camera references from rooms that are no longer talked about in the cameras node.
            foreach (XmlElement roomCameraXml in _xmlDoc.SelectNodes("//room/camera"))
            {
                // This clears room references left behind by the camera removal above, and room
                // references to cameras that never had a top-level entry.
                if (_xmlDoc.SelectSingleNode(string.Format("//cameras/camera[@id=\"{0}\"]", roomCameraXml.GetAttribute("id"))) == null)
                    roomCameraXml.ParentNode.RemoveChild(roomCameraXml);
            }
        }

        /// <summary>
        /// Saves the TouchLinc xml config file at the specified file path.  If successful,
        /// also fires OnSave event.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool Save(string filePath)
        {
            // A null or empty path writes nothing and returns false, and the purge and rebuild do
            // not run.
            if (!string.IsNullOrEmpty(filePath))
            {
                // Purge document of unused items.
                PurgeUnusedItems();

                // Create the document (just in case)
                this.Create();

                // The lock covers only the write and the event. The purge and rebuild above run
                // outside it.
                lock (this)
                {
                    this._xmlDoc.Save(filePath);
                    // OnSave is raised on the calling thread, inside the lock, after the file has
                    // been written.
                    if (OnSave != null)
                        OnSave(this, EventArgs.Empty);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves current instance to the file used during construction.
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            if (!string.IsNullOrEmpty(_filePath))
                return Save(_filePath);
            return false;
        }

        /// <summary>
        /// Get a reference of the 2nd gateway node.
        /// Useful when there is a need to know the address of HouseLinc while writing
        /// other XML elements.
        /// </summary>
        public XmlNode GetGateway2()
        {
            XmlNode dnode = _xmlDoc.SelectSingleNode("//touchlinc/gateway2");
            return dnode;
        }
    

        public void Clear()
        {
            // This also removes the root element, so members that select "//touchlinc" or append
            // under "rooms" have nothing to work on until Load or Create runs.
            _xmlDoc.RemoveAll();
        }

        //----- Properties ------//
        public string TouchLincName
        {
            get
            {
                if (_xmlDoc != null)
                {
                    XmlNode node = _xmlDoc.SelectSingleNode("//touchlinc");
                    if (node != null)
                    {
                        XmlAttribute attr = node.Attributes["name"];
                        if (attr != null)
                            return attr.Value;
                    }
                }
                return null;
            }
            set
            {
                // This needs an existing root with a "name" attribute and throws otherwise.
                _xmlDoc.SelectSingleNode("//touchlinc").Attributes["name"].Value = value;
            }
        }

        public string Version
        {
            get
            {
                return _xmlDoc.SelectSingleNode("//touchlinc").Attributes["version"].Value;
            }
            set
            {
                _xmlDoc.SelectSingleNode("//touchlinc").Attributes["version"].Value = value;
            }
        }

        public bool FileExists
        {
            get
            {
                return System.IO.File.Exists(_filePath);
            }
        }

        /// <summary>
        /// Group ids that do not parse as a byte are ignored. Only rooms, the direct children of
        /// rooms, and scenes are checked. Top-level devices and events are not.
        /// </summary>
        public bool GroupIdExists(byte groupId)
        {
            byte gid;
            foreach (XmlNode rnode in Rooms)
            {
                if (rnode.Attributes["groupId"] != null && byte.TryParse(rnode.Attributes["groupId"].Value, out gid) && gid == groupId)
                    return true;

                // Check room device's group id value as well...
                foreach (XmlNode node in rnode.ChildNodes)
                {
                    if (node.Attributes["groupId"] != null)
                    {
                        if (byte.TryParse(node.Attributes["groupId"].Value, out gid) && gid == groupId)
                            return true;
                    }

                }
            }
            foreach (XmlNode node in Scenes)
            {
                if (node.Attributes["groupId"] != null && byte.TryParse(node.Attributes["groupId"].Value, out gid) && gid == groupId)
                    return true;
            }
            return false;
        }

        public bool HasMoreGroups()
        {
            // This repeats the SetGroup scan without assigning anything. The result is true while
            // at least one id from 1 to 254 is free.
            for (int i = 1; i < 255; i++)
            {
                if (!GroupIdExists((byte)i))
                    return true;
            }
            return false;
        }

        public bool SceneInUse(string sceneId)
        {
            if (Rooms != null)
            {
                foreach (XmlNode node in Rooms)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "scene" && childNode.Attributes["id"].Value == sceneId)
                            return true;
                    }
                }
            }
            return false;
        }

        public bool DeviceInUse(string deviceId)
        {
            if (Rooms != null)
            {
                foreach (XmlNode node in Rooms)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "device" && childNode.Attributes["id"].Value == deviceId)
                            return true;
                    }
                }
            }
            return false;
        }

        public bool EventInUse(string eventId)
        {
            if (Rooms != null)
            {
                foreach (XmlNode node in Rooms)
                {
                    foreach (XmlNode childNode in node.ChildNodes)
                    {
                        if (childNode.Name == "event" && childNode.Attributes["id"].Value == eventId)
                            return true;
                    }
                }
            }
            return false;
        }

        private XmlElement[] GetCameras()
        {
            List<XmlElement> cameras = new List<XmlElement>();
            if (_xmlDoc != null && _xmlDoc.DocumentElement != null)
            {
                XmlNode camerasXml = _xmlDoc.SelectSingleNode("//cameras");
                if (camerasXml == null)
                {
                    camerasXml = this._xmlDoc.CreateElement("cameras");
                    this._xmlDoc.DocumentElement.AppendChild(camerasXml);
                }
                foreach (XmlElement node in camerasXml.SelectNodes("camera"))
                    cameras.Add(node);
            }
            return cameras.ToArray();
        }
        

        /// <summary>
        /// Accessor for 'alerts'.
        /// </summary>
        public XmlNodeList Alerts
        {
            get
            {
                if (_xmlDoc != null)
                {
                    // When there are no alerts, each call appends another empty "alerts" element
                    // under the root and returns its empty child list. With no root element, the
                    // result is null.
                    XmlNodeList list = _xmlDoc.SelectNodes("//alerts/alert");
                    if (list == null || list.Count == 0)
                    {
                        XmlNode node = _xmlDoc.CreateElement("alerts");
                        if (_xmlDoc.DocumentElement != null)
                            return _xmlDoc.DocumentElement.AppendChild(node).ChildNodes;
                        return null;
                    }
                    return list;
                }
                return null;
            }
        }

        public List<XmlNode> GetUniqueAlerts()
        {
            // Keeps the first alert for each id, in document order. Later alerts with the same id
            // but a different cmd1 are dropped.
            List<XmlNode> nodes = new List<XmlNode>();
            List<string> ids = new List<string>();
            foreach (XmlNode n in Alerts)
            {
                string id = n.Attributes["id"].Value;
                if (!ids.Contains(id))
                {
                    ids.Add(id);
                    nodes.Add(n);
                }
            }
            return nodes;

        }

        /// <summary>
        /// Accessor for //rooms/room
        /// </summary>
        public XmlNodeList Rooms
        {
            get
            {
                if (_xmlDoc != null)
                    return _xmlDoc.SelectNodes("//rooms/room");
                return null;
            }
        }

        /// <summary>
        /// Accessor for //rooms/room/device
        /// </summary>
        public XmlNodeList RoomDevices
        {
            get
            {
                if (_xmlDoc != null)
                    return _xmlDoc.SelectNodes("//rooms/room/device");
                return null;
            }
        }

        /// <summary>
        /// Accessor for //scenes
        /// </summary>
        public XmlNodeList Scenes
        {
            get
            {
                if (_xmlDoc != null)
                    return _xmlDoc.SelectNodes("//scenes/scene");
                return null;
            }
        }

        /// <summary>
        /// Accessor for events
        /// </summary>
        public XmlNodeList Events
        {
            get
            {
                if (_xmlDoc != null)
                    return _xmlDoc.SelectNodes("//events/event");
                return null;
            }
        }

        /// <summary>
        /// Accessor for //devices
        /// </summary>
        public XmlNodeList Devices
        {
            get
            {
                if (_xmlDoc != null)
                    return _xmlDoc.SelectNodes("//devices/device");
                return null;
            }
        }

        // Methods

        /// <summary>
        /// Returns 'room' node with matching id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public XmlNode GetRoom(string id)
        {
            if (Rooms == null)
                return null;

            foreach (XmlNode node in Rooms)
            {
                if (node.Attributes["id"].Value == id)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Returns a TouchLincRoom object for specified element
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ZennoNor.TouchLinc.TouchLincRoom Room(string id)
        {
            XmlNode roomNode = GetRoom(id);
            if (roomNode != null)
                return new ZennoNor.TouchLinc.TouchLincRoom(roomNode);

            return null;
        }

        public ZennoNor.TouchLinc.TouchLincDevice Device(string id)
        {
            XmlNode deviceNode = GetXmlNodeByDeviceId(id);
            if (deviceNode != null)
                return new ZennoNor.TouchLinc.TouchLincDevice(deviceNode);
            return null;
        }

        public ZennoNor.TouchLinc.TouchLincEvent Event(string id)
        {
            XmlNode eventNode = GetEvent(id);
            if (eventNode != null)
                return new ZennoNor.TouchLinc.TouchLincEvent(eventNode);
            return null;
        }

        /// <summary>
        /// This method uses GetRoomDevice to get an Xml Node and then returns a TouchLincDevice
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public ZennoNor.TouchLinc.TouchLincDevice GetRoomDevice2(string roomId, string deviceId)
        {
            // The result is null when no top-level device has this id. If the room also holds the
            // device, the attribute copies below then throw.
            ZennoNor.TouchLinc.TouchLincDevice device = Device(deviceId);

            XmlNode node = GetRoomDevice(roomId, deviceId);
            if (node != null)
            {
                if (node.Attributes["groupId"] != null)
                    device.GroupId = node.Attributes["groupId"].Value;
                if (node.Attributes["responderGroupId"] != null)
                    device.ResponderGroupId = node.Attributes["responderGroupId"].Value;

                if (node.Attributes["rampRate"] != null)
                    device.RampRate = node.Attributes["rampRate"].Value;
                
                if (node.Attributes["onlevel"] != null)
                    device.OnLevel = node.Attributes["onlevel"].Value;                
            }

            return device;
        }

        /// <summary>
        /// This method uses GetRoomDevice to get an Xml Node and then returns a TouchLincDevice
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public ZennoNor.TouchLinc.TouchLincDevice GetRoomDevice2(string roomId, string deviceId, int responderGroupId)
        {
            // 0 means no responder group. The lookup then falls back to the first entry matching
            // the id alone.
            if (responderGroupId == 0)
                return GetRoomDevice2(roomId, deviceId);
            
            ZennoNor.TouchLinc.TouchLincDevice device = null;


            if (this._xmlDoc != null)
            {
                string xpath = string.Format("//room[@id='{0}']/device[@id='{1}' and @responderGroupId='{2}']", roomId, deviceId, responderGroupId);
                // Attributes that are missing or empty come back as null through Nullify.
                // ResponderGroupId is copied as is.
                XmlElement deviceXml = this._xmlDoc.DocumentElement.SelectSingleNode(xpath) as XmlElement;
                if (deviceXml != null)
                {
                    device = new ZennoNor.TouchLinc.TouchLincDevice();
                    device.Id = deviceXml.GetAttribute("id");
                    device.GroupId = Nullify(deviceXml.GetAttribute("groupId"));
                    device.ResponderGroupId = deviceXml.GetAttribute("responderGroupId");
                    device.RampRate = Nullify(deviceXml.GetAttribute("rampRate"));
                    device.OnLevel = Nullify(deviceXml.GetAttribute("onlevel"));
                }
            }
            return device;
        }

        private static string Nullify(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            return value;
        }

        /// <summary>
        /// Returns the items (devices, events, cameras, scenes) of the specified room.
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public List<TouchLincItem> GetRoomItems(string roomId)
        {
            List<ZennoNor.TouchLinc.TouchLincItem> items = new List<ZennoNor.TouchLinc.TouchLincItem>();

            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
                /// Iterate room's child nodes (scenes/devices). The idea here is to create an
                /// object that contains the info specified by the TouchLinc file, but that
                /// also contains device/scene specific info such as icon.  The purpose
                /// is simply to have all the necessary info contained within one model
                /// for the entire file as a whole.  Making the 'items' list is also useful for comparing
                /// to the devices/scenes that HouseLinc knows about.  We dont want to handle those ones,
                /// only the ones that TouchLinc knows about (as specified by the config file).
                /// 
                foreach (XmlNode node in roomNode.ChildNodes)
                {
                    TouchLincItem item = new TouchLincItem();
                    item.Node = node;
                    // Every room child must carry an "id" attribute, or this throws.
                    item.Id = node.Attributes["id"].Value;
                    if (node.Attributes["name"] != null)
                        item.Name = node.Attributes["name"].Value;
                    if (node.Attributes["order"] != null)
                        item.Order = int.Parse(node.Attributes["order"].Value);
                    if (node.Attributes["btn"] != null)
                        item.Btn = node.Attributes["btn"].Value;
                    if (node.Attributes["groupId"] != null)
                        item.GroupId = byte.Parse(node.Attributes["groupId"].Value);
                    
                    XmlNode n = null;
                    if (node.Name == "device")
                    {
                        item.ItemType = ZennoNor.TouchLinc.TouchLincItemType.Device;
                        int responderGroupId = 0;
                        // A missing or non-numeric responderGroupId gives 0, which matches the
                        // first top-level device with this id.
                        int.TryParse(node.Attributes["responderGroupId"] != null ? node.Attributes["responderGroupId"].Value : null, out responderGroupId);
                        n = GetXmlNodeByDeviceId(item.Id, responderGroupId);
                    }
                    else if (node.Name == "event")
                    {
                        item.ItemType = ZennoNor.TouchLinc.TouchLincItemType.Event;
                        n = GetEvent(item.Id);
                    }
                    else if (node.Name == "camera")
                    {
                        item.ItemType = ZennoNor.TouchLinc.TouchLincItemType.Camera;
                        n = GetCamera(item.Id, false);
                    }
                    else if (node.Name == "scene")
                    {
                        item.ItemType = ZennoNor.TouchLinc.TouchLincItemType.Scene;
                        n = GetScene(item.Id);
                    }
                    else
                        continue;

                    // A room child whose top-level entry is missing is left out of the result.
                    // Names and group ids set on the room child take precedence over the top-level
                    // entry.
                    if (n != null)
                    {
                        if (item.Name == null && n.Attributes["name"] != null)
                            item.Name = n.Attributes["name"].Value;
                        if (n.Attributes["icon"] != null)
                            item.Icon = n.Attributes["icon"].Value;
                        if (item.GroupId == null && n.Attributes["groupId"] != null)
                            item.GroupId = byte.Parse(n.Attributes["groupId"].Value);
                        items.Add(item); // add only if its capable of having an icon
                    }
                }
            }
            return items;
        }

        /// <summary>
        /// Returns 'device' node with matching roomId and deviceId
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public XmlNode GetRoomDevice(string roomId, string deviceId)
        {
            // Returns null when the file is not on disk, even if the in-memory document holds the
            // room.
            if (FileExists)
            {
                XmlNode room = GetRoom(roomId);
                if (room != null)
                {
                    foreach (XmlNode node in room.ChildNodes)
                    {
                        // Device ids are compared ignoring case here. The other lookups compare
                        // ids exactly.
                        if (node.Name == "device" && node.Attributes["id"].Value.Equals(deviceId, System.StringComparison.OrdinalIgnoreCase))
                            return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns 'device' node with matching roomId and deviceId
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public XmlNode GetRoomDevice(string roomId, string deviceId, int responderGroupId)
        {
            if (responderGroupId == 0)
                return GetRoomDevice(roomId, deviceId);

            if (_xmlDoc == null )
                return null;

            // Ids are placed inside single quotes as given, so an id containing a quote breaks the
            // XPath.
            string xpath = string.Format("//room[@id='{0}']/device[@id='{1}' and @responderGroupId='{2}']", 
                roomId, deviceId, responderGroupId);
            return _xmlDoc.SelectSingleNode(xpath);
        }
       

        /// <summary>
        /// Returns List of 'device' nodes with matching roomId.
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public List<XmlNode> GetRoomDevices(string roomId)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            if (FileExists)
            {
                XmlNode room = GetRoom(roomId);
                if (room != null)
                {
                    foreach (XmlNode node in room.ChildNodes)
                    {
                        if (node.Name == "device")
                        {
                            nodes.Add(node);
                        }
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Returns List of 'device' nodes with matching roomId and deviceId
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public ButtonAttribute[] GetRoomDeviceButtons(string roomId, string deviceId)
        {
            List<ButtonAttribute> buttons = new List<ButtonAttribute>();
            List<XmlNode> nodes = GetRoomDevices(roomId);
            foreach (XmlNode node in nodes)
            {
                if (node.Attributes["id"].Value == deviceId)
                {
                    // A missing "btn" means Toggle. A value other than "1" or "2" adds nothing for
                    // that node.
                    if (node.Attributes["btn"] == null)
                        buttons.Add(ButtonAttribute.Toggle);
                    else if (node.Attributes["btn"].Value == ((int)ButtonAttribute.OnOnly).ToString())
                        buttons.Add(ButtonAttribute.OnOnly);
                    else if (node.Attributes["btn"].Value == ((int)ButtonAttribute.OffOnly).ToString())
                        buttons.Add(ButtonAttribute.OffOnly);
                }
            }
            return buttons.ToArray();
        }

        /// <summary>
        /// Returns node from specified room with matching order attributte.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public XmlNode GetRoomItem(string roomId, int order)
        {
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                foreach (XmlNode node in room.ChildNodes)
                {
                    // Every child must carry an "order" attribute, or this throws. The first child
                    // with that order is returned.
                    if (node.Attributes["order"].Value == ("" + order))
                    {
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the matching 'room' node with specified values.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="groupId"></param>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        /// <param name="order"></param>
        public void SaveRoom(string roomId, byte? groupId, string name, string icon, byte order)
        {
            XmlNode roomNode = GetRoom(roomId);
            if (roomNode == null)
            {
                AddRoom(roomId, groupId, name, icon, order);
            }
            else
            {
                if (groupId != null)
                    AddAttribute(_xmlDoc, roomNode, "groupId", groupId.Value.ToString());

                // An existing room must already have name, icon and order attributes. Unlike
                // AddRoom, the name is written without line breaks being inserted.
                roomNode.Attributes["name"].Value = name;
                roomNode.Attributes["icon"].Value = icon;
                roomNode.Attributes["order"].Value = "" + order;
            }
        }

        public ZennoNor.TouchLinc.TouchLincRoom AddRoom(string roomId, byte? groupId, string name, string icon, int order)
        {
            XmlElement roomNode = _xmlDoc.CreateElement("room");
            AddAttribute(_xmlDoc, roomNode, "id", roomId);
            // With no group id given, a free one is taken from the shared pool.
            if (groupId == null)
                SetGroup(roomNode);
            else
                AddAttribute(_xmlDoc, roomNode, "groupId", "" + groupId);
            AddAttribute(_xmlDoc, roomNode, "name", Common.InsertLineBreaks(name));
            AddAttribute(_xmlDoc, roomNode, "icon", icon);
            AddAttribute(_xmlDoc, roomNode, "order", "" + order);

            // Throws when the document has no "rooms" element.
            _xmlDoc.SelectSingleNode("//rooms").AppendChild(roomNode);
            return new ZennoNor.TouchLinc.TouchLincRoom(roomNode);
        }

        public bool AddRoomScene(string roomId, string sceneId, string name, ButtonAttribute? btn, int order)
        {
            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
                XmlNode sceneNode = GetRoomScene(roomId, sceneId);

                if (sceneNode == null)
                {
                    // A scene removed by CacheRoomNodes is restored with its old attributes, and
                    // the values below override them.
                    sceneNode = GetCachedRoomNode(roomId, "scene", sceneId);
                    if (sceneNode == null)
                    {
                        sceneNode = _xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "scene", string.Empty);
                    }
                    else
                    {
                        // Importing copies a cached node from a document that Load or Create has
                        // since replaced. If import fails, the original node is appended as it is.
                        try { sceneNode = _xmlDoc.ImportNode(sceneNode, true);  }
                        catch {}
                    }
                    roomNode.AppendChild(sceneNode);
                }

                AddAttribute(_xmlDoc, sceneNode, "id", sceneId);
                if (name != null)
                    AddAttribute(_xmlDoc, sceneNode, "name", Common.InsertLineBreaks(name));
                if (btn != null)
                    AddAttribute(_xmlDoc, sceneNode, "btn", ((int)btn).ToString());
                AddAttribute(_xmlDoc, sceneNode, "order", "" + order);
                // This writes the whole file, which also runs PurgeUnusedItems and rebuilds the
                // document.
                Save();	//persist new values so we don't lose settings if a device is removed via admin tool
            }
            else
            {
                throw new Exception("AddRoomScene: TouchLinc config file has no room id of : " + roomId);
            }
            return true;
        }

        /// <summary>
        /// Adds a device corresponding to specified params to device matching roomId 
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="deviceId"></param>
        /// <param name="btn"></param>
        /// <param name="name"></param>
        /// <param name="onLevel"></param>
        /// <param name="rampRate"></param>
        /// <param name="order"></param>
        public void AddRoomDevice(string roomId, string deviceId, ButtonAttribute? btn, string name, string onLevel, string rampRate, int order, byte? groupId, int responderGroupId)
        {
            XmlNode roomNode = GetRoom(roomId);


            if (roomNode != null)
            {
                XmlNode deviceNode = GetRoomDevice(roomId, deviceId, responderGroupId);

                if (deviceNode == null)
                {
                    // Check to see if there is a cached room node first...
                    deviceNode = GetCachedRoomNode(roomId, "device", deviceId, responderGroupId);
                    if (deviceNode == null)
                    {
                        deviceNode = _xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "device", string.Empty);
                    }
                    else
                    {
                        try { deviceNode = _xmlDoc.ImportNode(deviceNode, true); }
                        catch { }
                    }
                    roomNode.AppendChild(deviceNode);
                }

                // If deviceNode has group id in xml, preserve it...
                byte parsedGroupId;
                // A valid groupId already on the node, whether existing or restored from the
                // cache, wins over the groupId argument.
                if (deviceNode.Attributes["groupId"] != null)
                {
                    parsedGroupId = 0;
                    if (byte.TryParse(deviceNode.Attributes["groupId"].Value, out parsedGroupId))
                        groupId = parsedGroupId;
                }

                AddAttribute(_xmlDoc, deviceNode, "id", deviceId);
                if (btn != null)
                    AddAttribute(_xmlDoc, deviceNode, "btn", ((int)btn).ToString());
                AddAttribute(_xmlDoc, deviceNode, "name", Common.InsertLineBreaks(name));
                AddAttribute(_xmlDoc, deviceNode, "order", "" + order);

                byte gid = 0;
                if (groupId == null)
                {
                    // SetGroup throws when no id is free, so a null result never occurs here.
                    byte? x = SetGroup(deviceNode);
                    if (x != null)
                        gid = x.Value;
                }
                else
                {
                    gid = groupId.Value;
                    AddAttribute(_xmlDoc, deviceNode, "groupId", "" + groupId);
                }

                // The TouchLinc channel with the device's group id is renamed, with line breaks
                // turned into spaces. A null name throws at this point, after the attributes above
                // are written.
                if (_touchLincGateway != null)
                {
                    IGallalixChannel channel = _touchLincGateway.GetChannel(gid);
                    if (channel != null)
                        channel.UserName = name.Replace("\n", " ") + " (device)";
                }

                if (onLevel != null)
                    AddAttribute(_xmlDoc, deviceNode, "onlevel", onLevel);
                if (rampRate != null)
                    AddAttribute(_xmlDoc, deviceNode, "rampRate", rampRate);
                // 0 means no responder group, so no attribute is written. A previous value on a
                // reused node stays.
                if (responderGroupId != 0)
                    AddAttribute(_xmlDoc, deviceNode, "responderGroupId", responderGroupId.ToString());  
            }

        }

        
        /// <summary>
        /// Removes a room that corresponds to the specified room Id
        /// </summary>
        /// <param name="roomId"></param>
        public void RemoveRoom(string roomId)
        {
            foreach (XmlNode node in Rooms)
            {
                if (node.Attributes["id"].Value == roomId)
                {
                    byte groupId = 0;

                    // Just reset all the channel names for devices in the room.  This allows better
                    // tracking since most channels are sequentially ordered, the other option here would be to
                    // not add channels in any particular order.
                    if (_touchLincGateway != null)
                    {
                        foreach (XmlNode deviceNode in node.ChildNodes)
                        {
                            if (deviceNode.Attributes["groupId"] != null)
                            {
                                if (byte.TryParse(deviceNode.Attributes["groupId"].Value, out groupId))
                                {
                                    IGallalixChannel channel = _touchLincGateway.GetChannel(groupId);
                                    if (channel != null)
                                        channel.UserName = string.Empty;
                                }
                            }
                        }
                        // Rid any channel info for room too...
                        if (node.Attributes["groupId"] != null)
                        {
                            if (byte.TryParse(node.Attributes["groupId"].Value, out groupId))
                            {
                                IGallalixChannel channel = _touchLincGateway.GetChannel(groupId);
                                if (channel != null)
                                    channel.UserName = string.Empty;
                            }
                        }
                    }
                    node.ParentNode.RemoveChild(node);
                    break;
                }
            }

        }

        /// <summary>
        /// Removes scene that corresponds to the specified scene Id
        /// </summary>
        /// <param name="sceneId"></param>
        public void RemoveScene(string sceneId)
        {
            foreach (XmlNode node in Scenes)
            {
                if (node.Attributes["id"].Value == sceneId)
                {
                    node.ParentNode.RemoveChild(node);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns 'scene' node with matching id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public XmlNode GetScene(string id)
        {
            if (Scenes == null)
                return null;

            foreach (XmlNode node in Scenes)
            {
                if (node.Attributes["id"].Value == id)
                    return node;
            }
            return null;
        }

        public string[] GetSceneRooms(string sceneId)
        {
            List<string> rooms = new List<string>();

            foreach (XmlNode node in Rooms)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    if (childNode.Name == "scene" && childNode.Attributes["id"].Value == sceneId)
                        rooms.Add(node.Attributes["name"].Value);
                }
            }

            return rooms.ToArray();
        }

        public void ClearScenes()
        {
            XmlNode n = _xmlDoc.SelectSingleNode("//scenes");
            if (n != null)
                n.RemoveAll();
        }

        public void ClearRoomScenes(string roomId)
        {
            XmlNode node = GetRoom(roomId);
            XmlNodeList children = GetRoom(roomId).ChildNodes;
            for (int i = 0; i < children.Count; i++)
            {
                XmlNode n = children[i];
                if (n.Name == "scene")
                {
                    node.RemoveChild(n);
                    i--;
                }
            }
        }

        public void ClearAllRoomScenes()
        {
            foreach (XmlNode node in Rooms)
            {
                string roomId = node.Attributes["id"].Value;
                ClearRoomScenes(roomId);
            }
        }

        /// <summary>
        /// Saves specified device info.  Performs an "Add" if the Device does not have an element already in
        /// the config file.  Performs an "Update" if it does have an existing element.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="icon"></param>
        /// <param name="name"></param>
        public void SaveDevice(string id, string icon, string name, int responderGroupId)
        {
            // Filter by active device...
            IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(id);
            if (device == null)
                return;

            if (GetXmlNodeByDeviceId(id, responderGroupId) == null)
            {
                // The indexer yields null when there is no "devices" element. One is then appended
                // under the root, which follows the XML declaration.
                XmlNode devicesNode = _xmlDoc.GetElementsByTagName("devices")[0];
                if (devicesNode == null)
                {
                    devicesNode = _xmlDoc.CreateNode(XmlNodeType.Element, "devices", "");
                    _xmlDoc.FirstChild.NextSibling.AppendChild(devicesNode);
                }

                XmlNode deviceNode = _xmlDoc.CreateElement("device");

                // Only recognised special types get a "type" attribute. Ordinary devices have
                // none.
                ElementType eType = GetElementType(id);
                if (eType != ElementType.None)
                {
                    //Add a type here for TouchLinc compatibility.  We should not be using this tag for anything else
                    AddAttribute(_xmlDoc, deviceNode, "type", ((int)eType).ToString());
                }

                AddAttribute(_xmlDoc, deviceNode, "id", id);
                AddAttribute(_xmlDoc, deviceNode, "name", Common.InsertLineBreaks(name));
                AddAttribute(_xmlDoc, deviceNode, "icon", icon);
                AddAttribute(_xmlDoc, deviceNode, "devcat", device.DeviceInfo.Category.StringCategory());
                AddAttribute(_xmlDoc, deviceNode, "subcat", device.DeviceInfo.SubCategory.StringSubcategory());
                if (responderGroupId != 0)
                    AddAttribute(_xmlDoc, deviceNode, "responderGroupId", responderGroupId.ToString());

                devicesNode.AppendChild(deviceNode);
            }
            else
            {
                // An existing entry must already have an "icon" attribute, or UpdateDeviceIcon
                // throws.
                UpdateDeviceIcon(id, icon, responderGroupId);
                UpdateDeviceName(id, name, responderGroupId);
            }
        }

        /// <summary>
        /// Updates the name of an existing device element, adding the attribute if it is missing.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="responderGroupId"></param>
        public void UpdateDeviceName(string id, string name, int responderGroupId)
        {
            XmlNode deviceNode = GetXmlNodeByDeviceId(id, responderGroupId);
            if (deviceNode != null)
            {
                if (deviceNode.Attributes["name"] == null)
                {
                    XmlAttribute newNodeXmlAttribute = _xmlDoc.CreateAttribute("name");
                    // Values are set through InnerXml, so character references in the text are
                    // turned into characters.
                    newNodeXmlAttribute.InnerXml = Common.InsertLineBreaks(name);
                    deviceNode.Attributes.Append(newNodeXmlAttribute);
                }
                else
                {
                    deviceNode.Attributes["name"].InnerXml = Common.InsertLineBreaks(name);
                }
            }
        }

        /// <summary>
        /// Update the icon of the XML reference of a device
        /// </summary>
        /// <param name="id"></param>
        /// <param name="icon"></param>
        public void UpdateDeviceIcon(string id, string icon)
        {
            UpdateDeviceIcon(id, icon, 0);
        }

        public void UpdateDeviceIcon(string id, string icon, int responderGroupId)
        {
            XmlNode deviceNode = GetXmlNodeByDeviceId(id, responderGroupId);
            if (deviceNode != null)
            {
                deviceNode.Attributes["icon"].Value = icon;
            }
        }

        public void UpdateRoomIcon(string id, string icon)
        {
            XmlNode roomNode = GetRoom(id);
            if (roomNode != null)
                roomNode.Attributes["icon"].Value = icon;
        }

        public void UpdateRoomName(string id, string name)
        {
            XmlNode roomNode = GetRoom(id);
            if (roomNode != null)
                roomNode.Attributes["name"].InnerXml = Common.InsertLineBreaks(name);
        }

        public void UpdateEventName(string id, string name)
        {
            XmlNode eventNode = GetEvent(id);
            if (eventNode != null)
                eventNode.Attributes["name"].InnerXml = Common.InsertLineBreaks(name);
        }

        public void UpdateEventIcon(string id, string icon)
        {
            XmlNode eventNode = GetEvent(id);
            if (eventNode != null)
                eventNode.Attributes["icon"].Value = icon;
        }

        public void AddScene(string sceneId, byte? groupId, string sceneName, string icon)
        { 
            XmlElement sceneElement = _xmlDoc.CreateElement("scene");
            AddAttribute(_xmlDoc, sceneElement, "id", sceneId);
            if (groupId != null)
                AddAttribute(_xmlDoc, sceneElement, "groupId", "" + groupId.Value);
            AddAttribute(_xmlDoc, sceneElement, "name", sceneName);
            AddAttribute(_xmlDoc, sceneElement, "icon", icon);
            _xmlDoc.SelectSingleNode("//scenes").AppendChild(sceneElement);
        }

        public void AddRoomEvent(string roomId, string eventId, int order)
        {
            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
                XmlNode eventNode = GetRoomEvent(roomId, eventId);

                if (eventNode == null)
                {
                    eventNode = GetCachedRoomNode(roomId, "event", eventId);
                    if (eventNode == null)
                    {
                        eventNode = _xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "event", string.Empty);
                    }
                    else
                    {
                        try { eventNode = _xmlDoc.ImportNode(eventNode, true); }
                        catch { }
                    }
                    roomNode.AppendChild(eventNode);
                }
                AddAttribute(_xmlDoc, eventNode, "id", eventId);
                AddAttribute(_xmlDoc, eventNode, "order", "" + order);
            }
        }

        /// <summary>
        /// Save event data
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        public void SaveEvent(string id, string name, string icon)
        {
            XmlNode eventsNode = _xmlDoc.SelectSingleNode("//events");
            if (eventsNode == null)
            {
                eventsNode = _xmlDoc.CreateNode(XmlNodeType.Element, "events", "");
                // FirstChild is expected to be the XML declaration, so NextSibling is the root
                // that Create writes.
                _xmlDoc.FirstChild.NextSibling.AppendChild(eventsNode);
            }

            if (GetEvent(id) == null)
            {
                XmlElement eventElement = _xmlDoc.CreateElement("event");
                AddAttribute(_xmlDoc, eventElement, "id", id);
                AddAttribute(_xmlDoc, eventElement, "name", Common.InsertLineBreaks(name));
                AddAttribute(_xmlDoc, eventElement, "icon", icon);
                eventsNode.AppendChild(eventElement);
            }
            else
            {
                UpdateEventIcon(id, icon);
                UpdateEventName(id, name);
            }

        }

        /// <summary>
        /// Save scene data
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        public ZennoNor.TouchLinc.TouchLincScene SaveScene(string id, string name, string icon)
        {
            XmlNode scenesNode = _xmlDoc.SelectSingleNode("//scenes");
            if (scenesNode == null)
            {
                scenesNode = _xmlDoc.CreateElement("scenes");
                _xmlDoc.DocumentElement.AppendChild(scenesNode);
            }

            XmlNode sceneNode = GetScene(id);
            byte groupId = 0;
            if (sceneNode == null)
            {
                sceneNode = _xmlDoc.CreateElement("scene");
                AddAttribute(_xmlDoc, sceneNode, "id", id);
                AddAttribute(_xmlDoc, sceneNode, "name", Common.InsertLineBreaks(name));
                AddAttribute(_xmlDoc, sceneNode, "icon", icon);
                // Only a new scene gets a group id from the shared pool. An existing scene keeps
                // whatever groupId it already has.
                byte? newId = SetGroup(sceneNode);
                if (newId != null)
                    groupId = newId.Value;
                scenesNode.AppendChild(sceneNode);

            }
            else
            {
                sceneNode.Attributes["name"].InnerXml = Common.InsertLineBreaks(name);
                sceneNode.Attributes["icon"].Value = icon;

                if (sceneNode.Attributes["groupId"] != null)
                    byte.TryParse(sceneNode.Attributes["groupId"].Value, out groupId);
            }

            // The channel is renamed only for a nonzero group id.
            if (groupId > 0)
            {
                if (_touchLincGateway != null)
                {
                    IGallalixChannel channel = _touchLincGateway.GetChannel(groupId);
                    if (channel != null)
                        channel.UserName = name.Replace("&#x0a;", " ") + " (scene)";
                }
            }
            return new ZennoNor.TouchLinc.TouchLincScene(sceneNode);
        }

        /// <summary>
        /// Returns event xml node based on event id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public XmlNode GetEvent(string id)
        {
            foreach (XmlNode node in Events)
            {
                if (node.Attributes["id"].Value == id)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Returns event xml node based on room id and event id
        /// </summary>
        public XmlNode GetRoomEvent(string roomId, string eventId)
        {
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                foreach (XmlNode node in room.ChildNodes)
                {
                    if (node.Name == "event" && node.Attributes["id"].Value == eventId)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns List of 'event' nodes with matching roomId
        /// </summary>
        public List<XmlNode> GetRoomEvents(string roomId)
        { 
            List<XmlNode> nodes = new List<XmlNode>();
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                foreach(XmlNode node in room.ChildNodes)
                {
                   if (node.Name == "event")
                       nodes.Add(node);
                }
            }
            return nodes;
        }

        /// <summary>
        /// Returns List of 'scene' nodes with matching roomId
        /// </summary>
        public List<XmlNode> GetRoomScenes(string roomId)
        {
            List<XmlNode> nodes = new List<XmlNode>();
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                foreach (XmlNode node in room.ChildNodes)
                {
                    if (node.Name == "scene")
                        nodes.Add(node);
                }
            }
            return nodes;
        }

        /// <summary>
        /// Returns scene xml node based on room id and scene id
        /// </summary>
        public XmlNode GetRoomScene(string roomId, string sceneId)
        {
            if (FileExists)
            {
                XmlNode room = GetRoom(roomId);
                if (room != null)
                {
                    foreach (XmlNode node in room.ChildNodes)
                    {
                        if (node.Name == "scene" && node.Attributes["id"].Value == sceneId)
                            return node;
                    }
                }
            }
            return null;
        }

        public XmlNode GetRoomCamera(string roomId, string cameraId)
        {
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                foreach (XmlNode node in room.ChildNodes)
                {
                    if (node.Name == "camera" && node.Attributes["id"].Value == cameraId)
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// The element is created even when the room is missing. In that case it is never attached.
        /// </summary>
        public void AddRoomCamera(string roomId, string cameraId, int order)
        {
            // Create XML element for camera...
            XmlElement cameraElement = this._xmlDoc.CreateElement("camera");
            AddAttribute(_xmlDoc, cameraElement, "id", cameraId);
            AddAttribute(_xmlDoc, cameraElement, "order", order.ToString());

            XmlNode roomNode = GetRoom(roomId);
            if (roomNode != null)
            {
               roomNode.AppendChild(cameraElement);
            }
        }

        /// <summary>
        /// Returns alert node, based on id
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmd1"></param>
        /// <returns></returns>
        public XmlNode GetAlert(string id, string cmd1)
        {
            foreach (XmlNode node in Alerts)
            {
                if (node.Attributes["id"].Value == id && node.Attributes["cmd1"].Value == cmd1)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// Saves alert
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmd1"></param>
        /// <param name="message"></param>
        /// <param name="sec"></param>
        public void SaveAlert(string id, string cmd1, string message, int sec)
        {
            // A null, empty or blank message removes the alert matched by id and cmd1 instead of
            // saving it.
            if (message == null || message.Trim() == "")
            {
                RemoveAlert(id, cmd1);
                return;
            }

            // Update existing...
            foreach (XmlNode node in Alerts)
            {
                // Alerts are keyed by the pair of id and cmd1. The first match is updated in
                // place.
                if (node.Attributes["id"].Value == id && node.Attributes["cmd1"].Value == cmd1)
                {
                    node.Attributes["msg"].Value = message;
                    node.Attributes["sec"].Value = "" + sec;
                    return;
                }
            }

            // Add new...
            XmlNode n = _xmlDoc.CreateElement("alert");
            AddAttribute(_xmlDoc, n, "id", id);
            AddAttribute(_xmlDoc, n, "cmd1", cmd1);
            AddAttribute(_xmlDoc, n, "msg", message);
            AddAttribute(_xmlDoc, n, "sec", "" + sec);

            // The absolute path requires "alerts" to be a direct child of the root.
            _xmlDoc.SelectSingleNode("/touchlinc/alerts").AppendChild(n);
        }

        /// <summary>
        /// Removes an alert based on id and cmd1
        /// </summary>
        /// <param name="id"></param>
        /// <param name="cmd1"></param>
        public bool RemoveAlert(string id, string cmd1)
        {
            foreach (XmlNode node in Alerts)
            {
                if (node.Attributes["id"].Value == id && node.Attributes["cmd1"].Value == cmd1)
                {
                    node.ParentNode.RemoveChild(node);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes all alerts that share an id
        /// </summary>
        /// <param name="id"></param>
        public void RemoveAlertsById(string id)
        {
            foreach (XmlNode node in Alerts)
            {
                if (node.Attributes["id"].Value == id)
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
        }

        /// <summary>
        /// Returns true if there is at least one alert that shares with the specified id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasAlert(string id)
        {
            foreach (XmlNode node in Alerts)
            {
                if (node.Attributes["id"].Value == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the 'device' node for matching device id
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        public XmlNode GetXmlNodeByDeviceId(string deviceId)
        {
            foreach (XmlNode node in _xmlDoc.SelectNodes("//devices/device"))
            {
                if (node.Attributes["id"].Value == deviceId)
                    return node;
            }
            return null;
        }

        public XmlNode GetXmlNodeByDeviceId(string deviceId, int responderGroupId)
        {
            // With 0, the first device with this id is returned, whatever its responderGroupId.
            if (responderGroupId == 0)
                return GetXmlNodeByDeviceId(deviceId);

            string xpath = string.Format("//devices/device[@id='{0}' and @responderGroupId='{1}']",
                deviceId, responderGroupId);
            return _xmlDoc.SelectSingleNode(xpath);
        }

        /// <summary>
        /// Gets node list of devices
        /// </summary>
        /// <returns></returns>
        public XmlNodeList GetXmlNodeDevices()
        {
            return _xmlDoc.SelectNodes("//devices/device");
        }

        /// <summary>
        /// Remove all xml elements based on specified element name
        /// </summary>
        /// <param name="name"></param>
        public void ClearXmlElements(string name)
        {
            XmlNodeList nodes = _xmlDoc.GetElementsByTagName(name);
            foreach (XmlNode n in nodes)
            {
                // RemoveAll empties each element but leaves it in place, and it removes the
                // attributes too.
                n.RemoveAll();
            }
        }

        /// <summary>
        /// Remove all device nodes from specified room.
        /// </summary>
        /// <param name="roomId"></param>
        public void ClearRoomDevices(string roomId)
        {
            XmlNode node = GetRoom(roomId);
            if (node != null)
            {
                // The child list is live, so i is stepped back after each removal to avoid
                // skipping the next sibling.
                for(int i=0; i<node.ChildNodes.Count; i++)
                {
                    XmlNode n = node.ChildNodes[i];
                    if (n.Name == "device")
                    {
                        n.ParentNode.RemoveChild(n);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Remove all event nodes from specified room.
        /// </summary>
        /// <param name="roomId"></param>
        public void ClearRoomEvents(string roomId)
        {
            XmlNode node = GetRoom(roomId);
            if (node != null)
            {
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode n = node.ChildNodes[i];
                    if (n.Name == "event")
                    {
                        n.ParentNode.RemoveChild(n);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Removes all child nodes of the specified room.
        /// </summary>
        /// <param name="roomId"></param>
        public void ClearRoomNodes(string roomId)
        {
            XmlNode node = GetRoom(roomId);
            if (node != null)
            {
                // The decrement and increment cancel out, so index 0 is removed until the room is
                // empty.
                for (int i = 0; i < node.ChildNodes.Count; i--, i++)
                {
                    node.ChildNodes[i].ParentNode.RemoveChild(node.ChildNodes[i]);
                }
            }
        }

        public void CacheRoomNodes(string roomID)
        {
            if (_cachedRoomNodes.ContainsKey(roomID))
                _cachedRoomNodes[roomID].Clear();
            else
                _cachedRoomNodes[roomID] = new List<XmlNode>();

            XmlNode room = GetRoom(roomID);
            if (room != null)
            {
                // len is taken up front because each removal shrinks the list. Index 0 is always
                // the next child to move.
                for (int i = 0, len = room.ChildNodes.Count; i < len; i++)
                {
                    _cachedRoomNodes[roomID].Add(room.ChildNodes[0]);
                    room.RemoveChild(room.ChildNodes[0]);
                }
            }
        }

        private XmlNode GetCachedRoomNode(string roomID, string nodeName, string nodeID)
        {
            return GetCachedRoomNode(roomID, nodeName, nodeID, 0);
        }

        private XmlNode GetCachedRoomNode(string roomID, string nodeName, string nodeID, int responderGroupId)
        {
            if (_cachedRoomNodes.ContainsKey(roomID))
            {
                foreach (XmlElement cXmlElement in _cachedRoomNodes[roomID])
                {
                    if (cXmlElement.Name == nodeName)
                    {
                        if (cXmlElement.Attributes["id"] != null && cXmlElement.Attributes["id"].Value == nodeID)
                        {
                            // A responderGroupId of 0 matches the first cached node with this name
                            // and id, whatever its responder group.
                            if (responderGroupId == 0 || cXmlElement.GetAttribute("responderGroupId") == responderGroupId.ToString())
                            {
                                return cXmlElement;
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Gets amount of devices in specified room based on roomId
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public int GetRoomDeviceCount(string roomId)
        {
            int i = 0;
            if (FileExists)
            {
                XmlNode room = GetRoom(roomId);
                if (room != null)
                {
                    // Adjacent device entries with the same id count once. For example, A, A, B
                    // counts 2. previousId is also updated for non-device children, so a device id
                    // that follows a different child counts again.
                    string previousId = null;

                    foreach (XmlNode n in room.ChildNodes)
                    {
                        if (n.Name == "device")
                            if (n.Attributes["id"].Value != previousId)
                                i++;
                        previousId = n.Attributes["id"].Value;
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Gets highest order attribute value for nodes in specified room (by id).
        /// </summary>
        /// <param name="roomId"></param>
        /// <returns></returns>
        public int GetRoomMaxOrder(string roomId)
        {
            int order = 0;
            XmlNode room = GetRoom(roomId);
            if (room != null)
            {
                int thisOrder;
                foreach (XmlNode node in room.ChildNodes)
                {
                    // A missing or non-numeric order counts as 0. An empty room returns 0.
                    int.TryParse(node.Attributes["order"].Value, out thisOrder);
                    if (thisOrder > order)
                        order = thisOrder;
                }
            }
            return order;
        }

        /// <summary>
        /// Sort input nodelist by order attribute
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public XmlNodeList SortByOrder(ref XmlNodeList nodes)
        {
            if (nodes != null)
            {
                // This is a bubble sort over siblings. Each swap goes through placeholder elements
                // t1 and t2, because XmlNode offers ReplaceChild but no direct swap.
                for (int j = 0; j < nodes.Count - 1; j++)
                {
                    for (int i = 0; i < nodes.Count - 1; i++)
                    {
                        int order = int.Parse(nodes[i].Attributes["order"].Value);
                        int order2 = int.Parse(nodes[i + 1].Attributes["order"].Value);

                        if (order > order2)
                        {
                            XmlNode parent = nodes[0].ParentNode as XmlNode;
                            XmlNode t1 = _xmlDoc.CreateElement("t1");
                            XmlNode t2 = _xmlDoc.CreateElement("t2");

                            XmlNode tt1 = parent.ReplaceChild(t1, nodes[i]);
                            XmlNode tt2 = parent.ReplaceChild(t2, nodes[i + 1]);

                            parent.ReplaceChild(tt2, t1);
                            parent.ReplaceChild(tt1, t2);


                            // After a swap, the list becomes the parent's live child list. From
                            // then on every child of that parent takes part in the sort and must
                            // carry an "order" attribute.
                            nodes = parent.ChildNodes;
                        }
                    }
                }
            }
            return nodes;
        }

        public void AddAttribute(XmlDocument xmlDoc, XmlNode node, string attrName, string attrValue)
        {
            XmlAttribute x = xmlDoc.CreateAttribute(attrName);
            // The value is parsed as XML content, so markup characters such as "<" or "&" must
            // already be escaped. Appending an attribute whose name already exists replaces it.
            x.InnerXml = attrValue;
            node.Attributes.Append(x);
        }

        public void ResetTouchLincChannelName(byte channelID)
        {
            if (_touchLincGateway != null)
            {
                IGallalixChannel channel = _touchLincGateway.GetChannel(channelID);
                if (channel != null)
                    channel.UserName = string.Empty;
            }
        }

       

        #region Button Attribute
        /// <summary>
        /// The numeric values 0, 1 and 2 are what appear in the "btn" attribute.
        /// </summary>
        public enum ButtonAttribute
        {
            Toggle,
            OnOnly,
            OffOnly,
        }
        #endregion

        /// <summary>
        /// Recognized device types that should be tagged in the config file as special types.
        /// </summary>
        public enum ElementType
        {
            None=0,
            IOLinc=2
        }
    }
}
