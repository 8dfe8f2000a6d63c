/*
 * Shows a compact panel for an IOLinc device. Two buttons queue TurnOn or TurnOff actions on the
 * device's first channel, and a Start/Stop button queues a Beep action for a typed number of
 * seconds. When the base class swaps devices, OnDeviceChanging detaches the event handlers from
 * the outgoing objects, and OnDeviceChanged attaches them to the new device if it is an IOLinc.
 * Operating-flag changes rebuild the buttons and the mode text through UpdateUI, and status
 * changes set the beep button text from the device's beeping state. Both event handlers move onto
 * the UI thread before they touch any control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Isy = ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class IOLincControlMini : DeviceControlBase
    {
        #region Declarations

        /// <summary>
        /// OnDeviceChanged sets this from the base device; the as-cast leaves it null when that
        /// device is not an IOLinc, and every button handler checks it before sending anything.
        /// </summary>
        private Isy.Devices.IOLinc _ioLinc;

        #endregion

        #region Controls

        private System.Windows.Forms.Button _btnSendOn;
        private System.Windows.Forms.Button _btnSendOff;
        private System.Windows.Forms.Label lblSeconds;
        private ZennoNor.MeltaLia.General.NumericTextBox numSeconds;
        private System.Windows.Forms.Button _btnBeep;
        private System.Windows.Forms.Label lblBeep;
        private System.Windows.Forms.Label _lblDescription;

        private System.ComponentModel.IContainer components;
        #endregion

        #region Boilerplate

        public IOLincControlMini() : base() 
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the base switches devices, so the handlers come off the objects that were
        /// raising them. Removing a freshly built EventHandler for the same method works because
        /// delegates compare equal by target and method.
        /// </summary>
        protected override void OnDeviceChanging()
        {
            if (_ioLinc != null)
            {
                _ioLinc.OperatingFlagschanged -= new EventHandler(_ioLinc_OperatingFlagschanged);
            }
            if (_device != null)
            {
                _device.DeviceStatusChanged -=new EventHandler(_device_DeviceStatusChanged);

            }

            base.OnDeviceChanging();
        }
        /// <summary>
        /// The base call runs first so that _device already refers to the new device when it is
        /// cast and subscribed. UpdateUI then fills the panel at once instead of waiting for the
        /// next flags event.
        /// </summary>
        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();
            if (_device != null)
            {

                _ioLinc = _device as Isy.Devices.IOLinc;
                if (_ioLinc != null)
                {
                    _ioLinc.OperatingFlagschanged += new EventHandler(_ioLinc_OperatingFlagschanged);
                    _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
                    UpdateUI();
                }
            }
        }


        #endregion

        #region Event Handlers

        /// <summary>
        /// Keeps the beep button text in step with the device: it reads Stop while IsBeeping is
        /// true and Start otherwise.
        /// </summary>
        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {    
            
            // The event may arrive on a non-UI thread, so the handler re-posts itself to the
            // control's thread without waiting and returns; controls are written only on the UI
            // thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_device_DeviceStatusChanged), new object[] { sender, e });
                return;
            }

            if (_insteonDevice != null)
            {
                if (_insteonDevice.IsBeeping)
                {
                    _btnBeep.Text = "Stop";
                }
                else
                {
                    _btnBeep.Text = "Start";
                }
            }
        }

        /// <summary>
        /// Re-runs UpdateUI on the UI thread whenever the device reports changed operating flags.
        /// </summary>
        private void _ioLinc_OperatingFlagschanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_ioLinc_OperatingFlagschanged), new object[] { sender, e });
                return;
            }
            UpdateUI();
        }

        #endregion    

        #region Logic

        /// <summary>
        /// Maps the IOLinc mode to the relay buttons. Relay shows both buttons with no text.
        /// MomentaryA, B and C show both buttons plus a line reading "Relay will close for"
        /// followed by the device's delay string. Any other mode hides both buttons.
        /// </summary>
        private void UpdateUI()
        {

            if (_ioLinc == null)
            {
                _btnSendOff.Visible = false;
                _btnSendOn.Visible = false;
                _lblDescription.Text = string.Empty;
            }
            else
            {
                switch (_ioLinc.Mode)
                {
                    case Isy.IOLincModes.Relay:
                        {
                            _btnSendOff.Visible = true;
                            _btnSendOn.Visible = true;
                            _lblDescription.Text = string.Empty;
                            break;
                        }
                    case Isy.IOLincModes.MomentaryA:
                    case Isy.IOLincModes.MomentaryB:
                    case Isy.IOLincModes.MomentaryC:
                        {
                            _btnSendOff.Visible = true;
                            _btnSendOn.Visible = true;
                            _lblDescription.Text = string.Format("Relay will close for {0}.", _ioLinc.GetMomentaryDelayString());
                        break;
                        }
                    default:
                        {
                            _btnSendOff.Visible = false;
                            _btnSendOn.Visible = false;
                            _lblDescription.Text = string.Empty;
                            break;
                        }

                }
                // Repaints the control's invalidated areas at once; this runs only when an IOLinc
                // is present.
                Update();
            }
        }

        #endregion
    
        #region Event Handlers

        /// <summary>
        /// Builds a TurnOn action for the first channel's SourceID from the scripting descriptor
        /// and starts it, which requires GetChannels to return at least one entry. A high-priority
        /// status read is queued afterwards even if no action could be built.
        /// </summary>
        private void _btnSendOn_Click(object sender, EventArgs e)
        {
            if (_ioLinc != null && _insteonDevice != null)
            {
                Isy.IScriptingNode channel = _insteonDevice.GetChannels()[0] as Isy.IScriptingNode;
                Isy.Scripting.ScriptingItemDescriptor turnOnDescriptor = Isy.Scripting.ScriptingItemDescriptor.Get("TurnOn");

                if (channel != null && turnOnDescriptor != null)
                {
                    Isy.Scripting.Action action = turnOnDescriptor.CreateItem(channel.SourceID) as Isy.Scripting.Action;
                    if (action != null)
                    {
                        channel.BeginPerformAction(action, null);
                        // Blocks the UI thread for 50 ms between starting the action and queuing
                        // the status read.
                        System.Threading.Thread.Sleep(50);
                    }
                }
                _insteonDevice.UpdateDeviceStatus(ZennoNor.Gallalix.TaskPriority.High);
            }
        }

        /// <summary>
        /// Same steps as the close-relay button, using the TurnOff descriptor.
        /// </summary>
        private void _btnSendOff_Click(object sender, EventArgs e)
        {
            if (_ioLinc != null && _insteonDevice != null)
            {
                Isy.IScriptingNode channel = _insteonDevice.GetChannels()[0] as Isy.IScriptingNode;
                Isy.Scripting.ScriptingItemDescriptor turnOffDescriptor = Isy.Scripting.ScriptingItemDescriptor.Get("TurnOff");

                if (channel != null && turnOffDescriptor != null)
                {
                    Isy.Scripting.Action action = turnOffDescriptor.CreateItem(channel.SourceID) as Isy.Scripting.Action;
                    if (action != null)
                    {
                        channel.BeginPerformAction(action, null);
                        System.Threading.Thread.Sleep(50);
                    }
                }
                _insteonDevice.UpdateDeviceStatus(ZennoNor.Gallalix.TaskPriority.High);
            }
        }

        /// <summary>
        /// The button text holds the toggle state. Example: with 5 in the box and the text Start, a
        /// click sets the duration to 5 and shows Stop; the next click sends a duration of 0 and
        /// shows Start. The text flips even when no IOLinc is attached, and a later status event
        /// may overwrite it from IsBeeping.
        /// </summary>
        private void _btnBeep_Click(object sender, EventArgs e)
        {
            int beepDuration = 0;
            if (_btnBeep.Text == "Start")
            {
                beepDuration = numSeconds.IntValue;
                _btnBeep.Text = "Stop";
            }
            else
            {
                _btnBeep.Text = "Start";
            }

            if (_ioLinc != null && _insteonDevice != null)
            {
                Isy.IScriptingNode channel = _insteonDevice.GetChannels()[0] as Isy.IScriptingNode;
                Isy.Scripting.ScriptingItemDescriptor beepDescriptor = Isy.Scripting.ScriptingItemDescriptor.Get("Beep");

                if (channel != null && beepDescriptor != null)
                {
                    Isy.Scripting.BeepAction action = beepDescriptor.CreateItem(channel.SourceID) as Isy.Scripting.BeepAction;
                    if (action != null)
                    {
                        // If the created item is not a BeepAction, the cast gives null and nothing
                        // is sent.
                        action.Duration = beepDuration;
                        channel.BeginPerformAction(action, null);
                    }
                }
            }
        }

        #endregion

        #region InitializeComponent & Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._btnSendOn = new System.Windows.Forms.Button();
            this._btnSendOff = new System.Windows.Forms.Button();
            this.lblSeconds = new System.Windows.Forms.Label();
            this.numSeconds = new ZennoNor.MeltaLia.General.NumericTextBox();
            this._btnBeep = new System.Windows.Forms.Button();
            this.lblBeep = new System.Windows.Forms.Label();
            this._lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnSendOn
            // 
            this._btnSendOn.Location = new System.Drawing.Point(3, 3);
            this._btnSendOn.Name = "_btnSendOn";
            this._btnSendOn.Size = new System.Drawing.Size(75, 23);
            this._btnSendOn.TabIndex = 21;
            this._btnSendOn.Text = "Close Relay";
            this._btnSendOn.UseVisualStyleBackColor = true;
            this._btnSendOn.Click += new System.EventHandler(this._btnSendOn_Click);
            // 
            // _btnSendOff
            // 
            this._btnSendOff.Location = new System.Drawing.Point(93, 3);
            this._btnSendOff.Name = "_btnSendOff";
            this._btnSendOff.Size = new System.Drawing.Size(75, 23);
            this._btnSendOff.TabIndex = 22;
            this._btnSendOff.Text = "Open Relay";
            this._btnSendOff.UseVisualStyleBackColor = true;
            this._btnSendOff.Click += new System.EventHandler(this._btnSendOff_Click);
            // 
            // lblSeconds
            // 
            this.lblSeconds.AutoSize = true;
            this.lblSeconds.Location = new System.Drawing.Point(90, 50);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new System.Drawing.Size(47, 13);
            this.lblSeconds.TabIndex = 25;
            this.lblSeconds.Text = "seconds";
            // 
            // numSeconds
            // 
            this.numSeconds.Location = new System.Drawing.Point(54, 47);
            this.numSeconds.Name = "numSeconds";
            this.numSeconds.Size = new System.Drawing.Size(35, 20);
            this.numSeconds.TabIndex = 26;
            // 
            // _btnBeep
            // 
            this._btnBeep.Location = new System.Drawing.Point(165, 44);
            this._btnBeep.Name = "_btnBeep";
            this._btnBeep.Size = new System.Drawing.Size(75, 23);
            this._btnBeep.TabIndex = 23;
            this._btnBeep.Text = "Start";
            this._btnBeep.UseVisualStyleBackColor = true;
            this._btnBeep.Click += new System.EventHandler(this._btnBeep_Click);
            // 
            // lblBeep
            // 
            this.lblBeep.Location = new System.Drawing.Point(4, 47);
            this.lblBeep.Name = "lblBeep";
            this.lblBeep.Size = new System.Drawing.Size(44, 20);
            this.lblBeep.TabIndex = 24;
            this.lblBeep.Text = "Beep:";
            this.lblBeep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _lblDescription
            // 
            this._lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblDescription.AutoSize = true;
            this._lblDescription.Location = new System.Drawing.Point(181, 8);
            this._lblDescription.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this._lblDescription.Name = "_lblDescription";
            this._lblDescription.Size = new System.Drawing.Size(35, 13);
            this._lblDescription.TabIndex = 27;
            this._lblDescription.Text = "label1";
            this._lblDescription.Visible = false;
            // 
            // IOLincControlMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblDescription);
            this.Controls.Add(this._btnSendOn);
            this.Controls.Add(this._btnSendOff);
            this.Controls.Add(this.lblSeconds);
            this.Controls.Add(this.numSeconds);
            this.Controls.Add(this._btnBeep);
            this.Controls.Add(this.lblBeep);
            this.Margin = new System.Windows.Forms.Padding(190, 3, 3, 3);
            this.Name = "IOLincControlMini";
            this.Size = new System.Drawing.Size(403, 69);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
