/*
 * Edits a thermostat humidity condition with a full relational operator selector and a percentage
 * list running from "99%" down to "0%". The constructor builds that list in descending order.
 * SetValues and GetValues therefore convert between humidity and list index as 99 minus the value,
 * and must stay in step with the constructor's loop.
 */
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia.UIElements;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class ThermostatHumidityConditionControl : ScriptingParametersControl
    {
        private IContainer components;
        private ComboBox cboHumidity;
        private RelationalOperatorSelector cboConditionOps;

        public ThermostatHumidityConditionControl()
        {
            this.InitializeComponent();
            this.cboConditionOps.Populate();
            // Index 0 holds 99% and index 99 holds 0%, giving 100 entries.
            for (int i = 99; i >= 0; i--)
            {
                this.cboHumidity.Items.Add(string.Format("{0}%", i));
            }
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatHumidityCondition humidityCondition = item as ThermostatHumidityCondition;
                if (humidityCondition != null)
                {
                    this.cboConditionOps.SelectedOperator = humidityCondition.CompareOperator;
                    // For example, a stored humidity of 45 selects index 54, the "45%" entry.
                    cboHumidity.SelectedIndex = 99 - humidityCondition.Humidity;
                }
                else
                {
                    this.cboConditionOps.SelectedOperator = RelationalOperator.EQ;
                    // Index 19 is the "80%" entry, paired with the equal operator when the item is
                    // of another type.
                    cboHumidity.SelectedIndex = 19;
                }
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatHumidityCondition humidityCondition = item as ThermostatHumidityCondition;
                if (humidityCondition != null)
                {
                    humidityCondition.CompareOperator = this.cboConditionOps.SelectedOperator;
                    // Reverses the mapping, so index 54 stores 45 again.
                    humidityCondition.Humidity = (byte) (99 - cboHumidity.SelectedIndex);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cboHumidity = new ComboBox();
            this.cboConditionOps = new RelationalOperatorSelector();
            base.SuspendLayout();

            cboHumidity.DropDownStyle = ComboBoxStyle.DropDownList;
            cboHumidity.FormattingEnabled = true;
            cboHumidity.Location = new Point(58, 0);
            cboHumidity.Name = "cboHumidity";
            cboHumidity.Size = new Size(55, 21);
            cboHumidity.TabIndex = 1;

            this.cboConditionOps.FormattingEnabled = true;
            this.cboConditionOps.Location = new Point(3, 0);
            this.cboConditionOps.Name = "cboConditionOps";
            this.cboConditionOps.Size = new Size(0x29, 0x15);
            this.cboConditionOps.TabIndex = 0;
            
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cboConditionOps);
            base.Controls.Add(cboHumidity);
            base.Name = "ThermostatHumidityConditionControl";
            base.Size = new Size(119, 24);
            base.ResumeLayout(false);
        }
    }
}
