/*
 * Keeps a named lighting scene as a set of SceneMember objects keyed by member ID, along with the
 * members removed since the last device save. Edits stay in memory until SaveToDevices runs. It
 * works out which link records and keypad button relations to delete or add on each active device,
 * starts database and property synchronization, and listens to device events to update each
 * member's Status. Name and notes are copied at each device save, so DiscardChange can roll back
 * to that point. LoadFromSettings and SaveToSettings move the scene to and from a settings node.
 * As a scripting node, the scene also supports one action that sends an all-link command through
 * the current gateway.
 */
using System;
using System.Collections.Generic;

using log4net;
using ZennoNor.Settings;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Database;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Both member dictionaries are guarded by locking on _memberList. Every method that touches
    /// either one takes that lock, and the lock is re-entrant, so nested calls such as RemoveMember
    /// calling GetMember or SaveToDevices do not block themselves.
    /// </summary>
    public class Scene
        : IScriptingNode
	{
        /// <summary>
        /// Raised with the SceneMember itself as sender whenever a member's Status text is set, for
        /// example to "Done", "Awaiting Save" or "Synchronizing".
        /// </summary>
        public event EventHandler MemberStatusChanged;
        /// <summary>
        /// Raised only when the Name setter accepts a new, non-empty value that differs from the
        /// current one.
        /// </summary>
        public event SceneNameChangedEventHandler SceneNameChanged;
        /// <summary>
        /// Raised after a member is added or removed and after DiscardChange. For add and remove it
        /// fires while the member lock is held, so handlers run inside that lock.
        /// </summary>
        public event SceneMemberChangedEventHandler SceneMemberChanged;

        private static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");
            
        /// <summary>
        /// Chains to the full constructor with an empty name, notes and trigger info.
        /// </summary>
        public Scene(uint id)
            : this(id, String.Empty, String.Empty, String.Empty)
        {
        }

        private DateTime _lastSent = DateTime.MinValue;
        /// <summary>
        /// Holds the human-readable description of the last trigger. UpdateStatus writes it, and
        /// SaveToSettings persists it under "lastTrigger".
        /// </summary>
        private string lastTriggerInfo = String.Empty;

        /// <summary>
        /// The saved copies of name and notes start equal to the given values. A DiscardChange
        /// before any device save therefore restores what was passed in here.
        /// </summary>
        public Scene(uint id, string name, string notes, string lastTriggerInfo)
        {
            _id = id;
            _name = name;
            _nameCopy = name;
            _notes = notes;
            _notesCopy = notes;
            this.lastTriggerInfo = lastTriggerInfo;
            _memberList = new Dictionary<string, SceneMember>();
            _deletedMembers = new Dictionary<string, SceneMember>();

            // The scripting source ID is built from the scene id as it stands at construction
            // time.
            var scriptingParms = new Dictionary<string, string>();
            scriptingParms["sceneID"] = _id.ToString();
            _myID = ScriptingSourceID.CreateID(ScriptingSourceType.Scene, scriptingParms);
            _scripting = new List<ScriptingItemDescriptor>();
            // The scene offers one scripting descriptor, TriggerScene, which PerformAction handles
            // through TriggerSceneAction. Derived types can add more through the protected list.
            _scripting.Add(ScriptingItemDescriptor.Get("TriggerScene"));

            ScriptingSourceID.GetID(this);
        }

        /// <summary>
        /// Reports true when the scene's own flag is set, or when any current member reports
        /// Modified. Members held only in the deleted set are not checked.
        /// </summary>
        public bool Modified
		{
			get
			{
                if (_modified) return _modified;

                foreach (SceneMember member in _memberList.Values)
                {
                    if (member.Modified)
                        return true;
                }

                return false;
			}
            set
            {
            }
		}

        public uint ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
            // Null, empty or unchanged names are ignored and raise no event. For example, setting
            // "" keeps the old name.
            set
            {
                if (!String.IsNullOrEmpty(value) && _name != value)
                {
                    _name = value;
                    if (SceneNameChanged != null)
                        SceneNameChanged(new SceneChangedEventArgs(_id));
                }
            }
        }

        public string Notes
        {
            get { return _notes; }
            set
            {
                // Unlike Name, an empty string is accepted here and only null is ignored. No event
                // is raised.
                if (value != null)
                {
                    _notes = value;
                }
            }
        }

        public string LastTriggerInfo
        {
            get
            {
                return lastTriggerInfo;
            }
        }

        /// <summary>
        /// The count is read under the member lock. Members pending deletion are not counted.
        /// </summary>
        public int MemberCount
        {
            get
            {
                var result = 0;
                lock (_memberList)
                {
                    result = _memberList.Count;
                }
                return result;
            }
        }

        /// <summary>
        /// Stores the member under its MemberID and replaces any member already held with that ID.
        /// If the same ID was removed since the last device save, it is taken out of the deleted
        /// set, so SaveToDevices will not delete its link records.
        /// </summary>
        public void AddMember(SceneMember member)
        {
            lock (_memberList)
            {
                _memberList[member.MemberID] = member;
                if (_deletedMembers.ContainsKey(member.MemberID))
                    _deletedMembers.Remove(member.MemberID);
                Modified = true;

                if (SceneMemberChanged != null)
                    SceneMemberChanged(new SceneChangedEventArgs(_id));
            }
        }

        /// <summary>
        /// Returns null when no member has the given ID.
        /// </summary>
        public SceneMember GetMember(string memberID)
        {
            SceneMember result = null;
            lock (_memberList)
            {
                if (_memberList.ContainsKey(memberID))
                    result = _memberList[memberID];
            }
            return result;
        }

        /// <summary>
        /// Returns a snapshot array. Later adds or removes do not change it, but the SceneMember
        /// objects in it are the same instances the scene holds.
        /// </summary>
        public SceneMember[] GetAllMembers()
        {
            var result = new List<SceneMember>();
            lock (_memberList)
            {
                result.AddRange(_memberList.Values);
            }
            return result.ToArray();
        }

        public bool ContainsMember(string memberID)
        {
            var result = false;
            lock (_memberList)
            {
                result = _memberList.ContainsKey(memberID);
            }
            return result;
        }

        /// <summary>
        /// Does nothing when the ID is unknown. Otherwise the member moves into the deleted set,
        /// where the next SaveToDevices deletes its records and DiscardChange can bring it back.
        /// </summary>
        public void RemoveMember(string memberID, bool startSynchronizing)
        {
            lock (_memberList)
            {
                var member = GetMember(memberID);
                if (member != null)
                {
                    // Its records on the devices hold the data of the last save, not later edits.
                    member.DiscardChange();
                    // Replaces any earlier deleted entry with the same ID.
                    _deletedMembers[memberID] = member;
                    Modified = _memberList.Remove(memberID);

                    if (SceneMemberChanged != null)
                        SceneMemberChanged(new SceneChangedEventArgs(_id));

                    // SaveToDevices runs while this lock is still held; it takes the same lock
                    // again without blocking.
                    if (startSynchronizing)
                        SaveToDevices();
                }
            }
        }

        /// <summary>
        /// Remove all members associated with a particular device from this scene.
        /// </summary>
        public void RemoveDevice(string deviceID)
        {
            // The keys are copied first so RemoveMember can change the dictionary without breaking
            // the loop. Matching is by string prefix: every member ID that starts with deviceID is
            // removed, and no device save is started.
            List<string> members = new List<string>();
            lock (_memberList)
            {
                members.AddRange(_memberList.Keys);
            }
            foreach (string memberID in members)
            {
                if (memberID.StartsWith(deviceID))
                    RemoveMember(memberID, false);
            }
        }
        
        /// <summary>
        /// When needToSync is true, each RemoveMember call starts its own SaveToDevices, and one
        /// more runs after the loop. When it is false, the members only move to the deleted set.
        /// </summary>
        public void RemoveAllMembers(bool needToSync)
        {
            List<string> members = new List<string>();
            lock (_memberList)
            {
                members.AddRange(_memberList.Keys);
            }
            foreach (string memberID in members)
            {
                RemoveMember(memberID, needToSync);
            }
            // Writes the flag directly, so Modified reports needToSync until something else sets
            // the field.
            _modified = needToSync;
            if (needToSync)
            {
                SaveToDevices();
            }
        }

        /// <summary>
        /// Turns the device's database state into a status string. With None or Synchronized, a
        /// dirty database gives "Awaiting Save". A clean one gives "Done" and unsubscribes from
        /// DatabaseChanged, so no more updates arrive for that device. PendingSynch gives "Awaiting
        /// Save" and Synchronizing gives "Synchronizing".
        /// </summary>
        private void UpdateMemberStatus(IGallalixDevice device)
        {
            var synchStatus = device.DatabaseManager.DatabaseStatus;
            var status = String.Empty;
            switch (synchStatus)
            {
                case DatabaseStatus.None:
                case DatabaseStatus.Synchronized:
                    if (device.DatabaseManager.IsDatabaseDirty())
                        status = "Awaiting Save";
                    else
                    {
                        status = "Done";
                        device.DatabaseChanged -= device_DatabaseChanged;
                    }
                    break;
                case DatabaseStatus.PendingSynch:
                    status = "Awaiting Save";
                    break;
                case DatabaseStatus.Synchronizing:
                    status = "Synchronizing";
                    break;
            }

            // Any database state not listed above leaves status empty, so no member is touched and
            // no event is raised.
            if (status != String.Empty)
            {
                lock (_memberList)
                {
                    // One device can appear as several members, one per group, so every member at
                    // the device's address gets the same status.
                    foreach (SceneMember member in _memberList.Values)
                    {
                        if (member.MemberAddress == device.Address)
                        {
                            member.Status = status;
                            if (MemberStatusChanged != null)
                                MemberStatusChanged(member, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the numeric id changes; the scripting source ID built in the constructor is left as
        /// it was.
        /// </summary>
        internal void SetID(uint sid)
        {
            _id = sid;
        }

        /// <summary>
        /// The copy keeps the id, name and notes, and a copy of each member, not yet on the devices.
        /// It has no trigger info.
        /// </summary>
        public Scene Clone()
        {
            // The copy starts with empty trigger info, and its constructor builds a new scripting
            // source ID from the same id.
            var scene = new Scene(_id, _name, _notes, String.Empty);
            foreach (var member in GetAllMembers())
            {
                // Each member is rebuilt from its address, group and settings rather than shared.
                // The third argument is true for every copy.
                var copy = new SceneMember(member.MemberAddress, member.Group, true);
                copy.SetSettings(member.IsController, member.IsResponder, member.Data1, member.Data2, member.Data3);
                // The mask clears the two lowest bits of the tag and keeps the rest; for example a
                // tag of 0x07 becomes 0x04.
                copy.Tag = (byte)(member.Tag & 0xfc);
                // The new scene has no subscribers yet, so the member-changed event raised here
                // reaches no one.
                scene.AddMember(copy);
            }
            return scene;
        }

        #region save and load

        /// <summary>
        /// Returns null for a null node. A missing or zero id takes the caller's counter and
        /// increments it. For example, with nextSceneID at 5 the scene gets id 5 and the counter
        /// becomes 6. Nodes with a non-zero id leave the counter unchanged.
        /// </summary>
        internal static Scene LoadFromSettings(ISettingNode sceneNode, ref uint nextSceneID)
        {
            if (sceneNode != null)
            {
                
                var id = sceneNode.GetValue<UInt32>("id", 0);
                if (id == 0)
                    id = nextSceneID++;

                var name = sceneNode.GetStringValue("name", String.Empty);
                var lastTrigger = sceneNode.GetStringValue("lastTrigger", String.Empty);
                var notes = sceneNode.GetStringValue("notes", String.Empty);

                // The stored notes become both the current and the saved notes, so a loaded scene
                // starts with nothing to discard.
                var scene = new Scene(id, name, notes, lastTrigger);

                var membersNode = sceneNode.GetFirstChild("members", true);
                var childNodes = membersNode.GetChildren("member");
                foreach (var node in childNodes)
                {
                    // Each "member" child is turned into a SceneMember and added through
                    // AddMember. A second child with the same MemberID replaces the first.
                    var member = SceneMember.LoadFromSettings(node);
                    scene.AddMember(member);
                }
                return scene;
            }
            return null;
        }

        /// <summary>
        /// Writes the notes captured at the last device save, not pending edits. The name and the
        /// members are written as they stand now.
        /// </summary>
        internal bool SaveToSettings(ISettingNode sceneNode)
        {
            // Returns false only when the node is null; otherwise it writes everything and returns
            // true.
            var result = false;
            if (sceneNode != null)
            {
                sceneNode.SetValue<UInt32>("id", _id);
                // The name as it stands: a new or pasted scene keeps the name it was given.
                sceneNode.SetStringValue("name", _name);
                sceneNode.SetStringValue("lastTrigger", lastTriggerInfo);
                sceneNode.SetStringValue("notes", _notesCopy);

                var membersNode = sceneNode.GetFirstChild("members", true);
                ISettingNode memberNode;
                lock (_memberList)
                {
                    // Existing member children are cleared first so the node holds exactly the
                    // current members. Members waiting in the deleted set are not written.
                    membersNode.RemoveAllChildren();
                    foreach (SceneMember member in _memberList.Values)
                    {
                        memberNode = membersNode.AddChild("member");
                        member.SaveToSettings(memberNode);
                    }
                }
                result = true;
            }
            return result;
        }

        #endregion

        #region public save methods

        /// <summary>
        /// Captures name and notes as the saved copies. Under the member lock it deletes the
        /// records of removed members, reconciles every pair of live members, and then starts
        /// synchronizing every device whose records or button relations changed. Devices and their
        /// DatabaseChanged or PropertiesChanged events later drive member statuses through
        /// UpdateMemberStatus and UpdateMemberStatusSecondaryButton. In the code shown, it returns
        /// true on every path.
        /// </summary>
        public bool SaveToDevices()
        {
            log.Debug("Start saving scene " + _name);
            // These copies are what DiscardChange restores, and the notes copy is what
            // SaveToSettings writes.
            _nameCopy = _name;
            _notesCopy = _notes;

            var core = GallalixCore.IGallalixCore;

            // Keying both dictionaries by address collects each device once, however many member
            // pairs touch it, so each one is synchronized once.
            var changedDeviceList = new Dictionary<GallalixAddress, IGallalixDevice>();
            var syncPropDevices = new Dictionary<GallalixAddress, IGallalixDevice>();

            var removeAsControllerFilter = new GallalixDatabaseRecordControl(0xA2); // always make a new copy here because record filters are NOT thread-safe!!
            var removeAsResponderFilter = new GallalixDatabaseRecordControl(0xE2); // always make a new copy here because record filters are NOT thread-safe!!

            #region code to aggregate all removals

            // The same retry number is passed to every record this save builds.
            var byteFirmwareRetryNumber = GlobalSettings.Instance.FirmwareRetryNumber;
            lock (_memberList)
            {
            // Each deleted member is paired with every deleted member, itself included. The self
            // pair has the same address and group, so it falls through both branches with no
            // effect.
            foreach (var member in _deletedMembers.Values)
            {
                var memberDevice = core.GetActiveDevice(member.MemberAddress);
                foreach (var linkedMember in _deletedMembers.Values)
                {
                    // Same address with different groups means two buttons of one device. Their
                    // link lives in keypad button relations, not in the link database.
                    if (member.MemberAddress == linkedMember.MemberAddress)
                    {
                        if (member.Group != linkedMember.Group)
                        {
                            // When the device is not active, memberDevice is null, the cast yields
                            // null, and the relation is left alone.
                            var keypad = memberDevice as IKeypad;
                            if (keypad != null)
                            {
                                // Groups are 1-based and button indices are 0-based. For example,
                                // a controller in group 3 linked to group 1 clears relation (2, 0)
                                // to None. The other direction is cleared when the roles call for
                                // it.
                                if (member.IsController || linkedMember.IsResponder)
                                {
                                    keypad.SetButtonRelation(member.Group - 1, linkedMember.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[memberDevice.Address] = memberDevice;
                                }

                                if (member.IsResponder || linkedMember.IsController)
                                {
                                    keypad.SetButtonRelation(linkedMember.Group - 1, member.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[memberDevice.Address] = memberDevice;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For members on different devices, each side's record for the other is
                        // deleted in every role it held: controller records are built with true,
                        // responder records with false.
                        if (memberDevice != null)
                        {
                            if (member.IsController)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, true, byteFirmwareRetryNumber);
                                // A device is queued for sync only when DeleteRecord returns true.
                                if (memberDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[memberDevice.Address] = memberDevice;
                                }
                            }
                            if (member.IsResponder)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, false, byteFirmwareRetryNumber);
                                if (memberDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[memberDevice.Address] = memberDevice;
                                }
                            }
                        }
                        // Both directions are visited, because the outer and inner loops each
                        // produce the pair in both orders.
                        var linkedDevice = core.GetActiveDevice(linkedMember.MemberAddress);
                        if (linkedDevice != null)
                        {
                            if (linkedMember.IsController)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, true, byteFirmwareRetryNumber);
                                if (linkedDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[linkedDevice.Address] = linkedDevice;
                                }
                            }
                            if (linkedMember.IsResponder)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, false, byteFirmwareRetryNumber);
                                if (linkedDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[linkedDevice.Address] = linkedDevice;
                                }
                            }
                        }
                    }
                }

                // Second pass: links between a removed member and every member still in the scene
                // are deleted from both devices in the same way.
                foreach (var linkedMember in _memberList.Values)
                {
                    if (member.MemberAddress == linkedMember.MemberAddress)
                    {
                        if (member.Group != linkedMember.Group)
                        {
                            var keypad = memberDevice as IKeypad;
                            if (keypad != null)
                            {
                                if (member.IsController || linkedMember.IsResponder)
                                {
                                    keypad.SetButtonRelation(member.Group - 1, linkedMember.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[memberDevice.Address] = memberDevice;
                                }

                                if (member.IsResponder || linkedMember.IsController)
                                {
                                    keypad.SetButtonRelation(linkedMember.Group - 1, member.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[memberDevice.Address] = memberDevice;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (memberDevice != null)
                        {
                            if (member.IsController)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, true, byteFirmwareRetryNumber);
                                if (memberDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[memberDevice.Address] = memberDevice;
                                }
                            }
                            if (member.IsResponder)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, false, byteFirmwareRetryNumber);
                                if (memberDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[memberDevice.Address] = memberDevice;
                                }
                            }
                        }
                        var linkedDevice = core.GetActiveDevice(linkedMember.MemberAddress);
                        if (linkedDevice != null)
                        {
                            if (linkedMember.IsController)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, true, byteFirmwareRetryNumber);
                                if (linkedDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[linkedDevice.Address] = linkedDevice;
                                }
                            }
                            if (linkedMember.IsResponder)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, false, byteFirmwareRetryNumber);
                                if (linkedDevice.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[linkedDevice.Address] = linkedDevice;
                                }
                            }
                        }
                    }
                }
            }
            // Once cleared, the next save does not repeat these deletions, and DiscardChange can
            // no longer restore these members.
            _deletedMembers.Clear();

            #endregion code to aggregate all removals

            // Every live member is paired with every live member, itself included. The self pair
            // lands in the same-address branch, and equal groups make it a no-op.
            foreach (var member in _memberList.Values)
            {
                foreach (var linkedMember in _memberList.Values)
                {
                    // Same device: only keypad button relations change, using each member's
                    // removed flags and current roles.
                    if (linkedMember.MemberAddress == member.MemberAddress)
                    {
                        var device = core.GetActiveDevice(member.MemberAddress);
                        if (device != null)
                        {
                            var keypad = device as IKeypad;
                            if (keypad != null && member.Group != linkedMember.Group)
                            {
                                // A dropped controller or responder role on either side clears the
                                // matching button relation, before any new relation is set below.
                                if (member.IsControllerRemoved || linkedMember.IsResonderRemoved)
                                {
                                    keypad.SetButtonRelation(member.Group - 1, linkedMember.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[device.Address] = device;
                                }
                                if (member.IsResonderRemoved || linkedMember.IsControllerRemoved)
                                {
                                    keypad.SetButtonRelation(linkedMember.Group - 1, member.Group - 1, KeypadButtonRelation.None, false);
                                    syncPropDevices[device.Address] = device;
                                }
                                // A controller button driving a responder button on the same
                                // keypad gets Off when the responder's Data1 is 0, and Follow
                                // otherwise. For example, Data1 0 gives Off and Data1 255 gives
                                // Follow.
                                if (member.IsController && linkedMember.IsResponder)
                                {
                                    if (linkedMember.Data1 == 0)
                                        keypad.SetButtonRelation(member.Group - 1, linkedMember.Group - 1, KeypadButtonRelation.Off, false);
                                    else
                                        keypad.SetButtonRelation(member.Group - 1, linkedMember.Group - 1, KeypadButtonRelation.Follow, false);

                                    // Seems that the follow option isn't sufficient and we also need to send the on button level and ramp.
                                    if (linkedMember.Group == 1)
                                    {
                                        // Only for responder group 1: the responder's Data1
                                        // becomes the on level and its Data2 the ramp rate of the
                                        // controller's button.
                                        keypad.SetButtonOnLevel(member.Group - 1, linkedMember.Data1, false);
                                        keypad.SetButtonRampRate(member.Group - 1, linkedMember.Data2, false);
                                    }
                                    syncPropDevices[device.Address] = device;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Different devices: either device may be inactive (null). Each deletion
                        // and addition below is applied only to the devices that are present.
                        var device1 = core.GetActiveDevice(member.MemberAddress);
                        var device2 = core.GetActiveDevice(linkedMember.MemberAddress);
                        if (device1 != null)
                        {
                            // A removed controller role deletes the member's controller record and
                            // the linked device's matching responder record.
                            if (member.IsControllerRemoved)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, true, byteFirmwareRetryNumber);
                                if (device1.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[device1.Address] = device1;
                                }
                                if (device2 != null)
                                {
                                    relation = linkedMember.CreateDatabaseRecord(member, false, byteFirmwareRetryNumber);
                                    if (device2.DatabaseManager.DeleteRecord(relation))
                                    {
                                        changedDeviceList[device2.Address] = device2;
                                    }
                                }
                            }
                            // A removed responder role deletes the member's responder record and
                            // the linked device's matching controller record.
                            if (member.IsResonderRemoved)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, false, byteFirmwareRetryNumber);
                                if (device1.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[device1.Address] = device1;
                                }
                                if (device2 != null)
                                {
                                    relation = linkedMember.CreateDatabaseRecord(member, true, byteFirmwareRetryNumber);
                                    if (device2.DatabaseManager.DeleteRecord(relation))
                                    {
                                        changedDeviceList[device2.Address] = device2;
                                    }
                                }
                            }
                        }
                        if (device2 != null)
                        {
                            // Same removals as above, seen from the linked member's side. With
                            // both sides visited in both orders, each pair's stale records are
                            // targeted from each device.
                            if (linkedMember.IsControllerRemoved)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, true, byteFirmwareRetryNumber);
                                if (device2.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[device2.Address] = device2;
                                }
                                if (device1 != null)
                                {
                                    relation = member.CreateDatabaseRecord(linkedMember,false, byteFirmwareRetryNumber);
                                    if (device1.DatabaseManager.DeleteRecord(relation))
                                    {
                                        changedDeviceList[device1.Address] = device1;
                                    }
                                }
                            }
                            if (linkedMember.IsResonderRemoved)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, false, byteFirmwareRetryNumber);
                                if (device2.DatabaseManager.DeleteRecord(relation))
                                {
                                    changedDeviceList[device2.Address] = device2;
                                }
                                if (device1 != null)
                                {
                                    relation = member.CreateDatabaseRecord(linkedMember, true, byteFirmwareRetryNumber);
                                    if (device1.DatabaseManager.DeleteRecord(relation))
                                    {
                                        changedDeviceList[device1.Address] = device1;
                                    }
                                }
                            }
                        }

                        // A record pair is added only when the member is a controller and the
                        // linked member is a responder that can respond. The reverse role pair is
                        // handled when the loops meet the pair the other way round.
                        if (member.IsController && linkedMember.IsResponder && linkedMember.CanRespond)
                        {
                            if (device1 != null)
                            {
                                var relation = member.CreateDatabaseRecord(linkedMember, true, byteFirmwareRetryNumber);
                                // The device is queued when the record was newly added, or when
                                // its database is not yet synchronized. Otherwise the record
                                // already exists on a synchronized device.
                                if (device1.DatabaseManager.AddRecord(relation) || device1.DatabaseManager.DatabaseStatus != DatabaseStatus.Synchronized)
                                {
                                    changedDeviceList[device1.Address] = device1;
                                }
                                else if (MemberStatusChanged != null)
                                {
                                    member.Status = "Done";
                                    MemberStatusChanged(member, EventArgs.Empty);
                                }
                            }
                            if (device2 != null)
                            {
                                var relation = linkedMember.CreateDatabaseRecord(member, false, byteFirmwareRetryNumber);
                                if (device2.DatabaseManager.AddRecord(relation) || device2.DatabaseManager.DatabaseStatus != DatabaseStatus.Synchronized)
                                {
                                    changedDeviceList[device2.Address] = device2;
                                }
                                else if (MemberStatusChanged != null)
                                {
                                    linkedMember.Status = "Done";
                                    MemberStatusChanged(linkedMember, EventArgs.Empty);
                                }
                            }
                        }
                    }
                }
                // Called once per live member after all of its pairs have been processed.
                member.ResetStatus();
            }
            }

            //
            // Get the controller device.
            //
            IGallalixDevice controllerDevice = null;
            // Sleeping or inactive devices are skipped. They are neither synchronized nor
            // subscribed, so their members keep their current status.
            foreach (var device in changedDeviceList.Values)
            {
                if (!device.DeviceSleeps() && device.IsActive) // need to make sure device is working
                {
                    // The handler is attached before the sync starts, so no status change is
                    // missed. UpdateMemberStatus detaches it once the device reports "Done".
                    device.DatabaseChanged += device_DatabaseChanged;

                    // We send the information to 
                    // controllers that we deleted
                    // controllers that we added
                    // responders when the controllers we deleted in the scene
                    // responders when the controllers we added in the scene
                    device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
                    
                    if (syncPropDevices.ContainsKey(device.Address)) // we add the button relationship
                    {
                        device.PropertiesChanged += device_DevicePropertyChanged;
                        device.SyncProperties(false, true, TaskPriority.Normal, false, false);
                        // Removed here so the second loop does not start property sync on this
                        // device again.
                        syncPropDevices.Remove(device.Address);
                    }

                    // Only gateways whose database changed in this save qualify. If several do,
                    // the last one in dictionary order becomes controllerDevice.
                    if (device.DeviceInfo.Category == GallalixCategory.Gateways)
                    {
                        if (device.DeviceInfo.SubCategory == GallalixSubcategory.GatewaysPLM || device.DeviceInfo.SubCategory == GallalixSubcategory.GatewaysAccessPoint)
                        {
                            controllerDevice = device;
                        }
                    }
                }
            }
            // then we process the devices we didn't commit to save to the main touchlinc database
            foreach (var device in syncPropDevices.Values)
            {
                // Devices left here changed only in keypad button relations, so they get a
                // property sync and no database sync.
                if (!device.DeviceSleeps() && device.IsActive) // need to make sure device is working
                {
                    device.PropertiesChanged += device_DevicePropertyChanged;
                    device.SyncProperties(false, true, TaskPriority.Normal, false, false);
                }
            }

            // save the controller metaData in the device for faster startup
            if (controllerDevice != null)
            {
                try
                {
                    // One file per gateway address under the Settings folder of the app data
                    // folder; each save overwrites it.
                    var path = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Settings\\touchlinc.db_" + controllerDevice.Address.StringAddress() + ".xml");
                    var xmlDoc = new XmlDocument();
                    var docNode = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                    xmlDoc.InsertBefore(docNode, xmlDoc.DocumentElement);

                    var rootNode = xmlDoc.CreateElement("database");
                    rootNode.SetAttribute("device", controllerDevice.Address.StringAddress());
                    xmlDoc.AppendChild(rootNode);

                    // Each in-use record becomes one "record" element. Address, group, control
                    // byte and the three data bytes are written as attributes, with the numbers in
                    // decimal.
                    var inUseRecords = controllerDevice.DatabaseManager.GetAllInUseRecords();
                    foreach (var rec in inUseRecords)
                    {
                        var record = rec.Record;
                        var recordNode = xmlDoc.CreateElement("record");
                        recordNode.SetAttribute("address", record.DeviceID.StringAddress());
                        recordNode.SetAttribute("group", record.Group.GroupByte.ToString());
                        recordNode.SetAttribute("recordControl", record.RecordControl.ControlByte.ToString());
                        recordNode.SetAttribute("data1", record.Data1.ToString());
                        recordNode.SetAttribute("data2", record.Data2.ToString());
                        recordNode.SetAttribute("data3", record.Data3.ToString());
                        rootNode.AppendChild(recordNode);
                    }

                    xmlDoc.Save(path);
                }
                catch (Exception ex)
                {
                    // Any failure while building or writing the file is logged and swallowed; the
                    // method goes on and still returns true.
                    log.Error("Exception occured while saving touchlinc.db.xml", ex);
                }
            }

            return true;
        }

        /// <summary>
        /// Ignores senders that are not devices. Otherwise it refreshes the status of every member
        /// at that device's address.
        /// </summary>
        private void device_DatabaseChanged(object sender, EventArgs e)
        {
            var device = sender as IGallalixDevice;
            if (device != null)
            {
                UpdateMemberStatus(device);
            }
        }
		
        /// <summary>
        /// Fires after a device's property sync and marks that device's members done.
        /// </summary>
        private void device_DevicePropertyChanged(object sender, EventArgs e)
        {
            var device = sender as IGallalixDevice;
            if (device != null)
            {
                UpdateMemberStatusSecondaryButton(device);
            }
        }

        /// <summary>
        /// Every member at the device's address is set to "Done" and the handler is detached.
        /// Detaching again on later matches has no effect, because removing a delegate that is no
        /// longer attached does nothing.
        /// </summary>
        private void UpdateMemberStatusSecondaryButton(IGallalixDevice device)
        {
            lock (_memberList)
            {
                foreach (SceneMember member in _memberList.Values)
                {
                    if (member.MemberAddress == device.Address)
                    {
                        device.PropertiesChanged -= device_DevicePropertyChanged; // this is to help further store the buttonRelationship code on the extra membership

                        member.Status = "Done";
                        if (MemberStatusChanged != null)
                            MemberStatusChanged(member, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Only a member that exists and acts as a controller records trigger info. For an unknown
        /// ID or a non-controller it returns false and leaves lastTriggerInfo unchanged. Timestamps
        /// use a 12-hour clock with an AM/PM marker.
        /// </summary>
        public bool UpdateStatus(string memberID, GallalixMessage message)
        {
            bool result = false;
            lock (_memberList)
            {
                var member = GetMember(memberID);
                if (member != null && member.IsController)
                {
                    if (message.Command1 == 0x06) // broadcast success/fail
                    {
                        // For a broadcast status message, the command text comes from the high
                        // byte of the destination address. Command2 gives the error count, for
                        // example "On, Succeeded" or "Off, 2 Errors" after the timestamp.
                        lastTriggerInfo = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}, {1}, {2}", message.Timestamp, TranslateCommand(message.ToAddress.AddressHigh, message.Command1), GetBroadcastStatus(message.Command2));
                    }
                    else
                    {
                        // Otherwise the message's own two command bytes are translated, for
                        // example "Fast Off" after the timestamp.
                        lastTriggerInfo = String.Format("{0:MM/dd/yyyy hh:mm:ss tt}, {1}", message.Timestamp, TranslateCommand(message.Command1, message.Command2));
                    }

                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// c2 matters only for 0x17, where 0x00 gives "Dim" and any other value gives "Brighten".
        /// Unknown commands are shown in hex; for example c1 0x2E and c2 0x05 give "C1=2E, C2=05".
        /// </summary>
        internal static string TranslateCommand(byte c1, byte c2)
        {
            switch (c1)
            {
                case 0x11:
                    return "On";
                case 0x12:
                    return "Fast On";
                case 0x13:
                    return "Off";
                case 0x14:
                    return "Fast Off";
                case 0x17:
                    if (c2 == 0x00)
                        return "Dim";
                    else
                        return "Brighten";
                case 0x18:
                    return "Light Changing stops";
                default:
                    return String.Format("C1={0:X2}, C2={1:X2}", c1, c2);
            }
        }

        /// <summary>
        /// 0 gives "Succeeded", 1 gives "1 Error", and any other count gives the plural. For
        /// example, 3 gives "3 Errors".
        /// </summary>
        private string GetBroadcastStatus(byte c2)
        {
            if (c2 == 0x00)
                return "Succeeded";
            else if (c2 == 0x01)
                return "1 Error";
            else
                return String.Format("{0} Errors", c2);
        }

        #endregion public save methods

        #region unchanged code

        /// <summary>
        /// Rolls the scene back to its last device save. Name and notes return to their saved
        /// copies, without raising SceneNameChanged. Newly added members are removed and returned
        /// to the caller. Remaining members discard their own edits, and deleted members that were
        /// not newly added come back.
        /// </summary>
        public SceneMember[] DiscardChange()
        {
            _name = _nameCopy;
            _notes = _notesCopy;

            var list = new List<SceneMember>();
            lock (_memberList)
            {
                // The values are copied first so members can be removed from the dictionary while
                // the loop runs.
                var members = new List<SceneMember>();
                members.AddRange(_memberList.Values);
                foreach (var member in members)
                {
                    if (member.NewlyAdded)
                    {
                        list.Add(member);
                        _memberList.Remove(member.MemberID);
                    }
                }
                foreach (var member in _memberList.Values)
                {
                    member.DiscardChange();
                }
                // A member that was both added and removed since the save is dropped here. It is
                // not restored and not included in the returned array.
                foreach (var member in _deletedMembers.Values)
                {
                    if (!member.NewlyAdded)
                    {
                        _memberList[member.MemberID] = member;
                    }
                }
                // With the deleted set cleared, the next SaveToDevices has no removals left to
                // apply.
                _deletedMembers.Clear();
            }

            if (SceneMemberChanged != null)
                SceneMemberChanged(new SceneChangedEventArgs(_id));

            return list.ToArray();
        }

        /// <summary>
        /// Returns the group of the first member, in dictionary order, whose address matches the
        /// current gateway device. It returns 0 when no member matches, or when any exception is
        /// thrown during the lookup. For example, a null gateway throws when GetGatewayDevice is
        /// called, and that yields 0.
        /// </summary>
        public byte FindPlmMemberGroup()
        {
            byte result = 0;
            try
            {
                var core = GallalixCore.IGallalixCore;
                var gateway = core.GetCurrentGateway();
                var gatewayDevice = gateway.GetGatewayDevice();
                lock (_memberList)
                {
                    foreach (var member in _memberList.Values)
                    {
                        if (member.MemberAddress == gatewayDevice.Address)
                        {
                            result = member.Group;
                            break;
                        }
                    }
                }

            }
            catch { }
            return result;
        }

        #endregion unchanged code

        /// <summary>
        /// Built in the constructor with the TriggerScene descriptor;
        /// GetSupportedScriptingDescriptors returns a copy of this list.
        /// </summary>
        protected List<ScriptingItemDescriptor> _scripting;
        private ScriptingSourceID _myID;

        /// <summary>
        /// The scene id. Loading assigns it from settings or the caller's counter, and SetID can
        /// change it later.
        /// </summary>
        private UInt32 _id;
        private String _name;
        /// <summary>
        /// The name as of the last SaveToDevices; DiscardChange restores Name from it.
        /// </summary>
        private String _nameCopy;
        private String _notes;
        /// <summary>
        /// The notes as of the last SaveToDevices. DiscardChange restores them, and SaveToSettings
        /// writes them instead of the current notes.
        /// </summary>
        private String _notesCopy;
        /// <summary>
        /// The current members keyed by MemberID. This dictionary's instance is also the lock
        /// object for both dictionaries.
        /// </summary>
        private Dictionary<string, SceneMember> _memberList;
        /// <summary>
        /// Members removed since the last device save, keyed by MemberID. SaveToDevices deletes
        /// their records and clears the set; DiscardChange can restore them until then.
        /// </summary>
        private Dictionary<string, SceneMember> _deletedMembers;

        /// <summary>
        /// Set directly only by RemoveAllMembers; the Modified getter also checks the members.
        /// </summary>
        private bool _modified = false;

        
        #region IScriptingNode Members

        public String SourceName
        {
            get { return "Scene"; }
        }

        public ScriptingSourceID SourceID
        {
            get { return _myID; }
        }

        public ScriptingItemDescriptor[] GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        public Boolean SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        public Boolean UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        public Boolean EvaluateCondition(Condition condition)
        {
            return false;
        }

        public IAsyncResult BeginPerformAction(Scripting.Action action, AsyncCallback callBack)
        {
            return null;
        }

        public Boolean EndPerformAction(IAsyncResult result)
        {
            return false;
        }

        /// <summary>
        /// Only a TriggerSceneAction is carried out, and only when the current gateway's address
        /// equals the action's GatewayID. The gateway then sends an all-link command with the
        /// action's group and command. The result is true when the gateway reports Completed or
        /// Sent, and false for any other action, a missing or different gateway, or any other
        /// result.
        /// </summary>
        public Boolean PerformAction(Scripting.Action action)
        {
            var result = false;

            if (action is TriggerSceneAction)
            {
                var sceneAction = (TriggerSceneAction)action;

                var core = GallalixCore.IGallalixCore;
                //find the gateway in the system
                var gateway = core.GetCurrentGateway();
                if (gateway != null)
                {
                    var address = ((IGallalixDevice)gateway).Address;
                    if (address == sceneAction.GatewayID)
                    {
                        //send a scene link command
                        var rslt = gateway.SendAllLinkCommand((GallalixGroup)sceneAction.GatewayGroup, (GallalixCommand)sceneAction.TriggerCommand, GallalixCommand.BroadcastSuccefull);

                        result = (rslt == GatewayCommandResult.Completed || rslt == GatewayCommandResult.Sent);
                    }

                }
            }
            return result;
        }

        #endregion
    }
}
