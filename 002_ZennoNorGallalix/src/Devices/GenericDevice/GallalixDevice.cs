/*
 * GallalixDevice is the shared base for devices on a Gallalix network: it sends direct, broadcast
 * and extended messages through the IGallalix link and reacts to the messages that link delivers.
 * Settings move between ISettingNode trees and the device's fields, database, property manager and
 * channels in OnLoad and OnSaveSettings. Slow work (device info, database reads, syncs, status
 * pings) is wrapped in tasks queued on GallalixCore, and each task kind has a field that keeps one
 * pending instance until its completion handler clears it. Incoming messages pass through
 * OnGallalixMessageInternal, which updates hop distance, fills device info, logs broadcasts and
 * tracks success-report state under a lock on commData before calling the virtual hooks concrete
 * devices override. Extended replies reach blocking readers through _extendedData and the
 * _extendedReply event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;

using ZennoNor.Gallalix.Database;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Logging;
using ZennoNor.Settings;

using ActionClass = ZennoNor.Gallalix.Scripting.Action;
using BeepAction = ZennoNor.Gallalix.Scripting.BeepAction;
using Condition = ZennoNor.Gallalix.Scripting.Condition;
using DimmerCondition = ZennoNor.Gallalix.Scripting.DimmerCondition;
using OnLevelEvaluator = ZennoNor.Gallalix.Scripting.OnLevelEvaluator;

namespace ZennoNor.Gallalix.Devices.GenericDevice
{
    /// <summary>
    /// Summary description for GenericDevice.
    /// </summary>
    public class GallalixDevice : Device, IDisposable, IGallalixDevice, IDevice, IGallalixNotify
    {
        #region Internal Variables

        /// <summary>
        /// Timeout in milliseconds for each _extendedReply.WaitOne in the extended-read methods, so
        /// each failed read attempt blocks the caller for up to two seconds.
        /// </summary>
        private const int MaxWait = 2000; // Maximum wait for reply if it were ever to come

        protected static readonly ILog log = LogManager.GetLogger("AppLog");
        protected static readonly ILog uflog = LogManager.GetLogger("uflog");

        /// <summary>
        /// Counts, across every device instance, how many devices hold a custom property of each
        /// name; SetCustomProperty adds one when a device gains the name and removes the entry when
        /// the count falls to zero. Access is guarded by locking the dictionary itself.
        /// </summary>
        public static Dictionary<string, int> AllCustomProperties = new Dictionary<string, int>();

        protected GallalixAddress _address = GallalixAddress.InvalidAddress;
        protected GallalixDatabase _database;
        private IGallalixDatabaseManager _dbManager;
        protected GallalixDeviceInfo _deviceInfo = GallalixDeviceInfo.InvalidDeviceInfo;
        protected GallalixProductKey _productKey = GallalixProductKey.InvalidProductKey;
        /// <summary>
        /// Per-device custom property values keyed by name; every read and write locks this
        /// dictionary, and SetCustomProperty keeps AllCustomProperties in step with it.
        /// </summary>
        protected Dictionary<string, string> _customProperties = new Dictionary<string, string>();
        protected IGallalix _gallalix;
        /// <summary>
        /// Zero means the engine version has not been read yet; UpdateGallalixEngineVersion queries
        /// the device only while it is zero unless forced, and stores the reply plus one.
        /// </summary>
        protected byte _gallalixEngineVersion = 0;
        protected DateTime _lastMessage = DateTime.MinValue;
        protected DeviceStatus _deviceStatus;
        protected string _currentStatus = string.Empty;
        protected string _currentStatusDescription = string.Empty;
        protected bool _isActive = true;
        protected bool _hasDatabase = true;
        protected bool _deviceSleeps = false;
        /// <summary>
        /// When true, OnGallalixMessageInternal runs the success-report tracking with commData and
        /// the timeout timer; when false, every message goes straight to DedupeAllLinkMessage.
        /// </summary>
        protected bool _reportBroadcastEnabled = false;
        protected int _wattage = -1;
        protected int _webDeviceID;
        protected int _webGatewayControllerGroup;
        protected bool _powerlineOn = true;
        protected bool _radioOn = true;
        protected bool _yakityYakOn = true;
        protected bool _hopIfModSyncFailsOn = true;
        /// <summary>
        /// Non-null exactly while a beep is in progress; IsBeeping reports this, and BeepInternal
        /// and BeepingCallback create, lock on and dispose it.
        /// </summary>
        protected System.Threading.Timer _beepTimer = null;
        protected DeviceTypeRecord _deviceTypeRecord;
        protected IGallalixChannel[] _channelsArray;

        protected GallalixPropertyManager _properties = null;
        protected GallalixProperty _operatingFlags = null;
        private byte[] _extendedData;
        /// <summary>
        /// Auto-reset, so one Set from OnGallalixExtendedMessageInternal releases exactly one
        /// waiting extended read and then closes again.
        /// </summary>
        protected AutoResetEvent _extendedReply = new AutoResetEvent(false);
        /// <summary>
        /// Overwritten by every direct or cleanup ACK in ProcessAckMessage, and used as both hop
        /// fields when sending non-retry direct and broadcast messages.
        /// </summary>
        protected byte _hopDistance = 0x3; // Default to Max Hops setting
        /// <summary>
        /// Collects broadcast, cleanup and success-report data for the current report cycle; it is
        /// also the lock object shared by the message thread and the timeout timer's Elapsed
        /// handler.
        /// </summary>
        protected CommunicationData commData = new CommunicationData();
        /// <summary>
        /// Fires 25000 ms after the last Start; with AutoReset set to false in the constructor it
        /// fires once per Start, and reportBroadcastTimeoutTimer_Elapsed closes the report cycle
        /// when no success report arrived in time.
        /// </summary>
        protected System.Timers.Timer reportBroadcastTimeoutTimer = new System.Timers.Timer(25000);

        /// <summary>
        /// Declared with new but holding the same object as Device.devicePropertyChangedEventKey,
        /// so handlers added under either name live under one key in EventHandlers.
        /// </summary>
        protected static new readonly object devicePropertyChangedEventKey = Device.devicePropertyChangedEventKey;
        protected static readonly object databaseChangedEventKey = new object();
        protected static readonly object groupNameChangedEventKey = new object();
        protected static readonly object groupCountChangedEventKey = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// CreateDatabase and CreateDatabaseManager are virtual and run from this constructor, so a
        /// subclass override executes before the subclass's own constructor body and cannot rely on
        /// fields set there. The database must exist before the default manager is built, because
        /// that manager is given _database.
        /// </summary>
        public GallalixDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(devRecord.DisplayName, devRecord.Description)
        {
            _address = address;
            _gallalix = gallalix;
            _deviceTypeRecord = devRecord;

            CreateDatabase();
            CreateDatabaseManager();

            // Without AutoReset false, Elapsed would repeat every 25 seconds and re-run the
            // timeout handling on a cycle that has already been closed.
            reportBroadcastTimeoutTimer.AutoReset = false;
            reportBroadcastTimeoutTimer.Elapsed += new ElapsedEventHandler(reportBroadcastTimeoutTimer_Elapsed);
        }

        #endregion

        #region Events

        #region Web Properties

        /// <summary>
        /// Event Created for Web Service interface to Gallalix, 
        /// and internal device settings changed
        ///
        /// properties the Web Service should use for EventArgs:
        /// - DeviceName
        /// - Property    //the name of the property that changed
        /// 
        /// </summary>
        private void _database_DatabaseChanged(object sender, EventArgs e)
        {
            // Compares by reference: only the shared EventArgs.Empty instance fires the key
            // without arguments; any other argument object, including null, is forwarded through
            // FireDeviceEvent_Args so handlers receive it.
            if (e != null && e == EventArgs.Empty)
                FireDeviceEvent(databaseChangedEventKey);
            else
                FireDeviceEvent_Args(databaseChangedEventKey, e);
        }

        /// <summary>
        /// Event Created for Web Service interface to Gallalix, 
        /// and internal device settings changed
        ///
        /// properties the Web Service should use for EventArgs:
        /// - DeviceName
        /// - Property    //the name of the property that changed
        /// 
        /// </summary>
        private void _property_PropertiesChanged(object sender, EventArgs e)
        {
            // Same split as for the database event: the EventArgs.Empty instance fires the
            // property-changed key plainly, anything else is forwarded with its arguments.
            if (e != null && e == EventArgs.Empty)
                FireDeviceEvent(devicePropertyChangedEventKey);
            else
                FireDeviceEvent_Args(devicePropertyChangedEventKey, e);
        }

        #endregion

        #region Beep

        #endregion

        #region opFlags

        /// <summary>
        /// This class lists IDevice again, so this event is the one IDevice.opFlagsChanged reaches;
        /// it is kept under the key the flag reads and writes fire.
        /// </summary>
        public event EventHandler opFlagsChanged
        {
            // Handlers are stored in the base class EventHandlers list under
            // opFlagsChangedEventKey, the same key OnFlagsChanged and
            // RaiseEvent(DeviceEvent.opFlagsChanged) fire.
            add { EventHandlers.AddHandler(opFlagsChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(opFlagsChangedEventKey, value); }
        }

        public void OnFlagsChanged()
        {
            FireDeviceEvent(opFlagsChangedEventKey);
        }




        #endregion

        #region Web Service Specific Properties

        public virtual int WebDeviceID
        {
            get { return _webDeviceID; }
            set { _webDeviceID = value; }
        }

        public virtual int WebGatewayControllerGroup
        {
            get { return _webGatewayControllerGroup; }
            set { _webGatewayControllerGroup = value; }
        }

        #endregion

        #region Gallalix Engine Flags

        public virtual bool PowerlineOn
        {
            get { return _powerlineOn; }
            set { _powerlineOn = value; }
        }

        /// <summary>
        /// Display form of PowerlineOn: true gives "On", false gives "Off". The radio, chatter and
        /// hop flag strings below follow the same pattern.
        /// </summary>
        public virtual string DevicePowerline
        {
            get
            {
                if (PowerlineOn) return "On";
                else return "Off";
            }
        }

        public virtual bool RadioOn
        {
            get { return _radioOn; }
            set { _radioOn = value; }
        }

        public virtual string DeviceRadio
        {
            get
            {
                if (RadioOn) return "On";
                else return "Off";
            }
        }

        public virtual bool YakityYakOn
        {
            get { return _yakityYakOn; }
            set { _yakityYakOn = value; }
        }

        public virtual string DeviceYakityYak
        {
            get
            {
                if (YakityYakOn) return "On";
                else return "Off";
            }
        }

        public virtual bool HopIfModSyncFailsOn
        {
            get { return _hopIfModSyncFailsOn; }
            set { _hopIfModSyncFailsOn = value; }
        }

        public virtual string DeviceHopIfModSyncFails
        {
            get
            {
                if (HopIfModSyncFailsOn) return "On";
                else return "Off";
            }
        }

        /// <summary>
        /// Hop distance as a decimal string; the default of 0x3 shows as "3" until an ACK sets a
        /// new value.
        /// </summary>
        public virtual string DeviceHopDistance
        {
            get { return _hopDistance.ToString(); }
        }

        public virtual bool DeviceSleeps
        {
            get { return _deviceSleeps; }
        }

        #endregion

        #endregion

        #region Messaging

        /// <summary>
        /// Uses the plain DirectMessage type with the hop distance learned from the last ACK as
        /// both hop fields.
        /// </summary>
        protected SendMessageResult SendDirectMessage(GallalixCommand command1, GallalixCommand command2)
        {
            var flags = new GallalixMessageFlags(
                GallalixMessageFlags.GallalixMessageType.DirectMessage,
                false, _hopDistance, _hopDistance);

            return SendMessage(command1, command2, flags);
        }

        /// <summary>
        /// With disablePlmRetry the message type becomes DirectMessage_ACK and both hop fields are
        /// fixed at 3, ignoring the learned _hopDistance; otherwise it matches the two-command
        /// overload.
        /// </summary>
        protected SendMessageResult SendDirectMessage(GallalixCommand command1, GallalixCommand command2, bool disablePlmRetry)
        {
            var flags = disablePlmRetry
                ? new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage_ACK, false, 3, 3)
                : new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, _hopDistance, _hopDistance);

            return SendMessage(command1, command2, flags);
        }

        /// <summary>
        /// Extended variant: the second flag argument is true and data is attached by the
        /// four-argument SendMessage; the retry switch chooses the type and hop fields as in the
        /// overload above.
        /// </summary>
        protected SendMessageResult SendDirectMessage(GallalixCommand command1, GallalixCommand command2, byte[] data, bool disablePlmRetry)
        {
            var flags = disablePlmRetry
                ? new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage_ACK, true, 3, 3)
                : new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true, _hopDistance, _hopDistance);

            return SendMessage(command1, command2, data, flags);
        }

        protected SendMessageResult SendBroadcastMessage(GallalixCommand command1, GallalixCommand command2)
        {
            var flags = new GallalixMessageFlags(
                GallalixMessageFlags.GallalixMessageType.BroadcastMessage,
                false, _hopDistance, _hopDistance);

            return SendMessage(command1, command2, flags);
        }

        /// <summary>
        /// Both address arguments of the message are this device's address, and the commands are
        /// narrowed to bytes; the result from the IGallalix link is returned unchanged.
        /// </summary>
        protected SendMessageResult SendMessage(GallalixCommand command1, GallalixCommand command2, GallalixMessageFlags flags)
        {
            var message = new GallalixMessage(_address, _address, flags, (byte)command1, (byte)command2);
            return _gallalix.SendGallalixMessage(message);
        }

        /// <summary>
        /// Builds an extended message carrying data and otherwise matches the standard SendMessage;
        /// callers use it for flag writes, extended reads and property writes.
        /// </summary>
        protected SendMessageResult SendMessage(GallalixCommand command1, GallalixCommand command2, byte[] data, GallalixMessageFlags flags)
        {
            var message = new GallalixExtendedMessage(_address, _address, flags, (byte)command1, (byte)command2)
            {
                Data = data
            };

            return _gallalix.SendGallalixMessage(message);
        }

        /// <summary>
        /// Passes this device's address so callers supply only the memory address inside the
        /// device.
        /// </summary>
        protected ReadByteResult ReadByte(GallalixMemoryAddress address)
        {
            return _gallalix.ReadByte(_address, address);
        }

        #endregion

        #region ReadByte / WriteByte
        protected WriteByteResult WriteByte(GallalixMemoryAddress address, byte value, bool verify)
        {
            // The local sequence number is captured before the write so that, on success, it can
            // be moved exactly one step: for example 7 before the write becomes 8 afterwards. A
            // failed write leaves it untouched.
            int dbSequenceBefore = 0;

            if (_dbManager != null)
                dbSequenceBefore = _dbManager.GetLocalDatabaseSequenceNumber();

            WriteByteResult result = _gallalix.WriteByte(_address, address, value, verify);

            if (result.Success && _dbManager != null)
                // increment the sequence - otherwise it will be inconsistent with device
                _dbManager.RefreshLocalDatabaseSequenceNumber(dbSequenceBefore, dbSequenceBefore + 1);

            return result;
        }

        protected WriteByteResult WriteByte(GallalixMemoryAddress address, byte value)
        {
            return WriteByte(address, value, true);
        }
        #endregion

        #region Activate / Deactivate

        private void OnActivateInternal()
        {
        }

        /// <summary>
        /// Only the database update and device info tasks are removed from the background queue
        /// here; status and sync tasks already queued are left alone. Clearing _isActive stops
        /// message handling and the queueing of new tasks.
        /// </summary>
        private void OnDeactivateInternal()
        {
            if (_updateDatabase != null)
                GallalixCore.IGallalixCore.RemoveBackgroundTask(_updateDatabase);
            if (_deviceUpdate != null)
                GallalixCore.IGallalixCore.RemoveBackgroundTask(_deviceUpdate);

            _isActive = false;
        }

        #endregion

        #region Load & Save

        /// <summary>
        /// Three cases are handled: with no identity, no settings are applied and a high-priority
        /// device info update is queued; with an identity but no settings node, only channels and
        /// Initialize run; otherwise the full settings load below runs inside a try block.
        /// </summary>
        private void OnLoadInternal(GallalixDeviceIdentity identity, ISettingNode deviceSettings)
        {


            if (identity != null)
            {
                _productKey = identity.ProductKey;
                _deviceInfo = identity.DeviceInfo;

                // Channels must exist before the settings are read, because the channel loop
                // further down matches saved channel ids against _channelsArray.
                CreateChannels((byte)_deviceInfo.SubCategory);

                if (deviceSettings != null)
                {
                    try
                    {
                        _userName = deviceSettings.GetStringValue("displayName", string.Empty);

                        // A device whose category string contains "03" is always loaded inactive,
                        // whatever the saved active flag says.
                        if (_deviceInfo.Category.StringCategory().Contains("03"))
                            _isActive = false;
                        else
                            _isActive = deviceSettings.GetValue("active", true);

                        ISettingNode dbNode = deviceSettings.GetFirstChild("database", false);
                        if (dbNode != null)
                            _database.LoadFromSettings(dbNode, SupportsAppRetry);


                        ISettingNode noteNode = deviceSettings.GetFirstChild("notes", false);
                        if (noteNode != null)
                        {
                            _notes = noteNode.GetStringValue("value", string.Empty);
                            _addedDate = noteNode.GetStringValue("added", string.Empty);
                        }

                        ISettingNode locationNode = deviceSettings.GetFirstChild("location", false);
                        if (locationNode != null)
                        {
                            _location = locationNode.GetStringValue("value", string.Empty);
                            // The room falls back to the location value when the saved node has no
                            // room entry.
                            _room = locationNode.GetStringValue("room", _location);
                        }


                        // Passing true creates the node if missing, so customPropertiesNode is
                        // non-null here; GetChildren may still return null, which is checked
                        // below.
                        ISettingNode customPropertiesNode = deviceSettings.GetFirstChild("customProperties", true);
                        if (customPropertiesNode != null)
                        {
                            ISettingNode[] customProperties = customPropertiesNode.GetChildren("property");
                            // The dictionary is rebuilt from settings under its lock;
                            // SetCustomProperty locks it again, which does not block because C#
                            // monitor locks are re-entrant for the same thread.
                            lock (_customProperties)
                            {
                                _customProperties.Clear();
                                if (customProperties != null)
                                {
                                    foreach (ISettingNode pNode in customProperties)
                                    {
                                        string name = pNode.GetStringValue("name");
                                        string value = pNode.GetStringValue("value");
                                        // Entries with an empty name or value are skipped, so a
                                        // saved property without a value is dropped on load.
                                        if (name != string.Empty && value != string.Empty)
                                            SetCustomProperty(name, value);
                                    }
                                }
                            }
                        }

                        ISettingNode properties = deviceSettings.GetFirstChild("properties", false);
                        // The properties node may be null when missing; it is passed to the
                        // manager's Load as is.
                        if (_properties != null)
                            _properties.Load(properties);

                        // Initialize runs after the database, custom properties and properties are
                        // loaded but before channel settings, so overrides can rely on the first
                        // three and not yet on channel state.
                        Initialize();

                        // Each saved channel node is applied to the channel with the same id; a
                        // node whose id is missing (read as -1) or matches no channel is ignored.
                        if (_channelsArray != null)
                        {
                            ISettingNode channelsNode = deviceSettings.GetFirstChild("channels", false);
                            if (channelsNode != null)
                            {
                                ISettingNode[] channels = channelsNode.GetChildren("channel");
                                if (channels != null)
                                {
                                    foreach (ISettingNode node in channels)
                                    {
                                        int channelID = node.GetValue("id", -1);
                                        foreach (IGallalixChannel cn in _channelsArray)
                                        {
                                            if (cn.ChannelID == channelID)
                                            {
                                                cn.LoadSettings(node);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception stops the rest of the load, and whatever was loaded before
                        // the failure stays in place.
                        log.Error("Exception while loading device information.", e);
                    }
                }
                else
                    Initialize();
            }
            else
            {
                log.DebugFormat("{0}: No settings, looking for device information.", _address);
                // With no identity the device has nothing loaded, so product data and engine
                // version are requested right away at high priority.
                UpdateDeviceInfo(true, TaskPriority.High);
            }

        }

        /// <summary>
        /// Writes the same node layout OnLoadInternal reads: displayName, active, notes, location,
        /// customProperties, channels, database and properties, creating each child node when it
        /// does not exist yet.
        /// </summary>
        private void OnSaveSettingsInternal(ISettingNode deviceSettings)
        {
            deviceSettings.SetStringValue("displayName", _userName);
            deviceSettings.SetValue("active", _isActive);

            ISettingNode noteNode = deviceSettings.GetFirstChild("notes", true);
            noteNode.SetStringValue("value", _notes);
            noteNode.SetStringValue("added", _addedDate);

            ISettingNode locationNode = deviceSettings.GetFirstChild("location", true);
            locationNode.SetStringValue("value", _location);
            locationNode.SetStringValue("room", _room);

            ISettingNode customPropertiesNode = deviceSettings.GetFirstChild("customProperties", true);
            lock (_customProperties)
            {
                // Child nodes are cleared first so properties removed since the last save do not
                // remain in the settings.
                customPropertiesNode.RemoveAllChildren();
                foreach (string name in _customProperties.Keys)
                {
                    ISettingNode pNode = customPropertiesNode.AddChild("property");
                    pNode.SetStringValue("name", name);
                    pNode.SetStringValue("value", _customProperties[name]);
                }
            }

            if (_channelsArray != null)
            {
                ISettingNode channelsNode = deviceSettings.GetFirstChild("channels", true);
                // Old channel entries are dropped and one node per current channel is written,
                // with the id attribute the loader uses to match channels.
                channelsNode.RemoveAllChildren("channel");
                foreach (IGallalixChannel cn in _channelsArray)
                {
                    ISettingNode node = channelsNode.AddChild("channel");
                    node.SetValue("id", cn.ChannelID);
                    cn.SaveSettings(node);
                }
            }

            ISettingNode db = deviceSettings.GetFirstChild("database", true);
            _database.Save(db);

            if (_properties != null)
            {
                ISettingNode properties = deviceSettings.GetFirstChild("properties", true);
                _properties.Save(properties);
            }
        }
        #endregion

        #region Internal Methods


        /// <summary>
        /// Virtual so a subclass can supply its own database; the default one is only built when
        /// none has been set yet.
        /// </summary>
        protected virtual void CreateDatabase()
        {
            if (_database == null)
                CreateDefaultDatabase();
        }

        private void CreateDefaultDatabase()
        {
            _database = new GallalixDatabase(415);
        }

        /// <summary>
        /// Virtual for the same reason as CreateDatabase; the default manager is built only when
        /// none exists and is wired to _database_DatabaseChanged.
        /// </summary>
        protected virtual void CreateDatabaseManager()
        {
            if (_dbManager == null)
                CreateDefaultDatabaseManager();
        }

        private void CreateDefaultDatabaseManager()
        {
            _dbManager = new Database.GallalixDatabaseManager01(_database, _address, _gallalix, new GallalixMemoryAddress(0x0F, 0xF8));
            _dbManager.DatabaseChanged += _database_DatabaseChanged;
        }

        /// <summary>
        /// The setter moves the DatabaseChanged subscription from the old manager to the new one,
        /// so replacing the manager never leaves two managers raising this device's database event.
        /// </summary>
        protected virtual IGallalixDatabaseManager DatabaseManager
        {
            get { return _dbManager; }
            set
            {
                if (_dbManager != null)
                    _dbManager.DatabaseChanged -= _database_DatabaseChanged;
                _dbManager = value;
                if (_dbManager != null)
                    _dbManager.DatabaseChanged += _database_DatabaseChanged;
            }
        }

        /// <summary>
        /// The base version produces an empty array rather than null, so a device without an
        /// override reports zero channels; subclasses fill the list according to the subcategory.
        /// </summary>
        protected virtual void CreateChannels(byte subCat)
        {
            var channels = new List<IGallalixChannel>();

            _channelsArray = channels.ToArray();
        }

        #endregion

        #region GallalixEngineVersion specific

        /// <summary>
        /// Both product data requests are sent only while category or subcategory is still invalid,
        /// or when forced; their results are not read here.
        /// </summary>
        private void UpdateProductInfo(bool forceUpdate)
        {
            if (_deviceInfo.Category == GallalixCategory.InvalidCategory ||
                _deviceInfo.SubCategory == GallalixSubcategory.InvalidSubcategory ||
                forceUpdate)
            {
                SendDirectMessage(
                    GallalixCommand.GetProductDataRequest1, GallalixCommand.Timeout);
                SendDirectMessage(
                    GallalixCommand.GetProductDataRequest2, GallalixCommand.Timeout);
            }
        }

        /// <summary>
        /// The query is skipped once a version is known unless forceUpdate is set.
        /// </summary>
        private void UpdateGallalixEngineVersion(bool forceUpdate)
        {
            if (_gallalixEngineVersion == 0 || forceUpdate)
            {
                SendMessageResult result = SendDirectMessage(
                    GallalixCommand.GetGallalixEngineVersion, GallalixCommand.Timeout);

                if (result)
                {
                    // One is added to the reply so that a stored value of zero keeps meaning "not
                    // read"; a reply Command2 of 2 is stored as 3.
                    _gallalixEngineVersion = (byte)(result.Reply.Command2 + 1);
                    FireDeviceEvent(Device.deviceInfoChangedEventKey);
                }
            }
        }

        #endregion

        #region Custom Properties

        private string[] GetAllCustomPropertiesNames()
        {
            var ss = new string[_customProperties.Count];
            _customProperties.Keys.CopyTo(ss, 0);
            return ss;
        }

        private string GetCustomProperty(string name)
        {
            string result = string.Empty;

            lock (_customProperties)
            {
                if (_customProperties.ContainsKey(name))
                    result = _customProperties[name];
            }

            return result;
        }

        /// <summary>
        /// Returns value unchanged. A new name with a non-empty value is added and its global count
        /// raised; an empty value removes the name and lowers the global count, dropping it at
        /// zero; a non-empty value for an existing name only overwrites it. For example, two
        /// devices setting "Floor" leave a count of 2, and one clearing it leaves 1.
        /// </summary>
        private string SetCustomProperty(string name, string value)
        {
            lock (_customProperties)
            {
                // Overwriting an existing name falls to the else branch and leaves
                // AllCustomProperties unchanged, since the device still holds that name.
                if (_customProperties.ContainsKey(name) == false && value != string.Empty)
                {
                    lock (AllCustomProperties)
                    {
                        if (AllCustomProperties.ContainsKey(name))
                            AllCustomProperties[name]++;
                        else
                            AllCustomProperties.Add(name, 1);
                    }
                    _customProperties.Add(name, value);
                }
                else
                {
                    if (value == string.Empty)
                    {
                        if (_customProperties.ContainsKey(name))
                            _customProperties.Remove(name);

                        lock (AllCustomProperties)
                        {
                            if (AllCustomProperties.ContainsKey(name))
                            {
                                AllCustomProperties[name]--;
                                if (AllCustomProperties[name] <= 0)
                                    AllCustomProperties.Remove(name);
                            }
                        }
                    }
                    else
                        _customProperties[name] = value;
                }
            }

            // The returned string is the argument as passed, not the stored value.
            return value;
        }

        #endregion

        #region Properties Reading and Writing

        public virtual bool ReadDeviceProperties()
        {
            return true;
        }

        public virtual bool UpdatePropertiesToDevice()
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Returns null when no database manager exists.
        /// </summary>
        public IGallalixDatabaseConnector GetDatabaseConnector()
        {
            if (_dbManager != null)
                return _dbManager.GetConnector();

            return null;
        }

        #region Gallalix message processing        

        /// <summary>
        /// Runs on a thread pool thread when the 25-second window ends, so it takes the same
        /// commData lock as the message path. When no success report time was recorded, the stored
        /// command and group are still passed on as a synthesized message, then an error is
        /// reported if commData flags one, and the cycle is logged.
        /// </summary>
        private void reportBroadcastTimeoutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (commData)
            {
                log.Debug("Success broadcast timeout");
                reportBroadcastTimeoutTimer.Stop();
                if (commData.ReportTime == DateTime.MinValue)
                {
                    DedupeAllLinkMessage(new GallalixMessage(_address, _address, new GallalixMessageFlags(0x41), commData.Command, commData.Group));
                }
                // DeviceCommunicationError is checked for subscribers before a new
                // CommunicationData built from commData is passed to them.
                if (commData.IsError && DeviceCommunicationError != null)
                {
                    DeviceCommunicationError(this, new DeviceCommunicationReportEventArgs(_address, new CommunicationData(commData)));
                }
                commData.Log(_address);
            }
        }

        /// <summary>
        /// Ignores everything while inactive. An ACK or cleanup ACK updates the hop distance, a
        /// broadcast is processed and logged, and then either the report tracking or the plain
        /// dedupe path runs.
        /// </summary>
        private void OnGallalixMessageInternal(GallalixMessage message)
        {
            if (_isActive)
            {
                // ProcessAnyMessage is reached again in the ACK and broadcast paths, so an
                // override of OnAnyMessage sees an ACK two or three times and a broadcast two or
                // three times, depending on the command.
                ProcessAnyMessage(message);

                if (message.Flags.IsDirectACK || message.Flags.IsCleanupACK)
                    ProcessAckMessage(message);
                else if (message.Flags.IsBroadcast)
                {
                    ProcessBroadcastMessage(message);
                    LogBroadcastMessage(message);
                }

                // With reporting enabled, only messages whose Command1 is 0x06 or from 0x11 to
                // 0x14 take part in the report cycle; others are not passed to
                // DedupeAllLinkMessage at all.
                if (_reportBroadcastEnabled)
                {
                    if ((message.Command1 == 0x06) || ((message.Command1 > 0x10) && (message.Command1 < 0x15)))
                    {

                        // An all-link broadcast stops the timeout first, so a report arriving
                        // before the window ends is not also handled by
                        // reportBroadcastTimeoutTimer_Elapsed.
                        if (message.Flags.IsAllLinkBroadcast)
                        {
                            reportBroadcastTimeoutTimer.Stop();
                            lock (commData)
                            {
                                // Command1 0x06 closes the cycle only when SaveSuccessReportData
                                // returns true; the stored command and group are then passed on as
                                // a synthesized message instead of the report itself.
                                if (message.Command1 == 0x06)
                                {
                                    //got success report
                                    if (commData.SaveSuccessReportData(message))
                                    {
                                        if (commData.IsError && DeviceCommunicationError != null)
                                        {
                                            DeviceCommunicationError(this, new DeviceCommunicationReportEventArgs(_address, new CommunicationData(commData)));
                                        }
                                        DedupeAllLinkMessage(new GallalixMessage(_address, _address, new GallalixMessageFlags(0x41), commData.Command, commData.Group));
                                        commData.Log(_address);
                                    }
                                }
                                else
                                {
                                    //got broadcast
                                    commData.SaveBroadcastData(message);
                                    // A broadcast other than 0x06 opens or restarts the 25-second
                                    // window for the success report.
                                    reportBroadcastTimeoutTimer.Start();
                                }
                            }
                        }
                        else if (message.Flags.IsCleanup)
                        {
                            // A cleanup message also restarts the window, under the commData lock
                            // because the timer handler may be reading the same data.
                            lock (commData)
                            {
                                commData.SaveCleanupData(message);
                                reportBroadcastTimeoutTimer.Start();
                            }
                        }
                    }
                }
                else
                {
                    // Without report tracking, every message is offered to the dedupe filter,
                    // which forwards only cleanup messages.
                    DedupeAllLinkMessage(message);
                }
            }
        }

        /// <summary>
        /// Extended messages with Command1 0x2E hand their data to a waiting extended read: the
        /// data is stored first and the event set second, so a reader woken by the event finds
        /// _extendedData already filled.
        /// </summary>
        private void OnGallalixExtendedMessageInternal(GallalixExtendedMessage message)
        {
            if (_isActive)
            {
                ProcessAnyMessage(message);
                if (message != null)
                {
                    switch (message.Command1)
                    {
                        case 0x2E:
                            _extendedData = message.Data;
                            _extendedReply.Set();
                            break;
                    }
                }
            }
        }
        #region AllLink

        /// <summary>
        /// Only messages whose flags mark them as cleanup reach OnDedupedAllLinkMessage, with
        /// Command2 passed as the group number.
        /// </summary>
        private void DedupeAllLinkMessage(GallalixMessage message)
        {
            if (message.Flags.IsCleanup == true)
                OnDedupedAllLinkMessage(message, message.Command2);
        }
        #endregion

        #region AnyMessage

        /// <summary>
        /// Every route through the message handlers calls this, and it passes Command2 as the group
        /// number to the virtual OnAnyMessage.
        /// </summary>
        private void ProcessAnyMessage(GallalixMessage message)
        {
            OnAnyMessage(message, message.Command2);
        }
        /// <summary>
        /// Writes one comma-separated line per broadcast to the uflog logger: room, display name,
        /// address, group name and command text.
        /// </summary>
        private void LogBroadcastMessage(GallalixMessage message)
        {
            // The group number is taken from the low byte of the destination address of the
            // broadcast.
            int group = message.ToAddress.AddressLow;

            String groupName;
            // Group 255 is named "All" on every device type; other numbers are named by device
            // type below.
            if (group == 255)
                groupName = "All";
            else
            {
                var th = this as IThermostat;
                if (th != null)
                {
                    if (group == 1)
                        groupName = "Cooling Mode's Responders";
                    else if (group == 2)
                        groupName = "Heating Mode's Responders";
                    else if (group == 3)
                        groupName = "Fan Mode's Responders";
                    else
                        groupName = "Thermostat Responders";
                }
                else
                {
                    if (this is ITempLinc)
                    {
                        switch (group)
                        {
                            case 1:
                                groupName = "Cooling Mode";
                                break;
                            case 2:
                                groupName = "Heating Mode";
                                break;
                            case 3:
                                groupName = "Dehumidification";
                                break;
                            case 4:
                                groupName = "Humidification";
                                break;
                            default:
                                groupName = "Thermostat Responders";
                                break;
                        }
                    }
                    else
                    {
                        // For ordinary devices the group is looked up as a channel id; an unknown
                        // group is shown in hex, so group 5 becomes "0x05".
                        var channel = GetChannel(group);
                        if (channel != null)
                            groupName = channel.DisplayName;
                        else
                            groupName = string.Format("0x{0:X2}", group);
                    }
                }
            }

            string stringAddress = _address.StringAddress();

            var command = CommandTable.Lookup(message.Command1, message.Command2);

            // Every field goes through StripCommas so a comma inside a name cannot add columns to
            // the line.
            uflog.InfoFormat("{0},{1},{2},{3},{4}",
                StripCommas(_room),
                StripCommas(DisplayName),
                StripCommas(stringAddress),
                StripCommas(groupName),
                StripCommas(command));
        }

        /// <summary>
        /// Replaces each comma with a space, so "Kitchen, East" becomes "Kitchen  East"; null and
        /// empty strings are returned unchanged.
        /// </summary>
        private static string StripCommas(string value)
        {
            if (!string.IsNullOrEmpty(value))
                return value.Replace(',', ' ');

            return value;
        }
        #endregion

        #region Ack
        /// <summary>
        /// The learned hop distance is the number of hops the ACK used: MaxHops 3 with HopsLeft 1
        /// gives 2, which later direct and broadcast sends use as both hop fields.
        /// </summary>
        private void ProcessAckMessage(GallalixMessage message)
        {
            int hopsLeft = message.Flags.MaxHops - (byte)message.Flags.HopsLeft;
            _hopDistance = (byte)hopsLeft;

            // For now call these the same acks
            ProcessAnyMessage(message);

            var command1 = (GallalixDeviceCommand)message.Command1;
            switch (command1)
            {
                case GallalixDeviceCommand.ProductDataRequest:
                    OnDataRequestAck(message);
                    break;
            }
        }
        #endregion

        #region Broadcast

        /// <summary>
        /// Only the two SetButtonPressed commands have handlers; other broadcast commands get no
        /// handling beyond OnAnyMessage and the logging in the caller.
        /// </summary>
        private void ProcessBroadcastMessage(GallalixMessage message)
        {
            ProcessAnyMessage(message);

            var command1 = (GallalixDeviceCommand)message.Command1;
            switch (command1)
            {
                case GallalixDeviceCommand.SetButtonPressedResponder:
                    OnSetButtonPressedResponder(message);
                    break;
                case GallalixDeviceCommand.SetButtonPressedController:
                    OnSetButtonPressedController(message);
                    break;
            }
        }
        #endregion

        #region Ack - Specific

        private void OnDataRequestAck(GallalixMessage message)
        {
            ProcessAnyMessage(message);
        }
        #endregion

        #region Broadcast - Specific
        /// <summary>
        /// When the top three flag bits equal 0x80, the destination address bytes are read as
        /// device info; it is adopted only while the current category is invalid, so a known
        /// identity is never replaced by a broadcast.
        /// </summary>
        private void OnSetButtonPressedResponder(GallalixMessage message)
        {
            ProcessAnyMessage(message);
            if ((message.Flags.FlagsByte & 0xE0) == 0x80)
            {
                var info = GallalixDeviceInfo.FromBytes(message.ToAddress.AddressBytes);

                if (_deviceInfo.Category == GallalixCategory.InvalidCategory)
                {
                    _deviceInfo = info;
                    FireDeviceEvent(Device.deviceInfoChangedEventKey);
                }
            }
        }

        /// <summary>
        /// Same identity capture as the responder handler, without calling ProcessAnyMessage again.
        /// </summary>
        private void OnSetButtonPressedController(GallalixMessage message)
        {
            if ((message.Flags.FlagsByte & 0xE0) == 0x80)
            {
                var info = GallalixDeviceInfo.FromBytes(message.ToAddress.AddressBytes);

                if (_deviceInfo.Category == GallalixCategory.InvalidCategory)
                {
                    _deviceInfo = info;
                    FireDeviceEvent(Device.deviceInfoChangedEventKey);
                }
            }
        }

        #endregion
        #endregion

        #region Dispose

        /// <summary>
        /// Hook for subclasses; it runs before PrivateDispose in both Dispose and the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Only the explicit Dispose path unregisters the notification sink and disposes the timer;
        /// from the finalizer nothing is released here.
        /// </summary>
        private void PrivateDispose(bool disposing)
        {
            if (disposing)
            {
                if (_gallalix != null)
                    _gallalix.UnregisterNotificationSink(this);

                reportBroadcastTimeoutTimer.Dispose();
            }
        }

        /// <summary>
        /// The subclass hook runs first, then this class's cleanup, then finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            PrivateDispose(true);
            GC.SuppressFinalize(this);
        }


        ~GallalixDevice()
        {
            Dispose(false);
            PrivateDispose(false);
        }
        #endregion

        #region ToString

        public override string ToString()
        {
            return string.Format("{0} ({1})", DisplayName, _address.StringAddress());
        }

        #endregion



        #region IGallalixDevice Members

        event EventHandler IGallalixDevice.DatabaseChanged
        {
            add { EventHandlers.AddHandler(databaseChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(databaseChangedEventKey, value); }
        }

        event EventHandler IGallalixDevice.GroupNameChanged
        {
            add { EventHandlers.AddHandler(groupNameChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(groupNameChangedEventKey, value); }
        }

        event EventHandler IGallalixDevice.ChannelCountChanged
        {
            add { EventHandlers.AddHandler(groupCountChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(groupCountChangedEventKey, value); }
        }

        event EventHandler IGallalixDevice.PropertiesChanged
        {
            add { EventHandlers.AddHandler(devicePropertyChangedEventKey, value); }
            remove { EventHandlers.RemoveHandler(devicePropertyChangedEventKey, value); }
        }

        private event DeviceCommunicationReportEventHandler DeviceCommunicationError;
        event DeviceCommunicationReportEventHandler IGallalixDevice.OnCommunicationError
        {
            add { DeviceCommunicationError += value; }
            remove { DeviceCommunicationError -= value; }
        }

        /// <summary>
        /// Maps each DeviceEvent value to its event key; any value not listed leaves key null and
        /// nothing is fired.
        /// </summary>
        void IGallalixDevice.RaiseEvent(DeviceEvent e)
        {
            object key = null;
            switch (e)
            {
                case DeviceEvent.PropertiesChanged: key = devicePropertyChangedEventKey; break;
                case DeviceEvent.opFlagsChanged: key = Device.opFlagsChangedEventKey; break;
                case DeviceEvent.DatabaseChanged: key = databaseChangedEventKey; break;
                case DeviceEvent.DisplayNameChange: key = Device.displayNameChangedEventKey; break;
                case DeviceEvent.GroupCountChanged: key = groupCountChangedEventKey; break;
                case DeviceEvent.GroupNameChanged: key = groupNameChangedEventKey; break;
                case DeviceEvent.RoomChanged: key = Device.roomChangedEventKey; break;
            }

            if (key != null)
                FireDeviceEvent(key);
        }

        void IGallalixDevice.RaiseGroupNameChangedEvent(IGallalixChannel channel)
        {
            // Raised directly with the channel as sender, so handlers can tell which channel's
            // name changed, instead of going through FireDeviceEvent.
            var eh = (EventHandler)(EventHandlers[groupNameChangedEventKey]);
            if (eh != null)
                eh(channel, EventArgs.Empty);
        }

        protected override bool OnLoad(
            GallalixDeviceIdentity identity,
            ISettingNode deviceSettings)

        {
            OnLoadInternal(identity, deviceSettings);

            return true;
        }

        protected override bool OnSaveSettings(
            ISettingNode deviceSettings)
        {
            OnSaveSettingsInternal(deviceSettings);

            return true;
        }

        /// <summary>
        /// OnActivateInternal runs before the virtual OnActivate, whose base version registers this
        /// device as notification sink; neither step changes _isActive.
        /// </summary>
        bool IGallalixDevice.OnActivate()
        {
            bool result = false;

            OnActivateInternal();
            result = OnActivate();

            return result;
        }

        /// <summary>
        /// Tasks are removed and _isActive cleared before the virtual OnDeactivate unregisters the
        /// notification sink.
        /// </summary>
        void IGallalixDevice.OnDeactivate()
        {
            OnDeactivateInternal();
            OnDeactivate();
        }

        /// <summary>
        /// Prefixes the room with a space when one is set: room "Kitchen" and name "Lamp" give
        /// "Kitchen Lamp"; with no room only the display name is returned.
        /// </summary>
        public String FullName
        {
            get
            {
                if (string.IsNullOrEmpty(_room))
                    return DisplayName;
                else
                    return _room + " " + DisplayName;
            }
        }

        GallalixAddress IGallalixDevice.Address
        {
            get { return _address; }
        }

        GallalixDeviceInfo IGallalixDevice.DeviceInfo
        {
            get { return _deviceInfo; }
        }

        GallalixProductKey IGallalixDevice.ProductKey
        {
            get { return _productKey; }
        }

        byte IGallalixDevice.GallalixEngineVersion
        {
            get { return _gallalixEngineVersion; }
        }

        byte IGallalixDevice.HopDistance
        {
            get { return _hopDistance; }
            set { _hopDistance = value; }
        }

        bool IGallalixDevice.HasDatabase
        {
            get { return _hasDatabase; }
        }

        public bool IsPropertyDirty
        {
            get
            {
                if (_properties != null)
                    return _properties.IsDirty;
                else
                    return false;
            }
        }

        bool IGallalixDevice.IsReportBroadcastEnabled
        {
            get { return _reportBroadcastEnabled; }
        }

        /// <summary>
        /// The setter goes through WattageInternal, whose setter is private to this class, so
        /// subclasses can override how wattage is read but not write it through that property.
        /// </summary>
        int IGallalixDevice.Wattage
        {
            get
            {
                return WattageInternal;
            }
            set
            {
                WattageInternal = value;
            }
        }

        DeviceStatus IGallalixDevice.DeviceStatus
        {
            get { return _deviceStatus; }
        }

        DateTime IGallalixDevice.LastMessage
        {
            get { return _lastMessage; }
        }

        bool IGallalixDevice.IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        string IGallalixDevice.CurrentStatus
        {
            get { return _currentStatus; }
        }

        string IGallalixDevice.CurrentStatusDescription
        {
            get { return _currentStatusDescription; }
        }

        string[] IGallalixDevice.GetAllCustomPropertiesNames()
        {
            return GetAllCustomPropertiesNames();
        }

        string IGallalixDevice.GetCustomProperty(
            string name)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        string IGallalixDevice.SetCustomProperty(
            string name,
            string value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        int IGallalixDevice.ChannelCount
        {
            get { return GetChannelCount(); }
        }

        IGallalixChannel IGallalixDevice.GetChannel(int ID)
        {
            return GetChannel(ID);
        }

        IGallalixChannel[] IGallalixDevice.GetChannels()
        {
            return GetChannels();
        }

        IGallalixControllerChannel[] IGallalixDevice.GetControllerChannels()
        {
            return GetControllerChannels();
        }

        IGallalixResponderChannel[] IGallalixDevice.GetResponderChannels()
        {
            return GetResponderChannels();
        }

        void IGallalixDevice.UpdateDeviceInfo(
            bool forceUpdate,
            bool houseSync,
            TaskPriority priority)
        {
            UpdateDeviceInfo(forceUpdate, priority);
        }

        void IGallalixDevice.UpdateDeviceDatabase(
            bool forceUpdate,
            TaskPriority priority)
        {
            UpdateDeviceDatabase(forceUpdate, priority);
        }

        void IGallalixDevice.UpdateDeviceStatus(
            TaskPriority priority)
        {
            UpdateDeviceStatus(priority);
        }

        /// <summary>
        /// Properties are synced only when a property manager exists and the database only when the
        /// device has one; each sync is queued as its own background task.
        /// </summary>
        void IGallalixDevice.SyncAll(
            bool readFromDevice,
            bool writePendingChanges,
            TaskPriority priority,
            bool silentMode,
            bool houseSync)
        {
            // A house sync forces the property task to read from the device even when
            // readFromDevice is false.
            if (_properties != null)
                SyncProperties((readFromDevice || houseSync), writePendingChanges, priority, silentMode, houseSync);

            if (_hasDatabase)
                SyncDatabaseInternal(readFromDevice, writePendingChanges, priority, silentMode, houseSync);
        }

        void IGallalixDevice.SetGallalixPowerline(
            bool powerlineOn)
        {
            setIPowerline(powerlineOn);
        }

        void IGallalixDevice.SetGallalixRadio(
            bool radioOn)
        {
            setIRadio(radioOn);
        }

        void IGallalixDevice.SetGallalixYakityYak(
            bool yakityYakOn)
        {
            setIYakityYak(yakityYakOn);
        }

        void IGallalixDevice.SetGallalixHopIfModSyncFails(
            bool hopIfModSyncFailsOn)
        {
            setIHopIfModSyncFails(hopIfModSyncFailsOn);
        }

        void IGallalixDevice.GetGallalixState()
        {
            getIState();
        }

        void IGallalixDevice.SyncDatabase(
            bool readFromDevice,
            bool writePendingChanges,
            TaskPriority priority,
            bool silentMode,
            bool houseSync)
        {
            SyncDatabaseInternal(readFromDevice, writePendingChanges, priority, silentMode, houseSync);
        }

        #region SyncProperties Task
        private SyncPropertiesTask _propertiesSyncTask = null;

        /// <summary>
        /// Does nothing while inactive. Every call creates and queues a new task and overwrites
        /// _propertiesSyncTask, unlike the database and device info updates, which keep one pending
        /// task.
        /// </summary>
        public void SyncProperties(bool readFromDevice, bool writePendingChanges, TaskPriority priority,
            bool silentMode, bool houseSync)
        {
            if (!_isActive)
                return;

            // The task calls back into SyncPropertiesInternal, so virtual overrides of the read
            // and write steps run on the background task thread.
            _propertiesSyncTask = new SyncPropertiesTask(
                this,
                readFromDevice,
                writePendingChanges,
                silentMode,
                houseSync,
                SyncPropertiesInternal);
            _propertiesSyncTask.CompletedEvent += OnPropertiesSyncCompleted;
            GallalixCore.IGallalixCore.QueueBackgroundTask(_propertiesSyncTask, priority);

        }

        IGallalixDatabaseManager IGallalixDevice.DatabaseManager
        {
            get { return _dbManager; }
        }

        GallalixPropertyManager IGallalixDevice.PropertyManager
        {
            get { return _properties; }
        }

        void IGallalixDevice.OnCurrentGatewayChanged(
            IGallalixGateway gateway,
            bool primary)
        {
            OnCurrentGatewayChanged(gateway, primary);
        }

        bool IGallalixDevice.OnPerformMaintenance()
        {
            return OnPerformMaintenance();
        }

        bool IGallalixDevice.DeviceSleeps()
        {
            return DeviceSleeps;
        }


        #endregion

        /// <summary>
        /// A duration below 1 stops an active beep, because BeepInternal treats it as a stop
        /// request.
        /// </summary>
        void IGallalixDevice.Beep(int seconds)
        {
            var act = new BeepAction() { Duration = seconds };
            BeepInternal(act);
        }

        bool IGallalixDevice.IsBeeping
        {
            get
            {
                // True from the moment BeepInternal creates the timer until BeepingCallback or a
                // stop request disposes it and sets it to null.
                return _beepTimer != null;
            }
        }

        #endregion

        #region Device Features

        /// <summary>
        /// Each feature property tests one bit of the device type record's feature mask and is true
        /// only when that bit is set.
        /// </summary>
        public bool IsKplBased
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.KeypadBasedFirmware) == DeviceFeature.KeypadBasedFirmware;
            }
        }

        public bool IsLedDimmable
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.LedDimmable) == DeviceFeature.LedDimmable;
            }
        }

        public bool HasSpeaker
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.SpeakerSupport) == DeviceFeature.SpeakerSupport;
            }
        }

        public bool SupportsAppRetry
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.AppRetrySupport) == DeviceFeature.AppRetrySupport;
            }
        }

        public bool SupportsErrorBlink
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.BlinkOnErrorSupport) == DeviceFeature.BlinkOnErrorSupport;
            }
        }

        public bool SupportsKeyBeep
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.KeyBeep) == DeviceFeature.KeyBeep;
            }
        }

        public bool SupportsKeypadBlinkOnTx
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.KeypadBlinkOnTx) == DeviceFeature.KeypadBlinkOnTx;
            }
        }

        public bool SupportsDetachableLoad
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.DetachableLoad) == DeviceFeature.DetachableLoad;
            }
        }

        public bool IsControllerOnly
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.ControllerOnly) == DeviceFeature.ControllerOnly;
            }
        }

        public bool IsResponderOnly
        {
            get
            {
                return (_deviceTypeRecord.Features & DeviceFeature.ResponderOnly) == DeviceFeature.ResponderOnly;
            }
        }

        #endregion

        #region IGallalixNotify Members

        /// <summary>
        /// Base processing runs before the subclass hook, and the timestamp is set only after both,
        /// so LastMessage still holds the previous message time while the hooks run.
        /// </summary>
        void IGallalixNotify.OnGallalixMessage(GallalixMessage message)
        {
            OnGallalixMessageInternal(message);
            OnGallalixMessage(message);
            _lastMessage = DateTime.Now;
        }

        void IGallalixNotify.OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
            OnGallalixExtendedMessageInternal(message);
            OnGallalixExtendedMessage(message);
            _lastMessage = DateTime.Now;
        }
        #endregion

        public GallalixDatabase DB
        {
            get { return _database; }
        }

        public GallalixPropertyManager PropertyManager
        {
            get { return _properties; }
        }

        bool IGallalixDevice.ReadProperty(byte command1, byte command2, out byte result, byte expectedValue, int confirmReads)
        {
            return ReadPropertyInternal(command1, command2, out result, expectedValue, confirmReads);
        }

        bool IGallalixDevice.ReadPropertyEx(byte command1, byte command2, ref byte[] exBuffer, int confirmReads)
        {
            return ReadPropertyExInternal(command1, command2, ref exBuffer, confirmReads);
        }

        /// <summary>
        /// Returns the available number of records
        /// </summary>
        /// <returns>Returns the available number of records.</returns>
        int IGallalixDevice.GetAvailableRecords()
        {
            // Free records are the manager's capacity minus records in use: MaxSize 415 and InUse
            // 400 give 15; with no manager the result is 0.
            int availableRecords = 0;

            if (DatabaseManager != null)
                availableRecords = DatabaseManager.MaxSize - DatabaseManager.InUse;

            return availableRecords;
        }

        #region X10 - I2Towers

        /// <summary>
        /// The base device has no X10 address: the getters return None and the setters discard the
        /// value.
        /// </summary>
        public virtual X10.X10HouseCodes X10HouseCode
        {
            get { return X10.X10HouseCodes.None; }
            set { }
        }

        public virtual X10.X10UnitCodes X10UnitCode
        {
            get { return X10.X10UnitCodes.None; }
            set { }
        }

        #endregion

        #region Device specific code
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Registering the sink is what routes this address's messages to the IGallalixNotify
        /// methods, so an override must call the base or register itself.
        /// </summary>
        protected virtual bool OnActivate()
        {
            _gallalix.RegisterNotificationSink(_address, this);
            return true;
        }

        protected virtual void OnDeactivate()
        {
            _gallalix.UnregisterNotificationSink(this);
        }

        /// <summary>
        /// The do-while sends at least one ping even when totalAttempts is 0 or 1; a successful
        /// reply ends the loop at once and returns true.
        /// </summary>
        public override bool Ping(int totalAttempts)
        {
            bool contact = false;

            // The counter is only advanced after a failed ping, so it counts failures plus one
            // while the loop runs.
            int attempts = 1;
            do
            {
                log.DebugFormat("    Pinging {0} {1} try {2} of {3} ...", DisplayName, _address, attempts, totalAttempts);
                SendMessageResult result = SendDirectMessage(GallalixCommand.PingRequest, GallalixCommand.Timeout);
                if (result.Success)
                {
                    log.DebugFormat("    Pinging {0} {1} try {2} of {3} succeeded", DisplayName, _address, attempts, totalAttempts);
                    contact = true;
                }
                else
                {
                    log.DebugFormat("    Pinging {0} {1} try {2} of {3} failed", DisplayName, _address, attempts, totalAttempts);
                    attempts++;
                }
            } while (!contact && attempts < totalAttempts);
            return contact;
        }

        #region UpdateDeviceInfo specific code

        private DeviceUpdateTask _deviceUpdate;

        /// <summary>
        /// At most one info task is pending; a call made while one is queued or running is dropped,
        /// including its forceUpdate and priority.
        /// </summary>
        public virtual void UpdateDeviceInfo(
            bool forceUpdate,
            TaskPriority priority)
        {
            if (_isActive)
            {
                if (_deviceUpdate == null)
                {
                    _deviceUpdate = new DeviceUpdateTask(
                        this,
                        forceUpdate,
                        OnUpdateDeviceInfo);
                    _deviceUpdate.CompletedEvent += _deviceUpdate_CompletedEvent;
                    GallalixCore.IGallalixCore.QueueBackgroundTask(_deviceUpdate, priority);
                }
            }
        }

        /// <summary>
        /// Runs on the background task; product data is requested before the engine version, and
        /// nothing is sent if the device was deactivated after queueing.
        /// </summary>
        public virtual void OnUpdateDeviceInfo(
            bool forceUpdate)
        {
            if (!_isActive)
                return;

            UpdateProductInfo(forceUpdate);
            UpdateGallalixEngineVersion(forceUpdate);

        }

        /// <summary>
        /// Clearing _deviceUpdate here is what allows the next UpdateDeviceInfo call to queue a new
        /// task.
        /// </summary>
        private void _deviceUpdate_CompletedEvent(object sender, BackgroundTaskCompletedEventArgs e)
        {
            var task = e.Task as DeviceUpdateTask;
            if (task == null)
                return;

            task.CompletedEvent -= _deviceUpdate_CompletedEvent;
            _deviceUpdate = null;
        }

        #endregion

        #region UpdateDeviceDatabase specific code
        private UpdateDeviceDatabaseTask _updateDatabase;

        /// <summary>
        /// Keeps a single database update task. A high-priority request cancels a queued task that
        /// has not started and replaces it, so the new one runs at high priority; a running task is
        /// never cancelled, and the call is then dropped.
        /// </summary>
        protected virtual void UpdateDeviceDatabase(bool forceUpdate, TaskPriority priority)
        {
            if (_isActive)
            {
                if (priority == TaskPriority.High)
                {
                    UpdateDeviceDatabaseTask t = _updateDatabase;
                    if (t != null && !t.Running)
                    {
                        t.Cancel();
                        _updateDatabase = null;
                    }
                }

                if (_updateDatabase == null)
                {
                    _updateDatabase = new UpdateDeviceDatabaseTask(
                        this,
                        forceUpdate,
                        true);
                    _updateDatabase.CompletedEvent += UpdateDatabase_CompletedEvent;
                    GallalixCore.IGallalixCore.QueueBackgroundTask(_updateDatabase, priority);
                }
            }
        }

        /// <summary>
        /// A task asking to retry is queued again at normal priority and stays the current task, so
        /// new requests keep being dropped until it finishes without a retry.
        /// </summary>
        protected virtual void UpdateDatabase_CompletedEvent(object sender, BackgroundTaskCompletedEventArgs e)
        {
            var task = e.Task as UpdateDeviceDatabaseTask;
            if (task == null)
                return;

            if (task.ShouldRetry)
            {
                GallalixCore.IGallalixCore.QueueBackgroundTask(task, TaskPriority.Normal);
                _updateDatabase = task;
            }
            else
            {
                task.CompletedEvent -= UpdateDatabase_CompletedEvent;
                _updateDatabase = null;
            }
        }
        #endregion

        #region UpdateDeviceStatus specific code

        private UpdateDeviceStatusTask _statusUpdate = null;

        /// <summary>
        /// Ignored while a status task is pending. The status becomes StatusPending and placeholder
        /// text is set before the event fires, so listeners see "Updating ..." until the task
        /// completes.
        /// </summary>
        public virtual void UpdateDeviceStatus(
            TaskPriority priority)
        {
            if (_statusUpdate == null)
            {
                log.InfoFormat("<<<<<<<<<<<<<<<<<<<< Updating status of {0} {1}", DisplayName, _address);
                _deviceStatus = DeviceStatus.StatusPending;

                _statusUpdate = new UpdateDeviceStatusTask(this, OnUpdateDeviceStatus);
                _statusUpdate.CompletedEvent += _statusUpdate_CompletedEvent;
                GallalixCore.IGallalixCore.QueueBackgroundTask(_statusUpdate, priority);

                _currentStatus = "Updating ...";
                _currentStatusDescription = "Status update is in progress ...";

                log.DebugFormat("Firing {0} {1} StatusChanged event ...", DisplayName, _address);
                FireDeviceEvent(Device.deviceStatusChangedEventKey);
            }
        }

        /// <summary>
        /// Runs on the status task and pings only if the status is still pending; otherwise it just
        /// fires the status event with the text already stored.
        /// </summary>
        protected virtual void OnUpdateDeviceStatus()
        {
            if (_deviceStatus == DeviceStatus.StatusPending)
            {
                for (int attempt = 0; attempt < 1; attempt++)
                {
                    // A single ping decides the outcome: a reply sets Good, no reply sets
                    // Unreachable, each with a timestamped description.
                    if (Ping(1))
                    {
                        _currentStatus = "Device is responding";
                        _currentStatusDescription = string.Format("Last update {0}, device was responding.", DateTime.Now);
                        _deviceStatus = DeviceStatus.Good;
                        break;
                    }
                    else
                    {
                        _currentStatus = "Device is not responding";
                        _currentStatusDescription = string.Format("Last update {0}, device was not responding after {1} tries.", DateTime.Now, attempt + 1);
                        _deviceStatus = DeviceStatus.Unreachable;
                    }
                }
            }
            log.InfoFormat("{0} {1} Status update: {2}", DisplayName, _address, _currentStatusDescription);
            log.DebugFormat("Firing {0} {1} StatusChanged event ...", DisplayName, _address);
            FireDeviceEvent(Device.deviceStatusChangedEventKey);

        }

        /// <summary>
        /// Clearing _statusUpdate here is what lets the next UpdateDeviceStatus call queue another
        /// task.
        /// </summary>
        private void _statusUpdate_CompletedEvent(object sender, BackgroundTaskCompletedEventArgs e)
        {
            var task = e.Task as UpdateDeviceStatusTask;
            if (task != null)
            {
                task.CompletedEvent -= _statusUpdate_CompletedEvent;
                _statusUpdate = null;
            }

            log.InfoFormat(">>>>>>>>>>>>>>>>>>>> Finished updating device status for {0} {1}", DisplayName, _address);
        }

        #endregion

        #region Property handling
        /// <summary>
        /// With writePendingChanges set, the write path runs and readFromDevice is passed as the
        /// ignore-dirty flag; otherwise only a read is made. PropertiesChanged fires only on
        /// success.
        /// </summary>
        protected virtual bool SyncPropertiesInternal(
            bool readFromDevice,
            bool writePendingChanges)
        {
            bool success = true;
            if (writePendingChanges)
            {
                if (!WriteProperties(readFromDevice))
                {
                    success = false;
                    log.DebugFormat("Failed to write properties to {0} {1}.", DisplayName, _address);
                }
            }
            else
                success = ReadProperties();

            if (success)
                FireDeviceEvent(devicePropertyChangedEventKey);

            return success;
        }

        public virtual bool ReadProperties()
        {
            return true;
        }

        protected virtual bool WriteProperties(
            bool ignoreDirtyFlag)
        {
            return true;
        }

        /// <summary>
        /// Unsubscribes from whichever task _propertiesSyncTask holds when the completion arrives
        /// and clears the field.
        /// </summary>
        private void OnPropertiesSyncCompleted(object sender, BackgroundTaskCompletedEventArgs e)
        {
            if (_propertiesSyncTask == null)
                return;

            _propertiesSyncTask.CompletedEvent -= OnPropertiesSyncCompleted;
            _propertiesSyncTask = null;
        }
        #endregion

        #region Database handling
        private DeviceDBSyncTask _dbSyncTask = null;

        /// <summary>
        /// Same single-task rule as UpdateDeviceDatabase: high priority replaces a queued task that
        /// has not started, a running task is left alone, and calls made while a task is pending
        /// are dropped.
        /// </summary>
        protected virtual void SyncDatabaseInternal(
            bool forceRead,
            bool write,
            TaskPriority priority,
            bool silentMode,
            bool houseSync)
        {
            if (_isActive)
            {
                if (priority == TaskPriority.High)
                {
                    DeviceDBSyncTask t = _dbSyncTask;
                    if (t != null && !t.Running)
                    {
                        t.Cancel();
                        _dbSyncTask = null;
                    }
                }

                if (_dbSyncTask == null)
                {
                    _dbSyncTask = new DeviceDBSyncTask(
                        this,
                        forceRead,
                        write,
                        silentMode,
                        houseSync);
                    _dbSyncTask.CompletedEvent += DeviceDBSync_CompletedEvent;
                    GallalixCore.IGallalixCore.QueueBackgroundTask(_dbSyncTask, priority);
                }
            }
        }

        /// <summary>
        /// Retry handling matches UpdateDatabase_CompletedEvent, and after it the active device at
        /// the task's address gets RecheckFEGroup when it is an ITempLinc.
        /// </summary>
        protected virtual void DeviceDBSync_CompletedEvent(object sender, BackgroundTaskCompletedEventArgs e)
        {
            var task = e.Task as DeviceDBSyncTask;
            if (task == null)
                return;

            if (task.ShouldRetry)
            {
                GallalixCore.IGallalixCore.QueueBackgroundTask(task, TaskPriority.Normal);
                _dbSyncTask = task;
            }
            else
            {
                task.CompletedEvent -= DeviceDBSync_CompletedEvent;
                _dbSyncTask = null;
            }

            // The device is looked up through the core by the task's address rather than using
            // this, so the recheck applies to whatever instance is active for that address.
            IGallalixCore core = GallalixCore.IGallalixCore; //Gets a reference to GallalixCore
            IGallalixDevice myDevice = core.GetActiveDevice(task.DeviceAddress);
            var t = myDevice as ITempLinc;

            if (t != null)
                t.RecheckFEGroup();
        }



        #endregion
        #endregion

        #region Virtual members placed during gallalixDevice decoupling (they are called locally in GallalixDevice, but can be used by concrete devices as well)

        protected virtual int WattageInternal
        {
            get { return _wattage; }
            private set { _wattage = value; }
        }
        protected virtual int GetChannelCount()
        {
            if (_channelsArray != null)
                return _channelsArray.Length;
            else
                return 0;
        }

        /// <summary>
        /// Linear search by ChannelID through GetChannels, so subclasses that override GetChannels
        /// are searched too; null is returned when there are no channels or no match.
        /// </summary>
        protected virtual IGallalixChannel GetChannel(int ID)
        {
            var channels = GetChannels();
            if (channels == null)
                return null;

            foreach (var channel in channels)
            {
                if (channel.ChannelID == ID)
                    return channel;
            }

            return null;
        }

        protected virtual IGallalixChannel[] GetChannels()
        {
            return _channelsArray;
        }

        /// <summary>
        /// Collects the channels that implement IGallalixControllerChannel; a channel implementing
        /// both interfaces appears in this list and in the responder list. An empty array, never
        /// null, is returned.
        /// </summary>
        protected virtual IGallalixControllerChannel[] GetControllerChannels()
        {
            var ch = new List<IGallalixControllerChannel>();
            var chans = GetChannels();
            if (chans != null)
            {
                foreach (var channel in chans)
                {
                    var cchan = channel as IGallalixControllerChannel;
                    if (cchan != null)
                    {
                        ch.Add(cchan);
                    }
                }
            }

            return ch.ToArray();
        }

        protected virtual IGallalixResponderChannel[] GetResponderChannels()
        {
            var ch = new List<IGallalixResponderChannel>();
            var chans = GetChannels();
            if (chans != null)
            {
                foreach (var channel in chans)
                {
                    var rchan = channel as IGallalixResponderChannel;
                    if (rchan != null)
                    {
                        ch.Add(rchan);
                    }
                }
            }

            return ch.ToArray();
        }

        protected virtual void OnGallalixMessage(GallalixMessage message)
        {
        }

        protected virtual void OnGallalixExtendedMessage(GallalixExtendedMessage message)
        {
        }



        protected virtual void OnDedupedAllLinkMessage(GallalixMessage message, int groupNumber)
        {
        }

        protected virtual void OnAnyMessage(GallalixMessage message, int groupNumber)
        {
        }

        /// <summary>
        /// Links to a new gateway only when it becomes primary and this device is active.
        /// </summary>
        protected virtual void OnCurrentGatewayChanged(IGallalixGateway gateway, bool primary)
        {
            if (primary && _isActive)
            {
                RegisterWithGateway(gateway);
            }

        }

        protected virtual bool OnPerformMaintenance()
        {
            return false;
        }


        /// <summary>
        /// Links go both ways around the gateway's all-devices channel: responders here to the
        /// gateway as controller, and the gateway as responder to every controller here.
        /// </summary>
        protected virtual void RegisterWithGateway(IGallalixGateway gateway)
        {
            if (gateway != null)
            {
                var channel = gateway.GatewayGetAllDevicesChannel();
                var rChannel = channel as IGallalixResponderChannel;
                var cChannel = channel as IGallalixControllerChannel;

                // Each responder channel is linked to the gateway's all-devices controller, and
                // each controller channel to its responder. Nothing is linked when that gateway
                // channel belongs to this device; a responder link it has keeps its values.
                if (cChannel != null && cChannel.Device.Address != _address)
                {
                    var responders = GetResponderChannels();
                    // The filter skips responders already holding a link that cChannel controls,
                    // so a repeated gateway change does not create a second link for them.
                    foreach (var responder in responders.Where(r => !r.GetLinks().Any(cChannel.DoesControl)))
                    {
                        GallalixCore.IGallalixCore.CreateLink(responder, cChannel, true);
                    }
                }

                if (rChannel != null && rChannel.Device.Address != _address)
                {
                    var controllers = GetControllerChannels();
                    foreach (var controller in controllers)
                    {
                        GallalixCore.IGallalixCore.CreateLink(rChannel, controller, false);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the flag byte as Command2 of an extended 0x20 message with a 14-byte zero payload
        /// passed through Utilities.AddChecksum. Only a reply flagged as a direct ACK counts as
        /// success, and only then is the matching cached flag updated; flag values not listed leave
        /// the cache unchanged.
        /// </summary>
        protected virtual bool setIFlag(byte flag)
        {
            byte[] dataBytes = new byte[14];
            byte command1 = 0x20; //The setFlag command
            byte command2 = flag;
            int numberOfAttempts = 0;
            bool badResponse = true;
            Utilities.AddChecksum(command1, command2, dataBytes);
            do
            {
                numberOfAttempts++;
                SendMessageResult result = SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, dataBytes, false);
                if (result.Success && result.Reply != null && result.Reply.Flags.IsDirectACK)
                {
                    badResponse = false;
                }
            } while (badResponse && numberOfAttempts < 0);

            // These assignments go through the plain property setters, so no event fires when a
            // cached flag changes here.
            if (!badResponse)
            {
                switch (command2)
                {
                    case (byte)DeviceSetFlagCommand.SetPowerlineOFF:
                        PowerlineOn = false;
                        break;
                    case (byte)DeviceSetFlagCommand.SetPowerlineON:
                        PowerlineOn = true;
                        break;
                    case (byte)DeviceSetFlagCommand.SetRadioOFF:
                        RadioOn = false;
                        break;
                    case (byte)DeviceSetFlagCommand.SetRadioON:
                        RadioOn = true;
                        break;
                    case (byte)DeviceSetFlagCommand.SetYakityYakOFF:
                        YakityYakOn = false;
                        break;
                    case (byte)DeviceSetFlagCommand.SetYakityYakON:
                        YakityYakOn = true;
                        break;
                    case (byte)DeviceSetFlagCommand.SetHopIfModifiedSyncOFF:
                        HopIfModSyncFailsOn = false;
                        break;
                    case (byte)DeviceSetFlagCommand.SetHopIfModifiedSyncON:
                        HopIfModSyncFailsOn = true;
                        break;
                    default:
                        break;
                }
            }
            return !badResponse;
        }

        /// <summary>
        /// Sends 0x1F with Command2 0 and reads the engine flags from the ACK's Command2: a clear
        /// 0x40 bit means radio on and a clear 0x80 bit means powerline on. A reply of 0x40 gives
        /// radio off and powerline on. Only these two flags are refreshed.
        /// </summary>
        protected virtual void getIFlag()
        {
            byte command1 = 0x1F; //The get flag command
            byte command2 = 0x00;
            int numberOfAttempts = 0;
            bool badResponse = true;
            SendMessageResult result;
            do
            {
                numberOfAttempts++;
                result = SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, false);
                if (result.Success && result.Reply != null && result.Reply.Flags.IsDirectACK)
                {
                    badResponse = false;
                }
            } while (badResponse && numberOfAttempts < 0);
            if (!badResponse)
            {
                _radioOn = (result.Reply.Command2 & 0x40) == 0;
                _powerlineOn = (result.Reply.Command2 & 0x80) == 0;
            }
        }

        /// <summary>
        /// Sets the state of the powerline interface
        /// </summary>
        /// <param name="powerOn">
        ///  The state that the powerline interface shoudl be in
        ///  true = on 
        ///  false = off
        ///  Default: on
        /// </param>
        /// <returns></returns>
        protected virtual bool setIPowerline(bool powerOn)
        {
            // Chooses the on or off flag command and leaves sending and cache updates to setIFlag;
            // the radio, chatter and hop setters below follow the same pattern.
            byte command1 = (byte)DeviceSetFlagCommand.SetPowerlineON;
            if (!powerOn) //triggers off turn on/off memory flags
            {
                command1 = (byte)DeviceSetFlagCommand.SetPowerlineOFF;
            }
            return setIFlag(command1);
        }

        /// <summary>
        /// Sets the state of the gallalix radio from setting the engine flag randio.
        /// </summary>
        /// <param name="radioOn">
        ///  The state that the radio should be in
        ///  true = on 
        ///  false = off
        ///  Default: on
        /// </param>
        /// <returns></returns>
        protected virtual bool setIRadio(bool radioOn)
        {
            byte command1 = (byte)DeviceSetFlagCommand.SetRadioON;
            if (!radioOn) //triggers off turn on/off memory flags
            {
                command1 = (byte)DeviceSetFlagCommand.SetRadioOFF;
            }
            return setIFlag(command1);
        }

        /// <summary>
        /// Sets the state of the Yakity Yak feature from the operating flag Yakity Yak
        /// </summary>
        /// <param name="yakityYakOn">
        ///  The state that Yakity Yak should be in
        ///  true = on 
        ///  false = off
        ///  Default: on
        /// </param>
        /// <returns></returns>
        protected virtual bool setIYakityYak(bool yakityYakOn)
        {
            byte command1 = (byte)DeviceSetFlagCommand.SetYakityYakON;
            if (!yakityYakOn)
            {
                command1 = (byte)DeviceSetFlagCommand.SetYakityYakOFF;
            }
            return setIFlag(command1);
        }

        protected virtual bool setIHopIfModSyncFails(bool hopIfModSyncFailsOn)
        {
            byte command1 = (byte)DeviceSetFlagCommand.SetHopIfModifiedSyncON;
            if (!hopIfModSyncFailsOn)
            {
                command1 = (byte)DeviceSetFlagCommand.SetHopIfModifiedSyncOFF;
            }
            return setIFlag(command1);
        }

        /// <summary>
        /// The base state refresh is only the flag read; subclasses can add more.
        /// </summary>
        protected virtual void getIState()
        {
            getIFlag();
        }

        /// <summary>
        /// Requests the on level up to three times, stopping at the first successful reply, and
        /// returns false when none arrives or on any exception. The reply's level is evaluated
        /// against the condition cast to DimmerCondition.
        /// </summary>
        protected virtual bool EvaluateOnLevelCondition(Condition cond)
        {
            const int MAX_ATTEMPTS = 3;
            int count = 1;
            try
            {
                SendMessageResult result;
                do
                {
                    result = SendDirectMessage(GallalixCommand.GetOnLevel, GallalixCommand.Timeout);
                    count++;

                    if (result.Success && result.Reply != null) break;
                }
                while (count <= MAX_ATTEMPTS);


                // Check for any issues in reading the OnLevel (Which is needed for evaluation)
                if (!result.Success || result.Reply == null) return false;

                byte onLevel = result.Reply.Command2 == 0xFE ? (byte)0xFF : result.Reply.Command2; // FE is sent back from some devices (Keypad ALL, etc.)

                return OnLevelEvaluator.Evaluate(cond as DimmerCondition, (GallalixOnLevel)onLevel);
            }
            catch (Exception e)
            {
                log.Error("Exception occured in EvaluateOnLevelCondition", e);
                return false;
            }
        }

        /// <summary>
        /// A missing or non-beep action, or a duration below 1, stops the beep. Otherwise a timer
        /// is started only if none runs, so a second request while beeping keeps the first stop
        /// time.
        /// </summary>
        protected virtual bool BeepInternal(ActionClass beepInfo)
        {
            BeepAction b = beepInfo as BeepAction;
            if (b == null || b.Duration < 1) // Stop beeping immediately
            {
                if (_beepTimer != null)
                {
                    lock (_beepTimer)
                    {
                        try
                        {
                            _beepTimer.Change(-1, -1);
                            _beepTimer.Dispose();
                            _beepTimer = null;
                        }
                        catch (Exception e)
                        {
                            log.Error(e.StackTrace);
                        }
                    }
                }
            }
            else if (_beepTimer == null && b.Duration > 0)
            {
                // Due time 0 makes the first callback fire at once, then every 1000 ms; the state
                // is the stop time, so a duration of 5 gives roughly five beep commands before the
                // timer is disposed.
                _beepTimer = new System.Threading.Timer(BeepingCallback, DateTime.Now.AddSeconds(b.Duration), 0, 1000);
            }
            return true;
        }

        /// <summary>
        /// Keeps the device beeping until the stopping time passed in state.
        /// Once that time has passed, the _beepTimer is stopped and a status update is fired.
        /// </summary>
        /// <param name="state">The time at which the beeping should stop.</param>
        protected virtual void BeepingCallback(object state)
        {
            // The stop time comes from the timer state set in BeepInternal; a null timer means the
            // beep was already stopped, so the callback does nothing.
            DateTime beepStoppingTime = (DateTime)state;
            if (_beepTimer == null)
            {
                return;
            }
            try
            {
                // Once the stop time has passed, the timer is stopped, disposed and cleared under
                // its own lock, and a status change is fired so listeners see IsBeeping turn
                // false.
                if (beepStoppingTime < DateTime.Now)
                {
                    lock (_beepTimer)
                    {
                        _beepTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        _beepTimer.Dispose();
                        _beepTimer = null;
                        Thread.Sleep(50);
                        FireDeviceEvent(Device.deviceStatusChangedEventKey);
                    }
                }
                else if (_beepTimer != null && beepStoppingTime > DateTime.Now)
                {
                    // Each tick while time remains sends the beep command with disablePlmRetry
                    // set, which uses the DirectMessage_ACK type and fixed hop fields.
                    SendDirectMessage((GallalixCommand)0x30, (GallalixCommand)0x01, true);
                }
            }
            catch (Exception e)
            {
                log.Error(e.StackTrace);
            }
        }

        #region Device Method Implementations

        /// <summary>
        /// Reads a one-byte value from reply Command2, sending up to ten times. A reply equal to
        /// expectedValue, or any reply when confirmReads is below 1, returns at once; otherwise a
        /// value is accepted once it has repeated confirmReads times. Two failed sends end the loop
        /// and return false.
        /// </summary>
        protected virtual bool ReadPropertyInternal(
            byte command1,
            byte command2,
            out byte result,
            byte expectedValue,
            int confirmReads)
        {
            var data = new byte[10];
            int readUnsuccessfulCount = 0;
            result = 0x00;
            // Confirmation is capped at two matches, since more would need a value seen three or
            // more times within the ten reads.
            if (confirmReads > 2)
                confirmReads = 2;

            for (int i = 0; i < data.Length; i++)
            {
                SendMessageResult sr = SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2);
                if (sr.Success)
                {
                    // A direct NAK carrying 0xFF makes the current gateway link this device as a
                    // responder on group 1 and pauses two seconds; that reply is not recorded as a
                    // value.
                    if (sr.Reply.Flags.IsDirectNAK && sr.Reply.Command2 == 0xFF)
                    {
                        IGallalixGateway gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
                        if (gateway != null)
                        {
                            gateway.LinkResponderDevice(_address, 0x01, true);
                            Thread.Sleep(2000);

                        }
                    }
                    else if (sr.Reply.Command1 == command1 || command1 == 0x19)
                    {
                        // A reply is only used when its Command1 echoes the request, except when
                        // command1 is 0x19, where any reply's Command2 is taken.
                        if (sr.Reply.Command2 == expectedValue || confirmReads < 1)
                        {
                            result = sr.Reply.Command2;
                            return true;
                        }
                        data[i] = sr.Reply.Command2;

                        // Counts earlier reads equal to this one. With confirmReads 2 and reads 5,
                        // 7, 5, 5, the fourth read finds two earlier 5s and returns 5.
                        int duplicates = 0;
                        for (int j = i - 1; j >= 0; j--)
                        {
                            if (data[i] == data[j])
                            {
                                duplicates++;
                                if (duplicates == confirmReads)
                                {
                                    result = data[i];
                                    return true;
                                }
                            }
                        }
                    }
                }
                else if (++readUnsuccessfulCount >= 2)
                    break;
            }

            return false;
        }

        /// <summary>
        /// Sends up to three extended requests, each waiting up to MaxWait for a 0x2E reply. On
        /// success exBuffer is replaced by the received array, and true is returned only when that
        /// array has 14 bytes. A null buffer is replaced by 14 zero bytes before sending.
        /// </summary>
        protected virtual bool ReadPropertyExInternal(byte command1, byte command2, ref byte[] exBuffer, int confirmReads)
        {
            int attempts = 1;

            if (exBuffer == null)
                exBuffer = new byte[14];

            do
            {
                _extendedData = null;
                SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, exBuffer, true);
                // _extendedData is cleared before each send so a reply from an earlier request
                // cannot be mistaken for this one.
                if (_extendedReply.WaitOne(MaxWait, true) && _extendedData != null)
                {
                    //Write the bytes from the receive buffer to the exBuffer
                    exBuffer = _extendedData;
                    _extendedData = null;

                    if (exBuffer.Length == 14)
                        return true;
                }
                attempts++;
            } while (attempts < 4);

            return false;
        }

        /// <summary>
        /// Reads extended data and accepts it when it equals expectedData. On a mismatch, the read
        /// values are merged into the expectation with ReplaceValues and the data is read again;
        /// success then needs a read that matches the merged expectation, and each mismatch merges
        /// in again.
        /// </summary>
        protected virtual bool ReadPropertyExInternal(byte command1, byte command2, ref byte[] exBuffer, GallalixDataByteCollection expectedData)
        {
            int readAttempts = 0;
            if (exBuffer == null)
                exBuffer = new byte[14];

            if (expectedData == null)
                expectedData = new GallalixDataByteCollection();

            List<byte> readData1 = null;

            //Make two attempts to read the current data...
            do
            {
                readAttempts++;
                _extendedData = null;
                SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, exBuffer, true);
                if (_extendedReply.WaitOne(MaxWait, true) && _extendedData != null)
                {
                    readData1 = new List<byte>(_extendedData);
                    _extendedData = null;
                    break;
                }
                readAttempts++;
            } while (readAttempts < 3);

            // Nothing is copied into exBuffer unless a read succeeds, so on a false result the
            // caller's buffer keeps its sent contents.
            if (readData1 != null)
            {
                if (expectedData.Equals(readData1.ToArray()))
                {
                    log.Info("Returned data matches with HL data.");
                    // List.CopyTo copies exactly exBuffer.Length bytes and throws if the received
                    // data is shorter.
                    readData1.CopyTo(0, exBuffer, 0, exBuffer.Length);
                    return true;
                }
                else //Make the read alterations to the expected data and run a comparison on the read data again...
                {
                    log.Info("Returned data does not match with HL data.");
                    GallalixDataByteCollection readHLModifications1 = expectedData.ReplaceValues(readData1.ToArray());

                    readAttempts = 0;
                    do
                    {
                        readData1.Clear();
                        readAttempts++;
                        _extendedData = null;
                        SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, exBuffer, true);
                        if (_extendedReply.WaitOne(MaxWait, true) && _extendedData != null)
                        {
                            readData1.AddRange(_extendedData);
                            _extendedData = null;

                            if (readHLModifications1.Equals(readData1.ToArray()))
                            {
                                log.Info("Returned data matches with previous read.");
                                readData1.CopyTo(0, exBuffer, 0, exBuffer.Length);
                                return true;
                            }
                            else
                            {
                                log.Info("Returned data does not match with previous read.");
                                // Each failed comparison folds the latest read into the
                                // expectation, so two consecutive identical reads end up matching.
                                readHLModifications1 = readHLModifications1.ReplaceValues(readData1.ToArray());
                            }
                        }
                        readAttempts++;
                    } while (readAttempts < 3);
                }
            }

            return false;
        }

        /// <summary>
        /// Sends the extended write up to three times until the reply is a direct ACK; with
        /// calcChecksum set, Utilities.AddChecksum is applied to data first, so the array passed in
        /// may be changed.
        /// </summary>
        protected virtual bool WritePropertyExInternal(byte command1, byte command2, byte[] data, bool calcChecksum)
        {
            int numberOfAttempts = 0;
            bool badResponse = true;
            if (calcChecksum)
                Utilities.AddChecksum(command1, command2, data);

            do
            {
                numberOfAttempts++;
                var result = SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2, data, false);
                if (result.Success && result.Reply != null && result.Reply.Flags.IsDirectACK)
                {
                    badResponse = false;
                }
            } while (badResponse && numberOfAttempts < 3);
            return !badResponse;
        }

        /// <summary>
        /// Does nothing and returns false when the device has no operating flags property. On a
        /// successful send the cached device value is set to flags without reading it back from the
        /// device.
        /// </summary>
        protected virtual bool SetOperatingFlag(byte command1, byte command2, byte flags)
        {
            bool success = false;

            if (_operatingFlags != null)
            {
                var result = SendDirectMessage((GallalixCommand)command1, (GallalixCommand)command2);

                if (result.Success)
                    _operatingFlags.DeviceValue = flags;

                success = result.Success;
            }

            return success;
        }

        #endregion

        #endregion
    }
}
