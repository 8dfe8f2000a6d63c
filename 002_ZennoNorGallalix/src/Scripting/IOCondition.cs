using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that determines whether or not the Relay is Open or Closed
	/// Open is the default
	/// </summary>
	public class IOCondition : Condition
	{
		#region Members
		/// <summary>
		/// This is protected so SensorCondition can reuse the same storage and "status" key and
		/// change only the wording.
		/// </summary>
		protected IOState _state;
		#endregion

		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public IOCondition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="sourceID">The Source that owns this action</param>
		public IOCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		
		protected override bool OnLoad(ISettingNode node)
		{ 
			// A missing "status" key falls back to Open, the documented default.
			_state = node.GetValue<IOState>("status", IOState.Open);
			return base.OnLoad(node);
		}
		
		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<IOState>("status", _state);
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get 
			{ 
				// Any state other than Open is shown as Closed.
				if(_state == IOState.Open)
					return "Relay is Open"; 
				else
					return "Relay is Closed";
			}
		}
		
		/// <summary>
		/// Status
		/// </summary>
		public IOState State
		{
			get { return _state; }
			set { _state = value; }
		}
		#endregion
	}
}
