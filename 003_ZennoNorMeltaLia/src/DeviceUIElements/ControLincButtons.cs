/*
 * Shows five toggle-style check boxes, one for each channel of a ControLinc device. Assigning the
 * ControLinc property reads the device's channel list and labels the buttons with the channels'
 * display names. Each check change rebuilds a bool map of checked states, and GetSelectedChannels
 * matches that map index by index to the channel list. In radio-style mode, UpdateCheckedState
 * keeps one button checked. SelectionChanged is raised only when the new map differs from the
 * previous one. Button bounds are recomputed on every layout from the margin and the
 * width-to-height ratio.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class ControLincButtons : UserControl
	{
		/// <summary>
		/// Buttons in index order, so index 0 to 4 matches channel index 0 to 4; the array is
		/// filled in the constructor once InitializeComponent has created the check boxes.
		/// </summary>
		private CheckBox[] _buttons;
		private IGallalixChannel[] _allChannels;
		private ControLinc _controLinc;
		/// <summary>
		/// Snapshot of each button's Checked state, rebuilt in UpdateCheckedState; it stays null
		/// until a check change passes through there, so CheckedButtons can return null.
		/// </summary>
		private bool[] _checkMap;

		private int _buttonMargin = 1;
		/// <summary>
		/// Width-to-height ratio of each button, used both to cap the width from the control height
		/// and to derive the height from the width.
		/// </summary>
		private double _ratio = 1.2;

		#region Constructors
		public ControLincButtons()
		{
			// Double-buffered user painting limits flicker, since UpdateSizes invalidates the
			// control on every layout.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			this.InitializeComponent();

			// This must come after InitializeComponent, because the button fields are null before
			// it and UpdateSizes indexes this array.
			this._buttons = new CheckBox[] { this._button1, this._button2, this._button3, this._button4, this._button5 };

			this.UpdateSizes();
			this.UpdateCheckStates();
			this.SetDefaultButtonNames();
		}
		#endregion

		#region Events
		public event EventHandler SelectionChanged;
		#endregion

		#region Public Methods
		#region ControLinc
		/// <summary>
		/// Detaching first clears the old channel list, so assigning null leaves no stale channels;
		/// UpdateUI then relabels buttons only when the new device supplied channels.
		/// </summary>
		public ControLinc ControLinc
		{
			set
			{
				if (this._controLinc != value)
				{
					this.DetachControLinc();
					this._controLinc = value;
					this.AttachControLinc();
					this.UpdateUI();
				}
			}
			get
			{
				return this._controLinc;
			}
		}

		/// <summary>
		/// Pairs each true entry of the check map with the channel at the same index; a missing map
		/// or channel list, or entries past the list's end, give fewer or no channels, and an empty
		/// array rather than null comes back. Example: map {F,T,F,F,F} with three channels returns
		/// channel 1 only.
		/// </summary>
		public IGallalixChannel[] GetSelectedChannels()
		{
			bool[] map = this.CheckedButtons;
			List<IGallalixChannel> channels = new List<IGallalixChannel>();

			if (map != null)
			{
				for (int i = 0; i < map.Length; i++)
					if (map[i] == true && this._allChannels != null && i < this._allChannels.Length)
						channels.Add(this._allChannels[i]);
			}

			return channels.ToArray();
		}

		/// <summary>
		/// Gives the first selected channel in button order, or null when none is checked.
		/// </summary>
		public IGallalixChannel GetCurrentChannel()
		{
			IGallalixChannel[] channels = this.GetSelectedChannels();
			return channels != null && channels.Length > 0 ? channels[0] : null;
		}

		/// <summary>
		/// Checks every button whose channel matches by reference; other buttons are left alone
		/// here, though radio mode then unchecks them through UpdateCheckedState.
		/// </summary>
		public void SetSelectedChannel(IGallalixChannel channel)
		{
			for (int i = 0; i < this._allChannels.Length; i++ )
			{
				if (this._allChannels[i] == channel)
					this.SetCheckState(i, true);
			}
		}

		#region Update and Initialize the user interface
		private void UpdateUI()
		{
			if (this._allChannels == null)
				return;

			for (int i = 0; i < this._allChannels.Length; i++)
				this.SetButtonText(i, this._allChannels[i].DisplayName);
		}
		
		#endregion
		#endregion

		#region Properties
		public bool[] CheckedButtons
		{
			get
			{
				return this._checkMap;
			}
		}

		public int ButtonMargin
		{
			set
			{
				if (value != this._buttonMargin)
				{
					this._buttonMargin = value;
					this.UpdateSizes();
				}
			}
			get
			{
				return this._buttonMargin;
			}
		}

		/// <summary>
		/// Turning radio mode on forces the first button checked, so a selection exists from the
		/// start.
		/// </summary>
		public bool RadioStyleBehavior
		{
			get
			{
				return this._radioStyle;
			}
			set
			{
				if (value != this._radioStyle)
				{
					this._radioStyle = value;
					this.UpdateCheckStates();
				}
			}
		}

		public double Ratio
		{
			set
			{
				if (value != this._ratio)
				{
					this._ratio = value;
					this.UpdateSizes();
				}
			}
			get
			{
				return this._ratio;
			}
		}
		#endregion

		#region Control API
		/// <summary>
		/// Indices at or past the button count are refused with false.
		/// </summary>
		public bool SetButtonText(int index, string text)
		{
			if (index >= this._buttons.Length)
				return false;

			this._buttons[index].Text = text;
			return true;
		}

		public string GetButtonText(int index)
		{
			if (index >= this._buttons.Length)
				return string.Empty;

			return this._buttons[index].Text;
		}

		public bool SetCheckState(int index, bool state)
		{
			if (index >= this._buttons.Length)
				return false;

			this._buttons[index].Checked = state;
			return true;
		}

		public bool GetCheckState(int index)
		{
			if (index >= this._buttons.Length)
				return false;

			return this._buttons[index].Checked;
		}
		#endregion
		#endregion

		#region UI Event Handlers
		protected override void OnSizeChanged(EventArgs e)
		{
            base.OnSizeChanged(e);
            return;
		}

		/// <summary>
		/// Buttons are resized before the base layout runs, so they follow every change in the
		/// control's size.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			this.UpdateSizes();
			base.OnLayout(e);
		}
		#endregion

		#region Private Methods
		#region UI Updates
		/// <summary>
		/// Buttons sit in one row. Each width is the smaller of a fifth of the width minus six
		/// margins and the height times the ratio minus two margins, and the height is that width
		/// over the ratio, floored. Example: at 401x41 with margin 1 and ratio 2, min(80-6, 82-2)
		/// gives width 74 and height 37, with x at 1, 76, 151, 226 and 300.
		/// </summary>
		private void UpdateSizes()
		{
			int s = this._buttonMargin;
			int width = this.ClientRectangle.Width;
			int height = this.ClientRectangle.Height;
			int bwidth = (int)Math.Min(width / 5 - (s*6), height * this._ratio - s*2);
			int bheight = (int)Math.Floor(bwidth / this._ratio);
			int x1 = s;
			int x2 = s + s + bwidth;
			int x3 = s + s + s + bwidth + bwidth;
			int x4 = s + s + s + s + bwidth + bwidth + bwidth;
			int x5 = s + s + s + s + bwidth + bwidth + bwidth + bwidth;
			int y1 = s;

			this._buttons[0].Bounds = new Rectangle(x1, y1, bwidth, bheight);
			this._buttons[1].Bounds = new Rectangle(x2, y1, bwidth, bheight);
			this._buttons[2].Bounds = new Rectangle(x3, y1, bwidth, bheight);
			this._buttons[3].Bounds = new Rectangle(x4, y1, bwidth, bheight);
			this._buttons[4].Bounds = new Rectangle(x5, y1, bwidth, bheight);

			this.Invalidate();
		}
		#endregion

		#region Button State Management
		private bool _radioStyle;
		/// <summary>
		/// Acts only in radio mode; checking the first button raises CheckedChanged, so the map is
		/// built, and SelectionChanged may fire while the control is constructed or configured.
		/// </summary>
		private void UpdateCheckStates()
		{
			if (this._radioStyle)
			{
				this._button1.Checked = true;
				this.UpdateCheckedState(this._button1);
			}
		}

		private void _button_CheckedChanged(object sender, EventArgs e)
		{
			CheckBox cbx = sender as CheckBox;
			if (cbx == null)
				return;

			this.UpdateCheckedState(cbx);
		}

		/// <summary>
		/// In radio mode, unchecking the only checked button checks it again and returns, and that
		/// re-check comes back through CheckedChanged to build the map. Checking a button unchecks
		/// the others, and each of those nested calls rebuilds the map, so SelectionChanged usually
		/// fires from a nested call and the outer call finds no difference.
		/// </summary>
		private void UpdateCheckedState(CheckBox cbx)
		{
			if (this._radioStyle && !cbx.Checked)
			{
				bool ses = false;
				foreach (CheckBox cbox in this._buttons)
				{
					if (cbox != cbx && cbox.Checked)
						ses = true;
				}

				if (!ses)
				{
					cbx.Checked = true;
					return;
				}
			}

			if (this._radioStyle && cbx.Checked)
			{
				foreach (CheckBox cbox in this._buttons)
				{
					if (cbox != cbx)
						cbox.Checked = false;
				}
			}

			// Length is fixed at five, matching the button array.
			int length = 5;
			bool[] map = new bool[length];

			for (int i = 0; i < length; i++)
				map[i] = this._buttons[i].Checked;

			// The first map ever built always counts as a change.
			bool changed = false;

			if (this._checkMap == null)
				changed = true;
			else
			{
				if (map.Length != this._checkMap.Length)
					changed = true;
				else
				{
					for (int i = 0; i < map.Length; i++)
					{
						if (this._checkMap[i] != map[i])
							changed = true;
					}
				}
			}

			this._checkMap = map;

			if (changed && this.SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
			
		}
		#endregion

		#region Default Button Names
		private void SetDefaultButtonNames()
		{
			this.SetButtonText(0, "Button 1");
			this.SetButtonText(1, "Button 2");
			this.SetButtonText(2, "Button 3");
			this.SetButtonText(3, "Button 4");
			this.SetButtonText(4, "Button 5");
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The order of the GetChannels result sets which button stands for which channel.
		/// </summary>
		private void AttachControLinc()
		{
			if (this._controLinc != null)
				this._allChannels = _controLinc.GetChannels();
		}

		private void DetachControLinc()
		{
			this._allChannels = null;
			this._controLinc = null;
		}
		#endregion
		#endregion

		#region Inherited Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region WindowsDesigner Code
		private IContainer components;
		private CheckBox _button3;
		private CheckBox _button4;
		private CheckBox _button2;
		private CheckBox _button5;
		private CheckBox _button1;

		private void InitializeComponent()
		{
            this._button3 = new System.Windows.Forms.CheckBox();
            this._button4 = new System.Windows.Forms.CheckBox();
            this._button2 = new System.Windows.Forms.CheckBox();
            this._button5 = new System.Windows.Forms.CheckBox();
            this._button1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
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
            // ControLincButtons
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._button3);
            this.Controls.Add(this._button4);
            this.Controls.Add(this._button2);
            this.Controls.Add(this._button5);
            this.Controls.Add(this._button1);
            this.Name = "ControLincButtons";
            this.Size = new System.Drawing.Size(166, 215);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
