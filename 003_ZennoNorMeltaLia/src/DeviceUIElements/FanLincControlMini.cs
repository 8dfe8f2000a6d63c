/*
 * A WinForms control that operates a device through two scripting channels: light commands and
 * beep go to the first channel, and fan speed commands go to the second. Light buttons carry a
 * scripting descriptor in their Tag, and fan buttons carry a numeric speed string. Each click
 * handler builds an action from that Tag and starts it on the matching node with
 * BeginPerformAction. When the device is replaced, OnDeviceChanging detaches the status handler
 * from the current device and OnDeviceChanged attaches it to the new one, which keeps the beep
 * button's caption in step with IsBeeping.
 */
namespace ZennoNor.MeltaLia.DeviceUIElements
{
    #region using directives

    using System;
    using System.Threading;
    using System.Windows.Forms;

    using ZennoNor.Gallalix;
    using ZennoNor.Gallalix.Scripting;
    using ZennoNor.MeltaLia.UIElements;

    using Label = System.Windows.Forms.Label;
    using Button = System.Windows.Forms.Button;
    using ComboBox = System.Windows.Forms.ComboBox;
    using Padding = System.Windows.Forms.Padding;
    using Action = ZennoNor.Gallalix.Scripting.Action;

    #endregion


    /// <summary>
    /// This control provides a user interface for using the features provided by the
    /// ZennoNor.Insteon.Devices.FanLinc class.
    /// </summary>
    public class FanLincControlMini : DeviceControlBase
    {
        #region ...Fields...

        /// <summary>
        /// Node for the first channel, used by the light, set-level and beep handlers. It is
        /// assigned only when the device reports at least two channels.
        /// </summary>
        private IScriptingNode _dimmerScriptingNode;
        /// <summary>
        /// Node for the second channel, used only by fanButton_Click.
        /// </summary>
        private IScriptingNode _fanScriptingNode;

        private System.ComponentModel.IContainer components;
        private Button btnTurnOn;
        private Button btnTurnOff;
        private ZennoNor.MeltaLia.General.NumericTextBox numSeconds;
        private Label lblBeep;
        private Label lblSeconds;
        private Button btnBeep;
        private Button btnFastOn;
        private Button btnFastOff;
        private Button btnDim;
        private Button btnBrighten;
        private Button btnSetLevel;
        private ZennoNor.MeltaLia.UIElements.OnLevelSelector onLevel;
        private Label lblLight;
        private Label lblFan;
        private Button btnHigh;
        private Button btnMedium;
        private Button btnLow;
        private Button btnOff;

        #endregion



        #region ...Constructors...

        /// <summary>
        /// Initializes a new instance of the FanLincControlMini class.
        /// </summary>
        public FanLincControlMini()
        {
            // Init writes to button Tags, so it has to run after InitializeComponent has created
            // those buttons.
            this.InitializeComponent();
            this.Init();
        }

        #endregion



        #region ...Protected Methods...

        /// <summary>
        /// Called when the Device associated with this control is about to change.
        /// </summary>
        protected override void OnDeviceChanging()
        {
            // Unsubscribe from the status changed event of the current device if there is one.
            if (_insteonDevice != null)
            {
                // The handler is detached before the base class runs, so later status events from
                // the outgoing device no longer change this control's beep caption.
                _insteonDevice.DeviceStatusChanged -= device_DeviceStatusChanged;
            }

            base.OnDeviceChanging();
        }

        /// <summary>
        /// Called when the Device associated with this control has changed.
        /// </summary>
        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();

            if (_insteonDevice != null)
            {
                IGallalixChannel[] channels = _insteonDevice.GetChannels();
                // A device with fewer than two channels leaves both node fields untouched. With a
                // null node, the action handlers send nothing.
                if (channels.Length > 1)
                {
                    _dimmerScriptingNode = channels[0] as IScriptingNode;
                    _fanScriptingNode = channels[1] as IScriptingNode;
                }
                // The caption names what the next click will do: "Stop" while the device is
                // beeping, and "Start" otherwise.
                btnBeep.Text = _insteonDevice.IsBeeping ? "Stop" : "Start";
                _insteonDevice.DeviceStatusChanged += device_DeviceStatusChanged;
            }
        }

        private void device_DeviceStatusChanged(object sender, EventArgs e)
        {
            // If we aren't on the UI thread then invoke the UI thread to handle it.
            if (InvokeRequired)
            {
                // Status events can be raised off the UI thread. BeginInvoke queues this same
                // handler on the UI thread without blocking the raiser, and the return avoids
                // touching controls from the wrong thread.
                BeginInvoke(new EventHandler(device_DeviceStatusChanged), sender, e);
                return;
            }

            if (_insteonDevice != null)
            {
                btnBeep.Text = _insteonDevice.IsBeeping ? "Stop" : "Start";
            }
        }

