using System.Xml.Serialization;
using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Compares a thermostat's TempLincMode against Mode using the inherited compareOperator.
	/// </summary>
	public class ThermostatModeCondition : Condition
	{
		#region Fields
		protected TempLincMode thermostatMode = TempLincMode.Auto;
		#endregion

		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the <see cref="XmlSerializer"/>.
		/// </summary>
		public ThermostatModeCondition() { }
		/// <summary>
		/// Creates a instance of the <see cref="ThermostatModeCondition"/> class.
		/// </summary>
		/// <param name="descriptor">The Insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="sourceID">The gateway and subnet thru which 
		/// the action will be executed.</param>
		public ThermostatModeCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		#endregion

		#region Overrides
		/// <summary>
		/// Inflates the <see cref="ThermostatModeCondition"/> from the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to load information from.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnLoad(ISettingNode node) {
			// Read as the enum itself, unlike SetTempLincMode which stores and parses the name by
			// hand; a missing key becomes Auto.
			thermostatMode = node.GetValue<TempLincMode>("thermostatMode", TempLincMode.Auto);
			compareOperator = node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			return base.OnLoad(node);
		}
		/// <summary>
		/// Persists the <see cref="ThermostatModeCondition"/> to the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to persist information to.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnSave(ISettingNode node) {
			node.SetValue<TempLincMode>("thermostatMode", thermostatMode);
			// Operator is saved together with the mode so a reload restores the same comparison.
			node.SetValue<RelationalOperator>("operator", compareOperator);
			return base.OnSave(node);
		}
		/// <summary>
		/// Retrieves descriptive information about this condition.
		/// </summary>
		public override string DisplayName {
			get {
				return string.Format("Thermostat mode is {0} {1}",
					RelationalOperatorHelper.GetDescription(compareOperator),
					thermostatMode.ToString());
			}
		}
		#endregion

		#region Properties
		public TempLincMode Mode {
			get { return thermostatMode; }
			set { thermostatMode = value; }
		}
		#endregion
	}

}
