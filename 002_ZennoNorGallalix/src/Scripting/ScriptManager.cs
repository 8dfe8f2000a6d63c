using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using ZennoNor.Settings;
using ZennoNor.X10;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Singleton that owns every script, keyed by script ID, and the built-in scripting nodes.
    /// Script lookups and changes here lock on the _scripts dictionary itself.
    /// </summary>
    public sealed class ScriptManager : IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Created eagerly when the type initializes. The private constructor leaves this as the
        /// only instance.
        /// </summary>
        private static ScriptManager _instance = new ScriptManager();

        private Dictionary<uint, Script> _scripts = new Dictionary<uint, Script>();
        /// <summary>
        /// ID given to the next script added with ID 0. It is restored from settings on load and
        /// written back with the scripts on save.
        /// </summary>
        private uint _nextEventID = 1;
        private Clock _clock = new Clock();
        private Calendar _calendar = new Calendar();
        private X10Scripting _x10Scripting = new X10Scripting();
        private SystemScripts _systemScripts = new SystemScripts();
        private EmailAlert _emailAlert = new EmailAlert();
        private GallalixScripting _gallalixScripting = new GallalixScripting();

        /// <summary>
        /// Stays false until LoadFromSettings succeeds. Until then SaveToSettings writes nothing,
        /// so an early save cannot replace the stored scripts with an empty list.
        /// </summary>
        private bool _initialized = false;
        private ISettingNode _settings = null;
        private IGallalixCore _core = null;

        private ScriptManager()
        {
        }

        #region Public Methods

        /// <summary>
        /// Returns the singleton instance of this class.
        /// </summary>
        public static ScriptManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Initializes the ScriptManager.
        /// </summary>
        /// <param name="settings">  Current settings </param>
        /// <param name="gallalixCore">  An instance of the GallalixCore class </param>
        /// <returns>True if we have successfully initialized.</returns>
        public bool Initialize(ISettingNode settings, IGallalixCore gallalixCore)
        {
            // Events are subscribed even when loading fails, so a non-null gallalixCore is required
            // either way.
            bool success = true;

            // save the current core
            _core = gallalixCore;

            // load up our scripts from the settings node passed in
            if (!LoadFromSettings(settings))
                success = false;

            // subscribe core events
            _core.OnCoreStatusChanged += new CoreStatusChangedEventHandler(_core_OnCoreStatusChanged);
            _core.ActiveDeviceListChanged += new EventHandler<ActiveDeviceListChangedEventArgs>(_core_ActiveDeviceListChanged);

            // A failed load, such as a null settings node, leaves saving disabled for the life of
            // the instance.
            _initialized = success;

            // System scripts are initialized whether or not loading succeeded.
            _systemScripts.Initialize();

            return _initialized;           
        }

        /// <summary>
        /// Handles the active device list changed event.  Updates the scripting engine appropriately.
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void _core_ActiveDeviceListChanged(object sender, ActiveDeviceListChangedEventArgs e)
        {
            // if a device is going away we need to remove it from all scripts
            if (e.ChangeType == ActiveDeviceListChangedEventArgs.ActiveDeviceListChangeType.DeviceRemoved)
            {
                // A removed device is taken out of every script under the lock. Devices that are
                // not IGallalixDevice are skipped, but source IDs are still refreshed below.
                lock (_scripts)
                {
                    foreach (Script script in _scripts.Values)
                    {
                        IGallalixDevice device = e.Device as IGallalixDevice;
                        if (device != null)
                            script.RemoveDevice(device.Address);
                    }
                }
            }

            // either case, we need to refresh source ids
            RefreshSourceIDs();
        }

        /// <summary>
        /// Handles the core status changed event.  Updates the scripting engine appropriately.
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> event args </param>
        private void _core_OnCoreStatusChanged(object sender, CoreStatusChangedEventArgs e)
        {
            // Any core status change can change which sources resolve, so every script re-resolves
            // its source IDs.
            RefreshSourceIDs();
        }

        /// <summary>
        /// Calls refresh source ids on all the scripts.
        /// </summary>
        private void RefreshSourceIDs()
        {
            lock( _scripts )
	        {
                foreach (Script script in _scripts.Values)
                {
                    script.RefreshSourceIDs();
                }
            }
        }

        /// <summary>
        /// Clean up event subscriptions, and shut down our scripts.
        /// </summary>
        public void Shutdown()
        {
            log.Trace("Shutting down Scriptmanager");
            // Unsubscribing sits in the try so that scripts are cancelled and the clock is shut
            // down in the finally block even if unsubscribing throws.
            try
            {
                // unsubscribe core events
                if (_core != null)
                {
                    // Removing a newly built delegate works because delegates compare equal when
                    // target and method match.
                    _core.OnCoreStatusChanged -= new CoreStatusChangedEventHandler(_core_OnCoreStatusChanged);
                    _core.ActiveDeviceListChanged -= new EventHandler<ActiveDeviceListChangedEventArgs>(_core_ActiveDeviceListChanged);
                }
            }
            finally
            {
                // shutdown each script, cancel's any currently executing actions, and removes
                // all triggers.
                foreach (Script script in _scripts.Values)
                    script.Cancel();

                // shut down the clock; a new one serves the next Initialize
                _clock.Shutdown();
                _clock = new Clock();
                log.Trace("Shutting down Clock");
                // shutdown each script, cancel's any currently executing actions, and removes
                // all triggers.
                foreach (Script script in _scripts.Values)
                    script.Cancel();
            }
        }

        /// <summary>
        /// Forces an immediate save of our state.
        /// </summary>
        /// <param name="node"> the node to save to </param>
        /// <returns> true == success </returns>
        public bool SaveSettings(ISettingNode node)
        {
            // Returns false, and writes nothing, before a successful Initialize.
            return SaveToSettings(node);
        }

        /// <summary>
        /// Gets a list of all currently configured scripts.
        /// </summary>
        /// <returns> readonly list of scripts </returns>
        public ReadOnlyCollection<Script> GetAllScripts()
        {
            // The list is copied under the lock, so callers can iterate it without holding the
            // lock. Later adds and deletes do not show in it.
            List<Script> scripts = new List<Script>();
            lock (_scripts)
            {
                scripts.AddRange(_scripts.Values);
            }
            return scripts.AsReadOnly();
        }

        /// <summary>
        /// Gets a list of all currently configured scripts that use the
        /// specified scripting source id.
        /// </summary>
        /// <param name="sourceID"> the source id to check </param>
        /// <returns> the list of scripts that use the specified source id </returns>
        public ReadOnlyCollection<Script> GetAllScripts(ScriptingSourceID sourceID)
        {
            // This is a filtered snapshot taken the same way as the unfiltered one.
            List<Script> scripts = new List<Script>();
            lock (_scripts)
            {
                foreach (Script script in _scripts.Values)
                {
                    if (script.UsesSource(sourceID))
                        scripts.Add(script);
                }
            }
            return scripts.AsReadOnly();
        }

        /// <summary>
        /// Gets the script with the specified scriptID, or null if no such script exists.
        /// </summary>
        /// <param name="scriptID"> the script id to get </param>
        /// <returns> the specified script, or null if none exists </returns>
        public Script GetScript( uint scriptID )
        {
            Script script = null;
            lock( _scripts )
            {
                if (_scripts.ContainsKey(scriptID))
                    script = _scripts[scriptID];
            }
            return script;
        }

        /// <summary>
        /// Adds the specifed script to our list of configured scripts.
        /// </summary>
        /// <param name="script">  the script to add </param>
        /// <returns> true == successfully added, false == error </returns>
        public bool AddScript(Script script)
        {
            // The result is true even when a script with the same ID already exists. In that case
            // the existing entry is kept and the new one is not stored.
            bool success = false;
            lock (_scripts)
            {
                if (!_scripts.ContainsKey(script.ID))
                {
                    // ID 0 means unassigned. For example, with _nextEventID at 5 the script gets
                    // ID 5 and the counter becomes 6. A non-zero ID is kept as given.
                    if (script.ID == 0)
                        script.ID = _nextEventID++;
                    _scripts[script.ID] = script;
                }
                success = true;
            }

            // Saving runs after the lock is released, because SaveToSettings takes the same lock
            // itself. It uses the node from Initialize.
            SaveToSettings(_settings);
            return success;
        }

        /// <summary>
        /// The script is not added to the collection until AddScript is called.
        /// </summary>
        public Script CreateNewScript()
        {
            Script script = new Script();           
            return script;
        }

        /// <summary>
        /// Deletes the specified script from our collection.
        /// </summary>
        /// <param name="script"> the script to delete </param>
        /// <returns> false == script could not be deleted </returns>
        public bool DeleteScript(Script script)
        {
            // Returns false when the ID is unknown. A found script is removed and then disposed
            // while the lock is held.
            bool success = false;
            lock (_scripts)
            {
                if (_scripts.ContainsKey(script.ID))
                {
                    _scripts.Remove(script.ID);
                    script.Dispose();
                    success = true;
                }
            }
            return success;
        }

        #endregion Public Methods

        #region IScriptingDevice

        /// <summary>
        /// Returns a scriptable object with the specified ID.
        /// </summary>
        /// <param name="id">  the identifer of the scriptable object to get.</param>
        /// <returns>the scriptable object</returns>
        public IScriptingNode GetNode(ScriptingSourceID id)
        {
            // A null ID gives null, as does any source type not listed below.
            if (id == null)
                return null;

            IScriptingNode node = null;

            // Built-in sources map to the single instances owned here. Device, generic device and
            // scene IDs are looked up on every call, so a gone device or scene resolves to null.
            switch( id.SourceType )
            {
                case ScriptingSourceType.GallalixDevice:
                    {
                        node = GetGallalixNode(id);
                        break;
                    }

                case ScriptingSourceType.GenericDevice:
                    {
                        node = GetGenericDeviceNode(id);
                        break;
                    }

                case ScriptingSourceType.Scene:
                    {
                        node = GetSceneNode(id);
                        break;
                    }

                case ScriptingSourceType.Clock:
                    {
                        node = _clock;
                        break;
                    }

                case ScriptingSourceType.Calendar:
                    {
                        node = _calendar;
                        break;
                    }

                case ScriptingSourceType.X10Scripting:
                    {
                        node = _x10Scripting;
                        break;
                    }

                case ScriptingSourceType.System:
                    {
                        node = _systemScripts;
                        break;
                    }

                case ScriptingSourceType.Email:
                    {
                        node = _emailAlert;
                        break;
                    }

                case ScriptingSourceType.GallalixScripting:
                    {
                        node = _gallalixScripting;
                        break;
                    }

            }
            return node;
        }

        /// <summary>
        /// Returns an Gallalix node for the specified ID.
        /// </summary>
        /// <param name="id"> the scripting source id of the device. </param>
        /// <returns> the gallalix node </returns>
        private IScriptingNode GetGallalixNode(ScriptingSourceID id)
        {
            IScriptingNode node = null;

            // The "address" and "channelID" attributes identify the target. Channel 0 means the
            // device itself, and any other number means a channel on it.
            GallalixAddress address = (GallalixAddress)id.Attributes["address"];
            int channelID = -1;
            if (int.TryParse(id.Attributes["channelID"], out channelID) &&
                address != null && address != GallalixAddress.InvalidAddress)
            {
                IGallalixDevice gallalixDevice = _core.GetActiveDevice(address);
                if (gallalixDevice != null)
                {
                    if (channelID == 0)
                        node = gallalixDevice as IScriptingNode;
                    else
                    {
                        IGallalixChannel gallalixChannel = gallalixDevice.GetChannel(channelID);
                        if (gallalixChannel != null)
                            node = gallalixChannel as IScriptingNode;
                    }
                }
            }

            // Null if channelID does not parse, the address is missing or invalid, the device is
            // not active, or the object is not an IScriptingNode.
            return node;
        }

        /// <summary>
        /// Returns a node for the specified generic device.
        /// </summary>
        /// <param name="id">  the scripting id for the device </param>
        /// <returns> IScriptingNode of the device </returns>
        private IScriptingNode GetGenericDeviceNode(ScriptingSourceID id)
        {
            string type = id.Attributes["genericType"];
            int genericID = 0;
            // A missing or unparsable genericID leaves genericID at 0, because TryParse sets its
            // out value to 0 on failure.
            int.TryParse(id.Attributes["genericID"], out genericID);
            IScriptingNode node = _core.GetGenericDevice( type, genericID ) as IScriptingNode;
            return node;
        }

        /// <summary>
        /// Gets a node for the specified scene.
        /// </summary>
        /// <param name="id"> scripting id for the scene </param>
        /// <returns> IScriptingNode of the specified scene </returns>
        private IScriptingNode GetSceneNode(ScriptingSourceID id)
        {
            IScriptingNode node = null;
            uint sceneID = 0;
            // A missing or unparsable sceneID gives null.
            if (uint.TryParse(id.Attributes["sceneID"], out sceneID))
            {
                Scene scene = SceneManager.Instance.GetScene(sceneID);
                if (scene != null)
                    node = scene;
            }

            return node;
        }

        #endregion IScriptingDevice

        /// <summary>
        /// Given the specified ScriptingItemDescriptor, this method will create a
        /// default scripting item with the specified node as the parent.  This method
        /// understands how to create the default commands for our built in devices/scripting
        /// components.
        /// </summary>
        /// <param name="descriptor"> descriptor of the item to create </param>
        /// <param name="node">  device the new item will be associate with </param>
        /// <returns> IScripting item of the </returns>
        public ScriptingItem CreateDefaultScriptingItem(ScriptingItemDescriptor descriptor, IScriptingNode node)
        {
            // node must not be null, because its SourceID is read here.
            return CreateDefaultScriptingItem(descriptor, node.SourceID);
        }

        /// <summary>
        /// Given the specified ScriptingItemDescriptor, this method will create a
        /// default scripting item with the specified node as the parent.  This method
        /// understands how to create the default commands for our built in devices/scripting
        /// components.
        /// </summary>
        /// <param name="descriptor"> descriptor of the item to create </param>
        /// <param name="id">  scripting name of the node the new item will be associate with </param>
        /// <returns> IScripting item of the </returns>
        public ScriptingItem CreateDefaultScriptingItem(ScriptingItemDescriptor descriptor, ScriptingSourceID id)
        {
            ScriptingItem item = null;

            // check if the object can create its own default items first
            item = descriptor.CreateItem(id);

            // if the object doesn't create its own default items, then they
            // are handled as a generic Action, Condition, or trigger
            if (item == null)
            {
                // This fallback runs only when the descriptor builds no item itself. Descriptor
                // types other than these three leave the result null.
                switch (descriptor.DescriptorType)
                {
                    case ScriptingDescriptorType.Action:
                        item = new Action(descriptor, id);
                        break;

                    case ScriptingDescriptorType.Condition:
                        item = new Condition(descriptor, id);
                        break;

                    case ScriptingDescriptorType.Trigger:
                        item = new Trigger(descriptor, id);
                        break;
                }
            }

            return item;
        }

        /// <summary>
        /// Loads the script list from the specifed settings node.
        /// </summary>
        /// <param name="settings">  the settings from which to load the script list </param>
        /// <returns> true == successfully loaded </returns>
        private bool LoadFromSettings(ISettingNode settings)
        {
            // With a null node the list ends up empty, _settings is set to null, and false is
            // returned.
            bool success = false;

            // keep a reference to our settings node for later saving
            _settings = settings;

            lock (_scripts)
            {
                // The list is cleared first, so a reload replaces the scripts rather than merging
                // with them.
                _scripts.Clear();
                if (settings != null)
                {
                    // Defaults to 1 when no counter has been stored.
                    _nextEventID = settings.GetValue<uint>("nextEventID", 1);

                    // load all the scripts from our settings node
                    ISettingNode[] scriptNodes = settings.GetChildren("script");
                    foreach (ISettingNode scriptNode in scriptNodes)
                    {
                        // Each script receives the current counter. The counter advances only when
                        // a loaded ID equals it exactly. For example, with the counter at 3,
                        // loading ID 3 moves it to 4.
                        Script script = Script.Load(scriptNode, _nextEventID);
                        if (script != null)
                        {
                            _scripts[script.ID] = script;
                            if (script.ID == _nextEventID)
                                _nextEventID++;
                        }
                    }

                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Saves the script list to the specified settings node.
        /// </summary>
        /// <param name="settings"> the settings node to save to </param>
        /// <returns> true == successfully saved </returns>
        private bool SaveToSettings(ISettingNode settings)
        {
            // Returns true once initialized even when nothing was written.
            bool success = false;

            // dont' save in until after we have been initialized so we don't
            // accidentally wipe out the list
            if (_initialized)
            {
                lock (_scripts)
                {
                    // Old script nodes are removed first, so each save rewrites the full list
                    // instead of appending to it, and a list with no scripts left saves none.
                    settings.RemoveAllChildren("script");
                    // With no scripts, the stored counter is left as it was.
                    if (_scripts.Count > 0)
                    {
                        settings.SetValue<uint>("nextEventID", _nextEventID);
                        foreach (Script script in _scripts.Values)
                        {
                            ISettingNode node = settings.AddChild("script");
                            script.Save(node);
                        }
                    }
                }
                success = true;
            }

            return success;
        }

        #region IScriptingDevice Properties

        /// <summary>
        /// Returns the clock scripting object.
        /// </summary>
        public IScriptingNode Clock
        {
            get { return _clock; }
        }

        /// <summary>
        /// This method should be called whenver the gps or set location values are
        /// changed.  It notifies the clock with the new information so the clock triggers
        /// can recalculate sunrise/sunset triggers based on the new information.
        /// </summary>
        /// <param name="lat"> new latitude </param>
        /// <param name="lon"> new longitude </param>
        public void SetLocationInfo( decimal lat, decimal lon )
        {
            // The clock uses the new position to recalculate its sunrise and sunset triggers.
            _clock.SetLatLon(lat, lon);
        }

        /// <summary>
        /// Returns the calendar scripting object.
        /// </summary>
        public IScriptingNode Calendar
        {
            get { return _calendar; }
        }

        /// <summary>
        /// Returns the X10 Actions object.
        /// </summary>
        public  IScriptingNode X10Scripting
        {
            get { return _x10Scripting; }
        }

        /// <summary>
        /// Returns the System Scripting Object
        /// </summary>
        public IScriptingNode SystemScripts
        {
            get { return _systemScripts; }
        }

        /// <summary>
        /// Returns the Email Alert Scripting Object
        /// </summary>
        public IScriptingNode EmailAlert
        {
            get { return _emailAlert; }
        }

        /// <summary>
        /// Returns the Gallalix Scripting Object
        /// </summary>
        public IScriptingNode GallalixScripting
        {
            get { return _gallalixScripting; }
        }

        #endregion IScriptingDevice Properties

        #region IDisposable Members

        private void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Shutdown runs only on explicit disposal. On the finalizer path the core and scripts are
        /// not touched.
        /// </summary>
        private void PrivateDispose(bool disposing)
        {
            if (disposing)
                Shutdown();
        }

        /// <summary>
        /// Dispose data.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            PrivateDispose(true);
            // Shutdown has already run, so the finalizer is suppressed to keep it from running
            // again.
            GC.SuppressFinalize(this);
        }

        /// <summary>Destructor</summary>
        ~ScriptManager() 
        {     
            Dispose(false);
            PrivateDispose(false);
        }

        #endregion IDisposable
    }
}