        #endregion


        #region ...Private Methods...

        /// <summary>
        /// Stores a descriptor in each light button's Tag, so the single lightButtonClick handler
        /// can tell which command to build. The SetOnLevel descriptor is read by btnSetLevel_Click.
        /// </summary>
        private void Init()
        {
            btnTurnOn.Tag = ScriptingItemDescriptor.Get("TurnOn");
            btnTurnOff.Tag = ScriptingItemDescriptor.Get("TurnOff");
            btnFastOn.Tag = ScriptingItemDescriptor.Get("TurnOnFast");
            btnFastOff.Tag = ScriptingItemDescriptor.Get("TurnOffFast");
            btnBrighten.Tag = ScriptingItemDescriptor.Get("Brighten");
            btnDim.Tag = ScriptingItemDescriptor.Get("Dim");
            btnSetLevel.Tag = ScriptingItemDescriptor.Get("SetOnLevel");
        }

        private void lightButtonClick(object sender, EventArgs e)
        {
            if (_dimmerScriptingNode != null)
            {
                Control control = sender as Control;
                if (control != null)
                {
                    ScriptingItemDescriptor descriptor = control.Tag as ScriptingItemDescriptor;
                    if (descriptor != null)
                    {
                        // The descriptor creates the action for this channel's SourceID. If the
                        // result is not an Action, the click sends nothing.
                        Action action = descriptor.CreateItem(_dimmerScriptingNode.SourceID) as Action;
                        if (action != null)
                        {
                            _dimmerScriptingNode.BeginPerformAction(action, null);
                        }
                    }
                }
            }

            if (_insteonDevice != null)
            {
                // Blocks the UI thread for 250 ms and then asks the device to refresh its status.
                // This runs even when no action was sent.
                Thread.Sleep(250);
                _insteonDevice.UpdateDeviceStatus();
            }
        }

        private void btnSetLevel_Click(object sender, EventArgs e)
        {
            if (_dimmerScriptingNode != null)
            {
                ScriptingItemDescriptor descriptor = btnSetLevel.Tag as ScriptingItemDescriptor;
                SetOnLevelAction action = descriptor.CreateItem(_dimmerScriptingNode.SourceID) as SetOnLevelAction;

                // Copies the selector's current level into the action. The designer initialises
                // SelectedLevel to null.
                action.Level = onLevel.SelectedLevel;

                _dimmerScriptingNode.BeginPerformAction(action, null);
            }

            if (_insteonDevice != null)
            {
                Thread.Sleep(250);
                _insteonDevice.UpdateDeviceStatus();
            }
        }

        private void fanButton_Click(object sender, EventArgs e)
        {
            if (_fanScriptingNode != null)
            {
                Control control = sender as Control;
                if (control != null)
                {
                    // The fan descriptor is looked up by name on every click instead of being read
                    // from the Tag, because the Tag here holds the speed.
                    ScriptingItemDescriptor descriptor = ScriptingItemDescriptor.Get("SetFanSpeed");
                    if (descriptor != null)
                    {
                        SetFanSpeedAction action = descriptor.CreateItem(_fanScriptingNode.SourceID) as SetFanSpeedAction;
                        if (action != null)
                        {
                            int speed = 0;
                            // The Tag strings set in the designer are "255", "170", "85" and "0".
                            // For example, btnMedium's "170" parses to 170 and becomes
                            // (FanSpeed)170. A Tag that does not parse sends no action.
                            if (int.TryParse(control.Tag.ToString(), out speed))
                            {
                                action.Speed = (FanSpeed)(byte)speed;
                                _fanScriptingNode.BeginPerformAction(action, null);
                            }
                        }
                    }
                }
            }

            if (_insteonDevice != null)
            {
                Thread.Sleep(250);
                _insteonDevice.UpdateDeviceStatus();
            }
        }

        /// <summary>
        /// Toggles beeping by caption. For example, with the caption "Start" and numSeconds at 5,
        /// the handler sends Duration 5 and sets the caption to "Stop". With the caption "Stop", it
        /// sends Duration 0 and sets it back to "Start". The caption changes before the action is
        /// sent, and a later status event can overwrite it from IsBeeping. Unlike the other
        /// handlers, this one does not request a status refresh.
        /// </summary>
        private void btnBeep_Click(object sender, EventArgs e)
        {
            if (_dimmerScriptingNode != null)
            {
                int seconds = 0;
                if (btnBeep.Text == "Start")
                {
                    seconds = numSeconds.IntValue;
                    btnBeep.Text = "Stop";
                }
                else
                {
                    btnBeep.Text = "Start";
                }

                ScriptingItemDescriptor descriptor = ScriptingItemDescriptor.Get("Beep");
                if (descriptor != null)
                {
                    BeepAction action = descriptor.CreateItem(_dimmerScriptingNode.SourceID) as BeepAction;
                    action.Duration = seconds;
                    _dimmerScriptingNode.BeginPerformAction(action, null);
                }
            }
        }

