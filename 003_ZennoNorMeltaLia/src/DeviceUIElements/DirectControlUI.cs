/*
 * A WinForms user control that turns button clicks into scripting actions on a device's first
 * channel or on a supplied scripting node, and shows only the controls whose descriptor that node
 * reports as supported. Init tags each control with a descriptor. Setting Channel or
 * ScriptingNode, or calling SetGatewayChannel, stores the node and calls UpdateUI. Each click
 * first raises its public event. Then, if AutoRespond is true and a node is set, it builds an
 * action from the control's descriptor and starts it, and finally requests a high-priority status
 * refresh from the channel's device. The beep button toggles between Start and Stop and follows
 * the device's IsBeeping through status events marshalled to the UI thread.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;


namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class DirectControlUI : DeviceControlBase
	{
		/// <summary>Occurs when the Set button is clicked.</summary>
		public event EventHandler SetLevelClicked;
		/// <summary>Occurs when the Turn On button is clicked.</summary>
		public event EventHandler TurnOnClicked;
		/// <summary>Occurs when the Turn Off button is clicked.</summary>
		public event EventHandler TurnOffClicked;
		/// <summary>Occurs when the Fast On button is clicked.</summary>
		public event EventHandler FastOnClicked;
		/// <summary>Occurs when the Fast Off button is clicked.</summary>
		public event EventHandler FastOffClicked;
		/// <summary>Occurs when the Dim button is clicked.</summary>
		public event EventHandler DimClicked;
		/// <summary>Occurs when the Brighten button is clicked.</summary>
		public event EventHandler BrightenClicked;
		/// <summary>Occurs when the Scene On button is clicked.</summary>
		public event EventHandler SceneOnClicked;
		/// <summary>Occurs when the Scene Off button is clicked.</summary>
		public event EventHandler SceneOffClicked;
		/// <summary>Occurs when the All Devices On button is clicked.</summary>
		public event EventHandler AllDevicesOnClicked;
		/// <summary>Occurs when the All Devices Off button is clicked.</summary>
		public event EventHandler AllDevicesOffClicked;
		/// <summary>Occurs when the Beep button is clicked.</summary>
		public event EventHandler BeepClicked;
		

		/// <summary>
		/// Kept so that a Stop click can cancel the beep started by the previous Start click; every
		/// beep click with a node set replaces it.
		/// </summary>
		private BeepAction _lastBeepAction;
		bool _autoRespond = true;

		/// <summary>
		/// Channel whose device is asked for a status refresh after each click; it is also the
		/// scripting node when it implements IScriptingNode.
		/// </summary>
		private IGallalixChannel _channel;
		/// <summary>
		/// Non-null only after SetGatewayChannel; UpdateUI shows the All Devices buttons only when
		/// it is set, and assigning Channel or ScriptingNode clears it.
		/// </summary>
		private IScriptingNode _gatewayScriptingNode;
		/// <summary>
		/// Node that actions are sent to; its supported descriptors decide which controls UpdateUI
		/// shows.
		/// </summary>
		private IScriptingNode _sNode;

		public DirectControlUI()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because it assigns Tags to the controls created
			// there.
			Init();
		}

		protected override void OnDeviceChanging()
		{
			// Unsubscribed before the base call, so the outgoing device's status events stop
			// updating this control.
			if (_insteonDevice != null)
				_insteonDevice.DeviceStatusChanged -= device_DeviceStatusChanged;
			base.OnDeviceChanging();
		}

		protected override void OnDeviceChanged()
		{
			base.OnDeviceChanged();
			if (_insteonDevice != null)
			{
				// Only the first channel is used; a device with no channels leaves no node, which
				// hides the button table.
				IGallalixChannel[] channels = _insteonDevice.GetChannels();
				if( channels.Length > 0 )
					Channel = channels[0];
				else
					Channel = null;

				// ResetBeepButton reads its state from the sender argument, so IsBeeping is passed
				// there boxed.
				ResetBeepButton(_insteonDevice.IsBeeping, EventArgs.Empty);
				_insteonDevice.DeviceStatusChanged += device_DeviceStatusChanged;
			}
			else
				Channel = null;
		}

		void device_DeviceStatusChanged(object sender, EventArgs e)
		{
			// Status events can arrive on another thread; BeginInvoke reposts the handler to the
			// UI thread without blocking the raiser.
			if (InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(device_DeviceStatusChanged), sender, e);
			}
			else
			{
				if (_insteonDevice != null)
				{
					_btnBeep.Text = _insteonDevice.IsBeeping ? "Stop" : "Start";
				}
			}
		}

		private void Init()
		{
			// UpdateUI compares these Tags with the node's descriptors using ==. Controls that
			// share a name, such as the level selector and Set, or the four beep controls, are
			// shown or hidden together.
			_btnTurnOn.Tag = ScriptingItemDescriptor.Get("TurnOn"); 
			_btnTurnOff.Tag = ScriptingItemDescriptor.Get("TurnOff"); 
			_btnFastOn.Tag = ScriptingItemDescriptor.Get("TurnOnFast"); 
			_btnFastOff.Tag = ScriptingItemDescriptor.Get("TurnOffFast"); 
			_btnBrighten.Tag = ScriptingItemDescriptor.Get("Brighten"); 
			_btnDim.Tag = ScriptingItemDescriptor.Get("Dim"); 
			_onLevel.Tag = ScriptingItemDescriptor.Get("SetOnLevel"); 
			_btnSetLevel.Tag = ScriptingItemDescriptor.Get("SetOnLevel");
			_btnSceneOn.Tag = ScriptingItemDescriptor.Get("TriggerSceneOn");
			_btnSceneOff.Tag = ScriptingItemDescriptor.Get("TriggerSceneOff");
			_btnAllDevOn.Tag = ScriptingItemDescriptor.Get("AllOn");
			_btnAllDevOff.Tag = ScriptingItemDescriptor.Get("AllOff");
			lblBeep.Tag = ScriptingItemDescriptor.Get("Beep");
			pnlSeconds.Tag = ScriptingItemDescriptor.Get("Beep");
			numSeconds.Tag = ScriptingItemDescriptor.Get("Beep");
			lblSeconds.Tag = ScriptingItemDescriptor.Get("Beep");
			_btnBeep.Tag = ScriptingItemDescriptor.Get("Beep");
		}

		public IGallalixChannel Channel
		{
			get { return _channel; }
			set
			{
				// Clearing the gateway node means a plain channel assignment hides the All Devices
				// buttons.
				_gatewayScriptingNode = null;
				SetChannel(value);
			}
		}

		public IScriptingNode ScriptingNode
		{
			get { return _sNode; }
			set 
			{
				_gatewayScriptingNode = null;
				SetScriptingNode(value); 
			}
		}

		/// <summary>
		/// sender must be a boxed bool rather than the event source; any other type makes the cast
		/// throw.
		/// </summary>
		public void ResetBeepButton(Object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(ResetBeepButton), sender, e);
			}
			else
			{
				bool isBeeping = (bool)sender;
				_btnBeep.Text = isBeeping ? "Stop" : "Start";
			}
		}

		public void SetGatewayChannel(IGallalixChannel channel, IScriptingNode gatewayScriptingNode)
		{
			// Stored before SetChannel so that the UpdateUI it triggers already sees the gateway
			// node.
			_gatewayScriptingNode = gatewayScriptingNode;
			SetChannel(channel);
		}

		private void SetChannel(IGallalixChannel channel)
		{
			if (InvokeRequired)
			{
				// Invoke blocks until the UI thread has run SetChannel, so both fields are set
				// when the caller continues; the return prevents a second run on this thread.
				Invoke(new SetChannelDelegate(SetChannel), channel);
				return;
			}
			_channel = channel;
			// A channel that is not a scripting node gives null here, which hides the whole button
			// table.
			SetScriptingNode(_channel as IScriptingNode);
		}

		private void SetScriptingNode(IScriptingNode node)
		{
			_sNode = node;
			UpdateUI();
		}

		/// <summary>
		/// Update which buttons are available
		/// </summary>
		private void UpdateUI()
		{
			if (DesignMode)
				return;
			SuspendLayout();
			if (_sNode == null)
			{
				_tblButtons.Visible = false;
			}
			else
			{
				ScriptingItemDescriptor[] descriptors = _sNode.GetSupportedScriptingDescriptors();
				// Every child is hidden first and then re-shown per descriptor. numSeconds and
				// lblSeconds sit inside pnlSeconds, so only the panel's visibility is toggled
				// here.
				foreach (Control ctl in _tblButtons.Controls)
				{
					ctl.Visible = false;
				}
				if (descriptors != null)
				{
					foreach (ScriptingItemDescriptor sDescriptor in descriptors)
					{
						foreach (Control ctl in _tblButtons.Controls)
						{
							if (ctl.Tag == sDescriptor)
							{
								ctl.Visible = true;
							}
						}
					}
				}
				// Overrides the descriptor match: both All Devices buttons appear exactly when a
				// gateway node is set.
				_btnAllDevOff.Visible = _gatewayScriptingNode != null;
				_btnAllDevOn.Visible = _btnAllDevOff.Visible;
				_tblButtons.Visible = true;
			}
			ResumeLayout(true);
		}

		/// <summary>
		/// If set true (the default), send command to device when a button is clicked.  Set to false to take direct control of the buttons.
		/// </summary>
		public bool AutoRespond
		{
			get { return _autoRespond; }
			set { _autoRespond = value; }
		}

		private void _btnSetLevel_Click(object sender, EventArgs e)
		{
			// Raised whether or not AutoRespond is set, and before any action is sent.
			if( SetLevelClicked != null )
				SetLevelClicked(this, EventArgs.Empty);
			if (_autoRespond && _sNode != null)
			{
				ScriptingItemDescriptor descriptor = _btnSetLevel.Tag as ScriptingItemDescriptor;
				SetOnLevelAction onAction = descriptor.CreateItem(_sNode.SourceID) as SetOnLevelAction;
				// The level is read from the selector at click time.
				onAction.Level = _onLevel.SelectedLevel;
				_sNode.BeginPerformAction(onAction, null);
			}
			if (_channel != null)
			{
				// Blocks the UI thread for 250 ms and then queues a high-priority status refresh.
				// This also runs when AutoRespond is false or no node is set.
				System.Threading.Thread.Sleep(250);
				_channel.Device.UpdateDeviceStatus(TaskPriority.High);
			}
		}

		private void btnClick(object sender, EventArgs e)
		{
			if (_autoRespond && _sNode != null)
			{
				Control ctl = sender as Control;
				if (ctl != null)
				{
					// Senders without a descriptor Tag, or whose descriptor does not create an
					// Action, send nothing.
					ScriptingItemDescriptor descriptor = ctl.Tag as ScriptingItemDescriptor;
					if (descriptor != null)
					{
						ZennoNor.Gallalix.Scripting.Action action = descriptor.CreateItem(_sNode.SourceID) as ZennoNor.Gallalix.Scripting.Action;
						if (action != null)
							_sNode.BeginPerformAction(action, null);
					}
				}
			}
			if (_channel != null)
			{
				System.Threading.Thread.Sleep(250);
				_channel.Device.UpdateDeviceStatus(TaskPriority.High);
			}
		}

		private void _btnTurnOn_Click(object sender, EventArgs e)
		{
			// Like each handler below, raises its own event first and then leaves the shared
			// sending and refresh steps to btnClick.
			if (TurnOnClicked != null)
				TurnOnClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnTurnOff_Click(object sender, EventArgs e)
		{
			if (TurnOffClicked != null)
				TurnOffClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnFastOn_Click(object sender, EventArgs e)
		{
			if (FastOnClicked != null)
				FastOnClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnFastOff_Click(object sender, EventArgs e)
		{
			if (FastOffClicked != null)
				FastOffClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnDim_Click(object sender, EventArgs e)
		{
			if (DimClicked != null)
				DimClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnBrighten_Click(object sender, EventArgs e)
		{
			if (BrightenClicked != null)
				BrightenClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnSceneOn_Click(object sender, EventArgs e)
		{
			if (SceneOnClicked != null)
				SceneOnClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnSceneOff_Click(object sender, EventArgs e)
		{
			if (SceneOffClicked != null)
				SceneOffClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnAllDevOn_Click(object sender, EventArgs e)
		{
			if (AllDevicesOnClicked != null)
				AllDevicesOnClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnAllDevOff_Click(object sender, EventArgs e)
		{
			if (AllDevicesOffClicked != null)
				AllDevicesOffClicked(this, EventArgs.Empty);
			btnClick(sender, e);
		}

		private void _btnBeep_Click(object sender, EventArgs e)
		{
			if (BeepClicked != null)
				BeepClicked(this, EventArgs.Empty);
			int seconds = 0;
			// The toggle state is the button text, which status events and ResetBeepButton also
			// rewrite.
			if (_btnBeep.Text == "Start")
			{
				// Example: Start with 5 entered sends Duration 5 and switches the text to Stop;
				// the next click cancels that action and sends a new one with Duration 0.
				seconds = numSeconds.IntValue;
				_btnBeep.Text = "Stop";
			}
			else
			{
				if (_lastBeepAction != null)
					_lastBeepAction.Cancel();
				_btnBeep.Text = "Start";
			}

			// The text has already toggled even when no node is set, so no action is sent in that
			// case.
			if (_sNode != null)
			{
				ScriptingItemDescriptor descriptor = _btnBeep.Tag as ScriptingItemDescriptor;
				BeepAction beepAction = descriptor.CreateItem(_sNode.SourceID) as BeepAction;
				beepAction.Duration = seconds;
				_lastBeepAction = beepAction;

				_sNode.BeginPerformAction(beepAction, null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the device subscription is removed in
			// OnDeviceChanging.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_tblButtons = new System.Windows.Forms.TableLayoutPanel();
			_btnTurnOn = new System.Windows.Forms.Button();
			lblBeep = new System.Windows.Forms.Label();
			_btnTurnOff = new System.Windows.Forms.Button();
			_btnBeep = new System.Windows.Forms.Button();
			_btnFastOn = new System.Windows.Forms.Button();
			_btnFastOff = new System.Windows.Forms.Button();
			_btnSceneOn = new System.Windows.Forms.Button();
			_btnSceneOff = new System.Windows.Forms.Button();
			_btnDim = new System.Windows.Forms.Button();
			_btnBrighten = new System.Windows.Forms.Button();
			_btnSetLevel = new System.Windows.Forms.Button();
			_onLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
			_btnAllDevOn = new System.Windows.Forms.Button();
			_btnAllDevOff = new System.Windows.Forms.Button();
			pnlSeconds = new System.Windows.Forms.Panel();
			numSeconds = new ZennoNor.MeltaLia.General.NumericTextBox();
			lblSeconds = new System.Windows.Forms.Label();
			_tblButtons.SuspendLayout();
			pnlSeconds.SuspendLayout();
			SuspendLayout();
			// 
			// _tblButtons
			// 
			this._tblButtons.AutoSize = true;
			this._tblButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._tblButtons.ColumnCount = 8;
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tblButtons.Controls.Add(this._btnTurnOn, 2, 0);
			this._tblButtons.Controls.Add(this.lblBeep, 2, 3);
			this._tblButtons.Controls.Add(this._btnTurnOff, 2, 1);
			this._tblButtons.Controls.Add(this._btnBeep, 4, 3);
			this._tblButtons.Controls.Add(this._btnFastOn, 3, 0);
			this._tblButtons.Controls.Add(this._btnFastOff, 3, 1);
			this._tblButtons.Controls.Add(this._btnSceneOn, 5, 0);
			this._tblButtons.Controls.Add(this._btnSceneOff, 5, 1);
			this._tblButtons.Controls.Add(this._btnDim, 4, 1);
			this._tblButtons.Controls.Add(this._btnBrighten, 4, 0);
			this._tblButtons.Controls.Add(this._btnSetLevel, 3, 2);
			this._tblButtons.Controls.Add(this._onLevel, 2, 2);
			this._tblButtons.Controls.Add(this._btnAllDevOn, 6, 0);
			this._tblButtons.Controls.Add(this._btnAllDevOff, 6, 1);
			this._tblButtons.Controls.Add(this.pnlSeconds, 3, 3);
			this._tblButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tblButtons.Location = new System.Drawing.Point(0, 0);
			this._tblButtons.Name = "_tblButtons";
			this._tblButtons.RowCount = 4;
			this._tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tblButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tblButtons.Size = new System.Drawing.Size(417, 127);
			this._tblButtons.TabIndex = 5;
			// 
			// _btnTurnOn
			// 
			this._btnTurnOn.Location = new System.Drawing.Point(3, 3);
			this._btnTurnOn.Name = "_btnTurnOn";
			this._btnTurnOn.Size = new System.Drawing.Size(75, 23);
			this._btnTurnOn.TabIndex = 5;
			this._btnTurnOn.Text = "Turn &On";
			this._btnTurnOn.UseVisualStyleBackColor = true;
			this._btnTurnOn.Click += new System.EventHandler(this._btnTurnOn_Click);
			// 
			// lblBeep
			// 
			this.lblBeep.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblBeep.Location = new System.Drawing.Point(3, 97);
			this.lblBeep.Name = "lblBeep";
			this.lblBeep.Size = new System.Drawing.Size(75, 20);
			this.lblBeep.TabIndex = 13;
			this.lblBeep.Text = "Beep:";
			this.lblBeep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _btnTurnOff
			// 
			this._btnTurnOff.Location = new System.Drawing.Point(3, 32);
			this._btnTurnOff.Name = "_btnTurnOff";
			this._btnTurnOff.Size = new System.Drawing.Size(75, 23);
			this._btnTurnOff.TabIndex = 4;
			this._btnTurnOff.Text = "Turn O&ff";
			this._btnTurnOff.UseVisualStyleBackColor = true;
			this._btnTurnOff.Click += new System.EventHandler(this._btnTurnOff_Click);
			// 
			// _btnBeep
			// 
			this._btnBeep.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnBeep.Location = new System.Drawing.Point(165, 95);
			this._btnBeep.Name = "_btnBeep";
			this._btnBeep.Size = new System.Drawing.Size(75, 23);
			this._btnBeep.TabIndex = 12;
			this._btnBeep.Text = "Start";
			this._btnBeep.UseVisualStyleBackColor = true;
			this._btnBeep.Click += new System.EventHandler(this._btnBeep_Click);
			// 
			// _btnFastOn
			// 
			this._btnFastOn.Location = new System.Drawing.Point(84, 3);
			this._btnFastOn.Name = "_btnFastOn";
			this._btnFastOn.Size = new System.Drawing.Size(75, 23);
			this._btnFastOn.TabIndex = 6;
			this._btnFastOn.Text = "Fast O&n";
			this._btnFastOn.UseVisualStyleBackColor = true;
			this._btnFastOn.Click += new System.EventHandler(this._btnFastOn_Click);
			// 
			// _btnFastOff
			// 
			this._btnFastOff.Location = new System.Drawing.Point(84, 32);
			this._btnFastOff.Name = "_btnFastOff";
			this._btnFastOff.Size = new System.Drawing.Size(75, 23);
			this._btnFastOff.TabIndex = 7;
			this._btnFastOff.Text = "F&ast Off";
			this._btnFastOff.UseVisualStyleBackColor = true;
			this._btnFastOff.Click += new System.EventHandler(this._btnFastOff_Click);
			// 
			// _btnSceneOn
			// 
			this._btnSceneOn.Location = new System.Drawing.Point(246, 3);
			this._btnSceneOn.Name = "_btnSceneOn";
			this._btnSceneOn.Size = new System.Drawing.Size(75, 23);
			this._btnSceneOn.TabIndex = 8;
			this._btnSceneOn.Text = "Scene On";
			this._btnSceneOn.UseVisualStyleBackColor = true;
			this._btnSceneOn.Click += new System.EventHandler(this._btnSceneOn_Click);
			// 
			// _btnSceneOff
			// 
			this._btnSceneOff.Location = new System.Drawing.Point(246, 32);
			this._btnSceneOff.Name = "_btnSceneOff";
			this._btnSceneOff.Size = new System.Drawing.Size(75, 23);
			this._btnSceneOff.TabIndex = 9;
			this._btnSceneOff.Text = "Scene Off";
			this._btnSceneOff.UseVisualStyleBackColor = true;
			this._btnSceneOff.Click += new System.EventHandler(this._btnSceneOff_Click);
			// 
			// _btnDim
			// 
			this._btnDim.Location = new System.Drawing.Point(165, 32);
			this._btnDim.Name = "_btnDim";
			this._btnDim.Size = new System.Drawing.Size(75, 23);
			this._btnDim.TabIndex = 2;
			this._btnDim.Text = "&Dim";
			this._btnDim.UseVisualStyleBackColor = true;
			this._btnDim.Click += new System.EventHandler(this._btnDim_Click);
			// 
			// _btnBrighten
			// 
			this._btnBrighten.Location = new System.Drawing.Point(165, 3);
			this._btnBrighten.Name = "_btnBrighten";
			this._btnBrighten.Size = new System.Drawing.Size(75, 23);
			this._btnBrighten.TabIndex = 3;
			this._btnBrighten.Text = "&Brighten";
			this._btnBrighten.UseVisualStyleBackColor = true;
			this._btnBrighten.Click += new System.EventHandler(this._btnBrighten_Click);
			// 
			// _btnSetLevel
			// 
			this._btnSetLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._btnSetLevel.Location = new System.Drawing.Point(84, 61);
			this._btnSetLevel.Name = "_btnSetLevel";
			this._btnSetLevel.Size = new System.Drawing.Size(75, 23);
			this._btnSetLevel.TabIndex = 1;
			this._btnSetLevel.Text = "&Set";
			this._btnSetLevel.UseVisualStyleBackColor = true;
			this._btnSetLevel.Click += new System.EventHandler(this._btnSetLevel_Click);
			// 
			// _onLevel
			// 
			this._onLevel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._onLevel.DisplayMember = "DisplayName";
			this._onLevel.FormattingEnabled = true;
			this._onLevel.Location = new System.Drawing.Point(3, 62);
			this._onLevel.Name = "_onLevel";
			this._onLevel.SelectedLevel = null;
			this._onLevel.Size = new System.Drawing.Size(75, 21);
			this._onLevel.TabIndex = 0;
			// 
			// _btnAllDevOn
			// 
			this._btnAllDevOn.AutoSize = true;
			this._btnAllDevOn.Location = new System.Drawing.Point(327, 3);
			this._btnAllDevOn.Name = "_btnAllDevOn";
			this._btnAllDevOn.Size = new System.Drawing.Size(87, 23);
			this._btnAllDevOn.TabIndex = 10;
			this._btnAllDevOn.Text = "All Devices On";
			this._btnAllDevOn.UseVisualStyleBackColor = true;
			this._btnAllDevOn.Click += new System.EventHandler(this._btnAllDevOn_Click);
			// 
			// _btnAllDevOff
			// 
			this._btnAllDevOff.AutoSize = true;
			this._btnAllDevOff.Location = new System.Drawing.Point(327, 32);
			this._btnAllDevOff.Name = "_btnAllDevOff";
			this._btnAllDevOff.Size = new System.Drawing.Size(87, 23);
			this._btnAllDevOff.TabIndex = 11;
			this._btnAllDevOff.Text = "All Devices Off";
			this._btnAllDevOff.UseVisualStyleBackColor = true;
			this._btnAllDevOff.Click += new System.EventHandler(this._btnAllDevOff_Click);
			// 
			// pnlSeconds
			// 
			this.pnlSeconds.Controls.Add(this.numSeconds);
			this.pnlSeconds.Controls.Add(this.lblSeconds);
			this.pnlSeconds.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSeconds.Location = new System.Drawing.Point(81, 87);
			this.pnlSeconds.Margin = new System.Windows.Forms.Padding(0);
			this.pnlSeconds.Name = "pnlSeconds";
			this.pnlSeconds.Size = new System.Drawing.Size(81, 40);
			this.pnlSeconds.TabIndex = 14;
			// 
			// numSeconds
			// 
			this.numSeconds.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.numSeconds.Location = new System.Drawing.Point(4, 10);
			this.numSeconds.Name = "numSeconds";
			this.numSeconds.Size = new System.Drawing.Size(31, 20);
			this.numSeconds.TabIndex = 16;
			// 
			// lblSeconds
			// 
			this.lblSeconds.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblSeconds.AutoSize = true;
			this.lblSeconds.Location = new System.Drawing.Point(34, 14);
			this.lblSeconds.Name = "lblSeconds";
			this.lblSeconds.Size = new System.Drawing.Size(47, 13);
			this.lblSeconds.TabIndex = 15;
			this.lblSeconds.Text = "seconds";
			// 
			// DirectControlUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this._tblButtons);
			this.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
			this.Name = "DirectControlUI";
			this.Size = new System.Drawing.Size(417, 127);
			this._tblButtons.ResumeLayout(false);
			this._tblButtons.PerformLayout();
			this.pnlSeconds.ResumeLayout(false);
			this.pnlSeconds.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Window components
		private System.Windows.Forms.TableLayoutPanel _tblButtons;
		private System.Windows.Forms.Button _btnDim;
		private ZennoNor.MeltaLia.UIElements.OnLevelSelector _onLevel;
		private System.Windows.Forms.Button _btnSetLevel;
		private System.Windows.Forms.Button _btnBrighten;
		private System.Windows.Forms.Button _btnTurnOn;
		private System.Windows.Forms.Button _btnTurnOff;
		private System.Windows.Forms.Button _btnFastOn;
		private System.Windows.Forms.Button _btnFastOff;
		private System.Windows.Forms.Button _btnSceneOn;
		private System.Windows.Forms.Button _btnSceneOff;
		private System.Windows.Forms.Button _btnAllDevOn;
		private System.Windows.Forms.Button _btnAllDevOff;
		private System.Windows.Forms.Button _btnBeep;
		private System.Windows.Forms.Label lblBeep;
		private System.Windows.Forms.Label lblSeconds;
		private ZennoNor.MeltaLia.General.NumericTextBox numSeconds;
		private System.Windows.Forms.Panel pnlSeconds;
		/// <summary>
		/// Container disposed by Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		/// <summary>
		/// Lets SetChannel marshal itself onto the UI thread through Invoke.
		/// </summary>
		private delegate void SetChannelDelegate(IGallalixChannel channel);

	}
}
