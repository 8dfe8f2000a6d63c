using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// A Condition that must be satisified to execute a Block
	/// </summary>
	public class Condition : ScriptingItem
	{
		#region Members
		/// <summary>
		/// Condition neither loads nor saves this. Subclasses that need it must store it themselves
		/// under "operator", or it stays at the enum's default after a reload.
		/// </summary>
		protected RelationalOperator compareOperator;
		#endregion

		#region Constructor & Properties
		/// <summary>
		/// Default Constructor
		/// </summary>
		public Condition() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="source">The Source that owns this action</param>
		public Condition(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
							: base(descriptor, source) { }
				
		public RelationalOperator CompareOperator
		{
			get { return compareOperator; }
			set { compareOperator = value; }
		}
		#endregion
	}
}
