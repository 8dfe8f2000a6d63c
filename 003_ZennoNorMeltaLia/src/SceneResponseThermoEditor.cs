/*
 * Edits a scene's thermostat response: mode, fan, and cool and heat set points, all stored in the
 * three data bytes of `_member`. The Load handler decodes those bytes into the controls, and
 * SaveResponse encodes the controls back into them. The thermostat mode combo shows or hides the
 * set-point panels. The two set-point handlers check the gap between the selections and reset a
 * rejected one to its stored value, using `_usersChange` to skip that check during programmatic
 * updates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia {
    public partial class SceneResponseThermoEditor : SceneResponseEditor {
        /// <summary>
        /// While false, both set-point handlers skip validation; it is cleared only around
        /// assignments made by code, so those never raise the warning dialog.
        /// </summary>
        bool _usersChange = true;

        public SceneResponseThermoEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// Inverse of the Load handler; returns without writing anything when `_member` is null.
        /// </summary>
        public override void SaveResponse() {
            if (_member == null)
                return;

            // CtrlD1 low nibble - Control mode 
            byte CtrlD1 = 3;    // AUTO
            switch (this.cbxThermoMode.SelectedIndex) {
            case 1:
                CtrlD1 = 2; // COOL
                break;
            case 2:
                CtrlD1 = 1; // HEAT
                break;
            case 3:
                CtrlD1 = 0; // OFF
                break;
            }

            // CtrlD1 - Fan mode
            if (this.cbxFanMode.SelectedIndex == 1) {
                // The fan flag sits in bit 4 above the mode nibble, e.g. Cool with Always On gives
                // 0x02 | 0x10 = 0x12, which Load decodes back to Cool / Always On.
                CtrlD1 |= 0x10; //FAN ON
            }

            _member.Data1 = CtrlD1;
                            
            // CtrlD2 and CtrlD3
            _member.Data2 = (byte)(((byte)this.cbxCoolSetPoint.SelectedTemperature)/2);
            // Both set points are stored halved, cool in Data2 and heat in Data3, and Load doubles
            // them, so an odd value such as 75 saves as 37 and reloads as 74.
            _member.Data3 = (byte)(((byte)this.cbxHeatSetPoint.SelectedTemperature)/2);
        }

        private void SceneResponseThermoEditor_Load(object sender, EventArgs e) {
            if (_scene != null)
                this.Text = "  " + _scene.Name;

            if (this._member != null) {
                gbxResponse.Text = _member.MemberName.Replace(" - Thermostat's Controllers", String.Empty) + " Response";

                // Setting Text selects the matching list item, and the mode combo's
                // SelectedIndexChanged then sets panel visibility. Any Data1 outside these eight
                // values loads as Auto / Auto.
                switch (_member.Data1) {
                case 0x00:
                    cbxThermoMode.Text = "Off";
                    cbxFanMode.Text = "Auto";
                    break;
                case 0x01:
                    cbxThermoMode.Text = "Heat";
                    cbxFanMode.Text = "Auto";
                    break;
                case 0x02:
                    cbxThermoMode.Text = "Cool";
                    cbxFanMode.Text = "Auto";
                    break;
                case 0x03:
                    cbxThermoMode.Text = "Auto";
                    cbxFanMode.Text = "Auto";
                    break;
                case 0x10:
                    cbxThermoMode.Text = "Off";
                    cbxFanMode.Text = "Always On";
                    break;
                case 0x11:
                    cbxThermoMode.Text = "Heat";
                    cbxFanMode.Text = "Always On";
                    break;
                case 0x12:
                    cbxThermoMode.Text = "Cool";
                    cbxFanMode.Text = "Always On";
                    break;
                case 0x13:
                    cbxThermoMode.Text = "Auto";
                    cbxFanMode.Text = "Always On";
                    break;
                default:
                    cbxThermoMode.Text = "Auto";
                    cbxFanMode.Text = "Auto";
                    break;
                }

                // Validation is suspended because cool is assigned while heat still holds its
                // earlier selection, so checking the pair mid-update would compare against a stale
                // partner.
                this._usersChange = false;
                cbxCoolSetPoint.SelectedTemperature = new GallalixTemperature((byte)(_member.Data2 * 2));
                cbxHeatSetPoint.SelectedTemperature = new GallalixTemperature((byte)(_member.Data3 * 2));
                this._usersChange = true;
            }

        }

        /// <summary>
        /// Index -1 matches no case and leaves both panels as they are.
        /// </summary>
        private void cbxThermoMode_SelectedIndexChanged(object sender, EventArgs e) {
            switch (this.cbxThermoMode.SelectedIndex) {
            case 0: //AUTO
                this.pnlCool.Visible = true;
                this.pnlHeat.Visible = true;
                break;
            case 1: //COOL
                this.pnlCool.Visible = true;
                this.pnlHeat.Visible = false;
                break;
            case 2: //HEAT
                this.pnlCool.Visible = false;
                this.pnlHeat.Visible = true;
                break;
            case 3: //OFF
                this.pnlCool.Visible = false;
                this.pnlHeat.Visible = false;
                break;
            }
        }

        private void cbxCoolSetPoint_SelectedIndexChanged(object sender, EventArgs e) {
            // Rejects when the heat index is below the cool index plus 2. The box is reset to the
            // stored Data2 value, not to the previous selection; with no `_member` the rejected
            // choice stays.
            if (_usersChange && cbxCoolSetPoint.SelectedIndex + 2 > cbxHeatSetPoint.SelectedIndex) {
                System.Windows.Forms.MessageBox.Show("Cool Set Point must be at least 2 degrees higher than Heat Set Point.", 
                                                     "Invalid Selection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                if (this._member != null) {
                    this._usersChange = false;
                    cbxCoolSetPoint.SelectedTemperature = new GallalixTemperature((byte)(_member.Data2 * 2));
                    this._usersChange = true;
                }
            }
        }

        private void cbxHeatSetPoint_SelectedIndexChanged(object sender, EventArgs e) {
            // Same index condition as the cool handler, seen from the heat side; a rejected choice
            // resets to the stored Data3 value.
            if (_usersChange && cbxHeatSetPoint.SelectedIndex - 2 < cbxCoolSetPoint.SelectedIndex) {
                System.Windows.Forms.MessageBox.Show("Heat Set Point must be at least 2 degrees higher than Cool Set Point.", 
                                                     "Invalid Selection", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                if (this._member != null) {
                    this._usersChange = false;
                    cbxHeatSetPoint.SelectedTemperature = new GallalixTemperature((byte)(_member.Data3 *2));
                    this._usersChange = true;
                }
            }
        }


    }
}
