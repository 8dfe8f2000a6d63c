using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// The buttons of a RemoteLinc 2, one toggle button per channel in Columns columns (one for
    /// the RL212). Button i stands for the device's channel i; one button is selected at a time,
    /// the first one to begin with.
    /// </summary>
    public class RemoteLinc212Buttons : UserControl
    {
        private const int ButtonWidth = 70;
        private const int ButtonHeight = 34;
        private const int ButtonMargin = 2;

        private readonly CheckBox[] _buttons = new CheckBox[8];
        private IStickaRemote _remote;
        private int _buttonCount = 4;
        private int _columns = 1;
        private int _selected = 0;

        /// <summary>
        /// Raised when the user selects another button.
        /// </summary>
        public event EventHandler SelectionChanged;

        public RemoteLinc212Buttons()
        {
            for (int ix = 0; ix < _buttons.Length; ix++)
            {
                CheckBox button = new CheckBox();
                button.Appearance = Appearance.Button;
                button.AutoCheck = false;
                button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                button.Text = "Button " + (ix + 1);
                button.Tag = ix;
                button.Click += new EventHandler(_button_Click);
                _buttons[ix] = button;
                this.Controls.Add(button);
            }
            UpdateButtons();
        }

        /// <summary>
        /// Buttons per row.
        /// </summary>
        public int Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                UpdateButtons();
            }
        }

        /// <summary>
        /// Shows the device's channel names on the buttons; a null remote keeps the texts.
        /// </summary>
        public void SetDevice(IStickaRemote remote)
        {
            _remote = remote;
            UpdateButtonTexts();
        }

        /// <summary>
        /// Shows four, six or eight buttons; the channels follow the mode, so their names are read
        /// again.
        /// </summary>
        public void SetButtonMode(ButtonMode mode)
        {
            _buttonCount = mode == ButtonMode.Four ? 4 : (mode == ButtonMode.Six ? 6 : 8);
            if (_selected >= _buttonCount)
            {
                _selected = 0;
            }
            UpdateButtonTexts();
            UpdateButtons();
            OnButtonModeChanged(EventArgs.Empty);
        }

        protected virtual void OnButtonModeChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Returns false for an index past the last button.
        /// </summary>
        public bool SetButtonText(int index, string text)
        {
            if (index >= _buttons.Length) { return false; }

            _buttons[index].Text = text;
            return true;
        }

        /// <summary>
        /// The channel of the selected button, or null without a device or such a channel.
        /// </summary>
        public IGallalixChannel GetSelectedChannel()
        {
            IGallalixChannel[] channels = GetChannels();
            return _selected < channels.Length ? channels[_selected] : null;
        }

        /// <summary>
        /// Selects the button of the channel; a channel of another device changes nothing. No
        /// SelectionChanged is raised.
        /// </summary>
        public void SetSelectedChannel(IGallalixChannel channel)
        {
            int index = Array.IndexOf(GetChannels(), channel);
            if (index >= 0 && index < _buttons.Length)
            {
                _selected = index;
                UpdateButtons();
            }
        }

        private IGallalixChannel[] GetChannels()
        {
            IGallalixDevice device = _remote as IGallalixDevice;
            return device != null ? device.GetChannels() : new IGallalixChannel[0];
        }

        private void UpdateButtonTexts()
        {
            IGallalixChannel[] channels = GetChannels();
            for (int ix = 0; ix < channels.Length; ix++)
            {
                SetButtonText(ix, channels[ix].DisplayName);
            }
        }

        /// <summary>
        /// Places the shown buttons row by row and checks the selected one.
        /// </summary>
        private void UpdateButtons()
        {
            for (int ix = 0; ix < _buttons.Length; ix++)
            {
                int column = ix % _columns;
                int row = ix / _columns;
                _buttons[ix].Bounds = new System.Drawing.Rectangle(
                    ButtonMargin + column * (ButtonWidth + ButtonMargin),
                    ButtonMargin + row * (ButtonHeight + ButtonMargin),
                    ButtonWidth, ButtonHeight);
                _buttons[ix].Visible = ix < _buttonCount;
                _buttons[ix].Checked = ix == _selected;
            }
        }

        private void _button_Click(object sender, EventArgs e)
        {
            _selected = (int)((CheckBox)sender).Tag;
            UpdateButtons();
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
