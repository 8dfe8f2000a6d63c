/*
 * Keeps a process-wide registry of scripting item kinds. Each entry is keyed by a string id and
 * holds a display name, whether it is a trigger, condition or action, and the class to
 * instantiate. The static constructor fills the registry before any member is used; later
 * registrations may add ids but never replace one. Callers look a descriptor up by id and call
 * CreateItem, which builds the item by reflection. Descriptors compare equal by id alone.
 */
using System;
using System.Collections.Generic;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Scripting
{
	public sealed class ScriptingItemDescriptor : IEqualityComparer<ScriptingItemDescriptor>, IEquatable<ScriptingItemDescriptor>
	{
		/// <summary>
		/// Shared by all threads; every access locks on the dictionary object itself.
		/// </summary>
		private static Dictionary<string, ScriptingItemDescriptor> _descriptors;
		private ScriptingDescriptorType _type;
		/// <summary>
		/// Used only by CreateItem. Registration accepts any Type, and a type that is not a
		/// ScriptingItem surfaces there as a null item.
		/// </summary>
		private Type _createType;

		private string _displayName = string.Empty;
		private string _id = string.Empty;

		private ScriptingItemDescriptor(ScriptingDescriptorType type, string ID, string displayName, Type createType)
		{
			_displayName = displayName;
			_id = ID;
			_type = type;
			_createType = createType;
		}

		public string DisplayName
		{
			get { return _displayName; }
			// Settable on the shared instance, so a change shows for every user of that id.
			set { _displayName = value; }
		}

		public string ID
		{
			get { return _id; }
		}

		public ScriptingDescriptorType DescriptorType
		{
			get { return _type; }
		}

		public ScriptingItem CreateItem()
		{
			object obj;
			// Needs a public parameterless constructor on the create type; the result is null if
			// the new object is not a ScriptingItem.
			obj = Activator.CreateInstance(_createType);
			ScriptingItem item = obj as ScriptingItem;
			
		
			return item;
		}

		public ScriptingItem CreateItem(ScriptingSourceID id)
		{
			object obj;
			// The arguments must match a constructor of the create type that takes this descriptor
			// and the id, or Activator throws. As in the other overload, a result that is not a
			// ScriptingItem becomes null.
			obj = Activator.CreateInstance(_createType, new object[] { this, id });
			ScriptingItem item = obj as ScriptingItem;
		
			return item;
		}

		#region IEqualityComparer<ScriptingItemDescriptor> Members

		/// <summary>
		/// Compares ids only, ignoring display name, kind and create type; string == is an ordinal
		/// comparison.
		/// </summary>
		public bool Equals(ScriptingItemDescriptor x, ScriptingItemDescriptor y)
		{
			return x._id == y._id;
		}

		public int GetHashCode(ScriptingItemDescriptor obj)
		{
			// Hashes the id so the result agrees with Equals.
			return obj._id.GetHashCode();
		}

		#endregion

		#region IEquatable<ScriptingItemDescriptor> Members

		/// <summary>
		/// Applies the same id-only rule, with the current instance as one side.
		/// </summary>
		public bool Equals(ScriptingItemDescriptor other)
		{
			return other._id == this._id;
		}

		#endregion

		/// <summary>
		/// Runs once before the first use of the class, so Get and GetAllDescriptors never see an
		/// empty registry. Registration order does not affect lookup; it only decides which entry
		/// wins when an id repeats.
		/// </summary>
		static ScriptingItemDescriptor()
		{
			_descriptors = new Dictionary<string, ScriptingItemDescriptor>();

			// Triggers
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "OnPressed", "On Pressed", typeof(Trigger));
			// Many trigger ids share the plain Trigger class and differ only by id and display
			// name.
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "OnPressedTwice", "On Double-Tapped", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ManualOn", "Manual On", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "OffPressed", "Off Pressed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "OffPressedTwice", "Off Double-Tapped", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ManualOff", "Manual Off", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "AllOnPressed", "All On Pressed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "AllOffPressed", "All Off Pressed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "BrightPressed", "Bright Pressed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "DimPressed", "Dim Pressed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "TimerStart", "On", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "TimerStop", "Off", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "TimeOfDay", "Time of the Day", typeof(TimeOfTheDayTrigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "Sunset", "Sunset", typeof(SunsetTrigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "Sunrise", "Sunrise", typeof(SunriseTrigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "SensorTriggerOn", "Sensor closed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "SensorTriggerOff", "Sensor opened", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "DoorClosed", "Door closed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "DoorOpen", "Door opened", typeof(Trigger));

			// Thermostat trigger
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ModeAuto", "Mode Changed - Auto", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ModeCool", "Mode Changed - Cool", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ModeHeat", "Mode Changed - Heat", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ModeTimeOfDay", "Mode Changed - Time of Day", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "ModeOff", "Mode Changed - Off", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "CoolingOn", "Cooling Active", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "CoolingOff", "Cooling Inactive", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "HeatingOn", "Heating Active", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "HeatingOff", "Heating Inactive", typeof(Trigger));

			RegisterDescriptor(ScriptingDescriptorType.Trigger, "DehumidOn", "Dehumidification Active", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "DehumidOff", "Dehumidification Inactive", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "HumidOn", "Humidification Active", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "HumidOff", "Humidification Inactive", typeof(Trigger));

			RegisterDescriptor(ScriptingDescriptorType.Trigger, "FanAuto", "Fan Changed - Auto", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "FanOn", "Fan Changed - Always", typeof(Trigger));
			// FanOn is already registered on the line above, so RegisterDescriptor returns false
			// here and the first entry stays.
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "FanOn", "Fan Changed - Always", typeof(Trigger));

			RegisterDescriptor(ScriptingDescriptorType.Trigger, "TemperatureChanged", "Temperature Changed", typeof(Trigger));
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "HumidityChanged", "Humidity Changed", typeof(Trigger));
			
			// Thermostat actions
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatMode", "Change Thermostat Mode", typeof(SetTempLincMode));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatFan", "Change Fan Mode", typeof(SetTempLincFan));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatCoolPoint", "Change Cool Set Point", typeof(SetTempLincCoolPoint));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatHeatPoint", "Change Heat Set Point", typeof(SetTempLincHeatPoint));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatHumidLowPoint", "Change Low Humidity Set Point", typeof(SetTempLincHumidLowPoint));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatHumidHighPoint", "Change High Humidity Set Point", typeof(SetTempLincHumidHighPoint));
			RegisterDescriptor(ScriptingDescriptorType.Action, "ChangeThermostatZone", "Change Master", typeof(SetTempLincZone));

			// Thermostat conditions
			RegisterDescriptor(ScriptingDescriptorType.Condition, "ThermostatTemperatureCondition", "Temperature", typeof(ThermostatTemperatureCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "ThermostatHumidityCondition", "Humidity", typeof(ThermostatHumidityCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "ThermostatModeCondition", "Thermostat mode", typeof(ThermostatModeCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "ThermostatFanCondition", "Fan", typeof(ThermostatFanCondition));
			// Has its own id and class, separate from the Thermostat mode entry above.
			RegisterDescriptor(ScriptingDescriptorType.Condition, "ThermostatCondition", "Thermostat mode (legacy)", typeof(ThermostatCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "DayOfWeek", "Day of the week", typeof(DayOfWeekCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "TimeOfDayCondition", "Time range", typeof(TimeOfDayCondition));
			// LightOutside and DarkOutside share the plain Condition class and differ only by id.
			RegisterDescriptor(ScriptingDescriptorType.Condition, "LightOutside", "If it's Light outside", typeof(Condition));
            RegisterDescriptor(ScriptingDescriptorType.Condition, "DarkOutside", "If it's Dark outside", typeof(Condition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "DimmerCondition", "On Level", typeof(DimmerCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "RelayCondition", "Device", typeof(RelayCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "IOCondition", "Relay", typeof(IOCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "SensorCondition", "Sensor", typeof(SensorCondition));
			RegisterDescriptor(ScriptingDescriptorType.Condition, "FanCondition", "Fan speed", typeof(FanCondition));

			// Actions
			RegisterDescriptor(ScriptingDescriptorType.Action, "CloseDoor", "Close Door", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "TurnOn", "Turn On", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "TurnOff", "Turn Off", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "TurnOnFast", "Fast On", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "TurnOffFast", "Fast Off", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetOnLevel", "Set On Level", typeof(SetOnLevelAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "Brighten", "Brighten", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "Dim", "Dim", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "AllOff", "All Off", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "AllOn", "All On", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "Beep", "Beep", typeof(BeepAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetLocalOnLevel", "Set Local On Level", typeof(SetLocalOnLevelAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetRampRate", "Set Ramp Time to Full On", typeof(SetRampRateAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetLEDLevel", "Set LED Brightness", typeof(SetLEDLevelAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetLEDOnOff", "Set LED", typeof(SetLEDOnOffAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SetFanSpeed", "Set Fan Speed", typeof(SetFanSpeedAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "Wait", "Pause", typeof(PauseAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SystemMaintenance", "System Maintenance", typeof(Action));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SendX10", "Send X10", typeof(SendX10Action));
			// Registered as a trigger although it sits among the actions; the first argument, not
			// the position, sets the kind.
			RegisterDescriptor(ScriptingDescriptorType.Trigger, "OnX10", "On X10", typeof(OnX10Trigger));
			// Email and CameraEmail share EmailAlertAction under different ids and names.
			RegisterDescriptor(ScriptingDescriptorType.Action, "Email", "Email Alert", typeof(EmailAlertAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "CameraEmail", "Send Image", typeof(EmailAlertAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SendIR", "Send IR", typeof(SendIRAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SendGallalixMessage", "Gallalix Message", typeof(SendGallalixAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "SaveMeterDataToCSV", "Save iMeter Solo Data", typeof(SaveMeterDataAction));
			RegisterDescriptor(ScriptingDescriptorType.Action, "TriggerScene", "Trigger Scene", typeof(TriggerSceneAction));
		}

		/// <summary>
		/// Returns the registered descriptor, or null for an unknown id; a null id makes
		/// ContainsKey throw.
		/// </summary>
		public static ScriptingItemDescriptor Get(string id)
		{
			lock (_descriptors)
			{
				if (_descriptors.ContainsKey(id))
				{
					return _descriptors[id];
				}
			}

			return null;
		}

		/// <summary>
		/// Registers only if the id is new, then looks it up. If the id already exists, the
		/// existing descriptor comes back with its own display name, kind and type, and the
		/// arguments given here are ignored.
		/// </summary>
		public static ScriptingItemDescriptor Get(ScriptingDescriptorType type, string id, string displayName, Type createType)
		{
			RegisterDescriptor(type, id, displayName, createType);
			ScriptingItemDescriptor descriptor = null;
			descriptor = Get(id);
			return descriptor;
		}

		/// <summary>
		/// First registration wins: a known id returns false and leaves the entry as it was;
		/// otherwise a new descriptor is stored and true is returned. The check and the insert
		/// share one lock, so two threads registering the same id cannot both succeed.
		/// </summary>
		public static bool RegisterDescriptor(ScriptingDescriptorType type, string id, string displayName, Type createType)
		{
			ScriptingItemDescriptor item;
			lock (_descriptors)
			{
				if (_descriptors.ContainsKey(id))
				{
					return false;
				}
				item = new ScriptingItemDescriptor(type, id, displayName, createType);
				_descriptors[id] = item;
			}
			return true;
		}

		public static System.Collections.ObjectModel.ReadOnlyCollection<ScriptingItemDescriptor> GetAllDescriptors()
		{
			// Copies the values under the lock, so the caller gets a list that later registrations
			// do not change, though the descriptors inside are the shared instances. The order
			// follows Dictionary enumeration, which is not guaranteed to match registration order.
			List<ScriptingItemDescriptor> items = new List<ScriptingItemDescriptor>();

			lock (_descriptors)
			{
				foreach (ScriptingItemDescriptor item in _descriptors.Values)
				{
					items.Add(item);
				}
			}
			return items.AsReadOnly();
		}
	}
}
