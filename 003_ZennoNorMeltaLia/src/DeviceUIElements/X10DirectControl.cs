/*
 * Binds an X10Device to a panel of selectors, a dimmable checkbox, device-type radio buttons and
 * command buttons. OnDeviceChanged copies the device's settings into the controls, and the event
 * handlers write user edits back or send commands. Each handler acts only when the bound device is
 * an X10Device. X10UIFactory hands this control and an icon sized to the request to the generic
 * device UI.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZennoNor.MeltaLia.DeviceUIElements;
using ZennoNor.Gallalix.Devices;
using System.Drawing.Drawing2D;
using ZennoNor.X10;


namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public partial class X10DirectControl : DeviceControlBase
    {

        /// <summary>
        /// Null whenever the bound device is not an X10Device, which turns every handler below into
        /// a no-op.
        /// </summary>
        private X10Device x10device = null;

        public X10DirectControl()
        {
            this.InitializeComponent();
        }

        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();

            // Assigned before the selectors are set, so if setting them raises
            // SelectedIndexChanged, the handlers write the same values back to this device.
            x10device = _device as X10Device;

            if (x10device != null)
            {
                X10HouseCodes houseCode = (X10HouseCodes)x10device.HouseCode.ToString();
                this.houseCodeSelector.SelectedHouseCode = houseCode;

                X10UnitCodes unitCode = (X10UnitCodes)x10device.UnitCode.ToString();
                this.unitCodeSelector.SelectedUnitCode = unitCode;

                // Any type other than Receiver or Transmitter shows as Both. Setting Checked in
                // code does not raise Click, so deviceType_Click does not fire here.
                switch (x10device.DeviceType)
                {
                    case X10DeviceType.Receiver:
                        this.rdoReceiver.Checked = true;
                        break;
                    case X10DeviceType.Transmitter:
                        this.rdoTransmitter.Checked = true;
                        break;
                    default:
                        this.rdoBoth.Checked = true;
                        break;
                }

                this.chkDimmable.Checked = x10device.Dimmable;

                // Brighten and Dim are shown only for dimmable devices.
                this.btnBright.Visible = x10device.Dimmable;
                this.btnDim.Visible = x10device.Dimmable;
            }
        }

        private void houseCodeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                // Stores the first character of the selected code's string form as the device's
                // house code.
                x10device.HouseCode = this.houseCodeSelector.SelectedHouseCode.ToString()[0];
            }
        }

        private void unitCodeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                x10device.UnitCode = (byte)this.unitCodeSelector.SelectedCode;
            }
        }

        private void chkDimmable_Click(object sender, EventArgs e)
        {
            // The buttons follow the checkbox even with no device bound, so the panel stays
            // consistent on its own.
            this.btnBright.Visible = this.chkDimmable.Checked;
            this.btnDim.Visible = this.chkDimmable.Checked;

            if (x10device != null)
            {
                x10device.Dimmable = this.chkDimmable.Checked;
            }
        }

        private void deviceType_Click(object sender, EventArgs e)
        {
            // All three radio buttons share this handler, so it reads which one is checked rather
            // than the sender. If none is checked, the device type is left unchanged.
            if (x10device != null)
            {
                if (this.rdoReceiver.Checked)
                {
                    x10device.DeviceType = X10DeviceType.Receiver;
                }
                else if (this.rdoTransmitter.Checked)
                {
                    x10device.DeviceType = X10DeviceType.Transmitter;
                }
                else if (this.rdoBoth.Checked)
                {
                    x10device.DeviceType = X10DeviceType.Both;
                }
            }
        }

        private void btnOn_Click(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                // SendMessage returns false on failure, and the message box is owned by this
                // control.
                if (!x10device.SendMessage(X10Commands.On))
                {
                    MessageBox.Show(this, "Unable to send message.", "Turning On Failed", MessageBoxButtons.OK);
                }
            }
        }

        private void btnOff_Click(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                if (!x10device.SendMessage(X10Commands.Off))
                {
                    MessageBox.Show(this, "Unable to send message.", "Turning Off Failed", MessageBoxButtons.OK);
                }
            }
        }

        private void btnBright_Click(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                if (!x10device.SendMessage(X10Commands.Bright))
                {
                    MessageBox.Show(this, "Unable to send message.", "Brightening Failed", MessageBoxButtons.OK);
                }
            }
        }

        private void btnDim_Click(object sender, EventArgs e)
        {
            if (x10device != null)
            {
                if (!x10device.SendMessage(X10Commands.Dim))
                {
                    MessageBox.Show(this, "Unable to send message.", "Dimming Failed", MessageBoxButtons.OK);
                }
            }
        }
    }

    internal class X10UIFactory : GenericDeviceUIFactory
    {
        public override DeviceControlBase GetDeviceControlUI()
        {
            return new X10DirectControl();
        }

        public override Image GetDeviceIcon(byte size)
        {
            // Picks the smallest icon that is not below the request: above 48 gives 64x64, 25 to
            // 48 gives 32x32 (size 32 gives 32x32, size 48 also gives 32x32), and 24 or less gives
            // 16x16.
            if (size > 48)
            {
                return ZennoNor.MeltaLia.Properties.Resources.x10_64x64;
            }
            else if (size > 24)
            {
                return ZennoNor.MeltaLia.Properties.Resources.x10_32x32;
            }
            else
            {
                Image icon = ZennoNor.MeltaLia.Properties.Resources.x10_16x16;
                // Only the 16x16 icon is tagged with its name; the larger icons are returned
                // without a tag.
                icon.Tag = "x10_16x16";
                return icon;
            }
        }
    }
}
