using System;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Scripting action object that can change the fan mode of a Temp Linc thermostat
	/// </summary>
	public class SetTempLincFan : Action
	{
		#region constructors
		/// <summary>
		/// Default constructor for this scripting object. Should only be called by scripting initializing
		/// </summary>
		public SetTempLincFan()
		{
		}

		/// <summary>
		/// Constructor that initalizes the object.  Is used in *derived classes.
		/// </summary>
		/// <param name="descriptor">The descriptor for this scripting object instance</param>
		/// <param name="source">The source ID for this scripting instance</param>
		public SetTempLincFan(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
			: base(descriptor, source)
		{
		}
		#endregion

		#region properties
		/// <summary>
		/// Determines what mode we're in
		/// </summary>
		private TempLincFan fanMode;

		/// <summary>
		/// Gets the current operating mode of this scripting action
		/// </summary>
		public TempLincFan TargetMode
		{
			// A new instance starts as Auto, because the field defaults to 0, not to Unknown.
			get { return fanMode; }
			set { fanMode = value; }
		}

		/// <summary>
		/// Loads serialized data about fan mode
		/// </summary>
		/// <param name="node">The Setting node to load from</param>
		/// <returns>true if successful</returns>
		protected override bool OnLoad(ISettingNode node)
		{
			string loadData = node.GetStringValue("fanMode", string.Empty);
			// Matching ignores case. An empty, missing or unrecognised value becomes Unknown.
			if (loadData.Equals("Auto", StringComparison.InvariantCultureIgnoreCase))
			{
				fanMode = TempLincFan.Auto;
			}
			else if (loadData.Equals("On", StringComparison.InvariantCultureIgnoreCase))
			{
				fanMode = TempLincFan.On;
			}
			else
			{
				fanMode = TempLincFan.Unknown;
			}

			return base.OnLoad(node);
		}

		/// <summary>
		/// Saves the details about this scripting object
		/// </summary>
		/// <param name="node">The Setting node to save details to</param>
		/// <returns>true if successful</returns>
		protected override bool OnSave(ISettingNode node)
		{
			// Saved as the enum name ("Auto", "On" or "Unknown"), which OnLoad reads back.
			// "Unknown" goes through the else branch.
			node.SetStringValue("fanMode", this.fanMode.ToString());
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get
			{
				// Every mode other than Auto, including Unknown, is shown as "Always".
				string rv = string.Format("Change fan to: {0}", (this.fanMode == TempLincFan.Auto ? "Auto" : "Always"));
				return rv;
			}
		}

		public override Action Clone()
		{
			SetTempLincFan rv = new SetTempLincFan(Descriptor, SourceID);
			// The fan mode is copied on top of the base Clone fields.
			rv.fanMode = fanMode;
			return rv;
		}
		#endregion properties
	}
}
