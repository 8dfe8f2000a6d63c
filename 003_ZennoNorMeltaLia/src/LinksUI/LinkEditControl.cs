/*
 * A base editor that a DataGridView cell hosts to edit a responder link, with Save and Cancel link
 * labels that end the grid's edit. SetLink loads a link and clears the cancel flag. When focus
 * leaves the control and Cancel was not clicked, it calls the overridable SaveChanges and then
 * marks the grid's current cell dirty. The formatted value is always an empty string, so the grid
 * receives no text from this control. A static helper builds a one-line description of a link from
 * its controller and responder sides.
 */
namespace ZennoNor.MeltaLia.LinksUI
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Text;
    using ZennoNor.Gallalix;
    using ZennoNor.Utilities;

    /// <summary>
    /// Subclasses override SetLink and SaveChanges and place their own fields in the protected
    /// _pnlContent panel.
    /// </summary>
    public class LinkEditControl : UserControl, IDataGridViewEditingControl
    {
        #region Private Members
        protected ResponderLink _link;
        protected DataGridView _dataGridView;
        protected bool _valueChanged = false;
        protected int _rowIndex;
        /// <summary>
        /// Set only by the Cancel click and cleared only by SetLink; while it is true, OnLeave
        /// skips saving.
        /// </summary>
        protected bool _canceled = false;

        protected static string _tab = "     ";

        #endregion Private Members

        #region Designer Members
        private System.ComponentModel.IContainer components = null;
        protected Panel _pnlContent;
        private LinkLabel _linkSave;
        private LinkLabel _linkCancel;
        private TableLayoutPanel _pnllinks;
        #endregion Designer Members

        /// <summary>
        /// Default constructor
        /// </summary>
        public LinkEditControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Update this control to display information about a responder link
        /// </summary>
        /// <param name="link">A responder link</param>
        public virtual void SetLink(ResponderLink link)
        {
            // Clearing the flag stops a Cancel from an earlier edit session from blocking the save
            // for the new link.
            _canceled = false;
            _link = link;
        }

        #region IDataGridViewEditingControl Members

        /// <summary>
        /// Always empty and the setter ignores its value, so the edited data reaches the link
        /// through SaveChanges rather than the cell value.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return string.Empty; }
            set { }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return string.Empty;
        }

        /// <summary>
        /// Copies the cell's font and colours onto both the control and the content panel so that
        /// the editor blends into the cell.
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;

            _pnlContent.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Toggles the same Save/Cancel panel as DisplayLinks, but without turning on AutoSize.
        /// </summary>
        public bool SaveControlVisible
        {
            get { return _pnllinks.Visible; }
            set { _pnllinks.Visible = value; }
        }

        public Color ContentBackColor
        {
            get { return _pnlContent.BackColor; }
            set { _pnlContent.BackColor = value; }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return _rowIndex;
            }
            set
            {
                _rowIndex = value;
            }
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops modifier bits, so Shift+Left is also kept by the control;
            // keys that return false are left for the grid to handle.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return false;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            //  nothing to prepare
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return _dataGridView; }
            set { _dataGridView = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return _valueChanged; }
            set { _valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Arrow; }
        }

        #endregion

        /// <summary>
        /// Skipped when the control is not hosted, but the changed flag is still set.
        /// </summary>
        protected virtual void NotifyDataGridViewOfValueChange()
        {
            _valueChanged = true;
            if (_dataGridView != null)
            {
                _dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        /// <summary>
        /// The link by what it is: its controller and responder, its group, and what the
        /// responder does (the text of its own link type's editor).
        /// </summary>
        public static string FormatLinkInfo(GallalixLink link)
        {
            ResponderLink r = link.ResponderLink;
            ControllerLink c = link.ControllerLink;
            // With both sides missing there is nothing to format, so a fixed message is returned.
            if (r == null && c == null)
                return "No information available for this link";

            StringBuilder b = new StringBuilder();
            b.Append("Controller: ");
            // When c is null, r is non-null because of the check above; the side that is present
            // gets the address-and-name format, while the other is only ToString'd. For example,
            // with only a responder link, the controller text is r.Controller.ToString().
            b.Append(c != null ? FormatChannel(c.Controller) : r.Controller.ToString());
            b.Append(", Responder: ");
            b.Append(r != null ? FormatChannel(r.Responder) : c.Responder.ToString());
            b.Append(", Group: ");
            // The group comes from the responder link when there is one, and otherwise from the
            // controller channel.
            b.Append((r != null ? r.Group : c.Controller.Group).ToString());
            // Each editor's text is empty for the other link types.
            string response = r == null ? string.Empty : LinkDimmableLightingEdit.FormatLinkInfo(r)
                + LinkSwitchedLightingEdit.FormatLinkInfo(r) + LinkTemperatureEdit.FormatLinkInfo(r) + LockingLinkEdit.FormatLinkInfo(r);
            // The separator is added only when one of the editors produced text.
            if (response.Length > 0)
                b.Append(", " + response);
            return b.ToString();
        }

        private static string FormatChannel(IGallalixChannel channel)
        {
            return channel.Device.Address + " " + channel.DisplayName;
        }

        public bool DisplayLinks
        {
            get { return _pnllinks.Visible; }
            set
            {
                _pnllinks.Visible = value;
                AutoSize = true;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Nothing is saved here; because _canceled stays false, a following OnLeave performs the
        /// save.
        /// </summary>
        private void _linkSave_Click(object sender, EventArgs e)
        {
            if (_dataGridView != null)
            {
                _dataGridView.EndEdit();
            }
        }

        private void _linkCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before EndEdit so that any leave it triggers skips SaveChanges.
            _canceled = true;
            if (_dataGridView != null)
            {
                _dataGridView.EndEdit();
            }
        }

        #endregion  //  Event Handlers

        protected override void OnLeave(EventArgs e)
        {
            if (!_canceled)
            {
                // Saving runs before the notification, so the grid sees the cell as dirty only
                // after the subclass has written its changes.
                SaveChanges();
                NotifyDataGridViewOfValueChange();
            }
            base.OnLeave(e);
        }

        /// <summary>
        /// Overridden by subclasses to write the edited values back into _link; the base writes
        /// nothing.
        /// </summary>
        protected virtual void SaveChanges()
        {
            // nothing to do
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The content panel fills the control and the Save/Cancel panel is docked on the right;
        /// both grow and shrink with their contents.
        /// </summary>
        private void InitializeComponent()
        {
            this._pnlContent = new Panel();
            this._linkSave = new LinkLabel();
            this._linkCancel = new LinkLabel();
            this._pnllinks = new TableLayoutPanel();
            this._pnllinks.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnlContent
            // 
            this._pnlContent.AutoSize = true;
            this._pnlContent.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._pnlContent.Dock = DockStyle.Fill;
            this._pnlContent.Location = new Point(3, 3);
            this._pnlContent.Margin = new Padding(0);
            this._pnlContent.Name = "_pnlContent";
            this._pnlContent.Size = new Size(400, 73);
            this._pnlContent.TabIndex = 1;
            // 
            // _linkSave
            // 
            this._linkSave.Anchor = AnchorStyles.Right;
            this._linkSave.AutoSize = true;
            this._linkSave.Location = new Point(5, 30);
            this._linkSave.Margin = new Padding(3);
            this._linkSave.Name = "_linkSave";
            this._linkSave.Size = new Size(32, 13);
            this._linkSave.TabIndex = 0;
            this._linkSave.TabStop = true;
            this._linkSave.Text = "Save";
            this._linkSave.Click += new EventHandler(this._linkSave_Click);
            // 
            // _linkCancel
            // 
            this._linkCancel.Anchor = AnchorStyles.Right;
            this._linkCancel.AutoSize = true;
            this._linkCancel.Location = new Point(43, 30);
            this._linkCancel.Margin = new Padding(3);
            this._linkCancel.Name = "_linkCancel";
            this._linkCancel.Size = new Size(40, 13);
            this._linkCancel.TabIndex = 1;
            this._linkCancel.TabStop = true;
            this._linkCancel.Text = "Cancel";
            this._linkCancel.Click += new EventHandler(this._linkCancel_Click);
            // 
            // _pnllinks
            // 
            this._pnllinks.AutoSize = true;
            this._pnllinks.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._pnllinks.ColumnCount = 2;
            this._pnllinks.ColumnStyles.Add(new ColumnStyle());
            this._pnllinks.ColumnStyles.Add(new ColumnStyle());
            this._pnllinks.Controls.Add(this._linkSave, 0, 0);
            this._pnllinks.Controls.Add(this._linkCancel, 1, 0);
            this._pnllinks.Dock = DockStyle.Right;
            this._pnllinks.Location = new Point(403, 3);
            this._pnllinks.Name = "_pnllinks";
            this._pnllinks.Padding = new Padding(2);
            this._pnllinks.RowCount = 1;
            this._pnllinks.RowStyles.Add(new RowStyle());
            this._pnllinks.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this._pnllinks.Size = new Size(88, 73);
            this._pnllinks.TabIndex = 3;
            // 
            // LinkEditControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this._pnlContent);
            this.Controls.Add(this._pnllinks);
            this.Name = "LinkEditControl";
            this.Padding = new Padding(3);
            this.Size = new Size(494, 79);
            this._pnllinks.ResumeLayout(false);
            this._pnllinks.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
