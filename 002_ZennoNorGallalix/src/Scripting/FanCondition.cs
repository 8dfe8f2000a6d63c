using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Compares a fan's speed against Speed using Operator.
	/// </summary>
	public class FanCondition : Condition
	{
		#region Fields
		protected RelationalOperator _operator;
		protected FanSpeed			_speed = FanSpeed.Medium;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public FanCondition() { }
		/// <summary>
		/// Creates a instance of the <see cref="FanCondition"/> class.
		/// </summary>
		/// <param name="descriptor">The Insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="sourceID">The gateway and subnet thru which 
		/// the action will be executed.</param>
		public FanCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		#endregion

		#region Overrides
		/// <summary>
		/// Inflates the <see cref="FanCondition"/> from the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to load information from.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnLoad(ISettingNode node) {
			// The operator keeps its current value when none was stored.
			_operator = node.GetValue<RelationalOperator>("operator", _operator);
			_speed = node.GetValue<FanSpeed>("speed", FanSpeed.Medium);
			return base.OnLoad(node);
		}
		/// <summary>
		/// Persists the <see cref="FanCondition"/> to the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to persist information to.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnSave(ISettingNode node) {
			// Both the operator and the speed are written.
			node.SetValue<RelationalOperator>("operator", _operator);
			node.SetValue<FanSpeed>("speed", _speed);
			return base.OnSave(node);
		}
		/// <summary>
		/// Retrieves descriptive information about this condition.
		/// </summary>
		public override string DisplayName {
			get {
				return string.Format("Fan is {0} {1}",
					RelationalOperatorHelper.GetDescription(_operator),
					 _speed);
			}
		}
		#endregion

		#region Properties
		public RelationalOperator Operator {
			get { return _operator; }
			set { _operator = value; }
		}
		public FanSpeed Speed {
			get { return _speed; }
			set { _speed = value; }
		}
		#endregion

	}
}
