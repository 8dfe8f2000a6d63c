/*
 * A compact control that starts and stops a beep on a smoke bridge device. When a device is
 * assigned, it is kept as _smoke and this control subscribes to its status changes, unsubscribing
 * before the device is replaced. Status events are moved to the UI thread and set the button to
 * "Stop" or "Start" from IsBeeping. A click flips the button text and sends a "Beep" scripting
 * action to the device's first channel, with the seconds box as the duration when starting and 0
 * when stopping.
 */
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;

using System;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SmokeBridgeControlMini : DeviceControlBase
    {
        /// <summary>
        /// Set only when the assigned device is a SmokeBridgeBase; while it is null, a click
        /// changes the button text but sends nothing.
        /// </summary>
        private SmokeBridgeBase _smoke;

        public SmokeBridgeControlMini()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanging()
        {
            // Detach from the outgoing device before the base replaces it, so the old device can
            // no longer update this control.
            if (_device != null)
            {
                _device.DeviceStatusChanged -= _device_DeviceStatusChanged;
            }

            base.OnDeviceChanging();
        }

        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();

            if (_device == null)
            {
                return;
            }

            // Only smoke bridge devices get the status subscription; other device types return
            // here without one.
            _smoke = _device as SmokeBridgeBase;

            if (_smoke == null)
            {
                return;
            }

            _device.DeviceStatusChanged += _device_DeviceStatusChanged;
        }

        void _device_DeviceStatusChanged(object sender, EventArgs e)
        {
            // Device events may be raised off the UI thread; BeginInvoke re-posts this same
            // handler with the same arguments to the UI thread without blocking the caller.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_device_DeviceStatusChanged), sender, e);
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

        private void _btnBeep_Click(object sender, EventArgs e)
        {
            // Stays 0 on the Stop path, so stopping sends the same Beep action with Duration 0.
            int duration = 0;

            // The button's own text holds the toggle state, e.g. "Start" with 5 in the box sends
            // Duration 5 and shows "Stop".
            if (_btnBeep.Text == "Start")
            {
                duration = numSeconds.IntValue;
                _btnBeep.Text = "Stop";
            }
            else
            {
                _btnBeep.Text = "Start";
            }

            if (_smoke != null && _insteonDevice != null)
            {
                // If the first channel is not an IScriptingNode, node is null and no action is
                // sent.
                IScriptingNode node = _insteonDevice.GetChannels()[0] as IScriptingNode;

                ScriptingItemDescriptor descriptor = ScriptingItemDescriptor.Get("Beep");

                if (node != null && descriptor != null)
                {
                    BeepAction action = descriptor.CreateItem(node.SourceID) as BeepAction;

                    if (action != null)
                    {
                        action.Duration = duration;
                        node.BeginPerformAction(action, null);
                    }
                }
            }
        }
    }
}
