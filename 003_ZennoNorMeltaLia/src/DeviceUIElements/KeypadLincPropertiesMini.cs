/*
 * Shows and edits a keypad device's local settings in a Windows Forms control: backlight
 * brightness, key beep, programming lock, blink on traffic, six or eight button mode, and per
 * channel the name, on level, ramp rate, toggle mode and grouping masks. When the base class swaps
 * devices, the control moves its property-changed subscription to the new device, reloads the
 * channel list and repaints through UpdateUI, UpdateCurrentChannel, UpdateChannelInfo,
 * DisplayGrouping and DisplayToggleState. The shared _changingDevice flag is raised while code
 * fills controls, so handlers that write to the device skip those programmatic changes. User edits
 * go into the keypad or channel objects, and most are then pushed with SyncProperties at high
 * priority. In the six-button layout, button slots and mask bits are remapped rather than used one
 * to one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using ZennoNor;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.UIElements;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class KeypadLincPropertiesMini : InsteonDevicePropertiesBase
    {
        private System.ComponentModel.IContainer components;
        private GroupBox gbxProperties;
        private TableLayoutPanel tlbButtons;
        /// <summary>
        /// Channel whose settings fill the lower part of the control; UpdateCurrentChannel sets it
        /// from the first checked slot of _buttons and keeps the old value when no slot is checked.
        /// </summary>
        private IGallalixChannel _selectedChannel;
        /// <summary>
        /// The selected channel cast to KeypadChannel; null when that channel is of another type.
        /// </summary>
        private ZennoNor.Gallalix.Devices.KeypadChannel _selectedKPLChannel;
        /// <summary>
        /// Channels read from the device, reloaded in OnDeviceChanged and UpdateUI;
        /// UpdateCurrentChannel indexes it directly by _buttons slot number.
        /// </summary>
        private IGallalixChannel[] _allChannels;
        /// <summary>
        /// Device cast to KeypadLinc; null for any other device, in which case the keypad-wide
        /// editors and the on level and ramp rate handlers do nothing.
        /// </summary>
        private KeypadLinc _keypad;
        private bool _changingDevice = false;
        /// <summary>
        /// Copy of bit 4 of the operating flags, used by the brightness handler to know when
        /// leaving "Off" must switch the backlight back on.
        /// </summary>
        private bool _ledOff = false;
        private Panel pnlCommonProperties;
        private CheckBox chkKeyBeep;
        private CheckBox chkProgrammingLock;
        private Label lblLedBrightness;
        private ComboBox cbxLedBrightness;
        private Panel pnlDimmer;
        private RampRateSelector cbxRampRate;
        private OnLevelSelector cbxOnLevel;
        private Label lblOnLevel;
        private Label lblRampRate;
        private TextBox _txtChannelName;
        private FlowLayoutPanel _flowToggle;
        private RadioButton _rdoToggle;
        private RadioButton _rdoOn;
        private RadioButton _rdoOff;
        private CheckBox _cbxToggle;
        private RichTextBox _rtbInstructions;
        private Panel pnlButtonCount;
        private RadioButton _rdoEightButton;
        private RadioButton _rdoSixButton;
        private Panel pnlLayoutImage;
        private KeypadLincButtons _buttons;
        private KeypadLincButtons _buttonsGrouping;
        private Label lblDivider;
        private Panel pnlUpdate;
        private Button btnRefresh;
        private Label lblTimestamp;
        private CheckBox chkBlinkOnTx;

        /// <summary>
        /// Initializes a new instance of the <see cref="KeypadLincPropertiesMini"/> class.
        /// </summary>
        public KeypadLincPropertiesMini()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches the handler from the outgoing device before the base class replaces Device, so
        /// property events from that device stop repainting this control.
        /// </summary>
        protected override void OnDeviceChanging()
        {
            if (Device != null)
            {
                Device.DevicePropertyChanged -= device_DevicePropertyChanged;
            }
          
            base.OnDeviceChanging();
        }

        /// <summary>
        /// Called when [device changed].
        /// </summary>
        protected override void OnDeviceChanged()
        {
            // The finally block clears _changingDevice even if a refresh throws; otherwise every
            // later user edit would be ignored.
            try
            {
                _changingDevice = true;
                base.OnDeviceChanged();

                _keypad = Device as KeypadLinc;                
                if (InsteonDevice != null)
                {
                    _allChannels = InsteonDevice.GetChannels();
                  

                    // Subscribed only when InsteonDevice is non-null; OnDeviceChanging removes it
                    // again on the next swap.
                    Device.DevicePropertyChanged += device_DevicePropertyChanged;
                }

                UpdateUI();
                UpdateCurrentChannel();
            }
            finally
            {
                _changingDevice = false;
            }
        }

        /// <summary>
        /// Property changes can arrive on a non-UI thread, so the handler re-posts itself to the UI
        /// thread with BeginInvoke and then repaints with _changingDevice raised, so the refresh
        /// does not write values back.
        /// </summary>
        void device_DevicePropertyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(device_DevicePropertyChanged), new object[] { sender, e });
                return;
            }

            _changingDevice = true;
            UpdateUI();
            _changingDevice = false;
        }

        /// <summary>
        /// Writes the name as UserName only when it differs from the channel's own Name; typing the
        /// default name back stores an empty UserName instead.
        /// </summary>
        private void _txtChannelName_TextChanged(object sender, EventArgs e)
        {
            if (_changingDevice)
                return;

            if (_selectedChannel != null)
            {
                if (_selectedChannel.Name != this._txtChannelName.Text)
                {
                    _selectedChannel.UserName = this._txtChannelName.Text;
                }
                else
                {
                    _selectedChannel.UserName = string.Empty;
                }

                // Maps channel ID to a button slot. Eight buttons: channel 3 goes to slot 2. Six
                // buttons: IDs above 1 move down one more, so channel 3 goes to slot 1 and channel
                // 1 stays at slot 0.
                int button = _selectedChannel.ChannelID - 1;
                if (_buttons.SixButton)
                {
                    if (button > 0)
                    {
                        button--;
                    }

                    _buttons.SetButtonText(button, _selectedChannel.DisplayName);
                    // In the six-button layout slot 5 always carries the first channel's name, as
                    // UpdateUI sets it.
                    _buttons.SetButtonText(5, _allChannels[0].DisplayName);
                }
                else
                {
                    _buttons.SetButtonText(button, _selectedChannel.DisplayName);
                }
            }
        }

        /// <summary>
        /// Re-reads the chosen channel with _changingDevice raised, so filling the name box,
        /// selectors and toggle controls does not trigger writes.
        /// </summary>
        private void _buttons_SelectionChanged(object sender, EventArgs e)
        {
            if (!_changingDevice)
            {
                _changingDevice = true;
                UpdateCurrentChannel();
                _changingDevice = false;
            }
        }

        /// <summary>
        /// Writes the editor's tri-state slots into the channel's masks, then redisplays so the
        /// slot labels ("Off", "Follow" or blank) match.
        /// </summary>
        private void _buttonsGrouping_CheckStateChanged(object sender, EventArgs e)
        {
            GetGroupingSettings();
            UpdateChannelInfo();
        }

        private void UpdateUI()
        {
            int channelCount = 0;
            if (InsteonDevice != null)
            {
                _allChannels = InsteonDevice.GetChannels();
                channelCount = InsteonDevice.ChannelCount;

                // The grouping editor and its instructions are shown only for engine versions
                // below 2.
                bool showGrouping = InsteonDevice.GallalixEngineVersion < 2;
                _buttonsGrouping.Visible = showGrouping;
                _rtbInstructions.Visible = showGrouping;
            }

            // Any channel count other than 8, including 0 when there is no device, selects the
            // six-button layout.
            _buttons.SixButton = (channelCount != 8);
            _buttonsGrouping.SixButton = (channelCount != 8);

            for (int i = 0; _allChannels != null && i < _allChannels.Length; i++)
            {
                _buttons.SetButtonText(i, _allChannels[i].DisplayName);
            }

            if (channelCount != 8 && _allChannels != null)
            {
                _buttons.SetButtonText(5, _allChannels[0].DisplayName);
            }

            _rdoSixButton.Checked = (channelCount != 8);
            _rdoEightButton.Checked = (channelCount == 8);                        
            

            if (InsteonDevice != null)
            {
                // Exact type comparison, so a type derived from KeypadLinc04DCS still gets "Off".
                if (InsteonDevice.GetType().Equals(typeof(KeypadLinc04DCS)))
                {
                    _rdoOff.Text = "Non Toggle";
                }
                else
                {
                    _rdoOff.Text = "Off";
                }

                pnlCommonProperties.Visible = true;
                pnlDimmer.Visible = true;
                pnlUpdate.Visible = true;


                if (_keypad != null)
                {
                    bool showDimming = (InsteonDevice.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER);
                    // BitArray over a single byte puts the least significant bit at index 0. Bits
                    // read: 0 programming lock, 2 blink on Tx, 4 backlight off, 5 key beep.
                    // Example: flags 0x11 set bits 0 and 4, so the lock box is checked and
                    // brightness shows "Off".
                    System.Collections.BitArray bits = new System.Collections.BitArray(new byte[] { _keypad.OperatingFlags });

                    _ledOff = bits[4];                  

                    // Setting Text on the drop-down list raises SelectedIndexChanged; both callers
                    // of UpdateUI raise _changingDevice first, so the handler does not write back.
                    cbxLedBrightness.Text = _ledOff ? "Off" : string.Format("{0}%", _keypad.LEDDimPercent);
                    chkProgrammingLock.Checked = bits[0];
                    chkKeyBeep.Checked = bits[5];
                    pnlDimmer.Visible = showDimming;
                    chkBlinkOnTx.Checked = bits[2];
                    // The blink option is read through the GallalixDevice base type and the
                    // checkbox is hidden when the device lacks it.
                    if (((ZennoNor.Gallalix.Devices.GenericDevice.GallalixDevice)_keypad).SupportsKeypadBlinkOnTx)
                    {
                        chkBlinkOnTx.Visible = true;
                    }
                    else
                    {
                        chkBlinkOnTx.Visible = false;
                    }

                    // DateTime.MinValue means the properties were never read. The format gives a
                    // 12-hour clock with AM or PM.
                    if (_keypad.LastProperiesUpdate > DateTime.MinValue)
                    {
                        lblTimestamp.Text = string.Format("Last update: {0:yyyy/MM/dd hh:mm:ss tt}", _keypad.LastProperiesUpdate);
                    }
                    else
                    {
                        lblTimestamp.Text = "Last update: Unknown";
                    }
                }
            }
            else
            {
                // With no device only the button layout stays visible.
                pnlCommonProperties.Visible = false;
                pnlDimmer.Visible = false;
                pnlUpdate.Visible = false;
            }

            UpdateCurrentChannel();
        }

        /// <summary>
        /// Takes the first true entry of CheckedButtons and uses its index directly into
        /// _allChannels, so the array must be at least as long as the slot count reached. Does
        /// nothing to the selection when no slot is checked.
        /// </summary>
        private void UpdateCurrentChannel()
        {
            bool[] buttons = _buttons.CheckedButtons;
            for (int i = 0; _allChannels != null && i < buttons.Length; i++)
            {
                if (buttons[i])
                {
                   _selectedChannel = _allChannels[i];
                   _selectedKPLChannel = _allChannels[i] as KeypadChannel;                   
                   break;
                }
            }

            UpdateChannelInfo();
        }

        /// <summary>
        /// Does nothing while no channel is selected; otherwise fills name, on level and ramp rate,
        /// then grouping and toggle state.
        /// </summary>
        private void UpdateChannelInfo()
        {
            if (_selectedChannel != null)
            {
                // Setting the text raises TextChanged; the name handler ignores it while
                // _changingDevice is raised.
                _txtChannelName.Text = _selectedChannel.DisplayName;
                
                // The panel is shown only for channel 1 of a dimmable keypad.
                pnlDimmer.Visible = _keypad != null && InsteonDevice.DeviceInfo.Category == GallalixCategory.DIMMABLE_CONTROLLER && _selectedChannel.ChannelID == 1;
                

                // When the channel holds no read value, the on level falls back to 255 and the
                // ramp rate to 28; each value is wrapped in a new instance before being handed to
                // its selector.
                var localOnLevel = _selectedKPLChannel.LocalOnLevel;
                
              
                 GallalixOnLevel insteonOnLevel = localOnLevel.CurrentValue.HasValue ? new GallalixOnLevel(localOnLevel.CurrentValue.Value) : new GallalixOnLevel((byte)255);
                 cbxOnLevel.SelectedLevel = new GallalixOnLevel(insteonOnLevel);

                var rampRate = _selectedKPLChannel.RampRate;
                var insteonRampRate = rampRate.CurrentValue.HasValue ? new GallalixRampRate(rampRate.CurrentValue.Value) : new GallalixRampRate((byte)28);
                cbxRampRate.SelectedRate = new GallalixRampRate(insteonRampRate);

                DisplayGrouping();
                DisplayToggleState();
            }
        }

        /// <summary>
        /// For each slot the on and off mask bits select the display: both set gives Checked and
        /// "Off", neither gives Unchecked and blank, on only gives Indeterminate and "Follow". A
        /// slot with only the off bit set is left as it was.
        /// </summary>
        private void DisplayGrouping()
        {
            if (_selectedKPLChannel != null)
            {
                System.Collections.BitArray onMask = _selectedKPLChannel.OnMask;
                System.Collections.BitArray offMask = _selectedKPLChannel.OffMask;                

                // Any length other than 8 is treated as six. Six-button reading uses the same
                // remap as GetGroupingSettings, for example slot 1 reads bit 2.
                int channelCount = _allChannels.Length == 8 ? 8 : 6;
                for (int i = 0; i < channelCount; i++)
                {
                    int buttonOn = i;
                    if (channelCount == 6 && i > 0)
                    {
                        if (i == 5)
                        {
                            buttonOn = 0;
                        }
                        else
                        {
                            buttonOn = i + 1;
                        }
                    }

                    if (onMask[buttonOn] && offMask[buttonOn])
                    {
                        _buttonsGrouping.SetCheckState(i, CheckState.Checked);
                        _buttonsGrouping.SetButtonText(i, "Off");
                    }

                    if (!onMask[buttonOn] && !offMask[buttonOn])
                    {
                        _buttonsGrouping.SetCheckState(i, CheckState.Unchecked);
                        _buttonsGrouping.SetButtonText(i, string.Empty);
                    }

                    if (onMask[buttonOn] && !offMask[buttonOn])
                    {
                        _buttonsGrouping.SetCheckState(i, CheckState.Indeterminate); 
                        _buttonsGrouping.SetButtonText(i, "Follow");
                    }
                }
            }
        }

        /// <summary>
        /// In the six-button layout channel 1 hides every toggle control. Other channels show the
        /// three radio buttons when they support on/off and the single checkbox otherwise.
        /// </summary>
        private void DisplayToggleState()
        {            
            if (_buttons.SixButton && _selectedChannel.ChannelID == 1)
            {
                _rdoToggle.Visible = false;
                _rdoOn.Visible = false;
                _rdoOff.Visible = false;
                _cbxToggle.Visible = false;
            }
            else
            {
                if (_selectedKPLChannel.SupportsOnOff)
                {
                    _rdoToggle.Visible = true;
                    _rdoOn.Visible = true;
                    _rdoOff.Visible = true;
                    _cbxToggle.Visible = false;
                }
                else
                {
                    _rdoToggle.Visible = false;
                    _rdoOn.Visible = false;
                    _rdoOff.Visible = false;
                    _cbxToggle.Visible = true;
                }
            }

            // Check states are set whether or not the controls are visible. The checkbox is
            // checked only for Toggle, so the On and Off modes both show it unchecked.
            _cbxToggle.Checked = _selectedKPLChannel.Toggle == KeypadChannelToggleModes.Toggle;
            _rdoToggle.Checked = _selectedKPLChannel.Toggle == KeypadChannelToggleModes.Toggle;
            _rdoOn.Checked = _selectedKPLChannel.Toggle == KeypadChannelToggleModes.On;
            _rdoOff.Checked = _selectedKPLChannel.Toggle == KeypadChannelToggleModes.Off;
                        
        }

        /// <summary>
        /// Both radio buttons and their panel send clicks here.
        /// </summary>
        private void ButtonMode_Click(object sender, EventArgs e)
        {
            UpdateButtonCount();
        }

        /// <summary>
        /// Writes only when the checked radio button differs from the device's ButtonMode, so
        /// repeated clicks on the same choice do not resync. OnDeviceChanged then runs in every
        /// case to rebuild the layout.
        /// </summary>
        private void UpdateButtonCount()
        {
            if (InsteonDevice != null && !_changingDevice)
            {
                KeypadLinc keypadLinc = Device as KeypadLinc;
                if (keypadLinc != null)
                {
                    if (_rdoEightButton.Checked && keypadLinc.ButtonMode != ButtonMode.Eight)
                    {
                        keypadLinc.ButtonMode = ButtonMode.Eight;
                        // Pushed with the same SyncProperties call the other editors use.
                        InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                    }
                    else if (_rdoSixButton.Checked && keypadLinc.ButtonMode != ButtonMode.Six)
                    {
                        keypadLinc.ButtonMode = ButtonMode.Six;
                        InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                    }

                }
            }

            OnDeviceChanged();
        }

        /// <summary>
        /// Guards run in order: no write during programmatic changes, with no KeypadChannel, or for
        /// channel 1 in the six-button layout, where DisplayToggleState hides the controls.
        /// </summary>
        private void UpdateToggleStatus()
        {
            if (_changingDevice)
                return;

            if (_selectedKPLChannel == null)
                return;

            if (_buttons.SixButton && _selectedChannel.ChannelID == 1)
                return;

            if (_selectedKPLChannel.SupportsOnOff)
            {
                // Only one radio button can be checked, so one mode is stored. Only the channel
                // object is updated here.
                if (_rdoToggle.Checked) _selectedKPLChannel.Toggle = KeypadChannelToggleModes.Toggle;
                if (_rdoOn.Checked) _selectedKPLChannel.Toggle = KeypadChannelToggleModes.On;
                if (_rdoOff.Checked) _selectedKPLChannel.Toggle = KeypadChannelToggleModes.Off;
            }
            else
            {
                // The checkbox form has two states: checked stores Toggle, unchecked stores On,
                // never Off.
                if (_cbxToggle.Checked)
                {
                    _selectedKPLChannel.Toggle = KeypadChannelToggleModes.Toggle;
                }
                else
                {
                    _selectedKPLChannel.Toggle = KeypadChannelToggleModes.On;
                }
            }
        }

        /// <summary>
        /// Returns during programmatic changes, so DisplayGrouping setting slot states does not
        /// rewrite the masks.
        /// </summary>
        private void GetGroupingSettings()
        {
            if (_changingDevice)
                return;

            System.Collections.BitArray newOffMask;
            System.Collections.BitArray newOnMask;

            byte[] offMask = new byte[1];
            newOffMask = new System.Collections.BitArray(offMask);

            byte[] onMask = new byte[1];
            newOnMask = new System.Collections.BitArray(onMask);

            // The grouping editor always has six or eight slots. In the six-button layout slot 0
            // maps to mask bit 0, slots 1 to 4 map to bits 2 to 5, and slot 5, which the editor
            // keeps in the state of slot 0, writes bit 0 too, as DisplayGrouping reads it. For
            // example, slot 3 writes bit 4. Bits that no slot reaches stay false.
            int channelCount = _allChannels.Length == 8 ? 8 : 6;
            for (int i = 0; i < channelCount; i++)
            {
                int buttonOn = i;
                if (channelCount == 6 && i > 0)
                {
                    if (i == 5)
                    {
                        buttonOn = 0;
                    }
                    else
                    {
                        buttonOn = i + 1;
                    }
                }

                // Checked sets both bits, Indeterminate sets the on bit only, and Unchecked or any
                // other state clears both.
                CheckState state = _buttonsGrouping.GetCheckedState(i);
                switch (state)
                {
                    case CheckState.Checked:
                        newOnMask[buttonOn] = true;
                        newOffMask[buttonOn] = true;
                        break;
                    case CheckState.Indeterminate:
                        newOnMask[buttonOn] = true;
                        newOffMask[buttonOn] = false;
                        break;
                    case CheckState.Unchecked:
                    default:
                        newOnMask[buttonOn] = false;
                        newOffMask[buttonOn] = false;
                        break;
                }
            }

            // Both masks are replaced by new arrays, off mask first.
            _selectedKPLChannel.OffMask = newOffMask;
            _selectedKPLChannel.OnMask = newOnMask;
        }

        private void _rdoToggle_Click(object sender, EventArgs e)
        {
            UpdateToggleStatus();
        }

        private void _rdoOn_Click(object sender, EventArgs e)
        {
            UpdateToggleStatus();
        }

        private void _rdoOff_Click(object sender, EventArgs e)
        {
            UpdateToggleStatus();
        }

        private void _cbxToggle_Click(object sender, EventArgs e)
        {
            UpdateToggleStatus();
        }

        /// <summary>
        /// The "Write To Device" button; its SyncProperties call passes true as the first argument
        /// where the other editors pass false.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (InsteonDevice != null)
            {
                InsteonDevice.SyncProperties(true, true, TaskPriority.High, false, false);
            }
        }

        /// <summary>
        /// Click is raised only by the user, not when code sets Checked, so this handler and the
        /// other checkbox handlers do not need the _changingDevice guard.
        /// </summary>
        private void chkProgrammingLock_Click(object sender, EventArgs e)
        {
            if (_keypad != null)
            {
                _keypad.ProgrammingLocked = chkProgrammingLock.Checked;
                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }
        }

        private void chkBlinkOnTx_Click(object sender, EventArgs e)
        {
            if (_keypad != null)
            {
                _keypad.BlinkOnTrafficEnabled = chkBlinkOnTx.Checked;
                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }
        }

        /// <summary>
        /// "Off" disables the backlight. A percentage re-enables it only when it was off, then
        /// stores the number with the percent sign removed, both as LEDDimPercent and through
        /// SetLEDDimLevel. Example: "35%" becomes 35.
        /// </summary>
        private void cbxLedBrightness_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_changingDevice && _keypad != null)
            {
                if (cbxLedBrightness.Text.StartsWith("Off"))
                {
                    _ledOff = true;
                    _keypad.BacklightEnabled = false;
                }
                else
                {
                    if (_ledOff)
                    {
                        _ledOff = false;
                        _keypad.BacklightEnabled = true;
                    }

                    byte dimPercent = 50;
                    byte.TryParse(cbxLedBrightness.Text.Replace("%", string.Empty), out dimPercent);
                    _keypad.LEDDimPercent = dimPercent;
                    _keypad.SetLEDDimLevel(dimPercent);

                }

                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }            
        }

        private void chkKeyBeep_Click(object sender, EventArgs e)
        {
            if (_keypad != null)
            {
                _keypad.KeyBeepEnabled = chkKeyBeep.Checked;
                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }
        }

        /// <summary>
        /// The selected level is cast to a byte and stored through Update on the selected channel's
        /// local on level, then synced; the guard checks the keypad, not the channel.
        /// </summary>
        private void cbxOnLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_changingDevice && _keypad != null)
            {
                byte onLevel = (byte)cbxOnLevel.SelectedLevel;
                _selectedKPLChannel.LocalOnLevel.Update(onLevel);
               
                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }   
        }

        /// <summary>
        /// Same pattern as the on level: the rate is cast to a byte, stored on the selected channel
        /// and synced.
        /// </summary>
        private void cbxRampRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_changingDevice && _keypad != null)
            {
                byte rate = (byte)cbxRampRate.SelectedRate;
                _selectedKPLChannel.RampRate.Update(rate);
                

                if (InsteonDevice != null)
                    InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // The component container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent

        /// <summary>
        /// Creates all child controls and wires their events to the handlers above, so it must run
        /// before any handler. _buttons allows one selected slot, _buttonsGrouping is three-state
        /// with several slots, and the instruction text is loaded from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeypadLincPropertiesMini));
            this.gbxProperties = new System.Windows.Forms.GroupBox();
            this.tlbButtons = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCommonProperties = new System.Windows.Forms.Panel();
            this.chkBlinkOnTx = new System.Windows.Forms.CheckBox();
            this.chkKeyBeep = new System.Windows.Forms.CheckBox();
            this.chkProgrammingLock = new System.Windows.Forms.CheckBox();
            this.lblLedBrightness = new System.Windows.Forms.Label();
            this.cbxLedBrightness = new System.Windows.Forms.ComboBox();
            this.pnlDimmer = new System.Windows.Forms.Panel();
            this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
            this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
            this.lblOnLevel = new System.Windows.Forms.Label();
            this.lblRampRate = new System.Windows.Forms.Label();
            this._txtChannelName = new System.Windows.Forms.TextBox();
            this._flowToggle = new System.Windows.Forms.FlowLayoutPanel();
            this._rdoToggle = new System.Windows.Forms.RadioButton();
            this._rdoOn = new System.Windows.Forms.RadioButton();
            this._rdoOff = new System.Windows.Forms.RadioButton();
            this._cbxToggle = new System.Windows.Forms.CheckBox();
            this._rtbInstructions = new System.Windows.Forms.RichTextBox();
            this.pnlButtonCount = new System.Windows.Forms.Panel();
            this._rdoEightButton = new System.Windows.Forms.RadioButton();
            this._rdoSixButton = new System.Windows.Forms.RadioButton();
            this.pnlLayoutImage = new System.Windows.Forms.Panel();
            this._buttons = new ZennoNor.MeltaLia.DeviceUIElements.KeypadLincButtons();
            this._buttonsGrouping = new ZennoNor.MeltaLia.DeviceUIElements.KeypadLincButtons();
            this.lblDivider = new System.Windows.Forms.Label();
            this.pnlUpdate = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblTimestamp = new System.Windows.Forms.Label();
            this.gbxProperties.SuspendLayout();
            this.tlbButtons.SuspendLayout();
            this.pnlCommonProperties.SuspendLayout();
            this.pnlDimmer.SuspendLayout();
            this._flowToggle.SuspendLayout();
            this.pnlButtonCount.SuspendLayout();
            this.pnlLayoutImage.SuspendLayout();
            this.pnlUpdate.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxProperties
            // 
            this.gbxProperties.Controls.Add(this.tlbButtons);
            this.gbxProperties.Location = new System.Drawing.Point(2, 1);
            this.gbxProperties.Name = "gbxProperties";
            this.gbxProperties.Size = new System.Drawing.Size(849, 398);
            this.gbxProperties.TabIndex = 7;
            this.gbxProperties.TabStop = false;
            this.gbxProperties.Text = "Local Settings";
            // 
            // tlbButtons
            // 
            this.tlbButtons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlbButtons.ColumnCount = 3;
            this.tlbButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 312F));
            this.tlbButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tlbButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlbButtons.Controls.Add(this.pnlCommonProperties, 0, 1);
            this.tlbButtons.Controls.Add(this.pnlDimmer, 0, 4);
            this.tlbButtons.Controls.Add(this._txtChannelName, 0, 3);
            this.tlbButtons.Controls.Add(this._flowToggle, 1, 3);
            this.tlbButtons.Controls.Add(this._rtbInstructions, 2, 5);
            this.tlbButtons.Controls.Add(this.pnlButtonCount, 0, 0);
            this.tlbButtons.Controls.Add(this.pnlLayoutImage, 0, 5);
            this.tlbButtons.Controls.Add(this.lblDivider, 0, 2);
            this.tlbButtons.Controls.Add(this.pnlUpdate, 2, 0);
            this.tlbButtons.Location = new System.Drawing.Point(5, 13);
            this.tlbButtons.Name = "tlbButtons";
            this.tlbButtons.Padding = new System.Windows.Forms.Padding(5);
            this.tlbButtons.RowCount = 6;
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlbButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlbButtons.Size = new System.Drawing.Size(839, 380);
            this.tlbButtons.TabIndex = 5;
            // 
            // pnlCommonProperties
            // 
            this.tlbButtons.SetColumnSpan(this.pnlCommonProperties, 2);
            this.pnlCommonProperties.Controls.Add(this.chkBlinkOnTx);
            this.pnlCommonProperties.Controls.Add(this.chkKeyBeep);
            this.pnlCommonProperties.Controls.Add(this.chkProgrammingLock);
            this.pnlCommonProperties.Controls.Add(this.lblLedBrightness);
            this.pnlCommonProperties.Controls.Add(this.cbxLedBrightness);
            this.pnlCommonProperties.Location = new System.Drawing.Point(5, 28);
            this.pnlCommonProperties.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommonProperties.Name = "pnlCommonProperties";
            this.pnlCommonProperties.Size = new System.Drawing.Size(519, 33);
            this.pnlCommonProperties.TabIndex = 11;
            // 
            // chkBlinkOnTx
            // 
            this.chkBlinkOnTx.AutoSize = true;
            this.chkBlinkOnTx.Location = new System.Drawing.Point(413, 9);
            this.chkBlinkOnTx.Name = "chkBlinkOnTx";
            this.chkBlinkOnTx.Size = new System.Drawing.Size(79, 17);
            this.chkBlinkOnTx.TabIndex = 21;
            this.chkBlinkOnTx.Text = "Blink on Tx";
            this.chkBlinkOnTx.UseVisualStyleBackColor = true;
            this.chkBlinkOnTx.Click += new System.EventHandler(this.chkBlinkOnTx_Click);
            // 
            // chkKeyBeep
            // 
            this.chkKeyBeep.AutoSize = true;
            this.chkKeyBeep.Location = new System.Drawing.Point(176, 9);
            this.chkKeyBeep.Name = "chkKeyBeep";
            this.chkKeyBeep.Size = new System.Drawing.Size(111, 17);
            this.chkKeyBeep.TabIndex = 20;
            this.chkKeyBeep.Text = "Beep on keypress";
            this.chkKeyBeep.UseVisualStyleBackColor = true;
            this.chkKeyBeep.Click += new System.EventHandler(this.chkKeyBeep_Click);
            // 
            // chkProgrammingLock
            // 
            this.chkProgrammingLock.AutoSize = true;
            this.chkProgrammingLock.Location = new System.Drawing.Point(293, 9);
            this.chkProgrammingLock.Name = "chkProgrammingLock";
            this.chkProgrammingLock.Size = new System.Drawing.Size(114, 17);
            this.chkProgrammingLock.TabIndex = 12;
            this.chkProgrammingLock.Text = "Programming Lock";
            this.chkProgrammingLock.UseVisualStyleBackColor = true;
            this.chkProgrammingLock.Click += new System.EventHandler(this.chkProgrammingLock_Click);
            // 
            // lblLedBrightness
            // 
            this.lblLedBrightness.AutoSize = true;
            this.lblLedBrightness.Location = new System.Drawing.Point(1, 8);
            this.lblLedBrightness.Name = "lblLedBrightness";
            this.lblLedBrightness.Size = new System.Drawing.Size(105, 13);
            this.lblLedBrightness.TabIndex = 16;
            this.lblLedBrightness.Text = "Backlight brightness:";
            // 
            // cbxLedBrightness
            // 
            this.cbxLedBrightness.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLedBrightness.FormattingEnabled = true;
            this.cbxLedBrightness.Items.AddRange(new object[] {
            "100%",
            "95%",
            "90%",
            "85%",
            "80%",
            "75%",
            "70%",
            "65%",
            "60%",
            "55%",
            "50%",
            "45%",
            "40%",
            "35%",
            "30%",
            "25%",
            "20%",
            "15%",
            "10%",
            "8%",
            "6%",
            "4%",
            "2%",
            "Off"});
            this.cbxLedBrightness.Location = new System.Drawing.Point(111, 5);
            this.cbxLedBrightness.Name = "cbxLedBrightness";
            this.cbxLedBrightness.Size = new System.Drawing.Size(59, 21);
            this.cbxLedBrightness.TabIndex = 15;
            this.cbxLedBrightness.SelectedIndexChanged += new System.EventHandler(this.cbxLedBrightness_SelectedIndexChanged);
            // 
            // pnlDimmer
            // 
            this.tlbButtons.SetColumnSpan(this.pnlDimmer, 3);
            this.pnlDimmer.Controls.Add(this.cbxRampRate);
            this.pnlDimmer.Controls.Add(this.cbxOnLevel);
            this.pnlDimmer.Controls.Add(this.lblOnLevel);
            this.pnlDimmer.Controls.Add(this.lblRampRate);
            this.pnlDimmer.Location = new System.Drawing.Point(5, 126);
            this.pnlDimmer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDimmer.Name = "pnlDimmer";
            this.pnlDimmer.Size = new System.Drawing.Size(308, 25);
            this.pnlDimmer.TabIndex = 19;
            // 
            // cbxRampRate
            // 
            this.cbxRampRate.DisplayMember = "FriendlyName";
            this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxRampRate.FormattingEnabled = true;
            this.cbxRampRate.Location = new System.Drawing.Point(218, 2);
            this.cbxRampRate.Name = "cbxRampRate";
            this.cbxRampRate.SelectedRate = null;
            this.cbxRampRate.Size = new System.Drawing.Size(90, 21);
            this.cbxRampRate.TabIndex = 10;
            this.cbxRampRate.SelectedIndexChanged += new System.EventHandler(this.cbxRampRate_SelectedIndexChanged);
            // 
            // cbxOnLevel
            // 
            this.cbxOnLevel.DisplayMember = "DisplayName";
            this.cbxOnLevel.FormattingEnabled = true;
            this.cbxOnLevel.Location = new System.Drawing.Point(62, 2);
            this.cbxOnLevel.Name = "cbxOnLevel";
            this.cbxOnLevel.SelectedLevel = null;
            this.cbxOnLevel.Size = new System.Drawing.Size(58, 21);
            this.cbxOnLevel.TabIndex = 9;
            this.cbxOnLevel.SelectedIndexChanged += new System.EventHandler(this.cbxOnLevel_SelectedIndexChanged);
            // 
            // lblOnLevel
            // 
            this.lblOnLevel.AutoSize = true;
            this.lblOnLevel.Location = new System.Drawing.Point(3, 5);
            this.lblOnLevel.Name = "lblOnLevel";
            this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
            this.lblOnLevel.TabIndex = 7;
            this.lblOnLevel.Text = "On Level:";
            // 
            // lblRampRate
            // 
            this.lblRampRate.AutoSize = true;
            this.lblRampRate.Location = new System.Drawing.Point(148, 5);
            this.lblRampRate.Name = "lblRampRate";
            this.lblRampRate.Size = new System.Drawing.Size(64, 13);
            this.lblRampRate.TabIndex = 8;
            this.lblRampRate.Text = "Ramp Rate:";
            // 
            // _txtChannelName
            // 
            this._txtChannelName.Location = new System.Drawing.Point(8, 81);
            this._txtChannelName.Name = "_txtChannelName";
            this._txtChannelName.Size = new System.Drawing.Size(305, 20);
            this._txtChannelName.TabIndex = 1;
            this._txtChannelName.TextChanged += new System.EventHandler(this._txtChannelName_TextChanged);
            // 
            // _flowToggle
            // 
            this._flowToggle.AutoSize = true;
            this._flowToggle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flowToggle.Controls.Add(this._rdoToggle);
            this._flowToggle.Controls.Add(this._rdoOn);
            this._flowToggle.Controls.Add(this._rdoOff);
            this._flowToggle.Controls.Add(this._cbxToggle);
            this._flowToggle.Location = new System.Drawing.Point(317, 80);
            this._flowToggle.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this._flowToggle.Name = "_flowToggle";
            this._flowToggle.Size = new System.Drawing.Size(154, 46);
            this._flowToggle.TabIndex = 8;
            // 
            // _rdoToggle
            // 
            this._rdoToggle.AutoSize = true;
            this._rdoToggle.Location = new System.Drawing.Point(3, 3);
            this._rdoToggle.Name = "_rdoToggle";
            this._rdoToggle.Size = new System.Drawing.Size(58, 17);
            this._rdoToggle.TabIndex = 0;
            this._rdoToggle.TabStop = true;
            this._rdoToggle.Text = "Toggle";
            this._rdoToggle.UseVisualStyleBackColor = true;
            this._rdoToggle.Click += new System.EventHandler(this._rdoToggle_Click);
            // 
            // _rdoOn
            // 
            this._rdoOn.AutoSize = true;
            this._rdoOn.Location = new System.Drawing.Point(67, 3);
            this._rdoOn.Name = "_rdoOn";
            this._rdoOn.Size = new System.Drawing.Size(39, 17);
            this._rdoOn.TabIndex = 1;
            this._rdoOn.TabStop = true;
            this._rdoOn.Text = "On";
            this._rdoOn.UseVisualStyleBackColor = true;
            this._rdoOn.Click += new System.EventHandler(this._rdoOn_Click);
            // 
            // _rdoOff
            // 
            this._rdoOff.AutoSize = true;
            this._rdoOff.Location = new System.Drawing.Point(112, 3);
            this._rdoOff.Name = "_rdoOff";
            this._rdoOff.Size = new System.Drawing.Size(39, 17);
            this._rdoOff.TabIndex = 2;
            this._rdoOff.TabStop = true;
            this._rdoOff.Text = "Off";
            this._rdoOff.UseVisualStyleBackColor = true;
            this._rdoOff.Click += new System.EventHandler(this._rdoOff_Click);
            // 
            // _cbxToggle
            // 
            this._cbxToggle.AutoSize = true;
            this._cbxToggle.Location = new System.Drawing.Point(3, 26);
            this._cbxToggle.Name = "_cbxToggle";
            this._cbxToggle.Size = new System.Drawing.Size(59, 17);
            this._cbxToggle.TabIndex = 6;
            this._cbxToggle.Text = "Toggle";
            this._cbxToggle.UseVisualStyleBackColor = true;
            this._cbxToggle.Click += new System.EventHandler(this._cbxToggle_Click);
            // 
            // _rtbInstructions
            // 
            this._rtbInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._rtbInstructions.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._rtbInstructions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._rtbInstructions.BulletIndent = 5;
            this._rtbInstructions.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._rtbInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._rtbInstructions.Location = new System.Drawing.Point(530, 154);
            this._rtbInstructions.Name = "_rtbInstructions";
            this._rtbInstructions.ReadOnly = true;
            this._rtbInstructions.Size = new System.Drawing.Size(301, 247);
            this._rtbInstructions.TabIndex = 9;
            this._rtbInstructions.Text = resources.GetString("_rtbInstructions.Text");
            // 
            // pnlButtonCount
            // 
            this.tlbButtons.SetColumnSpan(this.pnlButtonCount, 2);
            this.pnlButtonCount.Controls.Add(this._rdoEightButton);
            this.pnlButtonCount.Controls.Add(this._rdoSixButton);
            this.pnlButtonCount.Location = new System.Drawing.Point(5, 5);
            this.pnlButtonCount.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButtonCount.Name = "pnlButtonCount";
            this.pnlButtonCount.Size = new System.Drawing.Size(328, 23);
            this.pnlButtonCount.TabIndex = 20;
            this.pnlButtonCount.Click += new System.EventHandler(this.ButtonMode_Click);
            // 
            // _rdoEightButton
            // 
            this._rdoEightButton.AutoSize = true;
            this._rdoEightButton.Location = new System.Drawing.Point(138, 3);
            this._rdoEightButton.Name = "_rdoEightButton";
            this._rdoEightButton.Size = new System.Drawing.Size(83, 17);
            this._rdoEightButton.TabIndex = 1;
            this._rdoEightButton.TabStop = true;
            this._rdoEightButton.Text = "Eight Button";
            this._rdoEightButton.UseVisualStyleBackColor = true;
            this._rdoEightButton.Click += new System.EventHandler(this.ButtonMode_Click);
            // 
            // _rdoSixButton
            // 
            this._rdoSixButton.AutoSize = true;
            this._rdoSixButton.Location = new System.Drawing.Point(3, 3);
            this._rdoSixButton.Name = "_rdoSixButton";
            this._rdoSixButton.Size = new System.Drawing.Size(73, 17);
            this._rdoSixButton.TabIndex = 0;
            this._rdoSixButton.TabStop = true;
            this._rdoSixButton.Text = "Six Button";
            this._rdoSixButton.UseVisualStyleBackColor = true;
            this._rdoSixButton.Click += new System.EventHandler(this.ButtonMode_Click);
            // 
            // pnlLayoutImage
            // 
            this.tlbButtons.SetColumnSpan(this.pnlLayoutImage, 2);
            this.pnlLayoutImage.Controls.Add(this._buttons);
            this.pnlLayoutImage.Controls.Add(this._buttonsGrouping);
            this.pnlLayoutImage.Location = new System.Drawing.Point(5, 151);
            this.pnlLayoutImage.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLayoutImage.Name = "pnlLayoutImage";
            this.pnlLayoutImage.Size = new System.Drawing.Size(522, 253);
            this.pnlLayoutImage.TabIndex = 21;
            // 
            // _buttons
            // 
            this._buttons.ButtonMargin = 1;
            this._buttons.KeypadLinc = null;
            this._buttons.Location = new System.Drawing.Point(0, 3);
            this._buttons.Name = "_buttons";
            this._buttons.RadioStyleBehavior = true;
            this._buttons.Ratio = 2D;
            this._buttons.SixButton = true;
            this._buttons.Size = new System.Drawing.Size(239, 243);
            this._buttons.TabIndex = 0;
            this._buttons.ThreeState = false;
            this._buttons.SelectionChanged += new System.EventHandler(this._buttons_SelectionChanged);
            // 
            // _buttonsGrouping
            // 
            this._buttonsGrouping.ButtonMargin = 1;
            this._buttonsGrouping.KeypadLinc = null;
            this._buttonsGrouping.Location = new System.Drawing.Point(274, 3);
            this._buttonsGrouping.Name = "_buttonsGrouping";
            this._buttonsGrouping.RadioStyleBehavior = false;
            this._buttonsGrouping.Ratio = 2D;
            this._buttonsGrouping.SixButton = true;
            this._buttonsGrouping.Size = new System.Drawing.Size(239, 243);
            this._buttonsGrouping.TabIndex = 7;
            this._buttonsGrouping.ThreeState = true;
            this._buttonsGrouping.CheckStateChanged += new System.EventHandler(this._buttonsGrouping_CheckStateChanged);
            // 
            // lblDivider
            // 
            this.lblDivider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tlbButtons.SetColumnSpan(this.lblDivider, 2);
            this.lblDivider.Location = new System.Drawing.Point(8, 71);
            this.lblDivider.Margin = new System.Windows.Forms.Padding(3, 10, 3, 0);
            this.lblDivider.Name = "lblDivider";
            this.lblDivider.Size = new System.Drawing.Size(504, 2);
            this.lblDivider.TabIndex = 22;
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.Controls.Add(this.btnRefresh);
            this.pnlUpdate.Controls.Add(this.lblTimestamp);
            this.pnlUpdate.Location = new System.Drawing.Point(527, 5);
            this.pnlUpdate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUpdate.Name = "pnlUpdate";
            this.tlbButtons.SetRowSpan(this.pnlUpdate, 2);
            this.pnlUpdate.Size = new System.Drawing.Size(307, 42);
            this.pnlUpdate.TabIndex = 23;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(6, 16);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 23);
            this.btnRefresh.TabIndex = 17;
            this.btnRefresh.Text = "Write To Device";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblTimestamp
            // 
            this.lblTimestamp.Location = new System.Drawing.Point(4, 0);
            this.lblTimestamp.Name = "lblTimestamp";
            this.lblTimestamp.Size = new System.Drawing.Size(310, 16);
            this.lblTimestamp.TabIndex = 18;
            this.lblTimestamp.Text = "Last update: Unknown";
            // 
            // KeypadLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxProperties);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.Name = "KeypadLincPropertiesMini";
            this.Size = new System.Drawing.Size(853, 401);
            this.gbxProperties.ResumeLayout(false);
            this.tlbButtons.ResumeLayout(false);
            this.tlbButtons.PerformLayout();
            this.pnlCommonProperties.ResumeLayout(false);
            this.pnlCommonProperties.PerformLayout();
            this.pnlDimmer.ResumeLayout(false);
            this.pnlDimmer.PerformLayout();
            this._flowToggle.ResumeLayout(false);
            this._flowToggle.PerformLayout();
            this.pnlButtonCount.ResumeLayout(false);
            this.pnlButtonCount.PerformLayout();
            this.pnlLayoutImage.ResumeLayout(false);
            this.pnlUpdate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
