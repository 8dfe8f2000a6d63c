using System;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Changes which zone the thermostat uses as master
	/// </summary>
	public class SetTempLincZone : Action
	{
		private byte zone;
	
		/// <summary>
		/// Default Constructor
		/// </summary>
		public SetTempLincZone() { }

		/// <summary>
		/// ScriptingItem Constructor
		/// </summary>
		/// <param name="descriptor">The descriptor that refers to this item</param>
		/// <param name="source">The Source that owns this action</param>
		public SetTempLincZone(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
							: base(descriptor, source) { }

		public byte ZoneNumber 
		{ 
			get { return zone; } 
			set { zone = value; }
		}
		
		protected override bool OnLoad(ISettingNode node)
		{ 			
			// A missing "zone" key loads as 30. Since DisplayName names only 1 and 2, this default
			// shows as "Self".
			zone = node.GetValue<byte>("zone", (byte)30);
			return base.OnLoad(node);
		}
		
		protected override bool OnSave(ISettingNode node)
		{
			node.SetValue<byte>("zone", zone);
			return base.OnSave(node);
		}

		public override string DisplayName
		{
			get
			{
				// Only 1 and 2 name a zone; any other byte value, 0 and 30 included, is shown as
				// Self.
				if (zone == 1)
					return "Change Master to: Zone 1";
				else if(zone == 2)
					return "Change Master to: Zone 2";
				else
					return "Change Master to: Self";
			}
		}

		public override Action Clone()
		{
			// The clone keeps the same descriptor and source ID and copies the zone value.
			SetTempLincZone action = new SetTempLincZone(Descriptor, SourceID);
			action.zone = zone;

			return action;
		}
	}
}
