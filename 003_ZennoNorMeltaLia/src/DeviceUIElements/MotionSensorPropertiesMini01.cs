/*
 * Shows a motion detector's timeout, indicator brightness and ambient-light sensitivity, and lets
 * three sliders write new values straight into the detector object. Device swaps and
 * property-change notifications both lead to UpdateUI, which refreshes the "current" labels. Each
 * slider handler converts its raw position, stores the result only when it differs, and shows it
 * beside the current value. Every path ends in UpdatePending, which mirrors the device's dirty
 * flag.
 */
using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Utilities;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class MotionSensorPropertiesMini01 : InsteonDevicePropertiesBase
    {
        IGallalixChannel[] _allChannels;
        /// <summary>
        /// Null when the attached device is not a MotionDetector; the handlers then skip their
        /// conversion and only refresh the pending label.
        /// </summary>
        MotionDetector _motionDetector;

        public MotionSensorPropertiesMini01()
        {
            InitializeComponent();
            // The status-update row is hidden as soon as the designer has built it.
            label22.Visible = false;
            _cbxStatusUpdates.Visible = false;
        }

        private void MotionSensorPropertiesMini01_Load(object sender, EventArgs e)
        {
            // FromArgb with only R, G and B gives an opaque copy of the control's background, so
            // the sliders match it even if it carries transparency.
            _trackDarkness.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
            _trackDelay.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
            _trackIntensity.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
        }

        protected override void OnDevicePropertyChanged(string propertyName)
        {
            UpdateUI();
            base.OnDevicePropertyChanged(propertyName);
        }

        protected override void OnDeviceChanged()
        {
            // Base runs first so that InsteonDevice and Device already refer to the new device
            // when they are read below.
            base.OnDeviceChanged();
            if (InsteonDevice != null)
            {
                _allChannels = InsteonDevice.GetChannels();
            }

            _motionDetector = Device as MotionDetector;
            UpdateUI();
        }

        private void _tlbKnobs_BackColorChanged(object sender, EventArgs e)
        {
            _trackDarkness.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
            _trackDelay.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
            _trackIntensity.BackColor = System.Drawing.Color.FromArgb(BackColor.R, BackColor.G, BackColor.B);
        }

        private void _trackDelay_ValueChanged(object sender, EventArgs e)
        {
            if (_motionDetector != null)
            {
                // Positions 0 to 239 map to 30 to 7200 seconds; for example, position 3 gives (3 +
                // 1) * 30 = 120 s, which fits the "30 s" and "2 h" end labels.
                int seconds = (_trackDelay.Value + 1) * 30;

                // The new value shows only when it differs from the device's value; moving back to
                // that value blanks the label.
                if (seconds != _motionDetector.Timeout)
                {
                    _motionDetector.Timeout = seconds;
                    _lblDelayValue.Text = GetDelayTime(seconds);
                }
                else
                    _lblDelayValue.Text = string.Empty;
            }
            UpdatePending();
        }

        private void _trackIntensity_ValueChanged(object sender, EventArgs e)
        {
            if (_motionDetector != null)
            {
                // Integer division scales 1..255 to 0..100: 128 gives 12800 / 255 = 50, and
                // position 1 gives 0.
                int percentage = (_trackIntensity.Value * 100) / 255;
                if (percentage != _motionDetector.LEDBrightness)
                {
                    _motionDetector.LEDBrightness = percentage;
                    _lblIntensityValue.Text = string.Format("{0}%", percentage);
                }
                else
                    _lblIntensityValue.Text = string.Empty;
            }
            UpdatePending();
        }

        private void _trackDarkness_ValueChanged(object sender, EventArgs e)
        {
            if (_motionDetector != null)
            {
                // The slider's 1..50 range is passed through unchanged and shown as a percentage.
                int sensitivity = _trackDarkness.Value;
                if (sensitivity != _motionDetector.LightSensitivity)
                {
                    _motionDetector.LightSensitivity = sensitivity;
                    _lblDarknessValue.Text = string.Format("{0}%", sensitivity);
                }
                else
                    _lblDarknessValue.Text = string.Empty;
            }
            UpdatePending();
        }

        private void UpdateUI()
        {

            if (_motionDetector != null)
            {
                _lblCurrentDelay.Text = GetDelayTime(_motionDetector.Timeout);
                _lblCurrentIntensity.Text = string.Format("{0}%", _motionDetector.LEDBrightness);
                _lblCurrentDarkness.Text = string.Format("{0}%", _motionDetector.LightSensitivity);
            }
            UpdatePending();
        }

        private void UpdatePending()
        {
            if (InsteonDevice != null && InsteonDevice.IsPropertyDirty)
                _lblPending.Text = "Changes Pending";
            else
                _lblPending.Text = string.Empty;

        }

        private string GetDelayTime(int seconds)
        {
            // TimeSpan prints hours:minutes:seconds, so 90 becomes "00:01:30"; a negative count
            // gives an empty string.
            if (seconds >= 0)
                return new TimeSpan(0, 0, seconds).ToString();
            else
                return string.Empty;
        }
    }
}
