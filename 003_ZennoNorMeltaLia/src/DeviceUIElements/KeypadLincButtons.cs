using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.Themes;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
    {
    public partial class KeypadLincButtons : UserControl
        {
        // This object encapsulates the current state of the UI

        #region Private member variables
        private CheckBox[]  _buttons;               // Array of buttons
        /// <summary>
        /// Parallel to _buttons by index. It is null whenever no device is attached.
        /// </summary>
        private IGallalixChannel[] _allChannels;      // All channels on the associated device
        private KeypadLinc _keypadLinc;             // The associated keypadLinc object
        /// <summary>
        /// Rebuilt only in UpdateCheckedState. It holds 5 entries in six-button mode and 8
        /// otherwise, and stays null until the first check change is processed.
        /// </summary>
        private bool[]      _checkMap;              // bool array for keeping track of checked buttons locally;
        private bool        _sixButton=true;        // Type of keypadLinc - this could be moved or calculated.  For 
                                                    //      the demo do what we need to do
        private int         _buttonMargin=1;        // Amount of padding between buttons - implemented, but test


        // Properties
        private double      _ratio=1.2;             // Ratio of button width to height
        private bool        _radioStyle;            // Radio style - only one button can be checked.
        private bool        _threeState;            // Three state behavior - must be supported by underlying channel
        /// <summary>
        /// Guards re-entry: setting Checked inside UpdateCheckedState raises CheckedChanged, which
        /// calls UpdateCheckedState again.
        /// </summary>
        private bool        _selfUpdating;          // set to disable operations when updating itself.
        #endregion


        #region Constructor/deconstructors
        public KeypadLincButtons()
            {
            // Bounds are recomputed and the control invalidated on every layout, so painting is
            // double buffered to keep resizing smooth.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Initialize the components
            InitializeComponent();
            
            // Set up the array for easier button access
            _buttons = new CheckBox[]{_button1,_button2,_button3,_button4,_button5,_button6,_button7,_button8};
                
            // Update the array
            UpdateSizes();
            // Does nothing here because radio style starts off. The designer's later
            // RadioStyleBehavior = true is what selects button 1.
            UpdateCheckStates();
            
            // set the default names
            SetDefaultButtonNames();
            }

        #endregion

        #region Events

        public event EventHandler SelectionChanged;
        public event EventHandler CheckStateChanged;

        #endregion

        #region Properties

        #region Settings specific to this class

        public KeypadLinc KeypadLinc
            {
            get
                {
                return _keypadLinc;
                }
            set
                {
                // Order matters. Detach unsubscribes from the old device and clears its channels,
                // attach loads the new channels, and UpdateUI needs those channels.
                if (_keypadLinc != value)
                    {
                    DetachKPL();
                    _keypadLinc = value;
                    AttachKPL();
                    UpdateUI();
                    }
                }
            }

        /// <summary>
        /// Only detaches. Button text, layout and check states are left as they were.
        /// </summary>
        public void UnsetDevice()
            {
            DetachKPL();
            }

        /// <summary>
        /// Maps checked button indices to channels at the same index. Returns an empty array, never
        /// null, when there is no device or no map yet. In six-button mode the map stops at index
        /// 4, so the bottom bar never adds a second copy of channel 0.
        /// </summary>
        public IGallalixChannel[] GetSelectedChannels()
            {
            // figure out which channels are currently checked
            bool[] checkedButtons = CheckedButtons;
            List<IGallalixChannel> selectedChannels = new List<IGallalixChannel>();

            if (checkedButtons != null && _allChannels != null)
                for (int channelIndex = 0; channelIndex < checkedButtons.Length; channelIndex++)
                    {
                    if (checkedButtons[channelIndex])
                        {
                        selectedChannels.Add(_allChannels[channelIndex]);
                        }
                    }

            return selectedChannels.ToArray();
            }

        /// <summary>
        /// With radio style this is the single selection. Returns null when nothing is selected.
        /// </summary>
        public IGallalixChannel GetCurrentChannel()
            {
            IGallalixChannel[] channels = GetSelectedChannels();
            if (channels!=null && channels.Length>0)
                {
                return channels[0];
                }

            return null;
            }

        /// <summary>
        /// Matches channels by reference. Checking the button runs the radio logic, which unchecks
        /// every other button.
        /// </summary>
        public void SetSelectedChannel(IGallalixChannel channel)
            {
            for (int channelIndex = 0; channelIndex < _allChannels.Length; channelIndex++)
                {
                if (_allChannels[channelIndex] == channel)
                    {
                    SetChecked(channelIndex, true);
                    }
                }
            }

        /// <summary>
        /// Toggle mode gives the eight-button layout. Every other mode shares the six-button
        /// layout, where the top and bottom bars act as one button.
        /// </summary>
        private void UpdateUI()
            {
            if (_keypadLinc == null)
                {
                SixButton = true;
                SetDefaultButtonNames();
                return;
                }

            // Figure out whether to show the 6-button or 8-button UI
            // start it out as 6 button....flip it later
            if (_keypadLinc.ButtonMode == ButtonMode.Toggle)
                {
                SixButton = false;
                }
            else
                {
                SixButton = true;
                }

            // If naming fails partway, the buttons named so far keep their new text and the rest
            // keep their old text.
            try
                {
                for (int channelIndex = 0; channelIndex < _allChannels.Length; channelIndex++)
                    {
                    // Channels past index 7 are ignored because SetButtonText returns false for
                    // them.
                    SetButtonText(channelIndex, _allChannels[channelIndex].DisplayName);
                    }

                // if the button mode is not toggle, we're doing a chime button or paging mode.  Keep the first
                // and last buttons identical, because changing one will change both
                if (_keypadLinc.ButtonMode != ButtonMode.Toggle)
                    SetButtonText(5, _allChannels[0].DisplayName);
                }
            catch (Exception)
                {
                }
            }

        // Allows subscribers to lookup what buttons are currently checked
        public bool[] CheckedButtons
            {
            get
                {
                return _checkMap;
                }
            }

        // Figures out whether the UI acts like an 8 button interface or 6 button interface.
        // Check the documentation and INSTEON datasheets to see what these mean in-depth.
        public bool SixButton
            {
            get
                {
                return _sixButton;
                }
            set
                {
                // Unchanged values are ignored, so repeated UpdateUI calls do not reset the
                // selection.
                if (value != _sixButton)
                    {
                    _sixButton = value;
                    UpdateSizes();
                    // Reapplies the radio default, which moves the selection back to button 1.
                    UpdateCheckStates();
                    }
                }
            }

        // Button margin is the space between buttons.
        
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
                    UpdateSizes(); 
                    }
                }
            }

        // Radio style behavior - only one selection at a time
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
                    // Turning radio style on forces button 1 to be checked.
                    UpdateCheckStates();
                    }
                }
            }

        // Allows three state checkboxes to be shown.
        public bool ThreeState
            {
            get
                {
                return _threeState;
                }
            set
                {
                _threeState = value;
                UpdateThreeState();
                }
            }

        // Determines the width/height ratio of the checkboxes.  The greater the number,
        // the shorter the buttons will appear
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
                    UpdateSizes();
                    }
                }
            }
        #endregion

        #region Convenience methods for accessing the button array

        // convenience method to set button text
        public bool SetButtonText(int index, string text)
            {
            // Only the upper bound is tested. A negative index throws from the array access.
            if (index >= _buttons.Length)
                return false;
            _buttons[index].Text = text;
            return true;
            }

        // convenience method to get button text
        public string GetButtonText(int index)
            {
            if (index >= _buttons.Length)
                return string.Empty;
            return _buttons[index].Text;
            }

        // convenience method to set the current check state
        public bool SetChecked(int index, bool state)
            {
            if (index >= _buttons.Length)
                return false;
            _buttons[index].Checked = state;
            return true;
            }

        // convenience method to get the current check state, a button at a time
        public bool GetChecked(int index)
            {
            if (index >= _buttons.Length)
                return false;
            return _buttons[index].Checked;
            }

        // convenience method to set the complete check state (for three state behavior)
        public bool SetCheckState(int index, CheckState state)
            {
            if (index >= _buttons.Length)
                return false;
            _buttons[index].CheckState = state;
            return true;
            }

        // convenience method to get the current check state
        public CheckState GetCheckedState(int index)
            {
            // An out-of-range index reports Indeterminate rather than throwing.
            if (index >= _buttons.Length)
                return CheckState.Indeterminate;
            return _buttons[index].CheckState;
            }

        #endregion Convenience methods for accessing the button array
        #endregion

        #region Overrides

        protected override void OnSizeChanged(EventArgs e)
            {
            base.OnSizeChanged (e);
            }

        protected override void OnLayout(LayoutEventArgs e)
            {
            // Bounds are set before base layout runs, so every resize repositions all eight
            // buttons.
            UpdateSizes();
            base.OnLayout (e);
            }

        #endregion

        #region Update UI driven methods
        
        // For if 3-state is allowed
        private void UpdateThreeState()
            {
            foreach(CheckBox ctrl in _buttons)
                {
                ctrl.ThreeState = _threeState;
                }
            }

        // The code knows to remove buttons if 8 button mode is off, and to adjust the sizes
        // of the rows/columns to make it look original.
        private void UpdateSizes()
            {
            int buttonMargin = _buttonMargin;

            int xAreaSize = 0;
            int yAreaSize = 0;
            Rectangle clientArea = ClientRectangle;
            xAreaSize = clientArea.Width;
            yAreaSize = clientArea.Height;

            // width/height - secondary calculation for children buttons
            int buttonWidth  = (int)Math.Min(xAreaSize/2-buttonMargin*3,yAreaSize*_ratio/4-buttonMargin*5);
            int buttonHeight = (int)Math.Floor((double)buttonWidth / _ratio);

            int columnOneX  = buttonMargin;
            int columnTwoX  = buttonMargin*2+buttonWidth;
            
            int row1Y      = buttonMargin;
            int row2Y      = buttonMargin*2+buttonHeight;
            int row3Y      = buttonMargin*3+buttonHeight*2;
            int row4Y      = buttonMargin*4+buttonHeight*3;

            if (_sixButton)
                {
                // The top and bottom bars span both columns plus the gap between them, e.g.
                // 132*2+1 = 265.
                _buttons[0].Bounds = new Rectangle(columnOneX, row1Y,  buttonWidth*2+buttonMargin,buttonHeight);
                _buttons[1].Bounds = new Rectangle(columnOneX, row2Y, buttonWidth, buttonHeight);
                _buttons[2].Bounds = new Rectangle(columnTwoX, row2Y, buttonWidth, buttonHeight);
                _buttons[3].Bounds = new Rectangle(columnOneX, row3Y, buttonWidth, buttonHeight);
                _buttons[4].Bounds = new Rectangle(columnTwoX, row3Y, buttonWidth, buttonHeight);
                _buttons[5].Bounds = new Rectangle(columnOneX, row4Y, buttonWidth*2+buttonMargin,buttonHeight);
                // Buttons 7 and 8 are shrunk to zero size rather than removed. They stay in
                // _buttons and keep their check state.
                _buttons[6].Bounds = new Rectangle(-1,-1,0,0);
                _buttons[7].Bounds = new Rectangle(-1,-1,0,0);
                }
            else
                {
                _buttons[0].Bounds = new Rectangle(columnOneX, row1Y, buttonWidth, buttonHeight);
                _buttons[1].Bounds = new Rectangle(columnTwoX, row1Y, buttonWidth, buttonHeight);
                _buttons[2].Bounds = new Rectangle(columnOneX, row2Y, buttonWidth, buttonHeight);
                _buttons[3].Bounds = new Rectangle(columnTwoX, row2Y, buttonWidth, buttonHeight);
                _buttons[4].Bounds = new Rectangle(columnOneX, row3Y, buttonWidth, buttonHeight);
                _buttons[5].Bounds = new Rectangle(columnTwoX, row3Y, buttonWidth, buttonHeight);
                _buttons[6].Bounds = new Rectangle(columnOneX, row4Y, buttonWidth, buttonHeight);
                _buttons[7].Bounds = new Rectangle(columnTwoX, row4Y, buttonWidth, buttonHeight);
                }

            Invalidate();
            }


        // It's possible that a new check state that should be radio style wasn't captured by buttonUpdated (changing
        // in code could do this).  So this method is invoked to catch cases where unchecked conditions are invalid states.
        private void UpdateCheckStates()
            {
            // Called explicitly because setting Checked to a value it already has raises no event,
            // so the map would not be rebuilt.
            if (_radioStyle)
                {
                _button1.Checked = true;
                UpdateCheckedState(_button1);
                }
            }

        // Generic handling for checked change events
        private void _button_CheckedChanged(object sender, EventArgs e)
            {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox==null)
                return;

            UpdateCheckedState (checkBox);
            }

        // Generic handling for check state change events
        private void _button_CheckStateChanged(object sender, EventArgs e)
            {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox==null)
                return;

            UpdateCheckedState (checkBox);

            // Raised after UpdateCheckedState so subscribers read the updated map. Both change
            // handlers run per click, but the second finds no difference and raises no
            // SelectionChanged.
            if (CheckStateChanged!=null)
                CheckStateChanged(this,EventArgs.Empty);
            }

        // Figures out if the change was permitted and adjusts state accordingly
        private void UpdateCheckedState(CheckBox cbx)
            {
            // do nothing if we're executing code that makes changes
            if (!_selfUpdating)
                {
                _selfUpdating = true;

                // if the checkbox is unchecked, check to make sure something else is checked...
                // if it can't be unchecked, check it...
                if (_radioStyle && !cbx.Checked)
                    {
                    bool isOtherChecked = false;

                    foreach (CheckBox otherCb in _buttons)
                        {
                        if (otherCb != cbx && otherCb.Checked)
                            isOtherChecked = true;
                        }

                    if (!isOtherChecked)
                        cbx.Checked = true;
                    }

                // If the checkbox is checked, make sure the other ones that are currently
                // checked get unchecked.  Don't do this if this is a 6 button one and it is
                // the top or bottom button
                if (_radioStyle && cbx.Checked)
                    {
                    foreach (CheckBox otherCb in _buttons)
                        {
                        // In six-button mode the top and bottom bars are one selection, so
                        // checking either one leaves the other checked.
                        if (_sixButton && (cbx == _buttons[0] || cbx == _buttons[5]) && (otherCb == _buttons[0] || otherCb == _buttons[5]))
                            continue;

                        if (otherCb != cbx)
                            otherCb.Checked = false;
                        }
                    }


                // if this is a sixButton, then we need to see if we changed the top or bottom
                // so that the other needs to match in state
                if (_sixButton && _buttons[0].Checked != _buttons[5].Checked)
                    {
                    if (cbx == _buttons[5])
                        {
                        _buttons[0].Checked = _buttons[5].Checked;
                        _buttons[0].CheckState = _buttons[5].CheckState;
                        }
                    else
                        {
                        _buttons[5].Checked = _buttons[0].Checked;
                        _buttons[5].CheckState = _buttons[0].CheckState;
                        }
                    }

                // figure out how many buttons to work with
                int dim = 5;
                if (!_sixButton)
                    dim = 8;

                // Rebuild the checkbox map
                bool[] newCb = new bool[dim];
                
                for (int x=0;x<dim;x++)
                    {
                    newCb[x] = _buttons[x].Checked;
                    }

                
                bool triggerEvent = false;


                // Check to see if anything changed
                if (_checkMap==null)
                    triggerEvent=true;
                else
                    {
                    if (newCb.Length != _checkMap.Length)
                        triggerEvent=true;
                    else
                        {
                        for (int i=0;i<newCb.Length;i++)
                            {
                            if (_checkMap[i]!=newCb[i])
                                triggerEvent=true;
                            }
                        }
                    }

                 // Set the new map now
                 _checkMap = newCb;

                // If something client-visible changed, trigger a state changed event
                if (triggerEvent && SelectionChanged!=null)
                    SelectionChanged(this, EventArgs.Empty);


                // Make sure we're updating ourselves properly
                _selfUpdating = false;
                }
            }
        #endregion

        #region Utility methods
        private void SetDefaultButtonNames()
            {
            SetButtonText(0,"Scene A");
            SetButtonText(1,"Scene B");
            SetButtonText(2,"Scene C");
            SetButtonText(3,"Scene D");
            SetButtonText(4,"Scene E");
            SetButtonText(5,"Scene F");
            SetButtonText(6,"Scene G");
            SetButtonText(7,"Scene H");
            }
        #endregion

        #region Device code
        private void AttachKPL()
            {
            if (_keypadLinc!=null)
                {
                _allChannels = _keypadLinc.GetChannels();
                _keypadLinc.OperatingFlagschanged += new EventHandler(_keypadLinc_OperatingFlagschanged);
                }
            }

        private void DetachKPL()
            {
            _allChannels = null;
            if (_keypadLinc!=null)
                {
                // A new delegate instance removes the earlier one because delegates compare equal
                // by target and method.
                _keypadLinc.OperatingFlagschanged -= new EventHandler(_keypadLinc_OperatingFlagschanged);
                }
            _keypadLinc = null;
            }



        // Update the UI as necessary
        private void _keypadLinc_OperatingFlagschanged(object sender, EventArgs e)
            {
            // The device can raise this off the UI thread. The call is re-queued onto the UI
            // thread without waiting for it.
            if (InvokeRequired)
                {
                BeginInvoke(new EventHandler(_keypadLinc_OperatingFlagschanged),new object[]{sender,e});
                return;
                }

            // Channels are fetched again because a flag change can switch the button mode and the
            // channel names.
            if (_keypadLinc == null)
                return;
            _allChannels = KeypadLinc.GetChannels();
            UpdateUI();
            }

        #endregion        
        }
    }
