using System;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public class SetTempLincHumidHighPoint: Action
	{
		#region Fields
		/// <summary>
		/// A new instance starts at 90, but a node without "highHumidPoint" loads as 30, so the two
		/// defaults differ.
		/// </summary>
		private byte	setPoint = 90;
		#endregion

		#region C'Tors
		/// <summary>
		/// Empty constructor. Exists only for the <see cref="XmlSerializer"/>.
		/// </summary>
		public SetTempLincHumidHighPoint() { }


		/// <summary>
		/// Creates a new instance of the <see cref="SetTempLincHumidHighPoint"/> class.
		/// </summary>
		/// <param name="descriptor">The insteon device whose state will be changed 
		/// by executing this action.</param>
		/// <param name="source">The gateway and subnet thru which the action will be
		/// executed.</param>
		public SetTempLincHumidHighPoint(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
			: base(descriptor, source)
		{ }
		#endregion
		#region Properties

		/// <summary>
		/// Returns/Sets the humidity level to turn the AC on.
		/// </summary>
		public byte		HighHumiditySetPoint
		{
			get { return setPoint; }
			set { setPoint = value; }
		}
		#endregion

		#region Overrides
		protected override bool OnLoad(ISettingNode node)
		{
			// Any byte is accepted as stored; no range check is made here.
			setPoint = node.GetValue<byte>("highHumidPoint", (byte)30);

			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<byte>("highHumidPoint", setPoint);

			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get
			{
				string s = string.Format("Change high humidity set point to: {0}",
					 setPoint);
				return s;
			}
		}

		/// <summary>
		/// Copies descriptor, source and the set point only.
		/// </summary>
		public override Action Clone()
		{
			SetTempLincHumidHighPoint clone = new SetTempLincHumidHighPoint(this.Descriptor, this.SourceID);
			clone.setPoint = this.setPoint;
			return clone;
		}
		#endregion
	}
}
