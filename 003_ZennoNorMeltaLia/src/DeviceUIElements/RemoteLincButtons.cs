/*
 * Lays out six check-box buttons in a grid of two rows and three columns. Each button index is
 * mapped to the channel with the same index on an attached RemoteLinc device. Setting RemoteLinc
 * fetches the device's channels and relabels the buttons with their display names. Checking
 * buttons rebuilds a snapshot of the six check states, and any difference from the previous
 * snapshot raises SelectionChanged. GetSelectedChannels and GetCurrentChannel pair that snapshot
 * with the channel array by index. With RadioStyleBehavior on, the check handlers re-check a
 * button that would leave none checked, and they uncheck the others when one is checked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class RemoteLincButtons : UserControl
    {
        #region Private Members

        /// <summary>
        /// Buttons in index order: 0-2 form the top row and 3-5 the bottom row, as placed by
        /// UpdateSizes. Index ix pairs with _allChannels[ix] and _checkMap[ix].
        /// </summary>
        private CheckBox[] _buttons = null;
        /// <summary>
        /// Array of all RemoteLinc buttons (channels).
        /// </summary>
        private IGallalixChannel[] _allChannels = null;
        /// <summary>
        /// Button margin, 1 by default.
        /// </summary>
        private int _buttonMargin = 1;

        /// <summary>
        /// RemoteLinc device associated with this control.
        /// </summary>
        private RemoteLinc _remoteLinc = null;
        /// <summary>
        /// Button ratio, 1.2 by default.
        /// </summary>
        private double _ratio = 1.2;
        /// <summary>
        /// Selection event.
        /// </summary>
        private EventHandler _selectionChanged;
        /// <summary>
        /// Checkstates of all buttons.
        /// </summary>
        private bool[] _checkMap = null;
        /// <summary>
        /// When true, acts as radio buttons (first will allways be checked).
        /// </summary>
        private bool _radioStyle = false;
        #endregion

        #region Public Events
        /// <summary>
        /// Raised when checked state of any button changed.
        /// </summary>
        public event EventHandler SelectionChanged
        {
            // Explicit accessors over a private delegate field, which UpdateCheckedState invokes
            // directly after a null check.
            add { _selectionChanged += value; }
            remove { _selectionChanged -= value; }
        }
        #endregion


        /// <summary>
        /// Default constructor.
        /// </summary>
        public RemoteLincButtons()
        {
            this.SetStyle(
                System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | 
                System.Windows.Forms.ControlStyles.UserPaint | 
                System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, 
                true);
            InitializeComponent();

            // Built after InitializeComponent because the designer creates the check boxes. The
            // order here, not the designer's order, fixes each button's index.
            this._buttons = new CheckBox[] { this._button1, this._button2, this._button3, this._button4, this._button5, this._button6 };

            // Replaces the designer's fixed bounds with the grid computed for the current client
            // size.
            UpdateSizes();
            // RadioStyleBehavior is still false here, so this call has no effect until the
            // property is turned on.
            UpdateCheckStates();
            this.SetDefaultButtonNames();
        }

        /// <summary>
        /// Gets/Sets/the associate RemoteLinc device.
        /// </summary>
        public RemoteLinc RemoteLinc
        {
            get { return this._remoteLinc; }
            set
            {
                // Reference comparison; assigning the same device again skips reloading the
                // channels and captions.
                if (this._remoteLinc != value)
                {
                    this.DetachRemoteLinc();
                    this._remoteLinc = value;
                    this.AttachRemoteLinc();
                    // When the new value is null, UpdateUI returns early and the buttons keep
                    // their current captions.
                    this.UpdateUI();
                }
            }
        }

        /// <summary>
        /// Gets array of checked channels.
        /// </summary>
        /// <returns></returns>
        public IGallalixChannel[] GetSelectedChannels()
        {
            // Null until the first CheckedChanged. Entries line up with _allChannels; a checked
            // button with no channel behind it is skipped.
            bool[] checkstates = this.CheckedButtons;
            List<IGallalixChannel> selected = new List<IGallalixChannel>();
            if (checkstates != null)
            {
                for (int ix = 0; ix < checkstates.Length; ix++)
                {
                    if (checkstates[ix] && this._allChannels != null && ix < this._allChannels.Length)
                    {
                        selected.Add(this._allChannels[ix]);
                    }
                }
            }
            return selected.ToArray();
        }

        /// <summary>
        /// Gets first checked channel.
        /// </summary>
        /// <returns></returns>
        public IGallalixChannel GetCurrentChannel()
        {
            IGallalixChannel[] selected = this.GetSelectedChannels();
            // Returns the first checked channel in button index order, or null when nothing is
            // checked or no device is attached.
            if (selected != null && selected.Length > 0)
            {
                return selected[0];
            }
            return null;
        }

        /// <summary>
        /// Sets the specified channel to be checked.
        /// </summary>
        /// <param name="channel"></param>
        public void SetSelectedChannel(IGallalixChannel channel)
        {
            for (int ix = 0; ix < this._allChannels.Length; ix++)
            {
                // Matching is by reference, and a channel that matches nothing changes no state.
                // In radio style, checking a button unchecks the others through CheckedChanged, so
                // the matched channel ends up as the only one checked.
                if (this._allChannels[ix] == channel)
                {
                    this.SetCheckState(ix, true);
                }
            }
        }

        /// <summary>
        /// Updates this component based on current data.
        /// </summary>
        private void UpdateUI()
        {
            if (_allChannels == null) { return; }
            for (int ix = 0; ix < _allChannels.Length; ix++)
            {
                // A device with more than six channels labels only the first six; SetButtonText
                // returns false for the rest.
                this.SetButtonText(ix, _allChannels[ix].DisplayName);
            }
        }

        #region Public Properties

        /// <summary>
        /// Gets the checkstates of all buttons.
        /// </summary>
        public bool[] CheckedButtons { get { return this._checkMap; } }
        /// <summary>
        /// Gets/Sets the amount of margin in pixels between buttons.
        /// </summary>
        public int ButtonMargin
        {
            get
            {
                return _buttonMargin;
            }
            set
            {
                if (value != _buttonMargin)
                {
                    _buttonMargin = value;
                    // Lays out the grid again at once rather than waiting for the next layout
                    // pass.
                    this.UpdateSizes();
                }
            }
        }

        /// <summary>
        /// Gets/Sets whether or not radio button behavior is to emulated.
        /// </summary>
        public bool RadioStyleBehavior
        {
            get
            {
                return _radioStyle;
            }
            set
            {
                if (value != _radioStyle)
                {
                    _radioStyle = value;
                    // Turning the style on checks the first button; turning it off leaves the
                    // current check states as they are.
                    this.UpdateCheckStates();
                }
            }
        }

        /// <summary>
        /// Gets/Sets ratio between width and height of the buttons, 1.2 by default.
        /// </summary>
        public double Ratio
        {
            get
            {
                return _ratio;
            }
            set
            {
                if (value != _ratio)
                {
                    _ratio = value;
                    this.UpdateSizes();
                }
            }
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Sets the text for the specified button.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool SetButtonText(int index, string text)
        {
            // Returns false instead of throwing for an index past the six buttons.
            if (index >= this._buttons.Length) { return false; }

            this._buttons[index].Text = text;

            return true;
        }

        /// <summary>
        /// Gets the text for the specified button.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string GetButtonText(int index)
        {
            if (index >= this._buttons.Length) { return string.Empty; }

            return this._buttons[index].Text;
        }

        /// <summary>
        /// Sets the checked state for the specified button.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public bool SetCheckState(int index, bool state)
        {
            if (index >= this._buttons.Length) { return false; }

            this._buttons[index].Checked = state;
            return true;
        }

        /// <summary>
        /// Gets the checked state for the specified button.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool GetCheckState(int index)
        {
            if (index >= this._buttons.Length) { return false; }

            return this._buttons[index].Checked;
        }
        #endregion


        #region Base Class Overrides
        /// <summary>
        /// Only passes the call through; rescaling is done by the layout pass in OnLayout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // The grid is recomputed on every layout pass, before the base handles it, so resizing
            // the control rescales the buttons.
            this.UpdateSizes();
            base.OnLayout(e);
        }

        /// <summary>
        /// Update button sizes.
        /// </summary>
        private void UpdateSizes()
        {
            int m = this._buttonMargin;
            int w = 0, h = 0;
            w = this.ClientRectangle.Width;
            h = this.ClientRectangle.Height;

            // Button width is the smaller of the width that fits three across and the width that
            // fits two rows at the given ratio; w / 3 is integer division. For a 235 x 122 client
            // with margin 1 and ratio 1.2, 235 / 3 - 4 = 74 and 122 * 1.2 / 2 - 3 = 70.2, so bw =
            // 70 and bh = floor(70 / 1.2) = 58.
            int bw = (int)Math.Min(w / 3 - m * 4, ((h * this._ratio) / 2) - m * 3);
            int bh = (int)Math.Floor((double)bw / this._ratio);

            int x1 = m;
            // In that example, the columns start at 1, 72 and 143, and the rows start at 1 and 60.
            int x2 = m * 2 + bw;
            int x3 = m * 3 + bw * 2;
            int y1 = m;
            int y2 = m * 2 + bh;

            this._buttons[0].Bounds = new System.Drawing.Rectangle(x1, y1, bw, bh);
            this._buttons[1].Bounds = new System.Drawing.Rectangle(x2, y1, bw, bh);
            this._buttons[2].Bounds = new System.Drawing.Rectangle(x3, y1, bw, bh);
            this._buttons[3].Bounds = new System.Drawing.Rectangle(x1, y2, bw, bh);
            this._buttons[4].Bounds = new System.Drawing.Rectangle(x2, y2, bw, bh);
            this._buttons[5].Bounds = new System.Drawing.Rectangle(x3, y2, bw, bh);
            this.Invalidate();
        }


        #endregion

        #region Event Handling
        /// <summary>
        /// Handle the style where it behaves like radio buttons (always one checked).
        /// </summary>
        private void UpdateCheckStates()
        {
            // Acts only in radio style. The explicit UpdateCheckedState call refreshes the
            // snapshot even when button 1 was already checked and so raised no CheckedChanged.
            if (this._radioStyle)
            {
                // check the first one if it is true
                this._button1.Checked = true;
                this.UpdateCheckedState(_button1);
            }
        }

        private void _button_CheckedChanged(object sender, System.EventArgs e)
        {
            // All six buttons share this handler; a sender that is not a CheckBox is ignored.
            CheckBox _sender = sender as CheckBox;
            if (_sender == null) return;
            this.UpdateCheckedState(_sender);
        }

        private void UpdateCheckedState(CheckBox cbx)
        {
            // Keeps at least one button checked: if the unchecked button was the last checked one,
            // it is checked again, which re-enters this method through CheckedChanged.
            if (this._radioStyle)
            {
                if (cbx.Checked == false)
                {
                    bool found = false;
                    foreach (CheckBox cby in this._buttons)
                    {
                        if (cby != cbx)
                        {
                            if (cby.Checked) { found = true; }
                        }
                    }
                    if (!found)
                    {
                        cbx.Checked = true;
                    }
                }
            }
            if (this._radioStyle)
            {
                if (cbx.Checked == true)
                {
                    // Unchecking each other button raises its own CheckedChanged, so nested calls
                    // run before this loop finishes. Example: with button 1 checked, the user
                    // checks button 2. The nested call for button 1 finds button 2 checked, stores
                    // a map with only index 1 set and raises SelectionChanged. The outer call then
                    // finds no difference and raises nothing.
                    foreach (CheckBox cby in this._buttons)
                    {
                        if (cby != cbx)
                        {
                            cby.Checked = false;
                        }
                    }
                }
            }

            // Taken after the radio adjustments, so the snapshot records the settled states of all
            // six buttons.
            int len = 6;
            bool[] newMap = new bool[len];
            for (int ix = 0; ix < len; ix++)
            {
                newMap[ix] = this._buttons[ix].Checked;
            }

            bool changed = false;
            // The first snapshot always counts as a change, even when nothing is checked.
            if (_checkMap == null)
            {
                changed = true;
            }
            else if (newMap.Length != _checkMap.Length)
            {
                changed = true;
            }
            else
            {
                for (int ix = 0; ix < newMap.Length; ix++)
                {
                    if (_checkMap[ix] != newMap[ix]) { changed = true; }
                }
            }
            // Stored before the event is raised, so handlers that call GetSelectedChannels see the
            // new states.
            _checkMap = newMap;

            if (changed)
            {
                if (this._selectionChanged != null)
                {
                    this._selectionChanged(this, EventArgs.Empty);
                }
            }
        }

        private void SetDefaultButtonNames()
        {
            // Captions shown until a device is attached; UpdateUI overwrites them with channel
            // display names.
            this.SetButtonText(0, "Scene A");
            this.SetButtonText(1, "Scene B");
            this.SetButtonText(2, "Scene C");
            this.SetButtonText(3, "Scene D");
            this.SetButtonText(4, "Scene E");
            this.SetButtonText(5, "Scene F");
        }

        private void AttachRemoteLinc()
        {
            if (this._remoteLinc != null)
            {
                // The channel array is fetched once here and kept until the next RemoteLinc
                // assignment.
                _allChannels = ((IGallalixDevice)_remoteLinc).GetChannels();
            }
        }

        private void DetachRemoteLinc()
        {
            // Also clears _remoteLinc, which the setter then overwrites with the new value.
            _allChannels = null;
            _remoteLinc = null;
        }
        #endregion


        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._button6 = new System.Windows.Forms.CheckBox();
            this._button3 = new System.Windows.Forms.CheckBox();
            this._button4 = new System.Windows.Forms.CheckBox();
            this._button2 = new System.Windows.Forms.CheckBox();
            this._button5 = new System.Windows.Forms.CheckBox();
            this._button1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _button6
            // 
            this._button6.Appearance = System.Windows.Forms.Appearance.Button;
            this._button6.AutoEllipsis = true;
            this._button6.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button6.FlatAppearance.BorderSize = 2;
            this._button6.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button6.Location = new System.Drawing.Point(84, 110);
            this._button6.Name = "_button6";
            this._button6.Size = new System.Drawing.Size(72, 46);
            this._button6.TabIndex = 11;
            this._button6.Text = "Scene F";
            this._button6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button6.UseVisualStyleBackColor = true;
            this._button6.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button3
            // 
            this._button3.Appearance = System.Windows.Forms.Appearance.Button;
            this._button3.AutoEllipsis = true;
            this._button3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button3.FlatAppearance.BorderSize = 2;
            this._button3.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button3.Location = new System.Drawing.Point(6, 58);
            this._button3.Name = "_button3";
            this._button3.Size = new System.Drawing.Size(72, 46);
            this._button3.TabIndex = 10;
            this._button3.Text = "Scene C";
            this._button3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button3.UseVisualStyleBackColor = true;
            this._button3.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button4
            // 
            this._button4.Appearance = System.Windows.Forms.Appearance.Button;
            this._button4.AutoEllipsis = true;
            this._button4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button4.FlatAppearance.BorderSize = 2;
            this._button4.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button4.Location = new System.Drawing.Point(84, 58);
            this._button4.Name = "_button4";
            this._button4.Size = new System.Drawing.Size(72, 46);
            this._button4.TabIndex = 9;
            this._button4.Text = "Scene D";
            this._button4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button4.UseVisualStyleBackColor = true;
            this._button4.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button2
            // 
            this._button2.Appearance = System.Windows.Forms.Appearance.Button;
            this._button2.AutoEllipsis = true;
            this._button2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button2.FlatAppearance.BorderSize = 2;
            this._button2.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button2.Location = new System.Drawing.Point(84, 6);
            this._button2.Name = "_button2";
            this._button2.Size = new System.Drawing.Size(72, 46);
            this._button2.TabIndex = 7;
            this._button2.Text = "Scene B";
            this._button2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button2.UseVisualStyleBackColor = true;
            this._button2.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button5
            // 
            this._button5.Appearance = System.Windows.Forms.Appearance.Button;
            this._button5.AutoEllipsis = true;
            this._button5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button5.FlatAppearance.BorderSize = 2;
            this._button5.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button5.Location = new System.Drawing.Point(6, 110);
            this._button5.Name = "_button5";
            this._button5.Size = new System.Drawing.Size(72, 46);
            this._button5.TabIndex = 8;
            this._button5.Text = "Scene E";
            this._button5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button5.UseVisualStyleBackColor = true;
            this._button5.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // _button1
            // 
            this._button1.Appearance = System.Windows.Forms.Appearance.Button;
            this._button1.AutoEllipsis = true;
            this._button1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Menu;
            this._button1.FlatAppearance.BorderSize = 2;
            this._button1.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._button1.Location = new System.Drawing.Point(6, 6);
            this._button1.Name = "_button1";
            this._button1.Size = new System.Drawing.Size(72, 46);
            this._button1.TabIndex = 6;
            this._button1.Text = "Scene A";
            this._button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._button1.UseVisualStyleBackColor = true;
            this._button1.CheckedChanged += new System.EventHandler(this._button_CheckedChanged);
            // 
            // RemoteLincButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._button6);
            this.Controls.Add(this._button3);
            this.Controls.Add(this._button4);
            this.Controls.Add(this._button2);
            this.Controls.Add(this._button5);
            this.Controls.Add(this._button1);
            this.Name = "RemoteLincButtons";
            this.Size = new System.Drawing.Size(166, 215);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Six buttons created by InitializeComponent; code outside the designer reaches them
        /// through _buttons in index order.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _button6;
        private System.Windows.Forms.CheckBox _button3;
        private System.Windows.Forms.CheckBox _button4;
        private System.Windows.Forms.CheckBox _button2;
        private System.Windows.Forms.CheckBox _button5;
        private System.Windows.Forms.CheckBox _button1;

    }
}
