using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public class ThermostatHumidityCondition : Condition
	{
		#region Fields
		/// <summary>
		/// 80 matches the load fallback, so a node without "humidity" yields the same value as a
		/// new instance.
		/// </summary>
		protected byte		humidity = 80;
		#endregion

		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public ThermostatHumidityCondition() { }
		/// <summary>
		/// Creates a instance of the <see cref="ThermostatHumidityCondition"/> class.
		/// </summary>
		/// <param name="descriptor">The Insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="sourceID">The gateway and subnet thru which 
		/// the action will be executed.</param>
		public ThermostatHumidityCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		#endregion

		#region Overrides
		/// <summary>
		/// Inflates the <see cref="ThermostatHumidityCondition"/> from the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to load information from.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnLoad(ISettingNode node) {
			humidity = node.GetValue<byte>("humidity", (byte)80);
			// compareOperator is inherited; a missing key becomes EQ.
			compareOperator = node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			return base.OnLoad(node);
		}
		/// <summary>
		/// Persists the <see cref="ThermostatHumidityCondition"/> to the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to persist information to.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnSave(ISettingNode node) {
			// Humidity and operator are both persisted, so a reload restores the full comparison.
			node.SetValue<byte>("humidity", humidity);
			node.SetValue<RelationalOperator>("operator", compareOperator);
			return base.OnSave(node);
		}
		/// <summary>
		/// Retrieves descriptive information about this condition.
		/// </summary>
		public override string DisplayName {
			get {
				// Humidity is shown as a percentage, e.g. "Humidity is " + operator text + " 45%".
				return string.Format("Humidity is {0} {1}%",
					RelationalOperatorHelper.GetDescription(compareOperator),
					humidity);
			}
		}
		#endregion

		#region Properties
		public byte Humidity {
			get { return humidity; }
			set { humidity = value; }
		}
		#endregion
	}
}
