/*
 * Popup form for a device link's settings: it fills an on-level list and a ramp-rate list based on
 * the device and DeviceSubType, and SetValue preselects values and a button-type radio button.
 * Callers set DeviceSubType, then call InitializeControls, then SetValue, because each list is
 * bound only once and SelectedValue can only match values that are already bound.
 */
using System;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public partial class DeviceInfoSettings : Form
    {
        private IGallalixDevice _device;
        public DeviceInfoSettings(IGallalixDevice device)
        {
            InitializeComponent();
            _device = device;
        }

		/// <summary>
		/// Set this before InitializeControls, because both list loaders read it and the on-level
		/// list is not rebuilt once bound.
		/// </summary>
		public DeviceSubType DeviceSubType { get; set; }

        public void InitializeControls()
        {
            LoadDeviceOnlevelComboBox();
            LoadDeviceRampRateComboBox();
        }

		/// <summary>
		/// Returns OffOnly whenever neither Toggle nor On Only is checked, including when no button
		/// is checked.
		/// </summary>
		public Common.ButtonType SelectedButtonType
		{
			get
			{
				if (rdoToggle.Checked)
					return Common.ButtonType.Toggle;
				if (rdoOnOnly.Checked)
					return Common.ButtonType.OnOnly;
				else
					return Common.ButtonType.OffOnly;
			}
		}

        /// <summary>
        /// Closing on Deactivate makes the form act as a popup that is dismissed by clicking
        /// elsewhere.
        /// </summary>
        private void EditOnlevelRamprateForm_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

				public void SetValue(object onlevel, object ramprate, Common.ButtonType buttonType)
        {
					// A null on-level selects "On". A numeric one gets a percent sign so it
					// matches a bound Value, so 50 becomes "50%".
					if (onlevel == null)
						cbxOnLevel.SelectedValue = "On";
					else
					{
						var stringValue = onlevel.ToString();
						if (Common.IsNumeric(stringValue))
							stringValue += "%";
						cbxOnLevel.SelectedValue = stringValue;
					}

          // Only a non-empty string is parsed, as hex after removing "0x", so "0x1A" gives 26.
          // Null, empty or non-string values select byte 31.
          cbxRampRate.SelectedValue = String.IsNullOrEmpty(ramprate as string) ? Convert.ToByte(31) : Convert.ToByte((ramprate.ToString()).Replace("0x", ""), 16);

					if (buttonType == Common.ButtonType.Toggle)
						rdoToggle.Checked = true;
					else if (buttonType == Common.ButtonType.OnOnly)
						rdoOnOnly.Checked = true;
					else
						rdoOffOnly.Checked = true;
          
        }

        private void LoadDeviceRampRateComboBox()
        {
            if (cbxRampRate.DataSource == null)
            {
                cbxRampRate.DisplayMember = "FriendlyName";
                cbxRampRate.ValueMember = "Value";
                cbxRampRate.DataSource = GallalixRampRate.RampRatesVi2;
            }

			// For FanLincMotor the ramp-rate list and its label are hidden, but the list stays
			// bound.
			cbxRampRate.Visible = (DeviceSubType != global::ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.DeviceSubType.FanLincMotor);
			this.radLabel2.Visible = (DeviceSubType != global::ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.DeviceSubType.FanLincMotor);
        }

        private void LoadDeviceOnlevelComboBox()
        {
            if (cbxOnLevel.DataSource == null)
            {
							Onlevel[] _onlevel;

							// Dimmable non-fan devices get 100% to 10% steps, FanLincMotor gets
							// fan speeds, and others get only On and Off. "Off" is displayed as
							// Off but carries the value "0%".
							if (Common.IsDimmableDevice(_device) && DeviceSubType != global::ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.DeviceSubType.FanLincMotor)
							{
								_onlevel = new Onlevel[]
								{ 
									new Onlevel("On", "On"),
									new Onlevel("100%", "100%"),
									new Onlevel("90%", "90%"),
									new Onlevel("80%", "80%"),
									new Onlevel("70%", "70%"),
									new Onlevel("60%", "60%"),
									new Onlevel("50%", "50%"),
									new Onlevel("40%", "40%"),
									new Onlevel("30%", "30%"),
									new Onlevel("20%", "20%"),
									new Onlevel("10%", "10%"),
									new Onlevel("Off", "0%")
								};
							}
							else if (DeviceSubType == global::ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.DeviceSubType.FanLincMotor)
							{
								_onlevel = new Onlevel[] 
								{
									new Onlevel("High", "High"),
									new Onlevel("Medium", "Medium"),
									new Onlevel("Low", "Low"),
									new Onlevel("Off", "Off")
								};
							}
							else
							{
								_onlevel = new Onlevel[] 
								{
									new Onlevel("On", "On"),
									new Onlevel("Off", "0%")
								};
							}

							cbxOnLevel.DisplayMember = "Text";
							cbxOnLevel.ValueMember = "Value";
							cbxOnLevel.DataSource = _onlevel;
					}
				}
			}
}
