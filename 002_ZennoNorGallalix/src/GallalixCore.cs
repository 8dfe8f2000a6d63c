/*
 * Keeps one shared core that owns the table of active devices keyed by address, at most one
 * current gateway, a message dispatcher and a background task manager, and persists them to a
 * settings tree. Outside code reaches it only through the static accessors, whose IGallalixCore
 * object forwards each explicit interface member to a private method. Initialize must run first:
 * it loads the device factory's settings, then devices, then gateways (which may replace a device
 * entry at the gateway's address), then scenes, and finally starts the task manager. Every read or
 * change of the device table happens under its SyncRoot lock, and status, gateway and device-list
 * changes are raised as synchronous events. Shutdown reverses this: scenes, tasks, devices and
 * then the gateway.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;

using ZennoNor.Logging;
using ZennoNor.Settings;
using ZennoNor.X10;

namespace ZennoNor.Gallalix {
	/// <summary>
	/// Singleton core. Nearly all operations are private and are reached through the explicit
	/// IGallalixCore implementation at the end of the class or through the static accessors.
	/// </summary>
	public sealed class GallalixCore : IDisposable, IGallalixCore {
		#region Member Variables

		private static readonly ILog log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Active devices keyed by GallalixAddress. AddDeviceToList and RemoveDeviceFromList take
        /// no lock of their own; ActivateDevice and DeactivateDevice call them while holding
        /// SyncRoot. ActiveDevices hands out this same object.
        /// </summary>
        private GallalixDeviceList _deviceList = new GallalixDeviceList();
        /// <summary>
        /// Taken from the shared GallalixDeviceFactory.Instance in the constructor; all type-record
        /// lookups and device or gateway creation go through it.
        /// </summary>
        private Devices.GallalixDeviceFactory _deviceFactory;
		/// <summary>
		/// Handed the current gateway by SetGateway every time _currentGateway changes, including
		/// to null. The static IGallalix and IX10 accessors both return it.
		/// </summary>
		private Core.MessageDispatcher _dispatcher;
        /// <summary>
        /// Built in the constructor but only started at the end of InitializeInternal; stopped in
        /// Shutdown, and its tasks are saved only when SaveSettings is called with shutdown set.
        /// </summary>
        private Tasks.BackgroundTaskManager _taskManager;
        /// <summary>
        /// Set by SetDiagnosticsMode. QueueBackgroundTask reads it only to decide whether to show
        /// the diagnostics message box for a low-priority task.
        /// </summary>
        public bool _pausedBackgroundTask = false;
        /// <summary>
        /// Keeps the diagnostics message box to one showing per diagnostics session;
        /// SetDiagnosticsMode(false) clears it.
        /// </summary>
        public bool _pausedPopupShown = false;

        // save a copy of our settings object in case we need to save a device later without
        // a full PluginStop
        private ISettingNode _settings;
        /// <summary>
        /// Filled by SetGenericDeviceGetter and read by GetGenericDevice; Dictionary.Add throws
        /// ArgumentException on a repeated key, so each key can be set once.
        /// </summary>
        public readonly Dictionary<string, GetGenericDeviceInvoker> genericDeviceGetters = new Dictionary<string, GetGenericDeviceInvoker>();

        #endregion

		#region Static Methods and Members

		/// <summary>
		/// The static constructor builds the single instance the first time the type is used, which
		/// also touches GallalixDeviceFactory.Instance at that moment.
		/// </summary>
		static GallalixCore() {
            // _instance has no field initializer, so this assignment is its only value, and the
            // static accessors rely on it being set before any of them runs.
            _instance = new GallalixCore();
		}

		private static GallalixCore _instance;
        /// <summary>
        /// Becomes true at the end of InitializeInternal; nothing in this class sets it back to
        /// false, including Shutdown.
        /// </summary>
        private bool _initialized;

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Private, so the static constructor is the only place an instance is made. Nothing is
		/// started here: the task manager waits for InitializeInternal and the dispatcher has no
		/// gateway until RegisterGateway.
		/// </summary>
		private GallalixCore() {
            _deviceFactory = Devices.GallalixDeviceFactory.Instance;
			_dispatcher = new ZennoNor.Gallalix.Core.MessageDispatcher();
            _taskManager = new Tasks.BackgroundTaskManager();
		}

		#endregion	// Constructor/Destructor

        #region IGallalixCore Interface Implementation

        // properties
        private CoreStatus _currentStatus;
        /// <summary>
        /// Backing delegate for the private CoreStatusChanged event; SetCurrentStatus invokes it
        /// directly, so handlers run on whatever thread changes the status.
        /// </summary>
        private CoreStatusChangedEventHandler OnCoreStatusChanged;
        private bool Initialized { get { return _initialized; } }

        // methods
        private bool Initialize(ISettingNode settings, bool wait) {
            // Initializing is raised before either branch, so subscribers see it even when the
            // work runs in the background. With wait true the caller gets InitializeInternal's
            // result; otherwise true is returned at once and the Ready status change is the only
            // sign of completion.
            SetCurrentStatus( CoreStatus.Initializing );

            if(wait) {
                return InitializeInternal(settings);
            }

            // BeginInvoke on a delegate runs InitializeInternal on a thread-pool thread; its
            // return value is not collected here.
            InitializeCoreDelegate del = new InitializeCoreDelegate(InitializeInternal);
            del.BeginInvoke(settings, null, null);
            return true;
        }

        /// <summary>
        /// Matches InitializeInternal's signature so it can be run asynchronously through
        /// BeginInvoke.
        /// </summary>
        private delegate bool InitializeCoreDelegate(ISettingNode settings);

        /// <summary>
        /// The factory's settings are loaded before LoadFromSettings because device and gateway
        /// creation there asks the factory for type records. The task manager starts only after
        /// devices, gateways and scenes exist, and Ready is raised before it starts.
        /// </summary>
        private bool InitializeInternal(ISettingNode settings) {
            // start by loading the device factory settings
            string[] deviceFactorySettingsPaths = SLSettings.GetDeviceFactorySettingsPaths();

            // The paths come from SLSettings; this core does not read those files itself.
            _deviceFactory.LoadSettings(deviceFactorySettingsPaths);
            log.Debug("Device factory initialized");

			// load the intial state from the settings
			LoadFromSettings(settings);

            _initialized = true;

            if( Initialized ) {
                SetCurrentStatus( CoreStatus.Ready );
			}

            // Started last, so queued tasks begin only after the device table and gateway are in
            // place.
            _taskManager.Start();

			// Returns true whatever the settings contained; problems while loading are not
			// reported through this value.
			return true;
		}

		/// <summary>
		/// Writes devices, then the gateway, then scenes, each under its own child node; pending
		/// tasks are written only when shutdown is true. Always returns true, even when
		/// SaveActiveGatewaysToSettings reports false.
		/// </summary>
		private bool SaveSettings(ISettingNode settings, bool shutdown) {
			// NOTE -- do not reset the base node here.  If shutdown is called and
			// we are resetting then the engine might hang around and bollux our
			// plist when subsequent calls to SaveSettings are called

		    // save all active devices
            ISettingNode activeDevicesSettings = settings.GetFirstChild("active_devices", true);
            // Updates or appends one "device" node per active device; nodes for devices no longer
            // active are dropped by DeactivateDevice, not here.
            SaveActiveDevicesToSettings(activeDevicesSettings);

            // save the current gateway
            ISettingNode activeGatewaysSettings = settings.GetFirstChild("active_gateways", true);
            SaveActiveGatewaysToSettings(activeGatewaysSettings);

            // save all the scenes
            ISettingNode scenesSettings = settings.GetFirstChild("scenes", true);
            // Scenes are kept by the SceneManager singleton, not by this core.
            SceneManager.Instance.SaveToSettings(scenesSettings);

            // shut down the background tasks and save any remaining tasks to the settings
            if(shutdown) {
                // Only on shutdown are the remaining tasks written, so a normal save leaves any
                // earlier task entries as they were.
                _taskManager.SaveTasks(settings);
            }

			return true;
		}

		/// <summary>
		/// The status goes to ShuttingDown before any work and to Closed after it. Tasks are
		/// stopped before devices are deactivated, and the gateway is unregistered (and disposed)
		/// last. DeactivateDevice removes each device's node from the settings stored at load, so
		/// if that is the same node later passed to SaveSettings, saving after Shutdown finds no
		/// devices; save first.
		/// </summary>
		private bool Shutdown() {
            log.Trace("Shutting down GallalixCore");
            
			SetCurrentStatus( CoreStatus.ShuttingDown );

            SceneManager.Instance.Shutdown();
            // Stops the task manager before DeactivateAllDevices, so no queued task runs against a
            // device while it is being deactivated.
            _taskManager.ShutDown();
            DeactivateAllDevices();
            // Passing the current gateway makes UnregisterGateway act on it; with no gateway both
            // arguments are null and the gateway fields are cleared.
            UnregisterGateway(_currentGateway);  

			SetCurrentStatus( CoreStatus.Closed );

			return true;
        }

        /// <summary>
        /// Deactivates every active device without removing links. The lock is held across both
        /// loops, and DeactivateDevice takes the same lock again; Monitor locks are reentrant, so
        /// this does not deadlock.
        /// </summary>
        private bool DeactivateAllDevices() {
            List<IGallalixDevice> deviceList = new List<IGallalixDevice>();

            lock(this._deviceList.SyncRoot) {
                // build a complete list of devices, because you can't call "DeactivateDevice" inside
                // a foreach loop on the Values collection
                foreach(IGallalixDevice device in this._deviceList.Values) {
                    deviceList.Add(device);
                }

                foreach(IGallalixDevice device in deviceList) {
                    // removeAllLinks false leaves other devices' link databases as they are.
                    DeactivateDevice(device.Address, false);
                }
            }

            return true;
        }

		private CoreStatus GetCurrentCoreStatus() {
			return _currentStatus;
		}

		/// <summary>
		/// The field is set before handlers run, so a handler reading CoreStatus already sees the
		/// new value; handlers run synchronously on the calling thread.
		/// </summary>
		private void SetCurrentStatus(CoreStatus newStatus) {
			_currentStatus = newStatus;
			if(OnCoreStatusChanged != null) {
				OnCoreStatusChanged(this, new CoreStatusChangedEventArgs(newStatus));
			}
		}

		/// <summary>
		/// Private; callers subscribe through IGallalixCore.OnCoreStatusChanged, which forwards to
		/// this accessor pair.
		/// </summary>
		private event CoreStatusChangedEventHandler CoreStatusChanged {
			add {
				OnCoreStatusChanged += value;
			}
			remove {
				OnCoreStatusChanged -= value;
			}
		}

		/// <summary>
		/// Holds on to the settings node for DeactivateDevice, which later deletes device nodes
		/// from it. Devices are loaded before gateways so a gateway can replace a device already
		/// activated at its address; scenes come last. Returns true in every path.
		/// </summary>
		private bool LoadFromSettings(ISettingNode settings) {
            bool loaded = true;

            // save the entire settings node for later
            _settings = settings;

            // Both sections are fetched before either is loaded, because
            // LoadActiveGatewaysFromSettings also receives the device section.
            ISettingNode activeGatewaysSettings = settings.GetFirstChild("active_gateways", true);
            ISettingNode activeDevicesSettings = settings.GetFirstChild("active_devices", true);

            // first load all the devices
            if(activeDevicesSettings != null) {
                // Each device node is created and activated in turn; see
                // LoadActiveDevicesFromSettings.
                LoadActiveDevicesFromSettings(activeDevicesSettings);
            }
            else {
                log.Verbose("No devices found");
            }

            // then load all the gateways.  These may add additional device entries
            if(activeGatewaysSettings != null) {
                LoadActiveGatewaysFromSettings(activeGatewaysSettings, activeDevicesSettings);
            }
            else {
                log.Verbose("No gateways configured");
            }

            // load the scenes
            ISettingNode scenesSettings = settings.GetFirstChild("scenes", true);
            // Scenes are loaded after devices and the gateway are active.
            SceneManager.Instance.LoadFromSettings(scenesSettings);


			return loaded;
		}

        /// <summary>
        /// Each key written here is read back under the same name by LoadActiveDevicesFromSettings;
        /// category and subcategory are stored as single bytes, and driver holds the runtime type
        /// name of the device object. The whole pass runs under the device-list lock, including
        /// each device's own OnSaveSettings.
        /// </summary>
        private bool SaveActiveDevicesToSettings(ISettingNode settings) {
            // Save all the active devices
            lock(this._deviceList.SyncRoot) {
                foreach(IGallalixDevice device in this._deviceList.Values) {
                    // get the device node (create one if it doesn't already exist)
                    ISettingNode deviceNode = GetSettingNodeForDevice(device.Address, settings);
                    if(deviceNode == null) {
                        deviceNode = settings.AddChild("device");
                    }

                    // enter the base information for the device
                    deviceNode.SetStringValue("gallalixID", (string)device.Address);
                    deviceNode.SetValue<byte>("category", (byte)device.DeviceInfo.Category);
                    deviceNode.SetValue<byte>("subcategory", (byte)device.DeviceInfo.SubCategory);
                    deviceNode.SetValue<byte>("revision", device.DeviceInfo.FirmwareVersion.Firmware);
                    deviceNode.SetValue<bool>("powerline", device.PowerlineOn);
                    deviceNode.SetValue<bool>("radio", device.RadioOn);
                    deviceNode.SetValue<bool>("yakityYak", device.YakityYakOn);
                    deviceNode.SetValue<bool>("hopIfModSyncFails", device.HopIfModSyncFailsOn);
                    deviceNode.SetStringValue("top", device.DeviceInfo.FirmwareVersion.TopLevel);
                    deviceNode.SetStringValue("ipk", (string)device.ProductKey);
                    deviceNode.SetValue<int>("wattage", device.Wattage);
                    deviceNode.SetValue<int>("webDeviceID", device.WebDeviceID);
                    deviceNode.SetValue<int>("webGatewayControllerGroup", device.WebGatewayControllerGroup);
                    // The node is passed whole to the factory's CreateDeviceFromSettings on load,
                    // which is where any use of this value would be.
                    deviceNode.SetStringValue("driver", device.GetType().Name);

                    // allow the device itself to save its settings
                    device.OnSaveSettings(deviceNode);
                }
            }

            return true;
        }

        /// <summary>
        /// Writes only the current gateway. Returns the gateway's own save result, or false when
        /// there is none or it is not an IGallalixGatewayDevice.
        /// </summary>
        private bool SaveActiveGatewaysToSettings(ISettingNode settings) {
            if(_currentGateway != null) {
                IGallalixGatewayDevice gateway = _currentGateway as IGallalixGatewayDevice;
                if(gateway != null) {
                    // remove all existing children for now (currently only saving one gateway)
                    settings.RemoveAllChildren();

                    // Because the section was just emptied, this lookup finds no match and a new
                    // "gateway" node is added on every save.
                    ISettingNode gatewayNode = GetSettingNodeForGateway(gateway.Address, settings);
                    if(gatewayNode == null) {
                        gatewayNode = settings.AddChild("gateway");
                    }
                    gatewayNode.SetStringValue("gallalixID", (string)gateway.Address);

                    return gateway.SaveGatewaySettings(gatewayNode);
                }
            }

            // This returns false when there is no current gateway or it is not an
            // IGallalixGatewayDevice. SaveSettings ignores this result.
            return false;
        }

        /// <summary>
        /// Nodes with an empty gallalixID are skipped. The first node whose parsed address equals
        /// addr is returned.
        /// </summary>
        private ISettingNode GetSettingNodeForDevice(GallalixAddress addr, ISettingNode settings) {
            // Compares with GallalixAddress's == operator after parsing each stored ID, so the
            // search is linear in the number of device nodes. Callers handle the null result by
            // adding a node or skipping removal.
            ISettingNode[] deviceNodes = settings.GetChildren("device");

            foreach(ISettingNode node in deviceNodes) {
                string id = node.GetStringValue("gallalixID");
                if(string.IsNullOrEmpty(id) == false) {
                    GallalixAddress tmp = GallalixAddress.FromString(id);
                    if(addr == tmp) {
                        return node;
                    }
                }
            }

            // didn't find it so return null
            return null;
        }

        /// <summary>
        /// Same search as GetSettingNodeForDevice, over "gateway" children instead of "device"
        /// children.
        /// </summary>
        private ISettingNode GetSettingNodeForGateway(GallalixAddress addr, ISettingNode settings) {
            ISettingNode[] deviceNodes = settings.GetChildren("gateway");

            foreach(ISettingNode node in deviceNodes)
            {
                string id = node.GetStringValue("gallalixID");
                if(string.IsNullOrEmpty(id) == false) {
                    GallalixAddress tmp = GallalixAddress.FromString(id);
                    if(addr == tmp) {
                        return node;
                    }
                }
            }

            // didn't find it so return null
            return null;
        }

        /// <summary>
        /// For each stored device node, rebuilds the device's identity, lets the factory pick and
        /// create a driver, copies back the stored state the factory cannot set, and activates it.
        /// If activation fails, a generic device is created from the same node and activated
        /// instead; if creation fails, the node is skipped. Returns true regardless of how many
        /// nodes loaded.
        /// </summary>
        private bool LoadActiveDevicesFromSettings(ISettingNode settings) {
            ISettingNode[] deviceNodes = settings.GetChildren("device");

            foreach(ISettingNode node in deviceNodes) {
                // get the base information about the device
                GallalixAddress addr = GallalixAddress.InvalidAddress;
                GallalixCategory cat = GallalixCategory.InvalidCategory;
                GallalixSubcategory subCat = GallalixSubcategory.InvalidSubcategory;
                GallalixProductKey ipk = GallalixProductKey.InvalidProductKey;
                byte revision = 0;

                addr = GallalixAddress.FromString(node.GetStringValue("gallalixID"));
                cat = (GallalixCategory)node.GetValue<byte>("category");
                subCat = (GallalixSubcategory)node.GetValue<byte>("subcategory");
                ipk = GallalixProductKey.FromString(node.GetStringValue("ipk"));
                revision = node.GetValue<byte>("revision");

                // Defaults used when a key is missing: empty top level, wattage -1, web IDs 0, and
                // every on/off flag true.
                string top = node.GetStringValue("top", string.Empty);
                int wattage = node.GetValue<int>("wattage", -1);       // -1 if not configured
                int webDeviceID = node.GetValue<int>("webDeviceID", 0);
                int webGatewayControllerGroup = node.GetValue<int>("webGatewayControllerGroup", 0);

                // get the device state from the node
                bool powerlineOn = node.GetValue<bool>("powerline", true);
                bool radioOn = node.GetValue<bool>("radio", true);
                bool yakityYakOn = node.GetValue<bool>("yakityYak", true);
                bool hopIfModSyncFails = node.GetValue<bool>("hopIfModSyncFails", true);

                // Firmware combines the stored revision byte with the top-level string, which may
                // still be empty here.
                GallalixDeviceInfo info = new GallalixDeviceInfo(cat, subCat, new GallalixFirmware(revision, top));
                // Some hubs emit the top level in a subsequent packet from Get IM Info.
                // That info is not stored in our plist or database. However, we do store
                // the firmware and catalog number, which in turn allow us to derive the top level.
                if(top == String.Empty) {
                    // Passed by ref so the factory can replace info with one whose top level is
                    // filled in; the identity below is built from whatever info holds afterwards.
                    _deviceFactory.GetTopLevel(ref info);
                }

                GallalixDeviceIdentity identity = new GallalixDeviceIdentity(addr, info, ipk);

                // The node goes along so the chosen driver can read its own settings written by
                // OnSaveSettings.
                DeviceCreationResult result = _deviceFactory.CreateDeviceFromSettings(identity, node);
                if(result.Success) {
                    // NOTE -- we have to set all of these things explicitly because the device factory
                    // can only create new instances of devices and cannot inject information about device
                    // state.  This code might need to live somewhere else in the fullness of time...
                    result.Device.Wattage = wattage;
                    result.Device.WebDeviceID = webDeviceID;
                    result.Device.WebGatewayControllerGroup = webGatewayControllerGroup;

                    // set the device state
                    result.Device.PowerlineOn = powerlineOn;
                    result.Device.RadioOn = radioOn;
                    result.Device.YakityYakOn = yakityYakOn;
                    result.Device.HopIfModSyncFailsOn = hopIfModSyncFails;

                    // Activation can fail for an invalid address, an existing entry at the address
                    // that is not UnknownDevice, or the device rejecting OnActivate.
                    DeviceActivationResult activateResult = ActivateDevice(result.Device);
                    if(false == activateResult.Success) {
                        // Fallback: a generic device built from the same identity and node gets a
                        // second activation attempt; its result is not checked further.
                        result = _deviceFactory.CreateGenericDeviceFromSettings(identity, node);
                        if(result.Success) {
                            activateResult = ActivateDevice(result.Device);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Tries gateway nodes in order and stops after the first one the factory creates; a node
        /// whose creation fails is skipped. Example: nodes A (fails), B (succeeds), C gives B as
        /// the gateway and C is never read. Returns true in every path.
        /// </summary>
        private bool LoadActiveGatewaysFromSettings(ISettingNode activeGatewaysSettings, ISettingNode activeDevicesSettings) {
            ISettingNode[] gatewayNodes = activeGatewaysSettings.GetChildren("gateway");

            foreach(ISettingNode node in gatewayNodes) {
                GallalixAddress addr = GallalixAddress.InvalidAddress;
                addr = GallalixAddress.FromString(node.GetStringValue("gallalixID"));

                // Creation uses only the stored address and the node; the factory decides the
                // gateway type.
                GatewayCreationResult result = _deviceFactory.CreateGatewayFromSettings(addr, node);
                if(result.Success) {
                    // RegisterGateway opens the gateway if needed, hooks its status event and
                    // tells all active devices about it.
                    if(RegisterGateway(result.Gateway)) {
                        IGallalixGatewayDevice gateway = result.Gateway as IGallalixGatewayDevice;
                        // Entry into the device table depends on the cast succeeding and
                        // OnActivate returning true; otherwise the gateway stays registered but is
                        // not listed as a device.
                        if((gateway != null) && (gateway.OnActivate())) {
                            // NOTE -- we may have created a generic device in LoadActiveDevicesFromSettings that
                            // masquerades as this gateway so remove it from the active device list.  This
                            // basically allows us to not store the serial port in the base node so that
                            // it can stay non-mac and non-windows specific
                            RemoveDeviceFromList(gateway.Address, gateway);
                            // Removal is by address, so any entry already there is dropped first
                            // and this add does not meet an existing entry at that address.
                            AddDeviceToList(gateway.Address, gateway);
                        }
                    }

                    // NOTE -- we only save the primary gateway but this may need to
                    // change in the future
                    break;
                }
            }

            return true;
        }

        #region Gateway Device Methods

        // properties
        private IGallalixGateway _currentGateway;
        /// <summary>
        /// Raised when the current gateway's own status event fires, and with GatewayReady by
        /// ActivateGateway.
        /// </summary>
        private event GatewayStatusChangedEventHandler GatewayStatusChanged;

        /// <summary>
        /// With no gateway this reports NoGatewayAvailable; otherwise the gateway's own Status is
        /// returned unchanged.
        /// </summary>
        private GatewayStatus GetCurrentGatewaystatus() {
            // no gateway -- no gateway status
            if(_currentGateway == null) {
                return GatewayStatus.NoGatewayAvailable;
            }

            return _currentGateway.Status;
        }

        // methods
        private bool RegisterGateway(IGallalixGateway gateway) {
            // Replaces the current gateway. Registering null clears the gateway and dispatcher and
            // returns false; registering the current gateway again skips the unregister step. In
            // every case all active devices are then told about the (possibly null) gateway.
            bool registered = false;

            // first stop any open recovery tasks on any gateway already registered
            if(_currentGateway != null && _currentGateway != gateway) {
                // Recovery is stopped before UnregisterGateway, which may dispose the old gateway.
                _currentGateway.StopRecovery();
                UnregisterGateway(_currentGateway);		// stop listening to the gateway
            }

            _currentGateway = gateway;
            // The dispatcher is switched before the new gateway is opened, so it already points at
            // it when Open runs.
            _dispatcher.SetGateway(_currentGateway);

            if(_currentGateway != null) {
                // Open is called only when the gateway reports itself closed, so an already open
                // gateway is not reopened.
                if(_currentGateway.IsOpen == false) {
                    _currentGateway.Open();
                }

                // start listening for events so that if the gateway somehow fails, then we
                // can start recovery on the next one
                _currentGateway.OnGatewayStatusChanged -= new GatewayStatusChangedEventHandler(_currentGateway_OnGatewayStatusChanged);
                // Paired with the removal just above, registering the same gateway twice leaves
                // one subscription; delegate removal matches by target and method, so the fresh
                // delegate instance still removes the earlier one.
                _currentGateway.OnGatewayStatusChanged += new GatewayStatusChangedEventHandler(_currentGateway_OnGatewayStatusChanged);
                registered = true;
            }

            // Runs even when the gateway is null, so devices learn that none is current.
            NotifyGatewayChange();

            return registered;
        }

        /// <summary>
        /// Forwards the gateway's event with the core as sender, so subscribers of
        /// IGallalixCore.OnGatewayStatusChanged never see the gateway object as sender.
        /// </summary>
        private void _currentGateway_OnGatewayStatusChanged(object sender, GatewayStatusChangedEventArgs e) {
            if(GatewayStatusChanged != null) {
                GatewayStatusChanged(this, e);
            }
        }

        /// <summary>
        /// Acts only when the argument is the current gateway; any other gateway is left alone and
        /// true is still returned. The gateway is disposed when it implements IDisposable, so
        /// callers must not use it afterwards.
        /// </summary>
        private bool UnregisterGateway(IGallalixGateway gateway) {
            if(_currentGateway == gateway) {
                // unregister first
                if(_currentGateway != null) {
                    _currentGateway.OnGatewayStatusChanged -= new GatewayStatusChangedEventHandler(_currentGateway_OnGatewayStatusChanged);
                }

                // if disposable -- dispose
                if(_currentGateway is IDisposable) {
                    IDisposable d = _currentGateway as IDisposable;
                    d.Dispose();
                }

                _currentGateway = null;
                // The dispatcher is cleared too; active devices are not notified here, unlike in
                // RegisterGateway.
                _dispatcher.SetGateway(_currentGateway);
            }

            return true;
        }

        private IGallalixGateway GetCurrentGateway() {
            return _currentGateway;
        }

        /// <summary>
        /// Passes the current gateway, possibly null, to each active device with the second
        /// argument true, under the device-list lock.
        /// </summary>
        private void NotifyGatewayChange() {
            // update all the devices that this is the new current gateway
            lock(this._deviceList.SyncRoot) {
                foreach(IGallalixDevice device in this._deviceList.Values) {
                    device.OnCurrentGatewayChanged(_currentGateway, true);
                }
            }
        }

        // list funcitons 
        private ReadOnlyCollection<Devices.GatewayTypeRecord> GetAllAvailableGateways() {
            // Gateway type listing and loader creation are answered entirely by the device
            // factory.
            return _deviceFactory.GetAllGateways();
        }

        private GatewayLoaderCreationResult CreateGatewyaLoader(Devices.GatewayTypeRecord record) {
            return _deviceFactory.GetGatewayLoaderForRecord(record);
        }

        /// <summary>
        /// A null gateway returns InvalidDeviceID. With primary true and an IGallalixGateway, the
        /// gateway is registered before OnActivate, so it stays registered even if activation is
        /// rejected. On success any device at the gateway's address is replaced by the gateway and
        /// GatewayReady is raised with an empty message.
        /// </summary>
        private GatewayActivationResult ActivateGateway(IGallalixGatewayDevice gateway, bool primary) {
            if(gateway == null) {
                return new GatewayActivationResult(gateway, GatewayActivationResult.ResultCode.InvalidDeviceID, null);
            }

            // When the cast fails, primary has no effect and the gateway is only activated and
            // listed.
            IGallalixGateway igateway = gateway as IGallalixGateway;

            // Make it the primary gateway on this device.
            if(primary && igateway != null) {
                RegisterGateway(igateway);
            }
            
            if(gateway.OnActivate()) {
                IGallalixDevice existing = GetActiveDevice(gateway.Address);
                if(existing != null) {
                    RemoveDeviceFromList(existing.Address, existing);
                }

                // Added without taking SyncRoot, unlike ActivateDevice.
                AddDeviceToList(gateway.Address, gateway);

                // if we have already been initialized then the plist will already contain
                // the gateway's plist entries.  Otherwise they will be skipped and should
                // be restored when we LoadSettings(...)
                if(GatewayStatusChanged != null) {
                    GatewayStatusChanged(this, new GatewayStatusChangedEventArgs(GatewayStatus.GatewayReady, string.Empty));
                }

                return new GatewayActivationResult(gateway);
            }

            // Rejection leaves the device table unchanged.
            return new GatewayActivationResult(gateway, GatewayActivationResult.ResultCode.DeviceRejectedActivation, null);
        }

        #endregion

        #region Device Methods

        /// <summary>
        /// These four lookups are answered by the device factory; the core adds nothing to their
        /// results.
        /// </summary>
        private ReadOnlyCollection<Devices.DeviceTypeRecord> GetAllAvailableDevices() {
            return _deviceFactory.GetAllDevices();
        }

        private ReadOnlyCollection<Devices.DeviceTypeRecord> GetDevicesByCategory(GallalixCategory category) {
            return _deviceFactory.GetDevicesByCategory(category);
        }

        private ReadOnlyCollection<Devices.DeviceTypeRecord> GetDevicesBySubcategory(GallalixCategory category, GallalixSubcategory subcategory) {
            return _deviceFactory.GetDevicesBySubcategory(category, subcategory);
        }

        private Devices.DeviceTypeRecord GetDeviceByIPK(GallalixProductKey ipk) {
            return _deviceFactory.GetDevicesByIPK(ipk);
        }

        /// <summary>
        /// The caller picks the type record; no discovery is done.
        /// </summary>
        private DeviceCreationResult CreateDevice(GallalixAddress address, Devices.DeviceTypeRecord record) {
            return _deviceFactory.CreateDevice(record, address);
        }

        /// <summary>
        /// Learns the identity by discovery over the dispatcher, then asks the factory for the best
        /// matching record. When the identity is null (null or invalid address) the device is
        /// created from the record and bare address instead.
        /// </summary>
        private DeviceCreationResult CreateDevice(GallalixAddress address) {
            GallalixDeviceIdentity identity = this.GetDeviceIdentity(address);
            Devices.DeviceTypeRecord tr = _deviceFactory.GetBestMatchRecord(identity);

            if(identity == null) {
                return _deviceFactory.CreateDevice(tr, address);
            }

            return _deviceFactory.CreateDevice(tr, identity);
        }

        /// <summary>
        /// The factory chooses the record from the identity alone; nothing is activated here.
        /// </summary>
        private DeviceCreationResult CreateDevice(GallalixDeviceIdentity identity) {
            Devices.DeviceTypeRecord record = _deviceFactory.GetBestMatchRecord(identity);
            return _deviceFactory.CreateDevice(record, identity);
        }

        /// <summary>
        /// Returns null for a null or invalid address without starting discovery. Discovery talks
        /// through the shared dispatcher, and the DeviceDiscovery object is disposed by the using
        /// block after the identity is read.
        /// </summary>
        private GallalixDeviceIdentity GetDeviceIdentity(GallalixAddress address) {
            if((address == null) || (address.IsValid == false)) {
                return null;
            }

            using(Core.DeviceDiscovery dd = new ZennoNor.Gallalix.Core.DeviceDiscovery(address, GallalixCore.IGallalix)) {
                dd.StartDiscovery();
                return dd.GetDeviceIdentity();
            }
        }

        // properties
        private event EventHandler<ActiveDeviceListChangedEventArgs> _activeDeviceListChanged;

        // methods
        /// <summary>
        /// This function adds the device to the GallalixCore collection, calls
        /// the IGallalixDevice::OnActivate function and passes it the
        /// current gateway
        /// </summary>
        /// <param name="device">the device to add</param>
        /// <returns>a successful DeviceActivationResult if it was activated</returns>
        private DeviceActivationResult ActivateDevice(IGallalixDevice device) {
            // A null device returns ResultCode.None and nothing is changed.
            if(device == null) {
                return new DeviceActivationResult(device, DeviceActivationResult.ResultCode.None, device);
            }

            GallalixAddress addr = device.Address;
            if((addr == null) || (addr.IsValid == false)) {
                return new DeviceActivationResult(device, DeviceActivationResult.ResultCode.InvalidDeviceID, addr);
            }
            // allow no duplicates in the active devices list - first one wins
            lock(this._deviceList.SyncRoot) {
                // Rule for an address already in the table: an existing UnknownDevice entry is
                // replaced by a device whose status is not UnknownDevice; in every other case the
                // old one stays. Example: old Unknown and new known gives replacement; both known,
                // or both Unknown, gives DuplicateIDExists with the existing device.
                if(_deviceList.ContainsKey(addr)) {
                    IGallalixDevice oldDevice = this._deviceList[addr];
                    if((oldDevice.DeviceStatus == DeviceStatus.UnknownDevice) && (device.DeviceStatus != DeviceStatus.UnknownDevice)) {
                        // DeactivateDevice takes the same lock again (reentrant) and also deletes
                        // this address's node from the stored settings; a later SaveSettings
                        // writes a node for the new device.
                        DeactivateDevice(addr, false);   // we have a better match -- remove the old one
                    }
                    else {
                        return new DeviceActivationResult(device, DeviceActivationResult.ResultCode.DuplicateIDExists, _deviceList[addr]);
                    }
                }

                // In the replacement case the old device is already gone, so a rejection here
                // leaves the address empty.
                if(device.OnActivate() == false) {
                    return new DeviceActivationResult(device, DeviceActivationResult.ResultCode.DeviceRejectedActivation, null);
                }
                // The device gets the current gateway before it is added, so it already has it
                // when ActiveDeviceListChanged handlers run.
                IGallalixGateway gateway = GetCurrentGateway();
                if(gateway != null) {
                    device.OnCurrentGatewayChanged(gateway, true);
                }

                // Added under the lock, so DeviceAdded handlers run while SyncRoot is held.
                AddDeviceToList(addr, device);
            }

            return new DeviceActivationResult(device);
        }

        /// <summary>
        /// Null and absent addresses both return DeviceWasNotInActiveList, invalid ones
        /// InvalidDeviceID. Under the lock, links are optionally removed, the device is deactivated
        /// and dropped from the table; then its node is deleted from the stored active_devices
        /// settings, since SaveActiveDevicesToSettings never removes nodes itself.
        /// </summary>
        private DeviceActivationResult DeactivateDevice(GallalixAddress address, bool removeAllLinks) {
            if(null == address) {
                return new DeviceActivationResult(null, DeviceActivationResult.ResultCode.DeviceWasNotInActiveList, address);
            }

            if(address.IsValid == false) {
                return new DeviceActivationResult(null, DeviceActivationResult.ResultCode.InvalidDeviceID, address);
            }

            IGallalixDevice device = null;

            lock(_deviceList.SyncRoot) {
                if(_deviceList.ContainsKey(address) == false) {
                    return new DeviceActivationResult(null, DeviceActivationResult.ResultCode.DeviceWasNotInActiveList, address);
                }

                device = this._deviceList[address];
                if(removeAllLinks) {
                    // RemoveAllLinksToDevice takes the same lock again, which Monitor allows, and
                    // runs its database syncs before this lock is released.
                    RemoveAllLinksToDevice(device);
                }
                // OnDeactivate runs before removal, so DeviceRemoved handlers receive an already
                // deactivated device.
                device.OnDeactivate();
                RemoveDeviceFromList(address, device);
            }

            // Uses the settings node stored by LoadFromSettings, so this step expects Initialize
            // to have run.
            ISettingNode devices = _settings.GetFirstChild("active_devices", true);
            ISettingNode deviceNode = GetSettingNodeForDevice(address, devices);
            if(deviceNode != null) {
                devices.RemoveChild(deviceNode);
            }

            // The result carries the removed device so the caller can still reach it.
            return new DeviceActivationResult(device, DeviceActivationResult.ResultCode.Deactivated, null);
        }

        /// <summary>
        /// Returns null for a null address or an address not in the table; the lookup runs under
        /// the lock.
        /// </summary>
        private IGallalixDevice GetActiveDevice(GallalixAddress address) {
            lock(this._deviceList.SyncRoot) {
                if((address != null) && _deviceList.ContainsKey(address)) {
                    return _deviceList[address];
                }
            }

            return null;
        }

        /// <summary>
        /// Takes no lock itself; the DeviceAdded event is raised synchronously on the caller's
        /// thread.
        /// </summary>
        private void AddDeviceToList(GallalixAddress address, IGallalixDevice device) {
            this._deviceList.Add(address, device);

            // notify everyone that the device was added
            if(_activeDeviceListChanged != null) {
                _activeDeviceListChanged(this, new ActiveDeviceListChangedEventArgs(ActiveDeviceListChangedEventArgs.ActiveDeviceListChangeType.DeviceAdded, device));
            }
        }

        /// <summary>
        /// Removal is by address only; the device argument is used just for the DeviceRemoved
        /// event.
        /// </summary>
        private void RemoveDeviceFromList(GallalixAddress address, IGallalixDevice device) {
            this._deviceList.Remove(address);

            // notify everyone that the device was removed
            if(_activeDeviceListChanged != null) {
                _activeDeviceListChanged(this, new ActiveDeviceListChangedEventArgs(ActiveDeviceListChangedEventArgs.ActiveDeviceListChangeType.DeviceRemoved, device));
            }
        }

        /// <summary>
        /// Replays a DeviceAdded event for every current device to one handler under the lock,
        /// which lets a new listener catch up with devices added before it subscribed.
        /// </summary>
        private void NotifyAllActiveDevices(EventHandler<ActiveDeviceListChangedEventArgs> handler) {
            lock(this._deviceList.SyncRoot) {
                foreach(IGallalixDevice device in this._deviceList.Values) {
                    handler(this, new ActiveDeviceListChangedEventArgs(ActiveDeviceListChangedEventArgs.ActiveDeviceListChangeType.DeviceAdded, device));
                }
            }
        }

        #endregion

        #region Generic Device Factory Methods

        /// <summary>
        /// An empty key or null getter throws ArgumentNullException. No lock is taken, and a
        /// repeated key makes Dictionary.Add throw.
        /// </summary>
        public void SetGenericDeviceGetter(string key, GetGenericDeviceInvoker getter) {
            if((string.IsNullOrEmpty(key) == true) || (getter == null)) {
                throw new ArgumentNullException();
            }
            
            genericDeviceGetters.Add(key, getter);
        }

        /// <summary>
        /// Unknown keys return null; the getter is invoked with the id on the caller's thread.
        /// </summary>
        public IDevice GetGenericDevice(string key, int id) {
            if(genericDeviceGetters.ContainsKey(key)) {
                return genericDeviceGetters[key].Invoke(id);
            }

            return null;
        }

        #endregion

        #region Link Methods

        /// <summary>
        /// For each other active device that has a database manager, deletes its records for this
        /// device's address. Devices where something was deleted and that do not sleep are queued
        /// and synced afterwards. Example: A (deleted, awake), B (deleted, sleeps), C (nothing
        /// deleted) gives a sync of A only; B's records change locally. Always returns true.
        /// </summary>
        private bool RemoveAllLinksToDevice(IGallalixDevice device) {
            List<IGallalixDevice> queuedDevices = new List<IGallalixDevice>();

            lock(this._deviceList.SyncRoot) {
                foreach(IGallalixDevice scanDevice in this._deviceList.Values) {
                    if((scanDevice != device) && (scanDevice != null) && (scanDevice.DatabaseManager != null)) {
                        if(scanDevice.DatabaseManager.DeleteAllRecordsForAddress(device.Address) && (false == scanDevice.DeviceSleeps())) {
                            queuedDevices.Add(scanDevice);
                        }
                    }
                }
            }

            // sync the databases outside of the device list lock
            foreach(IGallalixDevice scanDevice in queuedDevices) {
                // Same arguments as the syncs in CreateLink and DeleteLink except the fourth,
                // which is true here.
                scanDevice.SyncDatabase(false, true, TaskPriority.Normal, true, false);
            }
            
            return true;
        }

        /// <summary>
        /// Under the lock, walks every channel of every active device. All links on the device's
        /// own channels are kept; on other devices, controller links whose Responder is this
        /// address and responder links whose Controller is this address are kept. GallalixLinksList
        /// then returns the combined set.
        /// </summary>
        private ReadOnlyCollection<GallalixLink> GetLinksForDevice(IGallalixDevice device) {
			GallalixLinksList innerList = new GallalixLinksList();
			lock(this._deviceList.SyncRoot) {
				foreach(IGallalixDevice scanDevice in this._deviceList.Values) {
					// try to add any link that this device fits in
					IGallalixControllerChannel[] controllerChannels = scanDevice.GetControllerChannels();
					if(controllerChannels != null) {
						foreach(IGallalixControllerChannel channel in controllerChannels) {
							ReadOnlyCollection<ControllerLink> links = channel.GetLinks();
							foreach(ControllerLink link in links) {
								// This collects the device's own links, controller links on other
								// devices that point at it as responder, and responder links that
								// point at it as controller, so each link has both its parts.
								if(scanDevice == device || link.Responder == device.Address) {
									innerList.Add(link);
								}
							}
						}
					}

					IGallalixResponderChannel[] responderChannels = scanDevice.GetResponderChannels();
					if(responderChannels != null) {
						foreach(IGallalixResponderChannel channel in responderChannels) {
							ReadOnlyCollection<ResponderLink> links = channel.GetLinks();
							foreach(ResponderLink link in links) {
								if(scanDevice == device || link.Controller == device.Address) {
									innerList.Add(link);
								}
							}
						}
					}
				}
			}

			// The list returns the combined links as a read-only collection.
			return innerList.GetLinks();
		}

		/// <summary>
		/// Controller-channel overload; the collecting is done by AddLinksForChannel.
		/// </summary>
		private ReadOnlyCollection<GallalixLink> GetLinksForChannel(IGallalixControllerChannel channel) {
			GallalixLinksList innerList = new GallalixLinksList();
			AddLinksForChannel(innerList, channel);
			return innerList.GetLinks();
		}

		/// <summary>
		/// Responder-channel overload of the same lookup.
		/// </summary>
		private ReadOnlyCollection<GallalixLink> GetLinksForChannel(IGallalixResponderChannel channel) {
			GallalixLinksList innerList = new GallalixLinksList();
			AddLinksForChannel(innerList, channel);
			return innerList.GetLinks();
		}

		/// <summary>
		/// Adds all of the channel's own responder links, then, under the lock, every controller
		/// link on any active device, its own included, for which channel.DoesRespondTo is true.
		/// </summary>
		private void AddLinksForChannel(GallalixLinksList list, IGallalixResponderChannel channel) {
			ReadOnlyCollection<ResponderLink> links = channel.GetLinks();
			list.Add(links);
			lock(this._deviceList.SyncRoot) {
				foreach(IGallalixDevice scanDevice in this._deviceList.Values) {
					// try to add any link that this device fits in
					IGallalixControllerChannel[] controllerChannels = scanDevice.GetControllerChannels();
					if(controllerChannels != null) {
						foreach(IGallalixControllerChannel contChannel in controllerChannels) {
							ReadOnlyCollection<ControllerLink> insideLinks = contChannel.GetLinks();
							foreach(ControllerLink link in insideLinks) {
								if(channel.DoesRespondTo(link)) {
									list.Add(link);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirror of the responder version: the channel's controller links plus every responder
		/// link on any active device that channel.DoesControl accepts.
		/// </summary>
		private void AddLinksForChannel(GallalixLinksList list, IGallalixControllerChannel channel) {
			ReadOnlyCollection<ControllerLink> links = channel.GetLinks();
			list.Add(links);
			lock(this._deviceList.SyncRoot) {
				foreach(IGallalixDevice scanDevice in this._deviceList.Values) {
					// try to add any link that this device fits in
					IGallalixResponderChannel[] responderChannels = scanDevice.GetResponderChannels();
					if(responderChannels != null) {
						foreach(IGallalixResponderChannel respChannel in responderChannels) {
							ReadOnlyCollection<ResponderLink> insideLinks = respChannel.GetLinks();
							foreach(ResponderLink link in insideLinks) {
								if(channel.DoesControl(link)) {
									list.Add(link);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when both channels belong to the same address or when either side fails to
		/// build its half; in those cases nothing is saved. Otherwise each half is saved on its own
		/// channel and that device is synced only if the save succeeded, syncDatabase is true and
		/// the device does not sleep. The pair is returned even if a save failed.
		/// </summary>
		private GallalixLink CreateLink(IGallalixResponderChannel responder, IGallalixControllerChannel controller, 
			bool syncDatabase) {
			GallalixLink link = null;
			// no link to myself
			if(responder.Device.Address == controller.Device.Address) {
				return null;
			}

			// Both halves are built before either is saved, so a null half leaves both channels
			// unchanged.
			ResponderLink rLink = responder.CreateLink(controller);
			ControllerLink cLink = controller.CreateLink(responder);
			if(rLink != null && cLink != null){
				if(responder.SaveLink(rLink)) {
					if(syncDatabase && (responder.Device != null) && (false == responder.Device.DeviceSleeps())) {
						responder.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
					}
				}

				if(controller.SaveLink(cLink)) {
					if(syncDatabase && (controller.Device != null) && (false == controller.Device.DeviceSleeps())) {
						controller.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
					}
				}

				// The returned object pairs the two halves that were built, whatever their save
				// results were.
				link = new GallalixLink(rLink, cLink);
			}

			return link;
		}

		/// <summary>
		/// Deletes the responder half first. The controller half is kept when the responder's
		/// device still holds a matching responder link whose status is not PendingDelete; then the
		/// method returns at once. Example: two responder links match the controller half, one
		/// PendingDelete and one active, so the controller half stays. Every path returns true.
		/// </summary>
		private bool DeleteLink(GallalixLink link, bool syncDatabase) {
			if(link.ResponderLink != null) {
				if(link.ResponderLink.Responder.DeleteLink(link.ResponderLink)) {
					if(syncDatabase && (false == link.ResponderLink.Responder.Device.DeviceSleeps())) {
						link.ResponderLink.Responder.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
					}
				}
			}

			if(link.ControllerLink != null) {
				IGallalixDevice responder = null;
				// figure out if it's used of at all before we actually delete it
				if(link.ResponderLink != null) {
					responder = link.ResponderLink.Responder.Device;
					IGallalixResponderChannel[] responderChannels = responder.GetResponderChannels();
					foreach(IGallalixResponderChannel responderChannel in responderChannels) {
						ReadOnlyCollection<ResponderLink> responderLinks = responderChannel.GetLinks();
						foreach(ResponderLink rLink in responderLinks) {
							// A matching link marked PendingDelete does not count as a user, so
							// the search moves on to the next link.
							if(GallalixLink.IsMatch(rLink, link.ControllerLink)) {
								if(rLink.LinkStatus != LinkStatus.PendingDelete) {
									// the controller is still needed elsewhere - it's not orphaned
									return true;
								}
								// else keep looking/don't remove it because there maybe be something else that depends on it!!!
							}
						}
					}
				}

				// Sync follows only a successful delete when syncDatabase is set and the
				// controller's device does not sleep.
				if(link.ControllerLink.Controller.DeleteLink(link.ControllerLink)) {
					if(syncDatabase && (false == link.ControllerLink.Controller.Device.DeviceSleeps())) {
						link.ControllerLink.Controller.Device.SyncDatabase(false, true, TaskPriority.Normal, false, false);
					}
				}
			}

			return true;
        }
        #endregion

        #region Tasks Methods

        /// <summary>
        /// The four notification registration methods forward unchanged to the task manager and
        /// return its result.
        /// </summary>
        private bool RegisterForBackgroundTaskNotification(IBackgroundTaskNotify notify) {
            return _taskManager.RegisterForNotification(notify);
        }

        private bool UnRegisterForBackgroundTaskNotification(IBackgroundTaskNotify notify) {
            return _taskManager.UnRegisterForNotification(notify);
        }

        private bool RegisterForBackgroundQueueTaskNotification(IBackgroundTaskNotify notify) {
            return _taskManager.RegisterForQueueNotification(notify);
        }

        private bool UnRegisterForBackgroundQueueTaskNotification(IBackgroundTaskNotify notify) {
            return _taskManager.UnRegisterForQueueNotification(notify);
        }

        /// <summary>
        /// High priority goes to the high-priority queue; every other priority goes to the
        /// low-priority one. In diagnostics mode the first low-priority task shows a modal
        /// MessageBox, which blocks the calling thread until dismissed. Always returns true.
        /// </summary>
        private bool QueueBackgroundTask(BackgroundTask task, TaskPriority priority) {
            if(priority == TaskPriority.High) {
                _taskManager.QueueHPTask(task);
            }
            else {
                _taskManager.QueueLPTask(task);
                if(_pausedBackgroundTask && !_pausedPopupShown) {
                    System.Windows.Forms.MessageBox.Show("Signal Diagnostics is Open. Background Tasks are being queued until Signal Diagnostics is closed.", "Signal Diagnostics window open");
                    _pausedPopupShown = true;
                }
            }

            return true;
        }

        /// <summary>
        /// Removal and counts come straight from the task manager.
        /// </summary>
        private bool RemoveBackgroundTask(BackgroundTask task) {
            return _taskManager.RemoveTask(task);
        }

        private int GetRemainingTaskCount(TaskPriority priority) {
            return _taskManager.GetRemainingTaskCount(priority);
        }

        /// <summary>
        /// The core does not keep the returned object; what disposing it does is up to the task
        /// manager.
        /// </summary>
        private IDisposable PauseLowPriorityBackgroundTasks() {
            return _taskManager.PauseLPQ();
        }

        private IDisposable PauseHighPriorityBackgroundTasks() {
            return _taskManager.PauseHPQ();
        }

        /// <summary>
        /// Both values are filled by the task manager.
        /// </summary>
        public void GetQueueInfo(out int totalTaskCount, out int currentTaskNumber) {
            _taskManager.GetQueueInfo(out totalTaskCount, out currentTaskNumber);
        }

        #endregion

        #region My IDisposable Implementation

        private void PrivateDispose(bool disposing) {
        }

        /// <summary>
        /// Does not call Shutdown; stopping tasks, devices and the gateway goes through
        /// IGallalixCore.Shutdown.
        /// </summary>
        public void Dispose() {
            this.PrivateDispose(true);
            GC.SuppressFinalize(this);
        }

        ~GallalixCore() {
            this.PrivateDispose(false);
        }

        #endregion

    #endregion

        #region Instance Members

        /// <summary>
        /// Turning diagnostics off clears the popup flag. Example: on, first low-priority task
        /// shows the box, later ones do not; off; on again, and the next one shows it again.
        /// Turning it on twice without off shows it only once.
        /// </summary>
        public void SetDiagnosticsMode(bool diagnostics) {
            if(diagnostics == false) {
                _pausedPopupShown = false;
            }
            _pausedBackgroundTask = diagnostics;
        }

        #endregion

        #region Singletons and Exposed Interfaces

        /// <summary>
        /// The way outside code reaches the explicit IGallalixCore members, since the class's own
        /// counterparts are private.
        /// </summary>
        public static IGallalixCore IGallalixCore { get { return _instance; } }
		/// <summary>
		/// IGallalix and IX10 both return the same dispatcher object.
		/// </summary>
		public static IGallalix IGallalix { get { return _instance._dispatcher; } }
		/// <summary>
		/// Returns the same dispatcher as IGallalix, typed as IX10.
		/// </summary>
		public static IX10 IX10 { get { return _instance._dispatcher; } }

		#endregion

        #region IGallalixCore Explicit Implementation

        //////////////////
        // instance members with implicit implementation
        // we explicitelyimplement all of these so that THIS and ONLY THIS interface's methods
        // can acces the "private" members of the core singleton

        bool IGallalixCore.Initialize(ISettingNode settings, bool wait) { return Initialize(settings, wait); }
        bool IGallalixCore.SaveSettings(ISettingNode settings, bool shutdown) { return SaveSettings(settings, shutdown); }
        /// <summary>
        /// Goes straight to the task manager; Initialize does not load tasks itself.
        /// </summary>
        bool IGallalixCore.LoadTasks(ISettingNode settings) { return _taskManager.LoadTasks(settings); }
        bool IGallalixCore.Shutdown() { return Shutdown(); }

        /// <summary>
        /// Subscriptions pass through the private CoreStatusChanged event to the
        /// OnCoreStatusChanged delegate.
        /// </summary>
        event CoreStatusChangedEventHandler IGallalixCore.OnCoreStatusChanged { add { CoreStatusChanged += value; } remove { CoreStatusChanged -= value; } }
        CoreStatus IGallalixCore.CoreStatus { get { return GetCurrentCoreStatus(); } }

        event GatewayStatusChangedEventHandler IGallalixCore.OnGatewayStatusChanged { add { GatewayStatusChanged += value; } remove { GatewayStatusChanged -= value; } }
        GatewayStatus IGallalixCore.GatewayStatus { get { return GetCurrentGatewaystatus(); } }

        bool IGallalixCore.RegisterGatewayDevice(IGallalixGateway gateway) { return RegisterGateway(gateway); }
        bool IGallalixCore.UnregisterGatewayDevice(IGallalixGateway gateway) { return UnregisterGateway(gateway); }
        IGallalixGateway IGallalixCore.GetCurrentGateway() { return GetCurrentGateway(); }
        ReadOnlyCollection<Devices.DeviceTypeRecord> IGallalixCore.GetAllAvailableDevices() { return GetAllAvailableDevices(); }
        ReadOnlyCollection<Devices.DeviceTypeRecord> IGallalixCore.GetDevicesByCategory(GallalixCategory category) { return GetDevicesByCategory(category); }
        ReadOnlyCollection<Devices.DeviceTypeRecord> IGallalixCore.GetDevicesBySubcategory(GallalixCategory category, GallalixSubcategory subcategory) { return GetDevicesBySubcategory(category, subcategory); }
        Devices.DeviceTypeRecord IGallalixCore.GetDeviceByIPK(GallalixProductKey ipk) { return GetDeviceByIPK(ipk); }
        DeviceCreationResult IGallalixCore.CreateDevice(GallalixAddress address, Devices.DeviceTypeRecord record) { return CreateDevice(address, record); }
        DeviceCreationResult IGallalixCore.CreateDevice(GallalixAddress address) { return CreateDevice(address); }
        DeviceCreationResult IGallalixCore.CreateDevice(GallalixDeviceIdentity identity) { return CreateDevice(identity); }

        ReadOnlyCollection<Devices.GatewayTypeRecord> IGallalixCore.GetAllAvailableGateways() { return GetAllAvailableGateways(); }
        GatewayLoaderCreationResult IGallalixCore.CreateGatewayLoader(Devices.GatewayTypeRecord record) { return CreateGatewyaLoader(record); }
        GatewayActivationResult IGallalixCore.ActivateGateway(IGallalixGatewayDevice gateway, bool primary) { return ActivateGateway(gateway, primary); }
        GallalixDeviceIdentity IGallalixCore.GetDeviceIdentity(GallalixAddress address) { return GetDeviceIdentity(address); }

        event EventHandler<ActiveDeviceListChangedEventArgs> IGallalixCore.ActiveDeviceListChanged { add { _activeDeviceListChanged += value; } remove { _activeDeviceListChanged -= value; } }
        /// <summary>
        /// Hands out the live table, not a copy; callers walking it should hold its SyncRoot as the
        /// core does.
        /// </summary>
        GallalixDeviceList IGallalixCore.ActiveDevices { get { return _deviceList; } }
        DeviceActivationResult IGallalixCore.ActivateDevice(IGallalixDevice device) { return ActivateDevice(device); }
        DeviceActivationResult IGallalixCore.DeactivateDevice(GallalixAddress address, bool removeAllLinks) { return DeactivateDevice(address, removeAllLinks); }
        IGallalixDevice IGallalixCore.GetActiveDevice(GallalixAddress address) { return GetActiveDevice(address); }

        ReadOnlyCollection<GallalixLink> IGallalixCore.GetLinksForDevice(IGallalixDevice device) { return GetLinksForDevice(device); }
        ReadOnlyCollection<GallalixLink> IGallalixCore.GetLinksForChannel(IGallalixResponderChannel channel) { return GetLinksForChannel(channel); }
        ReadOnlyCollection<GallalixLink> IGallalixCore.GetLinksForChannel(IGallalixControllerChannel channel) { return GetLinksForChannel(channel); }
        GallalixLink IGallalixCore.CreateLink(IGallalixResponderChannel responder, IGallalixControllerChannel controller, bool syncDatabase) { return CreateLink(responder, controller, syncDatabase); }
        bool IGallalixCore.DeleteLink(GallalixLink link, bool syncDatabase) { return DeleteLink(link, syncDatabase); }

        bool IGallalixCore.RegisterForBackgroundTaskNotification(IBackgroundTaskNotify notify) { return RegisterForBackgroundTaskNotification(notify); }
        bool IGallalixCore.UnRegisterForBackgroundTaskNotification(IBackgroundTaskNotify notify) { return UnRegisterForBackgroundTaskNotification(notify); }
        bool IGallalixCore.RegisterForBackgroundQueueTaskNotification(IBackgroundTaskNotify notify) { return RegisterForBackgroundQueueTaskNotification(notify); }
        bool IGallalixCore.UnRegisterForBackgroundQueueTaskNotification(IBackgroundTaskNotify notify) { return UnRegisterForBackgroundQueueTaskNotification(notify); }
        bool IGallalixCore.QueueBackgroundTask(BackgroundTask task, TaskPriority priority) { return QueueBackgroundTask(task, priority); }
        bool IGallalixCore.RemoveBackgroundTask(BackgroundTask task) { return RemoveBackgroundTask(task); }

        /// <summary>
        /// Answered by the task manager without going through a private core method.
        /// </summary>
        bool IGallalixCore.IsProcessingATask(TaskPriority priority) { return _taskManager.IsProcessingATask(priority); }
        int IGallalixCore.GetRemainingTaskCount(TaskPriority priority) { return GetRemainingTaskCount(priority); }

        IDisposable IGallalixCore.PauseLowPriorityBackgroundTasks() { return PauseLowPriorityBackgroundTasks(); }
        IDisposable IGallalixCore.PauseHighPriorityBackgroundTasks() { return PauseHighPriorityBackgroundTasks(); }

        #endregion
    }
}
