using System;
using System.Collections.Generic;
using System.Text;

using ZennoNor.Settings;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Contains all the elements needed for an execution of a Scripting element
	/// </summary>
    public abstract class ScriptingItem
	{
		/// <summary>
		/// Determines what kind of action this item represents
		/// </summary>
		private ScriptingItemDescriptor _descriptor;

		/// <summary>
		/// The ID of the source item
		/// </summary>
		private ScriptingSourceID _sourceID;

		/// <summary>
		/// Indicates whether this is a system event or not.
		/// </summary>
		private bool _system = false;

		/// <summary>
		/// When the status changes, this event is fired 
		/// </summary>
		private event EventHandler StatusChanged;

        /// <summary>
        /// What time was this item last executed, always initialized to {min}
        /// </summary>
        private DateTime _lastExecuted = DateTime.MinValue;

        /// <summary>
        /// What the last result of this items execution (i.e. Success, Failed, Waiting, Delayed, etc).
        /// </summary>
        private string _lastResult = string.Empty;

        /// <summary>
        /// Holds the source attributes that we weren't able to use when we
        /// loaded this object.  This may occur eg. if the source list wasn't
        /// loaded yet when we first loaded this object.
        /// </summary>
        private Dictionary<string, string> _backupSourceAttributes;

		/// <summary>
		/// Empty constructor for internal use
		/// </summary>
        protected ScriptingItem()
		{
		}

		/// <summary>
		/// Constructor that initalizes the object.  Is used in *derived classes.
		/// </summary>
		/// <param name="descriptor">The descriptor</param>
		/// <param name="source">The source object ID</param>
		public ScriptingItem(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
		{
			_descriptor = descriptor;
			_sourceID	= source;
		}

		/// <summary>
		/// Constructor that initalizes the object, including determining if the item is a system item.
		/// </summary>
		/// <param name="descriptor">The descriptor</param>
		/// <param name="source">The source object ID</param>
		/// <param name="system">If this is a system item.</param>
		public ScriptingItem(ScriptingItemDescriptor descriptor, ScriptingSourceID source, bool system)
			: this(descriptor, source)
		{
			_system = system;
		}

		/// <summary>
        /// Gets the description. For internal use only.
        /// </summary>
        public ScriptingItemDescriptor Descriptor
		{
			get { return _descriptor; }
		}

		/// <summary>
        /// The "source ID" for this scripting action - this points to node, group or scene 
		/// for this instance
        /// </summary>
		public ScriptingSourceID SourceID
		{
			get { return _sourceID; }
		}

		/// <summary>
		/// When OnIndication hits scripting, this value is looked up and stored.  This value should be an easily understanded display name of the source type.
		/// </summary>
		public virtual string DisplayName
		{
			get 
			{
				// Items built with the parameterless constructor have no descriptor until Load
				// succeeds, so they show an empty name.
				if (_descriptor != null) { return _descriptor.DisplayName; }
				else { return string.Empty; }
			}
			// The name is stored on the descriptor, not on this item.
			set
			{
				// this came from a config screen so admins can have their own name for items if they want
				_descriptor.DisplayName = value;
			}
		}

		/// <summary>
		/// Gets or Sets the last time this item was run
		/// </summary>
		public DateTime LastRun
		{
			get { return _lastExecuted; }
            internal set
			{
				_lastExecuted = value;
				// Every assignment raises StatusChanged, even when the value is unchanged.
				FireStatuChanged();
			}
		}

		/// <summary>
		/// Gets or Sets the last status of an oper in scripting
		/// </summary>
		public string LastStatus
		{
			get { return _lastResult; }
            internal set
			{
				_lastResult = value;
				FireStatuChanged();
			}
		}

		/// <summary>
		/// Fires the status changing event.
		/// </summary>
		protected void FireStatuChanged()
		{
			// The delegate is null when nothing has subscribed.
			if (StatusChanged != null)
			{
				StatusChanged(this, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Saves the basic required attributes for a scripting item.
        /// </summary>
        /// <param name="node">The node to contain the saved attributes</param>
        /// <returns>true if successful.</returns>
        public bool Save(ISettingNode node)
		{
            // Base attributes are written before the derived ones. The && means OnSave runs only
            // if SaveInternal returns true.
            return SaveInternal(node) && OnSave(node);
		}

        /// <summary>
        /// Loads the basic required attributes for a scripting item.
        /// </summary>
        /// <param name="node">The node containing the attributes</param>
        /// <returns>true if successful.</returns>
        public bool Load(ISettingNode node)
		{
            // LoadInternal must run first because it sets the descriptor and source ID. If it
            // fails, OnLoad is skipped and the derived fields keep their defaults.
            return LoadInternal(node) && OnLoad(node);
        }

        /// <summary>
        /// Does anything need to be done before the item can be changed to
        /// a new source type.
        /// </summary>
        /// <param name="node">The new source node</param>
        /// <returns>true if successful.</returns>
        public virtual bool CanChangeSource(IScriptingNode node)
        {
			if (node == null) { return false; }

			// The move is allowed only if the new node lists this item's descriptor. A null list
			// or a null node gives false.
			ScriptingItemDescriptor[] supported = node.GetSupportedScriptingDescriptors();
			if (supported != null)
			{
				foreach (ScriptingItemDescriptor sid in supported)
				{
					if (sid == _descriptor)
					{
						return true;
					}
				}
			}
            return false;
        }

        /// <summary>
        /// Changes the item to use a new source type.
        /// </summary>
        /// <param name="node">The new source node</param>
        /// <param name="swappingPLMs">True if just swapping PLMs, in which case
        ///     some of the code below may be skipped.</param>
        /// <returns>true if successful.</returns>
        public virtual bool ChangeSource(IScriptingNode node, bool swappingPLMs)
        {
            bool rv = false;
            // When swapping PLMs, the descriptor check is not enforced and the new node's source
            // ID is taken.
            if (CanChangeSource(node) || swappingPLMs)
            {
                _sourceID = node.SourceID;
                rv = true;
            }
            return rv;
        }

		/// <summary>
		/// Gets or sets if the action is a system action.
		/// </summary>
		public virtual bool System
		{
			get { return _system; }
			internal set { _system = value;}
		}

        /// <summary>
        /// If we didn't originally get a source object ID due to the lists being
        /// uninitialized, try it again.
        /// </summary>
        internal void RefreshSourceID()
        {
            ScriptingSourceType type = ScriptingSourceType.Unknown;
            if (_backupSourceAttributes != null)
            {
                // This works on a copy, so removing "type" leaves the backup intact for the next
                // retry and for SaveInternal.
                var attrs = new Dictionary<string, string>(_backupSourceAttributes);
                if (attrs.ContainsKey("type"))
                {
                    try
                    {
                        // Nothing changes if the backup has no "type" key.
                        type = (ScriptingSourceType) Enum.Parse(typeof(ScriptingSourceType), attrs["type"]);
                    }
                    catch (Exception)
                    {
                        // The type text can't be parsed, so the backup is kept as it is.
                        return;
                    }
                    attrs.Remove("type");
                    _sourceID = ScriptingSourceID.GetID(type, attrs);
                    if (_sourceID != null)
                    {
                        // The backup is cleared only after a non-null ID is built. A failed retry
                        // keeps it for later.
                        _backupSourceAttributes = null;
                    }
                }
            }
        }

        #region Private Save/Load Functions

        /// <summary>
        /// Called to supply class-specific Save functionality. Should be overridden
        /// by derived classes.
        /// </summary>
        protected virtual bool OnSave(ISettingNode node)
        {
            return true;
        }

        /// <summary>
        /// Called to supply class-specific Load functionality. Should be overridden
        /// by derived classes.
        /// </summary>
        protected virtual bool OnLoad(ISettingNode node)
        {
            return true;
        }

        /// <summary>
        /// Base class save routines.
        /// Saves the 'id, source' then these elements
        ///  lastRun, result and system
        /// </summary>
        /// <param name="node">The node to contain the saved attributes</param>
        /// <returns>true if successful.</returns>
        private bool SaveInternal(ISettingNode node)
		{
			// LoadFromSettings uses this id to choose which descriptor creates the item.
			node.SetStringValue("id", _descriptor.ID);
			ISettingNode sourceElement = node.GetFirstChild("source", true);
			// save the source info
            if (_sourceID != null)
            {
                // "type" is written next to the attributes. LoadInternal removes it again before
                // calling GetID.
                sourceElement.SetValue<ScriptingSourceType>("type", _sourceID.SourceType);
                foreach (string key in _sourceID.Attributes.Keys)
                {
                    sourceElement.SetStringValue(key, _sourceID.Attributes[key]);
                }
            }
            else if (_backupSourceAttributes != null)
            {
                // Unresolved attributes are written back as they were loaded, so they survive a
                // save/load round-trip until RefreshSourceID resolves them.
                foreach (string key in _backupSourceAttributes.Keys)
                {
                    sourceElement.SetStringValue(key, _backupSourceAttributes[key]);
                }
            }
            {
                // save the other stuff
                ISettingNode runElement = node.GetFirstChild("lastRun", true);
                runElement.SetValue<DateTime>("lastRun", _lastExecuted);
                runElement.SetStringValue("result", _lastResult);
			
			    node.SetValue<bool>("system", _system);
                return true;
            }
		}

        /// <summary>
        /// Base class load routines.
        /// </summary>
        /// <param name="node">The node containing the attributes</param>
        /// <returns>true if successful.</returns>
        private bool LoadInternal(ISettingNode node)
		{
			// read the 'id'
			string id = node.GetStringValue("id", string.Empty);
			// Without an id there is no descriptor, so nothing else can be loaded.
			if (id == string.Empty)
			{
				return false;
			}

			// make sure this is a known item
			_descriptor = ScriptingItemDescriptor.Get(id);
			if (_descriptor == null)
			{
				return false;
			}

			// read in the source info
			ISettingNode sourceElement = node.GetFirstChild("source", false);
			if (sourceElement == null)
			{
				// all 'source' elements require one of these (no wildcards)
				return false;
			}

			// An absent or unrecognised type reads as Unknown, and the raw attributes are kept as
			// a backup.
			ScriptingSourceType type = sourceElement.GetValue<ScriptingSourceType>("type", ScriptingSourceType.Unknown);
			if (type == ScriptingSourceType.Unknown)
			{
				// Backup the source string in case we can't understand it and can
				// build a correct sourceID later.
				_backupSourceAttributes = sourceElement.GetAllValuesAsString();
			}
			// "type" is removed because it is passed to GetID as its own argument.
			Dictionary<string,string> attrs = sourceElement.GetAllValuesAsString();
			if (attrs != null && attrs.ContainsKey("type"))
			{
				attrs.Remove("type");
			}
			_sourceID = ScriptingSourceID.GetID(type, attrs);
            // Load still succeeds with a null source ID. The raw attributes are kept so
            // RefreshSourceID can retry and SaveInternal can write them back.
            if (_sourceID == null)
            {
                // Backup the source string in case we can't understand it and can
                // build a correct sourceID later.
                _backupSourceAttributes = sourceElement.GetAllValuesAsString();
            }

            // Optional timing info
            ISettingNode runElement = node.GetFirstChild("lastRun", false);
            // If there is no lastRun element, the current values stay as they are (MinValue and
            // empty for a fresh item).
            if (runElement != null)
            {
                _lastExecuted = runElement.GetValue<DateTime>("lastRun", DateTime.MinValue);
                _lastResult = runElement.GetStringValue("result", string.Empty);
            }

            // The rest of the action info
			_system = node.GetValue<bool>("system", false);

			return true;
		}

        #endregion

        #region Public static object functions

        /// <summary>
        /// Called when a scripting item is being loaded from the settings.
        /// </summary>
        /// <param name="node">Settings Node that should have the location and the object stored in it</param>
        /// <returns>A ScriptingItem with everything loaded</returns>
        public static ScriptingItem LoadFromSettings(ISettingNode node)
        {
            // The id is read here to pick the descriptor, and read again by Load.
            string id = node.GetStringValue("id", string.Empty);
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            ScriptingItemDescriptor desc = ScriptingItemDescriptor.Get(id);
            if (desc == null)
            {
                return null;
            }

            // Returns null on any failure instead of a partly loaded item.
            ScriptingItem rv = desc.CreateItem();
            if (rv != null && rv.Load(node))
            {
                return rv;
            }

            return null;
        }

        #endregion

        #region Utility Functions

        /// <summary>
        /// Converts a timespan into a user-friendly string.
        /// </summary>
        /// <param name="ts">The TimeSpan to use as input.</param>
        /// <returns>The user-friendly string</returns>
        protected string FormatTimeSpan(TimeSpan ts)
        {
            // Builds a format string and fills in {0}/{1}/{2} at the end. Days are not included.
            // Example: 2h 5m 10s gives "2 hours 5 minutes and 10 seconds ", and 1h 0m 30s gives "1
            // hour and 30 seconds ". The result ends with a space, and a zero span gives an empty
            // string.
            StringBuilder sb = new StringBuilder();
            int count = 0;
            if (ts.Hours != 0)
            {
                if (ts.Hours > 1)
                {
                    sb.Append("{0} hours ");
                }
                else
                {
                    sb.Append("1 hour ");
                }
                ++count;
            }
            // "and" goes before minutes only when minutes are the last part, e.g. 2h 5m 0s gives
            // "2 hours and 5 minutes ".
            if (count > 0 && ts.Seconds == 0 && ts.Minutes != 0)
            {
                sb.Append("and ");
            }
            if (ts.Minutes != 0)
            {
                if (ts.Minutes > 1)
                {
                    sb.Append("{1} minutes ");
                }
                else
                {
                    sb.Append("1 minute ");
                }
                ++count;
            }
            // "and" goes before seconds whenever an hour or minute part came before it.
            if (count > 0 && ts.Seconds != 0)
            {
                sb.Append("and ");
            }
            if (ts.Seconds != 0)
            {
                if (ts.Seconds > 1)
                {
                    sb.Append("{2} seconds ");
                }
                else
                {
                    sb.Append("1 second ");
                }
                ++count;
            }
            // The singular forms are literal text, so only the plural parts take a value from the
            // arguments.
            string rv = string.Format(sb.ToString(), ts.Hours, ts.Minutes, ts.Seconds);
            return rv;
        }

        /// <summary>
        /// Converts an integer number of minutes into a user-friendly string.
        /// </summary>
        /// <param name="minutes">The number of minutes.</param>
        /// <returns>The user-friendly string.</returns>
        protected string FormatMinutes(int minutes)
        {
            // Example: 90 minutes gives "1 hour and 30 minutes ".
            TimeSpan ts = TimeSpan.FromMinutes(minutes);
            return FormatTimeSpan(ts);
        }
        #endregion
    }
}
