using System;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{

	/// <summary>
	/// Represents a change of system (heat/cool/auto/off) in a TempLinc.
	/// </summary>
	public class SetTempLincMode : Action
	{

		#region Fields
		/// <summary>
		/// Starts as Auto; a loaded node overwrites this, and any unrecognized stored text becomes
		/// Unknown rather than Auto.
		/// </summary>
		private TempLincMode sysMode = TempLincMode.Auto;
		#endregion

		#region C'Tors
		/// <overloads>Creates a new instance of the <see cref="SetTempLincMode"/> class.</overloads>
		/// <summary>
		/// Empty constructor. Exists only for the <see cref="XmlSerializer"/>.
		/// </summary>
		public SetTempLincMode() { }

		/// <summary>
		/// Creates a new instance of the <see cref="SetTempLincMode"/> class. 
		/// </summary>
		/// <param name="descriptor">Describes the insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="source">Describes the gateway and subnet thru which 
		/// to action will be executed.</param>
		public SetTempLincMode(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
			: base(descriptor, source) { }
		#endregion

		#region Properties
		/// <summary>
		/// Returns/Sets the mode of system that should be targeted.
		/// </summary>
		public TempLincMode TargetMode
		{
			get { return sysMode; }
			set { sysMode = value; }
		}
		#endregion

		#region Overrides
		protected override bool OnLoad(ISettingNode node)
		{
			// A missing "systemMode" key reads as empty, which matches no name below and so loads
			// as Unknown.
			string modeString = node.GetStringValue("systemMode", string.Empty);
			// Names are matched ignoring case, so "heat" and "HEAT" both load as Heat; save writes
			// the enum name, which these checks read back.
			if (modeString.Equals("Off", StringComparison.InvariantCultureIgnoreCase))
				sysMode = TempLincMode.Off;
			else if (modeString.Equals("Auto", StringComparison.InvariantCultureIgnoreCase))
				sysMode = TempLincMode.Auto;
			else if (modeString.Equals("Cool", StringComparison.InvariantCultureIgnoreCase))
				sysMode = TempLincMode.Cool;
			else if (modeString.Equals("Heat", StringComparison.InvariantCultureIgnoreCase))
				sysMode = TempLincMode.Heat;
			else if (modeString.Equals("TimeOfDay", StringComparison.InvariantCultureIgnoreCase))
				sysMode = TempLincMode.TimeOfDay;
			else sysMode = TempLincMode.Unknown;

			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			// Saved as the enum's name so the case-insensitive comparisons in OnLoad can restore
			// it.
			node.SetStringValue("systemMode", sysMode.ToString());

			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get
			{
				string s = string.Format("Change thermostat to: {0}",
					  sysMode.ToString());
				return s;
			}
		}

		/// <summary>
		/// Copies the descriptor, source and target mode; no other state is carried over.
		/// </summary>
		public override Action Clone()
		{
			SetTempLincMode clone = new SetTempLincMode(this.Descriptor, this.SourceID);
			clone.sysMode = this.sysMode;
			return clone;
		}
		#endregion

	}
}
