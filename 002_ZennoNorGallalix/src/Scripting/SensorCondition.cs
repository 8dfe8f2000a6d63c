using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that determines whether or not the Sensor is Open or Closed
	/// Open is the default
	/// </summary>
	public class SensorCondition : IOCondition
	{
		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SensorCondition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="sourceID">The Source that owns this action</param>
		public SensorCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		
		
		/// <summary>
		/// Loading and saving come unchanged from IOCondition, so a sensor condition is stored
		/// exactly like a relay condition and only the wording differs.
		/// </summary>
		public override string DisplayName
		{
			get 
			{ 
				if(_state == IOState.Open)
					return "Sensor is Open"; 
				else
					return "Sensor is Closed";
			}
		}
		#endregion
	}
}
