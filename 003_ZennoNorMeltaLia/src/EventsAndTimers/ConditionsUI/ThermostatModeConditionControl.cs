/*
 * Edits a thermostat mode condition with an equal/not-equal operator and a mode list. The list's
 * index order is shared by SetValues and GetValues: 0 Auto, 1 Off, 2 Cool, 3 Heat, 4 Time of Day.
 * SetValues rebuilds the list each time and asks the core for the active device at the item's
 * source address. It adds the fifth entry when that device is a TempLinc or when the stored mode
 * needs it. GetValues turns the selected index back into a TempLincMode, so any change to the list
 * order must be made in both switches.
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
    public class ThermostatModeConditionControl : ScriptingParametersControl
    {
        private IContainer components;

        private RelationalOperatorSelector cboConditionOps;
        private ComboBox cboModes;

        public ThermostatModeConditionControl()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent creates the selector; the mode list itself stays
            // empty until SetValues fills it.
            this.cboConditionOps.SetAvailableOperators(new string[] { "=", "<>" });
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item != null)
            {
                // The list is rebuilt on every call so that entries never pile up. "Time of Day"
                // is appended for a TempLinc source, or when the stored condition already uses it.
                cboModes.Items.Clear();
                // These four entries always sit at indices 0 to 3, which both switches below rely
                // on.
                cboModes.Items.AddRange(new string[] { "Auto", "Off", "Cool", "Heat" });

                // The source's "address" attribute is optional; without it no device lookup
                // happens and only four modes are listed.
                if (item.SourceID.Attributes.ContainsKey("address"))
                {
                    // The attribute is cast to GallalixAddress, and any result that is not an
                    // ITempLinc becomes null through the as cast.
                    var device = ZennoNor.Gallalix.GallalixCore.IGallalixCore.GetActiveDevice((GallalixAddress)item.SourceID.Attributes["address"]) as ITempLinc;
                    if (device != null)
                    {
                        cboModes.Items.Add("Time of Day");
                    }
                }

                ThermostatModeCondition modeCondition = item as ThermostatModeCondition;
                if (modeCondition != null)
                {
                    this.cboConditionOps.SelectedOperator = modeCondition.CompareOperator;
                    // Auto has no case of its own and falls to default, as does any mode not
                    // listed, so both show index 0.
                    switch (modeCondition.Mode)
                    {
                        case TempLincMode.Off:
                            cboModes.SelectedIndex = 1;
                            break;

                        case TempLincMode.Cool:
                            cboModes.SelectedIndex = 2;
                            break;

                        case TempLincMode.Heat:
                            cboModes.SelectedIndex = 3;
                            break;

                        case TempLincMode.TimeOfDay:
                            // Index 4 exists when the device check above appended "Time of
                            // Day"; otherwise it is appended here so the stored mode is kept.
                            if (cboModes.Items.Count < 5)
                            {
                                cboModes.Items.Add("Time of Day");
                            }
                            cboModes.SelectedIndex = 4;
                            break;


                        default:
                            cboModes.SelectedIndex = 0;
                            break;
                    }
                }
                else
                {
                    // An item of another type gets equal and "Auto"; a null item skips everything,
                    // including the rebuild of the list.
                    this.cboConditionOps.SelectedOperator = RelationalOperator.EQ;
                    cboModes.SelectedIndex = 0;
                }
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item != null)
            {
                ThermostatModeCondition modeCondition = item as ThermostatModeCondition;
                if (modeCondition != null)
                {
                    modeCondition.CompareOperator = this.cboConditionOps.SelectedOperator;
                    // With nothing selected (-1) or an index past 4, the default stores Auto, the
                    // same as index 0.
                    switch (cboModes.SelectedIndex)
                    {
                        case 0:
                            modeCondition.Mode = TempLincMode.Auto;
                            break;
                        
                        case 1:
                            modeCondition.Mode = TempLincMode.Off;
                            break;

                        case 2:
                            modeCondition.Mode = TempLincMode.Cool;
                            break;

                        case 3:
                            modeCondition.Mode = TempLincMode.Heat;
                            break;

                        case 4:
                            modeCondition.Mode = TempLincMode.TimeOfDay;
                            break;

                        default:
                            modeCondition.Mode = TempLincMode.Auto;
                            break;
                    }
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
            this.cboModes = new ComboBox();
            base.SuspendLayout();

            this.cboConditionOps.FormattingEnabled = true;
            this.cboConditionOps.Location = new Point(3, 3);
            this.cboConditionOps.Name = "cboConditionOps";
            this.cboConditionOps.Size = new Size(0x29, 0x15);
            this.cboConditionOps.TabIndex = 2;

            this.cboModes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboModes.FormattingEnabled = true;
            this.cboModes.Location = new Point(58, 3);
            this.cboModes.Name = "cboModes";
            this.cboModes.Size = new Size(101, 21);
            this.cboModes.TabIndex = 3;

            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.cboConditionOps);
            base.Controls.Add(this.cboModes);
            base.Name = "ThermostatModeConditionControl";
            base.Size = new Size(0xa4, 0x1b);
            base.ResumeLayout(false);
        }
    }
}
