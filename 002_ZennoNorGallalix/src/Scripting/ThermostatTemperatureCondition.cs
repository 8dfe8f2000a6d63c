using System;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that determines the Thermostats Temperature
	/// </summary>
	public class ThermostatTemperatureCondition : Condition
	{
		#region Members
		/// <summary>
		/// This flag is not part of the saved settings and only changes how DisplayName shows the
		/// temperature.
		/// </summary>
		private bool isCelsius;
		/// <summary>
		/// Being a byte, the stored temperature is limited to 0–255.
		/// </summary>
		private byte temperature;
		#endregion

		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public ThermostatTemperatureCondition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="sourceID">The Source that owns this action</param>
		public ThermostatTemperatureCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		
		protected override bool OnLoad(ISettingNode node)
		{ 
			// A missing key defaults to 80. The stored value is never converted; only DisplayName
			// runs it through Converter.ToCelsius.
			temperature = node.GetValue<byte>("temperature", (byte)80);
			// The operator is saved alongside the temperature because the base Condition does not
			// persist it. A missing key defaults to equality.
			compareOperator = node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			return base.OnLoad(node);
		}
		
		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<byte>("temperature", temperature);
			node.SetValue<RelationalOperator>("operator", compareOperator);
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get 
			{ 
				// The conversion affects only the text. Temperature and the saved value keep the
				// unconverted number, so setting this flag never changes what is stored.
				if (DeviceInCelsius)
					return string.Format("Temperature is {0} {1}", 
					                     RelationalOperatorHelper.GetDescription(compareOperator), Converter.ToCelsius(temperature));
				else
					return string.Format("Temperature is {0} {1}", 
					                     RelationalOperatorHelper.GetDescription(compareOperator), temperature);
			}
		}
		
		#region Temperature
		/// <summary>
		/// Temperature
		/// </summary>
		public byte Temperature
		{
			get { return temperature; }
			set { temperature = value; }
		}
		#endregion
		#region Device In Celsius
		/// <summary>
		/// Temperature Format
		/// </summary>		
		public bool DeviceInCelsius
		{
			get { return isCelsius; }
			set { isCelsius = value; }
		}
		#endregion
		#endregion
	}
}