        #endregion


        #region ...Component Designer generated code...


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose(true) call, not from
            // a finalizer.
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
            this.btnTurnOn = new Button();
            this.btnTurnOff = new Button();
            this.numSeconds = new ZennoNor.MeltaLia.General.NumericTextBox();
            this.lblBeep = new Label();
            this.lblSeconds = new Label();
            this.btnBeep = new Button();
            this.btnFastOn = new Button();
            this.btnFastOff = new Button();
            this.btnDim = new Button();
            this.btnBrighten = new Button();
            this.btnSetLevel = new Button();
            this.onLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblLight = new System.Windows.Forms.Label();
            this.lblFan = new System.Windows.Forms.Label();
            this.btnHigh = new System.Windows.Forms.Button();
            this.btnMedium = new System.Windows.Forms.Button();
            this.btnLow = new System.Windows.Forms.Button();
            this.btnOff = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnTurnOn
            // 
            this.btnTurnOn.Location = new System.Drawing.Point(43, 5);
            this.btnTurnOn.Name = "btnTurnOn";
            this.btnTurnOn.Size = new System.Drawing.Size(75, 23);
            this.btnTurnOn.TabIndex = 1;
            this.btnTurnOn.Text = "Turn &On";
            this.btnTurnOn.UseVisualStyleBackColor = true;
            this.btnTurnOn.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // btnTurnOff
            // 
            this.btnTurnOff.Location = new System.Drawing.Point(43, 34);
            this.btnTurnOff.Name = "btnTurnOff";
            this.btnTurnOff.Size = new System.Drawing.Size(75, 23);
            this.btnTurnOff.TabIndex = 4;
            this.btnTurnOff.Text = "Turn O&ff";
            this.btnTurnOff.UseVisualStyleBackColor = true;
            this.btnTurnOff.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // numSeconds
            // 
            this.numSeconds.Location = new System.Drawing.Point(44, 170);
            this.numSeconds.Name = "numSeconds";
            this.numSeconds.Size = new System.Drawing.Size(31, 20);
            this.numSeconds.TabIndex = 13;
            // 
            // lblBeep
            // 
            this.lblBeep.AutoSize = true;
            this.lblBeep.Location = new System.Drawing.Point(4, 173);
            this.lblBeep.Name = "lblBeep";
            this.lblBeep.Size = new System.Drawing.Size(35, 13);
            this.lblBeep.TabIndex = 16;
            this.lblBeep.Text = "Beep:";
            this.lblBeep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(76, 174);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(47, 13);
            this.lblSeconds.TabIndex = 17;
            this.lblSeconds.Text = "seconds";
            // 
            // btnBeep
            // 
            this.btnBeep.Location = new System.Drawing.Point(124, 169);
            this.btnBeep.Name = "btnBeep";
            this.btnBeep.Size = new System.Drawing.Size(75, 23);
            this.btnBeep.TabIndex = 14;
            this.btnBeep.Text = "Start";
            this.btnBeep.UseVisualStyleBackColor = true;
            this.btnBeep.Click += new System.EventHandler(this.btnBeep_Click);
            // 
            // btnFastOn
            // 
            this.btnFastOn.Location = new System.Drawing.Point(124, 5);
            this.btnFastOn.Name = "btnFastOn";
            this.btnFastOn.Size = new System.Drawing.Size(75, 23);
            this.btnFastOn.TabIndex = 2;
            this.btnFastOn.Text = "Fast O&n";
            this.btnFastOn.UseVisualStyleBackColor = true;
            this.btnFastOn.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // btnFastOff
            // 
            this.btnFastOff.Location = new System.Drawing.Point(124, 34);
            this.btnFastOff.Name = "btnFastOff";
            this.btnFastOff.Size = new System.Drawing.Size(75, 23);
            this.btnFastOff.TabIndex = 5;
            this.btnFastOff.Text = "F&ast Off";
            this.btnFastOff.UseVisualStyleBackColor = true;
            this.btnFastOff.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // btnDim
            // 
            this.btnDim.Location = new System.Drawing.Point(205, 34);
            this.btnDim.Name = "btnDim";
            this.btnDim.Size = new System.Drawing.Size(75, 23);
            this.btnDim.TabIndex = 6;
            this.btnDim.Text = "&Dim";
            this.btnDim.UseVisualStyleBackColor = true;
            this.btnDim.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // btnBrighten
            // 
            this.btnBrighten.Location = new System.Drawing.Point(205, 5);
            this.btnBrighten.Name = "btnBrighten";
            this.btnBrighten.Size = new System.Drawing.Size(75, 23);
            this.btnBrighten.TabIndex = 3;
            this.btnBrighten.Text = "&Brighten";
            this.btnBrighten.UseVisualStyleBackColor = true;
            this.btnBrighten.Click += new System.EventHandler(this.lightButtonClick);
            // 
            // btnSetLevel
            // 
            this.btnSetLevel.Location = new System.Drawing.Point(124, 63);
            this.btnSetLevel.Name = "btnSetLevel";
            this.btnSetLevel.Size = new System.Drawing.Size(75, 23);
            this.btnSetLevel.TabIndex = 8;
            this.btnSetLevel.Text = "&Set";
            this.btnSetLevel.UseVisualStyleBackColor = true;
            this.btnSetLevel.Click += new System.EventHandler(this.btnSetLevel_Click);
            // 
            // onLevel
            // 
            this.onLevel.DisplayMember = "DisplayName";
            this.onLevel.FormattingEnabled = true;
            this.onLevel.Location = new System.Drawing.Point(43, 64);
            this.onLevel.Name = "onLevel";
            this.onLevel.SelectedLevel = null;
            this.onLevel.Size = new System.Drawing.Size(75, 21);
            this.onLevel.TabIndex = 7;
            // 
            // lblLight
            // 
            this.lblLight.AutoSize = true;
            this.lblLight.Location = new System.Drawing.Point(4, 8);
            this.lblLight.Name = "lblLight";
            this.lblLight.Size = new System.Drawing.Size(33, 13);
            this.lblLight.TabIndex = 0;
            this.lblLight.Text = "Light:";
            // 
            // lblFan
            // 
            this.lblFan.AutoSize = true;
            this.lblFan.Location = new System.Drawing.Point(9, 108);
            this.lblFan.Name = "lblFan";
            this.lblFan.Size = new System.Drawing.Size(28, 13);
            this.lblFan.TabIndex = 15;
            this.lblFan.Text = "Fan:";
            // 
            // btnHigh
            // 
            this.btnHigh.Location = new System.Drawing.Point(43, 103);
            this.btnHigh.Name = "btnHigh";
            this.btnHigh.Size = new System.Drawing.Size(75, 23);
            this.btnHigh.TabIndex = 9;
            this.btnHigh.Tag = "255";
            this.btnHigh.Text = "High";
            this.btnHigh.UseVisualStyleBackColor = true;
            this.btnHigh.Click += new System.EventHandler(fanButton_Click);
            // 
            // btnMedium
            // 
            this.btnMedium.Location = new System.Drawing.Point(124, 103);
            this.btnMedium.Name = "btnMedium";
            this.btnMedium.Size = new System.Drawing.Size(75, 23);
            this.btnMedium.TabIndex = 10;
            this.btnMedium.Tag = "170";
            this.btnMedium.Text = "Medium";
            this.btnMedium.UseVisualStyleBackColor = true;
            this.btnMedium.Click += new System.EventHandler(fanButton_Click);
            // 
            // btnLow
            // 
            this.btnLow.Location = new System.Drawing.Point(43, 132);
            this.btnLow.Name = "btnLow";
            this.btnLow.Size = new System.Drawing.Size(75, 23);
            this.btnLow.TabIndex = 11;
            this.btnLow.Tag = "85";
            this.btnLow.Text = "Low";
            this.btnLow.UseVisualStyleBackColor = true;
            this.btnLow.Click += new System.EventHandler(fanButton_Click);
            // 
            // btnOff
            // 
            this.btnOff.Location = new System.Drawing.Point(124, 132);
            this.btnOff.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(75, 23);
            this.btnOff.TabIndex = 12;
            this.btnOff.Tag = "0";
            this.btnOff.Text = "Off";
            this.btnOff.UseVisualStyleBackColor = true;
            this.btnOff.Click += new System.EventHandler(fanButton_Click);
            // 
            // FanLincControlMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOff);
            this.Controls.Add(this.btnLow);
            this.Controls.Add(this.btnMedium);
            this.Controls.Add(this.btnHigh);
            this.Controls.Add(this.lblFan);
            this.Controls.Add(this.lblLight);
            this.Controls.Add(this.btnTurnOn);
            this.Controls.Add(this.btnTurnOff);
            this.Controls.Add(this.numSeconds);
            this.Controls.Add(this.lblBeep);
            this.Controls.Add(this.btnBeep);
            this.Controls.Add(this.btnFastOn);
            this.Controls.Add(this.btnFastOff);
            this.Controls.Add(this.btnDim);
            this.Controls.Add(this.btnBrighten);
            this.Controls.Add(this.btnSetLevel);
            this.Controls.Add(this.onLevel);
            this.Controls.Add(this.lblSeconds);
            this.Margin = new System.Windows.Forms.Padding(152, 3, 3, 3);
            this.Name = "FanLincControlMini";
            this.Size = new System.Drawing.Size(288, 195);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        #endregion
    }
}
