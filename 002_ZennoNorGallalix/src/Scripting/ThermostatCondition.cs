using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public class ThermostatCondition : Condition
	{
		#region Fields
		protected RelationalOperator	_operator;
		/// <summary>
		/// Defaults match the load fallbacks: mode "Auto" and temperature "78".
		/// </summary>
		protected ThermostatMode		_thermostatMode = ThermostatMode.FromString("Auto");
		protected GallalixTemperature	_temperature = GallalixTemperature.FromTempString("78");
		#endregion
		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public ThermostatCondition() { }
		/// <summary>
		/// Creates a instance of the <see cref="ThermostatCondition"/> class.
		/// </summary>
		/// <param name="descriptor">The Insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="sourceID">The gateway and subnet thru which 
		/// the action will be executed.</param>
		public ThermostatCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		#endregion

		#region Overrides
		/// <summary>
		/// Inflates the <see cref="ThermostatCondition"/> from the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to load information from.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnLoad(ISettingNode node) {
			// A missing mode key falls back to "Auto"; parsing is left to
			// ThermostatMode.FromString.
			_thermostatMode = ThermostatMode.FromString(node.GetStringValue("thermostatMode", "Auto"));
			_operator		= node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			// Load uses FromString while the field default uses FromTempString; save writes
			// StringTemperature.
			_temperature	= GallalixTemperature.FromString(node.GetStringValue("temperature", "78"));

			return base.OnLoad(node);
		}
		/// <summary>
		/// Persists the <see cref="ThermostatCondition"/> to the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to persist information to.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnSave(ISettingNode node) {
			node.SetStringValue("thermostatMode", _thermostatMode.StringMode());
			node.SetValue<RelationalOperator>("operator", _operator);
			node.SetStringValue("temperature", _temperature.StringTemperature());
			return base.OnSave(node);
		}
		/// <summary>
		/// Retrieves descriptive information about this condition.
		/// </summary>
		public override string DisplayName {
			get {
				// The operator applies to the temperature only; the mode is shown as a fixed
				// requirement.
				return string.Format("Thermostat mode is {0} and actual temperature is {1} {2}",
					_thermostatMode.DisplayName,
					RelationalOperatorHelper.GetDescription(_operator),
					_temperature.DisplayName);
			}
		}
		#endregion

		#region Properties
		public ThermostatMode Mode {
			get { return _thermostatMode; }
			set { _thermostatMode = value; }
		}
		public GallalixTemperature Temperature {
			get { return _temperature; }
			set { _temperature = value; }
		}
		public RelationalOperator Operator {
			get { return _operator; }
			set { _operator = value; }
		}
		#endregion
	}
}
