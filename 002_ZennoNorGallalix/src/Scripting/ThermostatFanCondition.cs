using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that determines whether the Thermostat fan is always on or on auto
	/// Auto is the default mode
	/// </summary>
	public class ThermostatFanCondition : Condition
	{
		#region Members
		private TempLincFan fanMode;
		#endregion

		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ThermostatFanCondition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="sourceID">The Source that owns this action</param>
		public ThermostatFanCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		
		protected override bool OnLoad(ISettingNode node)
		{ 
			// A missing "fan" key falls back to Auto, the documented default mode.
			fanMode = node.GetValue<TempLincFan>("fan", TempLincFan.Auto);
			// The operator is persisted here because the base Condition does not store it. A
			// missing key defaults to equality.
			compareOperator = node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			return base.OnLoad(node);
		}
		
		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<TempLincFan>("fan", fanMode);
			node.SetValue<RelationalOperator>("operator", compareOperator);
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get 
			{
				// Only On is shown as "Always"; any other fan mode is shown as "Auto".
				return string.Format("Fan is {0} {1}", RelationalOperatorHelper.GetDescription(compareOperator), 
						fanMode == TempLincFan.On ? "Always" : "Auto"); 
			}
		}
		
		/// <summary>
		/// Fan Mode
		/// </summary>
		public TempLincFan FanMode
		{
			get { return fanMode; }
			set { fanMode = value; }
		}

		#endregion
	}
}
