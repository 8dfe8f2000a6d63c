/*
 * Edits a thermostat temperature condition with a full operator selector and a list of
 * whole-degree setpoints. SetValues must run before GetValues because it sets the shared state. It
 * checks whether the source device is a TempLinc reporting in Celsius and, if so, switches
 * isCelsius, max and min to that device's range, then fills the list from max downward. The stored
 * Temperature is in Fahrenheit. In Celsius mode SetValues converts it for display, and GetValues
 * converts the chosen value back and records the unit in DeviceInCelsius.
 */
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia.UIElements;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class ThermostatTemperatureConditionControl : ScriptingParametersControl
    {
        private bool isCelsius = false;
        private IContainer components;
        private RelationalOperatorSelector cboConditionOps;
        private ComboBox cboTemperature;
        /// <summary>
        /// Default Fahrenheit bounds, replaced only when a Celsius TempLinc is found; max is the
        /// first list entry and the base for index arithmetic.
        /// </summary>
        private int max = 97;
        private int min = 35;
        /// <summary>
        /// Condition temperature in the list's unit, compared with each entry to choose the
        /// selection.
        /// </summary>
        private int temperature;

        public ThermostatTemperatureConditionControl()
        {
            this.InitializeComponent();
            this.cboConditionOps.Populate();
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatTemperatureCondition condition = item as ThermostatTemperatureCondition;
                if (condition != null)
                {
                    condition.CompareOperator = this.cboConditionOps.SelectedOperator;
                    condition.DeviceInCelsius = isCelsius;

                    if(isCelsius)
                        condition.Temperature = (byte)Converter.ToFahrenheit(max - cboTemperature.SelectedIndex);
                    else
                        condition.Temperature = (byte)(max - cboTemperature.SelectedIndex);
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
            this.cboTemperature = new ComboBox();
            base.SuspendLayout();
            this.cboConditionOps.FormattingEnabled = true;
            this.cboConditionOps.Location = new Point(3, 3);
            this.cboConditionOps.Name = "cboConditionOps";
            this.cboConditionOps.Size = new Size(0x29, 0x15);
            this.cboConditionOps.TabIndex = 0;
            this.cboTemperature.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboTemperature.FormattingEnabled = true;
            this.cboTemperature.Location = new Point(50, 3);
            this.cboTemperature.Name = "cboTemperature";
            this.cboTemperature.Size = new Size(0x2f, 0x15);
            this.cboTemperature.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cboTemperature);
            base.Controls.Add(this.cboConditionOps);
            base.Name = "ThermostatTemperatureConditionControl";
            base.Size = new Size(0x66, 0x1c);
            base.ResumeLayout(false);
        }

        public override void SetValues(ScriptingItem item)
        {
            // Cleared before the null check, so a null item leaves the list empty.
            cboTemperature.Items.Clear();
            if (item != null)
            {
                if (item.SourceID.Attributes.ContainsKey("address"))
                {
                    var device = ZennoNor.Gallalix.GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)item.SourceID.Attributes["address"]) as ITempLinc;
                    // A Fahrenheit device, a non-TempLinc result or a failed lookup keeps the
                    // current unit and bounds.
                    if (device != null && !device.IsFahrenheit)
                    {
                        isCelsius = true;
                        max = device.MaxCoolPoint;
                        min = device.MinHeatPoint;
                    }
                }
                ThermostatTemperatureCondition condition = item as ThermostatTemperatureCondition;

                if (condition != null)
                {
                    if (isCelsius)
                    {
                        temperature = Converter.ToCelsius(condition.Temperature);
                    }
                    else
                    {
                        temperature = condition.Temperature;
                    }
                    
                    this.cboConditionOps.SelectedOperator = condition.CompareOperator;
                }
                else
                {
                    this.cboConditionOps.SelectedOperator = RelationalOperator.EQ;
                }

                // populate temperature dropdownlist
                int indx = 0;
                // With the defaults 97 and 35, the entries run from 97 down to 37, 61 in all.
                for (int i = max; i > min + 1; i--)
                {
                    this.cboTemperature.Items.Add(i);
                    if (i == temperature)
                    {
                        indx = cboTemperature.Items.Count - 1;
                    }
                }
                // If no entry equals temperature, index 0, the max value, is selected.
                cboTemperature.SelectedIndex = indx;
            }
        }
    }
}
