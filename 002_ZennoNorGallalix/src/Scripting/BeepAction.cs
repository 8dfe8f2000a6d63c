using System;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	public class BeepAction : Action
	{
		/// <summary>
		/// Empty constructor for internal use
		/// </summary>
		public BeepAction()
		{
		}

		/// <summary>
		/// Constructor that initalizes the object.  Is used in *derived classes.
		/// </summary>
		/// <param name="descriptor">The descriptor</param>
		/// <param name="source">The source object ID</param>
		public BeepAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
			: base(descriptor, source)
		{
		}

		/// <summary>
		/// Length of time in seconds the siren should beep for.  0 is forever.
		/// </summary>
		private int _duration;

		protected override bool OnLoad(ISettingNode node)
		{
			// A missing top-level value falls back to "duration" under the source
			// element. That defaults to 30 if the source element has no such value.
			_duration = node.GetValue("duration", int.MinValue);
			if (_duration == int.MinValue)
			{
				_duration = 0;
				ISettingNode sourceElement = node.GetFirstChild("source", false);
				if (sourceElement != null)
				{
					_duration = sourceElement.GetValue("duration", 30);
				}
			}
			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node)
		{
			// Always written at the top level, which is read first on load.
			node.SetValue("duration", _duration);
			return base.OnSave(node);
		}

		/// <summary>
		/// Gets or sets the duration in seconds the siren should beep for.  0 is forever.
		/// </summary>
		public int Duration
		{
			get { return _duration; }
			set { _duration = value; }
		}

		public override string DisplayName
		{
			// Built from the duration, so a name set through the base setter is not shown here.
			get { return string.Format("Beep for {0} seconds", _duration); }
		}

		public override Action Clone()
		{
			BeepAction rv = new BeepAction(Descriptor, SourceID);
			// The duration is copied on top of the base Clone fields.
			rv._duration = _duration;
			return rv;
		}
	}
}
