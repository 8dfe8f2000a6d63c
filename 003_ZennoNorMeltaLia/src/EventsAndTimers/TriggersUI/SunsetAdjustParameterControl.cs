/*
 * Edits the signed minute Offset of a SunsetTrigger. A checkable HH:mm picker holds the magnitude
 * and the Before/After buttons hold the sign, with an unchecked picker standing for zero.
 * SetValues fills the controls from a trigger and GetValues writes them back into one. A nonzero
 * trigger passed before the handle exists is kept in _sst, and OnHandleCreated applies it again
 * and then clears the field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.MeltaLia.EventsAndTimers.TriggersUI
{
    public class SunsetAdjustParameterControl : ScriptingParametersControl
    {
        private SunsetTrigger _sst = null;
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private DateTimePicker _adjustTime;
        private RadioButton _rdioBefore;
        private RadioButton _rdoAfter;

        public SunsetAdjustParameterControl()
        {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            // Runs the deferred load; if nothing was parked, the null argument makes SetValues
            // return at once.
            SetValues(_sst);
            _sst = null;
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;

            _adjustTime.Value = DateTime.Today;
            SunsetTrigger sr = item as SunsetTrigger;
            if (sr != null && sr.Offset != 0) {
                if (!this.IsHandleCreated)
                    _sst = sr;
                // Positive offsets select After and negative ones select Before.
                if (sr.Offset > 0) {
                    _rdoAfter.Checked = true;
                    _rdioBefore.Checked = false;
                }
                else {
                    _rdoAfter.Checked = false;
                    _rdioBefore.Checked = true;
                }

                _adjustTime.Checked = true;
                _rdioBefore.Enabled = true;
                _rdoAfter.Enabled = true;
                // Today plus the absolute offset, so an Offset of 45 shows 00:45 with After
                // selected.
                _adjustTime.Value = DateTime.Today.AddMinutes(Math.Abs(sr.Offset));
            }
            else {
                _rdioBefore.Enabled = false;
                _rdoAfter.Enabled = false;
                _adjustTime.Checked = false;
                _adjustTime.Value = DateTime.Today;
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;

            SunsetTrigger sr = item as SunsetTrigger;
            if (sr != null) {
                // An unchecked picker stores 0; otherwise the time of day is stored in whole
                // minutes, negated when Before is chosen, so 00:45 with Before gives -45.
                if (_adjustTime.Checked) {
                    sr.Offset = (int)_adjustTime.Value.TimeOfDay.TotalMinutes;
                    if (_rdioBefore.Checked)
                        sr.Offset = -sr.Offset;
                }
                else
                    sr.Offset = 0;
            }
        }

        private void _adjustTime_ValueChanged(object sender, EventArgs e) {
            // The sign buttons are usable only while the picker's checkbox is ticked.
            _rdioBefore.Enabled = _adjustTime.Checked;
            _rdoAfter.Enabled = _adjustTime.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._adjustTime = new DateTimePicker();
            this._rdioBefore = new RadioButton();
            this._rdoAfter = new RadioButton();
            Label lblAdjustby = new Label();
            Label lblSunset = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAdjustby
            // 
            lblAdjustby.Anchor = AnchorStyles.Left;
            lblAdjustby.AutoSize = true;
            lblAdjustby.Location = new Point(3, 16);
            lblAdjustby.Name = "lblAdjustby";
            this.tableLayoutPanel1.SetRowSpan(lblAdjustby, 2);
            lblAdjustby.Size = new Size(54, 13);
            lblAdjustby.TabIndex = 0;
            lblAdjustby.Text = "Adjust By:";
            // 
            // lblSunset
            // 
            lblSunset.Anchor = AnchorStyles.Left;
            lblSunset.AutoSize = true;
            lblSunset.Location = new Point(219, 16);
            lblSunset.Name = "lblSunset";
            this.tableLayoutPanel1.SetRowSpan(lblSunset, 2);
            lblSunset.Size = new Size(40, 13);
            lblSunset.TabIndex = 4;
            lblSunset.Text = "Sunset";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(lblAdjustby, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._adjustTime, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._rdioBefore, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._rdoAfter, 2, 1);
            this.tableLayoutPanel1.Controls.Add(lblSunset, 3, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(262, 46);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _adjustTime
            // 
            this._adjustTime.Anchor = AnchorStyles.Left;
            this._adjustTime.CustomFormat = "HH:mm";
            this._adjustTime.Format = DateTimePickerFormat.Custom;
            this._adjustTime.Location = new Point(63, 13);
            this._adjustTime.Margin = new Padding(3, 3, 10, 3);
            this._adjustTime.Name = "_adjustTime";
            this.tableLayoutPanel1.SetRowSpan(this._adjustTime, 2);
            this._adjustTime.ShowCheckBox = true;
            this._adjustTime.ShowUpDown = true;
            this._adjustTime.Size = new Size(81, 20);
            this._adjustTime.TabIndex = 1;
            this._adjustTime.ValueChanged += new EventHandler(this._adjustTime_ValueChanged);
            // 
            // _rdioBefore
            // 
            this._rdioBefore.Anchor = AnchorStyles.Left;
            this._rdioBefore.AutoSize = true;
            this._rdioBefore.Checked = true;
            this._rdioBefore.Location = new Point(157, 3);
            this._rdioBefore.Name = "_rdioBefore";
            this._rdioBefore.Size = new Size(56, 17);
            this._rdioBefore.TabIndex = 2;
            this._rdioBefore.TabStop = true;
            this._rdioBefore.Text = "Before";
            this._rdioBefore.UseVisualStyleBackColor = true;
            // 
            // _rdoAfter
            // 
            this._rdoAfter.Anchor = AnchorStyles.Left;
            this._rdoAfter.AutoSize = true;
            this._rdoAfter.Location = new Point(157, 26);
            this._rdoAfter.Name = "_rdoAfter";
            this._rdoAfter.Size = new Size(47, 17);
            this._rdoAfter.TabIndex = 3;
            this._rdoAfter.Text = "After";
            this._rdoAfter.UseVisualStyleBackColor = true;
            // 
            // SunsetAdjustParameterControl
            // 
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SunsetAdjustParameterControl";
            this.Size = new Size(262, 46);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
