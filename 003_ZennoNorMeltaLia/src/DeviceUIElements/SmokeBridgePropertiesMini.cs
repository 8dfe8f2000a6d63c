/*
 * Shows and edits a smoke bridge's local settings: LED enable, LED blink on traffic and
 * programming lock. UpdateUI decodes the device's operating-flags byte into the check boxes, shows
 * the last properties update time and marks pending changes; it runs when the device is assigned
 * and on every property change. Each check box change sets the matching SmokeBridge01 property and
 * calls SyncProperties, while the "Write To Device" button calls SyncProperties with its first
 * argument true.
 */
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class SmokeBridgePropertiesMini : InsteonDevicePropertiesBase
    {
        private SmokeBridge01 _smoke;
        /// <summary>
        /// False while UpdateUI assigns Checked values; those assignments raise CheckedChanged, and
        /// this flag keeps the handlers from writing them back to the device.
        /// </summary>
        private bool _usersChange;
        private bool _ledOff;

        public SmokeBridgePropertiesMini()
            : base()
        {
            InitializeComponent();
        }

        protected override void OnDevicePropertyChanged(string propertyName)
        {
            UpdateUI();

            base.OnDevicePropertyChanged(propertyName);
        }

        protected override void OnDeviceChanged()
        {
            // Null for any device that is not a SmokeBridge01, which makes UpdateUI do nothing.
            _smoke = Device as SmokeBridge01;

            if (Device != null)
            {
                UpdateUI();
            }

            base.OnDeviceChanged();
        }

        private void UpdateUI()
        {
            if ((_smoke != null) && (InsteonDevice != null))
            {
                _usersChange = false;

                // BitArray indexes a single byte from its least significant bit, e.g. flags 0x11
                // (bits 0 and 4 set) checks Programming Lock, leaves blink on traffic unchecked
                // and unchecks Enable LED.
                BitArray flags = new BitArray(new byte[] { _smoke.OperatingFlags });

                _ledOff = flags[4];
                chkBlinkOnTx.Checked = flags[1];
                chkProgrammingLock.Checked = flags[0];

                // Inverted: bit 4 set means the LED is off.
                chkLedOn.Checked = !flags[4];

                // DateTime.MinValue means no update has been recorded and is shown as "Unknown";
                // otherwise hh and tt give a 12-hour time with AM/PM.
                if (_smoke.LastProperiesUpdate > DateTime.MinValue)
                {
                    lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _smoke.LastProperiesUpdate);
                }
                else
                {
                    lblTimestamp.Text = "Last update: Unknown";
                }

                if (InsteonDevice.IsPropertyDirty)
                {
                    gbxProperties.Text = "Local Settings (changes pending)";
                }
                else
                {
                    gbxProperties.Text = "Local Settings";
                }

                // Re-enabled only after every box has been set, so later user edits go through.
                _usersChange = true;
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                // Same call as the check box handlers except that its first argument is true.
                InsteonDevice.SyncProperties(true, true, TaskPriority.Normal, false, false);
            }
        }

        /// <summary>
        /// Wired to CheckedChanged despite the Click name, so it also fires on programmatic
        /// changes, hence the _usersChange check.
        /// </summary>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_usersChange && (_smoke != null) && (InsteonDevice != null))
            {
                _smoke.ProgrammingLock = chkProgrammingLock.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_usersChange && (_smoke != null) && (InsteonDevice != null))
            {
                _smoke.BlinkOnTx = chkBlinkOnTx.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }

        private void chkLedOn_Click(object sender, EventArgs e)
        {
            if (_usersChange && (_smoke != null) && (InsteonDevice != null))
            {
                // Each change sets the property locally, then calls SyncProperties at once, so
                // every box change makes its own sync call.
                _smoke.LEDEnabled = chkLedOn.Checked;
                InsteonDevice.SyncProperties(false, true, TaskPriority.Normal, false, false);
            }
        }
    }
}
