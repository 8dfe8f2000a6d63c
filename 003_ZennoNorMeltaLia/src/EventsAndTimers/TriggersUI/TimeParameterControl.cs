/*
 * Edits a TimeOfTheDayTrigger: a 12-hour picker sets its Time, and a checkable HH:mm picker sets
 * Vary in minutes, where unchecked means zero. SetValues loads a trigger, deferring through _tod
 * and OnHandleCreated if no handle exists yet, and GetValues copies the pickers back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.MeltaLia.EventsAndTimers.TriggersUI
{
    public class TimeParameterControl : ScriptingParametersControl
    {
        private TimeOfTheDayTrigger _tod = null;
        private IContainer components = null;
        private DateTimePicker _dateTime;
        private TableLayoutPanel tableLayoutPanel1;
        private DateTimePicker _securitMargin;
        private Label label1;

        public TimeParameterControl()
        {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetValues(_tod);
            _tod = null;
        }

        /// <summary>
        /// Gives an unchecked margin picker a 00:15 value, so ticking it starts at fifteen minutes.
        /// The box is checked only long enough to set the value, and the sender is ignored.
        /// </summary>
        void SetSecurityMargin(object o, EventArgs e) {
            if (!_securitMargin.Checked) {
                _securitMargin.Checked = true;
                _securitMargin.Value = DateTime.Today.AddMinutes(15);
                _securitMargin.Checked = false;
            }
        }

        public override void SetValues(ScriptingItem item)
        {            
            // This is queued rather than run now, so it sees the Checked state set below; a
            // trigger with Vary 0 ends up unchecked and then gets the 00:15 default.
            if (this.IsHandleCreated)
                this.BeginInvoke(new EventHandler(SetSecurityMargin), item, EventArgs.Empty);

            if (item == null)
                return;

            TimeOfTheDayTrigger tod = item as TimeOfTheDayTrigger;
            if (tod != null)
            {
                if (!this.IsHandleCreated)
                    _tod = tod;

                _dateTime.Value = DateTime.Today + tod.Time;

                // Vary 20 shows 00:20 checked; Vary 0 leaves the margin value untouched.
                if (tod.Vary != 0)
                    _securitMargin.Value = DateTime.Today.AddMinutes(tod.Vary);

                _securitMargin.Checked = tod.Vary != 0 ? true : false;
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;

            TimeOfTheDayTrigger tod = item as TimeOfTheDayTrigger;
            if (tod != null)
            {
                tod.Time = _dateTime.Value.TimeOfDay;
                if (_securitMargin.Checked)
                    tod.Vary = (int)_securitMargin.Value.TimeOfDay.TotalMinutes;
                else
                    tod.Vary = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._dateTime = new DateTimePicker();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._securitMargin = new DateTimePicker();
            this.label1 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _dateTime
            // 
            this._dateTime.CustomFormat = "hh:mm t";
            this._dateTime.Format = DateTimePickerFormat.Custom;
            this._dateTime.Location = new Point(3, 3);
            this._dateTime.Name = "_dateTime";
            this._dateTime.ShowUpDown = true;
            this._dateTime.Size = new Size(90, 20);
            this._dateTime.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._dateTime, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._securitMargin, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(267, 26);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _securitMargin
            // 
            this._securitMargin.CustomFormat = "   HH:mm";
            this._securitMargin.Format = DateTimePickerFormat.Custom;
            this._securitMargin.Location = new Point(169, 3);
            this._securitMargin.Name = "_securitMargin";
            this._securitMargin.ShowCheckBox = true;
            this._securitMargin.ShowUpDown = true;
            this._securitMargin.Size = new Size(95, 20);
            this._securitMargin.TabIndex = 3;
            this._securitMargin.Value = new DateTime(2008, 4, 15, 0, 15, 0, 0);
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new Point(99, 6);
            this.label1.Name = "label1";
            this.label1.Padding = new Padding(10, 0, 0, 0);
            this.label1.Size = new Size(64, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "± Security";
            // 
            // TimeParameterControl
            // 
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "TimeParameterControl";
            this.Size = new Size(267, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
