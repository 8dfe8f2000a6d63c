/*
 * Edits the X10Message of an OnX10Trigger with three selectors for house code, unit code and
 * command. SetValues copies the message's parts into the selectors, and GetValues reads them back.
 * If no handle exists yet, SetValues keeps the trigger in _oxt so OnHandleCreated can apply it
 * again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;
using ZennoNor.X10;
using ZennoNor.X10.UIElements;

namespace ZennoNor.MeltaLia.EventsAndTimers.TriggersUI
{
    public class X10TriggerParameterControl : ScriptingParametersControl
    {
        private OnX10Trigger _oxt = null;
        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private X10HouseCodeSelector _houseCode;
        private X10UnitCodeSelector _unitCode;
        private X10CommandCodeSelector _command;

        public X10TriggerParameterControl()
        {
            InitializeComponent();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SetValues(_oxt);
            _oxt = null;
        }

        public override void SetValues(ScriptingItem item)
        {
            if (item == null)
                return;

            OnX10Trigger trig = item as OnX10Trigger;
            if (trig != null)
            {
                // Parked so the selections are redone once the handle is created; OnHandleCreated
                // then resets the field to null.
                if (!this.IsHandleCreated)
                    _oxt = trig;

                _houseCode.SelectedHouseCode = trig.Message.X10HouseCode;
                _unitCode.SelectedUnitCode = trig.Message.X10UnitCode;
                _command.SelectedCommand = trig.Message.X10Command;
            }
        }

        public override void GetValues(ScriptingItem item)
        {
            if (item == null)
                return;

            OnX10Trigger trig = item as OnX10Trigger;
            if (trig != null)
            {
                // Builds a new message from the current selections instead of changing the
                // trigger's existing one.
                trig.Message = new X10Message(
                    _houseCode.SelectedHouseCode,
                    _unitCode.SelectedUnitCode,
                    _command.SelectedCommand);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three selectors in one row; each selected value is set to null here until
        /// SetValues fills it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._houseCode = new X10HouseCodeSelector();
            this._unitCode = new X10UnitCodeSelector();
            this._command = new X10CommandCodeSelector();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this._houseCode, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._unitCode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._command, 2, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(248, 27);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // _houseCode
            // 
            this._houseCode.DisplayMember = "DisplayName";
            this._houseCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this._houseCode.FormattingEnabled = true;
            this._houseCode.Location = new Point(3, 3);
            this._houseCode.Name = "_houseCode";
            this._houseCode.SelectedHouseCode = null;
            this._houseCode.Size = new Size(60, 21);
            this._houseCode.TabIndex = 5;
            // 
            // _unitCode
            // 
            this._unitCode.DisplayMember = "DisplayName";
            this._unitCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this._unitCode.FormattingEnabled = true;
            this._unitCode.Location = new Point(69, 3);
            this._unitCode.Name = "_unitCode";
            this._unitCode.SelectedUnitCode = null;
            this._unitCode.Size = new Size(60, 21);
            this._unitCode.TabIndex = 6;
            // 
            // _command
            // 
            this._command.DisplayMember = "DisplayName";
            this._command.DropDownStyle = ComboBoxStyle.DropDownList;
            this._command.FormattingEnabled = true;
            this._command.Location = new Point(135, 3);
            this._command.Name = "_command";
            this._command.SelectedCommand = null;
            this._command.Size = new Size(110, 21);
            this._command.TabIndex = 7;
            // 
            // X10TriggerParameterControl
            // 
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.MinimumSize = new Size(248, 27);
            this.Name = "X10TriggerParameterControl";
            this.Size = new Size(248, 27);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
