using System;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public class SetTempLincHumidLowPoint: Action
	{
		#region Fields
		/// <summary>
		/// Same value as the load default below, so new and loaded-without-key instances agree.
		/// </summary>
		private byte	setPoint = 30;
		#endregion

		#region C'Tors
		/// <summary>
		/// Empty constructor. Exists only for the <see cref="XmlSerializer"/>.
		/// </summary>
		public SetTempLincHumidLowPoint() { }
		

		/// <summary>
		/// Creates a new instance of the <see cref="SetTempLincHumidLowPoint"/> class.
		/// </summary>
		/// <param name="descriptor">The insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="source">The gateway and subnet thru which the action will be
		/// executed.</param>
		public SetTempLincHumidLowPoint(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
			: base(descriptor, source)
		{ }
		#endregion
		#region Properties

		/// <summary>
		/// Returns/Sets the low humidity set point.
		/// </summary>
		public byte		LowHumiditySetPoint
		{
			get { return setPoint; }
			set { setPoint = value; }
		}
		#endregion

		#region Overrides
		protected override bool OnLoad(ISettingNode node)
		{
			// Any byte from 0 to 255 is accepted; nothing here keeps it below the high set point.
			setPoint = node.GetValue<byte>("lowHumidPoint", (byte)30);

			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<byte>("lowHumidPoint", setPoint);

			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get
			{
				string s = string.Format("Change low humidity set point to: {0}",
				  setPoint);
				return s;
			}
		}

		/// <summary>
		/// Copies descriptor, source and the set point only.
		/// </summary>
		public override Action Clone()
		{
			SetTempLincHumidLowPoint clone = new SetTempLincHumidLowPoint(this.Descriptor, this.SourceID);
			clone.setPoint = this.setPoint;
			return clone;
		}
		#endregion
	}
}
