using System;
using ZennoNor.Gallalix;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
	/// <summary>
	/// Represents a change in the state of an Insteon scene.
	/// </summary>
	/// <remarks>
	/// Computers cannot change the state of an Insteon scene because the 
	/// state of a scene only determines how long to wait between 
	/// state changes. Thus for a computer, changing the state of an
	/// Insteon scene is equivalent to simply setting the length of time 
	/// to wait between state changes before the scene begins again. 
	/// 
	/// To compensate for this, the <see cref="TriggerSceneAction"/> class
	/// sends a broadcast command instead of actually setting the 
	/// state of the scene.
	/// </remarks>
	public class TriggerSceneAction : Action
	{
		#region Fields
		private uint				_sceneID;
		private GallalixAddress	_gatewayIID = GallalixAddress.InvalidAddress;
		private byte				_gatewayGroup;
		private bool				groupRequired;
		#endregion
		/// <summary>
		/// 0x11 is treated as on and 0x13 as off elsewhere in this class; any other value displays
		/// as "Turn On" and saves as "TurnOff".
		/// </summary>
		public byte TriggerCommand { get; set; }

		#region C'Tors
		/// <overloads>Creates a new instance of the <see cref="TriggerSceneAction"/> class.</overloads>
		/// <summary>
		/// Empty constructor. Exists only for the <see cref="XmlSerializer"/>.
		/// </summary>
		public TriggerSceneAction() {
			this.TriggerCommand = 0x11;
		}
		/// <summary>
		/// Creates a new instance of the <see cref="TriggerSceneAction"/> class.
		/// </summary>
		/// <param name="descriptor">The insteon scene whose state will be changed by 
		/// executing this action.</param>
		/// <param name="source">The gateway thru which to execute the action.</param>
		public TriggerSceneAction(ScriptingItemDescriptor descriptor, 
			ScriptingSourceID source)
			: base(descriptor, source) {
			this.TriggerCommand = 0x11;
		}

		#endregion
		#region Overrides
		public override string	DisplayName {
			get {
				// Only 0x13 reads as off; every other command value is shown as on.
				if (this.TriggerCommand == 0x13) return "Turn Off";
				return "Turn On";
			}
		}

		/// <summary>
		/// Scene data lives in a "source" child node; when it is absent the fields keep their
		/// current values and only the base class loads.
		/// </summary>
		protected override bool OnLoad(ISettingNode node) {
			ISettingNode subnode = node.GetFirstChild("source", false);
			if (subnode != null) {
				_sceneID = subnode.GetValue<uint>("sceneID", 0);
				_gatewayIID = GallalixAddress.FromString(subnode.GetStringValue("gateway",
					GallalixAddress.InvalidAddress.StringAddress()));
				// No default is passed here, unlike the neighbouring reads.
				_gatewayGroup = subnode.GetValue<byte>("gatewayGroup");
				groupRequired = subnode.GetValue<bool>("groupRequired", false);

				string command = subnode.GetStringValue("command", "TurnOn");

				// Exact, case-sensitive match: anything other than "TurnOn", including "turnon",
				// loads as the off command 0x13.
				if (command == "TurnOn")
					this.TriggerCommand = 0x11;
				else this.TriggerCommand = 0x13;
			}
			return base.OnLoad(node);
		}

		protected override bool OnSave(ISettingNode node) {
			// Passing true creates the "source" child when missing so the writes below always have
			// a node.
			ISettingNode subnode = node.GetFirstChild("source", true);
			subnode.SetValue<uint>("sceneID", _sceneID);
			subnode.SetStringValue("gateway", _gatewayIID.StringAddress());
			subnode.SetValue<byte>("gatewayGroup", _gatewayGroup);
			subnode.SetValue<bool>("groupRequired", groupRequired);

			// Only 0x11 saves as "TurnOn"; all other values save as "TurnOff" and reload as 0x13.
			if (this.TriggerCommand == 0x11)
				subnode.SetStringValue("command", "TurnOn");
			else  subnode.SetStringValue("command", "TurnOff");
			return base.OnSave(node);
		}

		#endregion
		#region Properties
		/// <summary>
		/// Returns the id of the scene to change
		/// </summary>
		public uint SceneID {
			get { return _sceneID; }
			set { _sceneID = value; }
		}
		/// <summary>
		/// Returns the address of the gateway thru which to change the 
		/// state of the scene.
		/// </summary>
		public GallalixAddress	GatewayID {
			get { return _gatewayIID; }
			set { _gatewayIID = value; }
		}
		/// <summary>
		/// Returns the id of the group associated with the gateway, or 0 if
		/// no group is associated with the gateway.
		/// </summary>
		/// <remarks>
		/// This is necessary to determine the min/max on levels for the 
		/// scene whose state is changing.
		/// </remarks>
		public byte				GatewayGroup {
			get { return _gatewayGroup; }
			set { _gatewayGroup = value; }
		}
		/// <summary>
		/// Returns whether broadcasting from this gateway/group combination
		/// is required to trigger the scene (remote scene trigger) or if
		/// set the scene state without specifying a group will cause the 
		/// action to work. (local scene trigger).
		/// </summary>
		public bool				GatewayGroupRequired {
			get { return groupRequired; }
			set { groupRequired = value; }
		}

		#endregion

		/// <summary>
		/// TriggerCommand is copied along with the scene fields.
		/// </summary>
		public override Action Clone() {
			TriggerSceneAction action = new TriggerSceneAction(this.Descriptor, this.SourceID);
			action._sceneID = this._sceneID;
			action._gatewayIID = this._gatewayIID;
			action._gatewayGroup = this._gatewayGroup;
			action.groupRequired = this.groupRequired;
			action.TriggerCommand = this.TriggerCommand;
			return action;
		}
	}
}
