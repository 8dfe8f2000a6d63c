/*
 * Edits a thermostat fan condition with two drop-downs. The first is an operator limited to equal
 * and not-equal; the second is a fan-mode list of "Auto" and "Always". SetValues copies a
 * ThermostatFanCondition into the drop-downs and GetValues writes it back. The item order fixed in
 * InitializeComponent ties index 0 to TempLincFan.Auto and index 1 to TempLincFan.On.
 */
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia.UIElements;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class ThermostatFanConditionControl : ScriptingParametersControl
    {
        private IContainer components;

        private RelationalOperatorSelector cboConditionOps;
        private ComboBox cboFanMods;

        public ThermostatFanConditionControl()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the selector, and limits it to "="
            // and "<>".
            this.cboConditionOps.SetAvailableOperators(new string[] { "=", "<>" });
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatFanCondition fanCondition = item as ThermostatFanCondition;
                if (fanCondition != null)
                {
                    this.cboConditionOps.SelectedOperator = fanCondition.CompareOperator;
                    // Only TempLincFan.On selects index 1 ("Always"); every other fan mode is
                    // shown as "Auto" at index 0.
                    cboFanMods.SelectedIndex = (fanCondition.FanMode == TempLincFan.On ? 1 :0);
                }
                else
                {
                    // An item of another condition type gets the defaults, equal and "Auto", while
                    // a null item leaves both drop-downs unchanged.
                    this.cboConditionOps.SelectedOperator = RelationalOperator.EQ;
                    cboFanMods.SelectedIndex = 0;
                }
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatFanCondition fanCondition = item as ThermostatFanCondition;
                if (fanCondition != null)
                {
                    fanCondition.CompareOperator = this.cboConditionOps.SelectedOperator;
                    // Index 1 maps back to On, and any other index, including -1 with nothing
                    // selected, stores Auto.
                    fanCondition.FanMode = (cboFanMods.SelectedIndex == 1) ? TempLincFan.On : TempLincFan.Auto;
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
            this.cboConditionOps = new RelationalOperatorSelector();
            this.cboFanMods = new ComboBox();
            base.SuspendLayout();
            this.cboConditionOps.FormattingEnabled = true;
            this.cboConditionOps.Location = new Point(3, 3);
            this.cboConditionOps.Name = "cboConditionOps";
            this.cboConditionOps.Size = new Size(0x29, 0x15);
            this.cboConditionOps.TabIndex = 2;

            this.cboFanMods.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboFanMods.FormattingEnabled = true;
            this.cboFanMods.Items.AddRange(new object[] { "Auto", "Always" });
            this.cboFanMods.Location = new Point(58, 3);
            this.cboFanMods.Name = "cboFanMods";
            this.cboFanMods.Size = new Size(64, 21);
            this.cboFanMods.TabIndex = 3;

            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cboConditionOps);
            base.Controls.Add(this.cboFanMods);
            base.Name = "ThermostatFanConditionControl";
            base.Size = new Size(0x7e, 0x1b);
            base.ResumeLayout(false);
        }
    }
}
