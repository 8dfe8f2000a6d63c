/*
 * Edits a ThermostatCondition, laid out as the sentence "is <mode> and actual temperature
 * <operator> <value>". InitControls fills the mode list and the operator selector once
 * InitializeComponent has created them. SetValues loads a condition and halves its stored
 * temperature, and GetValues writes the controls back and doubles it.
 */
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI
{
    public class ThermostatParametersControl : ScriptingParametersControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxThermostatModes;
        private System.Windows.Forms.Label label2;
        private ZennoNor.MeltaLia.UIElements.RelationalOperatorSelector cbxOperators;
        private System.Windows.Forms.NumericUpDown temperature;

        public ThermostatParametersControl()
        {
            InitializeComponent();
            InitControls();
        }

        public void InitControls()
        {
            cbxThermostatModes.Items.AddRange(ThermostatMode.GetAvailableConditions());
            cbxOperators.Populate();
        }

        #region ScriptingParametersControl Members
        public override void SetValues(ZennoNor.Gallalix.Scripting.ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatCondition condition = item as ThermostatCondition;

                if (condition != null)
                {
                    cbxThermostatModes.Text = condition.Mode.DisplayName;
                    cbxOperators.SelectedOperator = condition.Operator;
                    // The byte cast comes before the integer division, so a stored 140 shows as 70
                    // and 141 also shows as 70. The stored value must be 2 to 255 so the result
                    // lands in the box's 1 to 127 range; otherwise setting Value throws.
                    temperature.Value = (byte)condition.Temperature / 2;
                }
                else
                {
                    // Any other non-null item resets the controls to the first mode, the default
                    // operator and 70, and this needs at least one mode in the list.
                    cbxThermostatModes.SelectedIndex = 0;
                    cbxOperators.SelectedOperator = default(RelationalOperator);
                    temperature.Value = 70;
                }
            }
        }

        public override void GetValues(ZennoNor.Gallalix.Scripting.ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatCondition condition = item as ThermostatCondition;

                if (condition != null)
                {
                    // The mode travels as text: SetValues selects it by DisplayName, and this line
                    // parses the selected item's string.
                    condition.Mode = ThermostatMode.FromString(cbxThermostatModes.SelectedItem.ToString());
                    condition.Operator = cbxOperators.SelectedOperator;                    
                    // Doubling 70 gives 140, and the box's 1 to 127 range gives 2 to 254, which
                    // fits in a byte.
                    condition.Temperature = (GallalixTemperature)((byte)(temperature.Value * 2));
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbxThermostatModes = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbxOperators = new ZennoNor.MeltaLia.UIElements.RelationalOperatorSelector();
            this.temperature = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.temperature)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "is";
            // 
            // cbxThermostatModes
            // 
            this.cbxThermostatModes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxThermostatModes.FormattingEnabled = true;
            this.cbxThermostatModes.Location = new System.Drawing.Point(15, 6);
            this.cbxThermostatModes.Name = "cbxThermostatModes";
            this.cbxThermostatModes.Size = new System.Drawing.Size(93, 21);
            this.cbxThermostatModes.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(110, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "and actual temperature";
            // 
            // cbxOperators
            // 
            this.cbxOperators.FormattingEnabled = true;
            this.cbxOperators.Location = new System.Drawing.Point(228, 7);
            this.cbxOperators.Name = "cbxOperators";
            this.cbxOperators.Size = new System.Drawing.Size(40, 21);
            this.cbxOperators.TabIndex = 3;
            // 
            // temperature
            // 
            this.temperature.Location = new System.Drawing.Point(273, 7);
            this.temperature.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.temperature.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.temperature.Name = "temperature";
            this.temperature.Size = new System.Drawing.Size(41, 20);
            this.temperature.TabIndex = 4;
            this.temperature.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // ThermostatParametersControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.temperature);
            this.Controls.Add(this.cbxOperators);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbxThermostatModes);
            this.Controls.Add(this.label1);
            this.Name = "ThermostatParametersControl";
            this.Size = new System.Drawing.Size(319, 33);
            ((System.ComponentModel.ISupportInitialize)(this.temperature)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
