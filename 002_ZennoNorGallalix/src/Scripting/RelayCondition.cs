using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that determines whether or not the Relay is on or off
	/// </summary>
	public class RelayCondition : DimmerCondition
	{
		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RelayCondition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="sourceID">The Source that owns this action</param>
		public RelayCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		
		public override string DisplayName
		{
			get
			{
				// Only the equality operator gets a description. Every other operator value is
				// shown as an invalid condition rather than throwing.
				switch(_operator) 
				{
					case RelationalOperator.EQ:
						return string.Format("Device is {0}", _onLevel.DisplayName);
					default:
						return "Invalid condition";
				}
			}
		}
		#endregion
	}
}
