/*
 * Abstract base for devices that holds a fixed default name and description, a mutable ID,
 * user-set text fields and a bag of extra name/value properties. Setters for notes, user name and
 * room raise both a keyed device event and a PropertyChanged notification. Location and date added
 * raise only PropertyChanged, and ID calls the OnIdChanged hook. The IDevice events are
 * implemented explicitly and store handlers under static keys in one per-instance
 * EventHandlerList, so subscribers must go through an IDevice reference. The IDevice load and save
 * calls forward to protected virtual hooks, and every subclass must supply Ping.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Security.Permissions;
using System.Xml.Serialization;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Devices {
    /// <summary>
    /// This class is extended by all device types and represents a standard Gallalix device 
    /// such as a P2L Lamp Module or KeyPadLinc Dimmer.  
    /// </summary>
    public abstract class Device : IDevice, INotifyPropertyChanged {
        /// <summary>
        /// Set once by the constructor; DisplayName falls back to it whenever no user-defined name
        /// is set.
        /// </summary>
        private readonly string defaultName;
        private readonly string description;
        /// <summary>
        /// Starts at 0 until ID is assigned.
        /// </summary>
        private int id = 0;

        /// <summary>
        /// Backing delegate for PropertyChanged, written by the lock-free add/remove accessors and
        /// read by OnPropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;

        //---------------------------------------------
        // EventHandlerList
        //---------------------------------------------
        private readonly EventHandlerList _eventHandlers = new EventHandlerList();

        /// <summary>
        /// Backing fields start as empty strings rather than null, so a new device reports empty
        /// text for each of them.
        /// </summary>
        protected string _notes = String.Empty;
        protected string _location = String.Empty;
        protected string _userName = string.Empty;
        protected string _room = string.Empty;
        protected string _powerline = string.Empty;
        protected string _radio = string.Empty;
        protected string _yakityYak = string.Empty;
        protected string _hopIfModSyncFails = string.Empty;
        protected string _addedDate = string.Empty;

        /// <summary>
        /// Each key is a distinct object used only for its identity in the per-instance handler
        /// list; being static, every Device instance looks up the same event under the same key.
        /// </summary>
        protected static readonly object pingReplyReceivedEventKey = new object();
        protected static readonly object deviceInfoChangedEventKey = new object();
        protected static readonly object deviceStatusChangedEventKey = new object();
        protected static readonly object displayNameChangedEventKey = new object();
        protected static readonly object notesChangedEventKey = new object();
        protected static readonly object roomChangedEventKey = new object();
        protected static readonly object devicePropertyChangedEventKey = new object();
        protected static readonly object opFlagsChangedEventKey = new object();
        protected static readonly object wattageChangedEventKey = new object();

        [ZennoNor.Settings.Setting]

        //-----------------------------------------------------------
        #region CTOR
        protected Device(string name, string description) {
            // Properties is created here and has a private setter, so it is never null once a
            // device is constructed.
            defaultName = name;
            this.description = description;
            this.Properties = new NameValueCollection();
        }
        #endregion

        /// <summary>
        /// Lists and debug views show the user-defined name when one is set, otherwise the default
        /// name.
        /// </summary>
        public override string ToString() {
            return this.DisplayName;
        }

        public string DefaultName {
            get {
                return defaultName;
            }
        }

        public virtual string Description {
            get {
                return description;
            }
        }

        public NameValueCollection Properties { get; private set; }

        /// <summary>
        /// The base class reports empty strings for these device details; a subclass overrides a
        /// property to report a real value.
        /// </summary>
        public virtual string DevicePowerline {
            get { return ""; }
        }
        public virtual string DeviceRadio {
            get { return ""; }
        }
        public virtual string DeviceYakityYak {
            get { return ""; }
        }
        public virtual string DeviceHopIfModSyncFails {
            get { return ""; }
        }

        public virtual string DeviceHopDistance {
            get { return ""; }
        }

        /// <summary>
        /// The base DeviceID discards assignments and always reads as empty; only an override can
        /// store an identifier.
        /// </summary>
        public virtual string DeviceID {
            get { return string.Empty; }
            set { }
        }

        [ZennoNor.Settings.Setting("id", 0)]
        public int ID {
            get {
                return id;
            }
            // OnIdChanged runs on every assignment, even when the value is unchanged, and no
            // PropertyChanged is raised for ID.
            set {
                id = value;
                OnIdChanged();
            }
        }
        [ZennoNor.Settings.Setting("notes", "value")]
        public string Notes {
            get { return _notes; }
            // NotesChanged handlers run before PropertyChanged subscribers, and both see the new
            // value already stored.
            set {
                _notes = value;
                this.FireDeviceEvent(notesChangedEventKey);
                this.OnPropertyChanged("Notes");
            }
        }
        [ZennoNor.Settings.Setting("location", "value")]
        public string Location {
            get { return _location; }
            set {
                // Location raises only PropertyChanged; there is no keyed event for it.
                _location = value;
                this.OnPropertyChanged("Location");
            }
        }

        public virtual string UserDefinedName {
            get { return _userName; }
            set {
                // DisplayNameChanged is raised here because DisplayName is derived from this
                // field.
                _userName = value;
                this.FireDeviceEvent(displayNameChangedEventKey);
                this.OnPropertyChanged("UserDefinedName");
            }
        }
        [ZennoNor.Settings.Setting("name", 1)]
        public string DisplayName {
            get {
                // For example, a device built with name "Lamp" and no user name shows "Lamp";
                // after DisplayName = "Porch" it shows "Porch". Setting null or "" brings back
                // "Lamp".
                if (!String.IsNullOrEmpty(this.UserDefinedName))
                    return this.UserDefinedName;
                return this.DefaultName;
            }
            set {
                // This goes through the virtual UserDefinedName, so subclass overrides apply; the
                // PropertyChanged name raised is "UserDefinedName", not "DisplayName".
                this.UserDefinedName = value;
            }
        }
        [ZennoNor.Settings.Setting("location", "room")]
        public string Room {
            get { return _room; }
            set {
                // The RoomChanged keyed event fires before PropertyChanged("Room").
                _room = value;
                FireDeviceEvent(roomChangedEventKey);
                OnPropertyChanged("Room");
            }
        }
        [ZennoNor.Settings.Setting("notes", "added")]
        public string DateAdded {
            get { return _addedDate; }
            set {
                // Stored as given, with no date parsing or checking.
                _addedDate = value;
                OnPropertyChanged("DateAdded");
            }
        }

        event EventHandler IDevice.opFlagsChanged {
            // Explicit interface accessors file each handler under its static key, so the event is
            // reachable only through an IDevice reference. RemoveHandler leaves the list unchanged
            // if the handler was never added.
            add {
                _eventHandlers.AddHandler(opFlagsChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(opFlagsChangedEventKey, value);
            }
        }
        event EventHandler IDevice.PingReplyReceived {
            add {
                _eventHandlers.AddHandler(pingReplyReceivedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(pingReplyReceivedEventKey, value);
            }
        }
        event EventHandler IDevice.DeviceInfoChanged {
            add {
                _eventHandlers.AddHandler(deviceInfoChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(deviceInfoChangedEventKey, value);
            }
        }
        event EventHandler IDevice.DeviceStatusChanged {
            add {
                _eventHandlers.AddHandler(deviceStatusChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(deviceStatusChangedEventKey, value);
            }
        }
        event EventHandler IDevice.DisplayNameChanged {
            add {
                _eventHandlers.AddHandler(displayNameChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(displayNameChangedEventKey, value);
            }
        }
        event EventHandler IDevice.DevicePropertyChanged {
            add {
                _eventHandlers.AddHandler(devicePropertyChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(devicePropertyChangedEventKey, value);
            }
        }
        event EventHandler IDevice.NotesChanged {
            add {
                _eventHandlers.AddHandler(notesChangedEventKey, value);
            }
            remove {
                _eventHandlers.RemoveHandler(notesChangedEventKey, value);
            }
        }
        event EventHandler IDevice.RoomChanged {
            add {
                _eventHandlers.AddHandler(roomChangedEventKey, value);
             }
            remove {
                _eventHandlers.RemoveHandler(roomChangedEventKey, value);
             }
        }
        /// <summary>
        /// This returns the live list, not a copy, so callers can add, remove or read handlers
        /// under any key.
        /// </summary>
        public EventHandlerList EventHandlers {
            get {
                return _eventHandlers;
            }
        }

        protected void FireDeviceEvent(object key) {
            // Yields the combined delegate stored for the key, or null when no handler was added
            // or all were removed. The cast relies on handlers under these keys being
            // EventHandler, which the IDevice accessors ensure.
            EventHandler h = (EventHandler)_eventHandlers[key];
            if (h != null) {
                // The sender is always this device, with EventArgs.Empty.
                h(this, EventArgs.Empty);
            }
        }

        protected void FireDeviceEvent_Args(object key, EventArgs eArg) {
            // Same lookup as FireDeviceEvent, but passes the caller's event arguments through to
            // the handlers.
            EventHandler h = (EventHandler)_eventHandlers[key];
            if (h != null) {
                h(this, eArg);
            }
        }

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged {
            add {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this._propertyChanged;
                // Lock-free subscribe: read the current delegate, build the combined one, and swap
                // it in only if the field still holds what was read. If another thread changed it
                // first, CompareExchange returns the newer value and the loop retries with it, so
                // concurrent subscriptions are not lost.
                do {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
            remove {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this._propertyChanged;
                do {
                    handler2 = propertyChanged;
                    // Delegate.Remove drops the last matching entry and yields null once the final
                    // handler is removed, which the compare-exchange loop then stores.
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    propertyChanged = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
        }

        protected void OnPropertyChanged(string propertyName) {
            // Does nothing with no subscribers; otherwise each call builds new args carrying the
            // given property name.
            if (this._propertyChanged != null)
                this._propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        //--------------------------------
        // EXTENSIBILITY
        //--------------------------------
        protected virtual bool OnLoad(GallalixDeviceIdentity identity,ISettingNode deviceSettings) {
            // The base load ignores the identity and settings and reports success; subclasses
            // override this to restore their state.
            return true;
        }
        protected virtual bool OnSaveSettings(ISettingNode deviceSettings) {
            // The base save writes nothing and reports success; overrides write device-specific
            // settings into the given node.
            return true;
        }
        /// <summary>
        /// Empty hook called from the ID setter after the new id is stored.
        /// </summary>
        protected virtual void OnIdChanged() {
        }

        //--------------------------------
        // IMPLEMENT: IDevice
        //--------------------------------
        bool IDevice.OnLoad(GallalixDeviceIdentity identity,ISettingNode deviceSettings) {
            // Forwards to the protected virtual, so a subclass override runs when a caller loads
            // through IDevice, and its result is returned unchanged.
            return OnLoad(identity,deviceSettings);
        }

        bool IDevice.OnSaveSettings(ISettingNode deviceSettings) {
            // Forwards to the protected virtual save hook and returns its result unchanged.
            return OnSaveSettings(deviceSettings);
        }
        /// <summary>
        /// Each concrete device type must provide its own ping.
        /// </summary>
        public abstract bool Ping(int totalAttempts);
    }
}
