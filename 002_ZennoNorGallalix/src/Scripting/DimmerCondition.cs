using ZennoNor.Gallalix;
using ZennoNor.Settings;


namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Compares a dimmer's on level against OnLevel using Operator.
	/// </summary>
	public class DimmerCondition : Condition
	{
		#region Fields
		protected RelationalOperator 	_operator;
		protected GallalixOnLevel		_onLevel = GallalixOnLevel.MaximumOnLevel;
		#endregion
		
		#region Constructors
		/// <summary>
		/// Empty constructor. Exists only for the XmlSerializer.
		/// </summary>
		public DimmerCondition() { }
		/// <summary>
		/// Creates a instance of the <see cref="DimmerCondition"/> class.
		/// </summary>
		/// <param name="descriptor">The Insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="sourceID">The gateway and subnet thru which 
		/// the action will be executed.</param>
		public DimmerCondition(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID sourceID)
			: base(descriptor, sourceID) { }
		#endregion

		#region Overrides
		/// <summary>
		/// Inflates the <see cref="DimmerCondition"/> from the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to load information from.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnLoad(ISettingNode node) {
			// Missing keys fall back to EQ and the maximum on level, matching the field default
			// for the level.
			_operator = node.GetValue<RelationalOperator>("operator", RelationalOperator.EQ);
			// Stored as text and converted by GallalixOnLevel's explicit string cast; StringOnLevel
			// on save produces the text read back here.
			_onLevel = (GallalixOnLevel)node.GetStringValue("onLevel",
				GallalixOnLevel.MaximumOnLevel.StringOnLevel());
			return base.OnLoad(node);
		}
		/// <summary>
		/// Persists the <see cref="DimmerCondition"/> to the specified <see cref="ISettingNode"/>.
		/// </summary>
		/// <param name="node">The node to persist information to.</param>
		/// <returns>True if the method completed successfully, otherwise false.</returns>
		protected override bool OnSave(ISettingNode node) {
			node.SetValue<RelationalOperator>("operator", _operator);
			node.SetStringValue("onLevel", _onLevel.StringOnLevel());
			return base.OnSave(node);
		}
		/// <summary>
		/// Retrieves descriptive information about this condition.
		/// </summary>
		public override string DisplayName {
			get {
				return string.Format("On Level is {0} {1}",
					RelationalOperatorHelper.GetDescription(_operator),
					_onLevel.DisplayName);
			}
		}
		#endregion

		#region Properties
		public RelationalOperator Operator {
			get { return _operator; }
			set { _operator = value; }
		}
		public GallalixOnLevel OnLevel {
			get { return _onLevel; }
			set { _onLevel = value; }
		}
		#endregion

	}

	/// <summary>
	/// Helper class for interpreting <see cref="DimmerCondition"/> object instances.
	/// </summary>
	public static class OnLevelEvaluator {
		/// <summary>
		/// Evaluates a <see cref="DimmerCondition"/> object instance with the specified
		/// <see cref="GallalixOnLevel"/>.
		/// </summary>
		public static bool Evaluate(DimmerCondition condition, GallalixOnLevel currentLevel) {
			// A missing condition or level evaluates as not met rather than throwing.
			if (condition == null || currentLevel == null) return false;
			bool evalValue = false;

			// Operators without a case leave the result false.
			switch (condition.Operator) {
				case RelationalOperator.EQ:
					// Relies on GallalixOnLevel's == and relational operators for comparison by
					// level.
					evalValue = (currentLevel == condition.OnLevel);
					break;
				case RelationalOperator.GT:
					evalValue = (currentLevel > condition.OnLevel);
					break;
				case RelationalOperator.LT:
					evalValue = (currentLevel < condition.OnLevel);
					break;
				case RelationalOperator.GE:
					evalValue = (currentLevel >= condition.OnLevel);
					break;
				case RelationalOperator.LE:
					evalValue = (currentLevel <= condition.OnLevel);
					break;
				case RelationalOperator.NE:
					evalValue = (currentLevel != condition.OnLevel);
					break;
			}

			return evalValue;
		}

	}
}
