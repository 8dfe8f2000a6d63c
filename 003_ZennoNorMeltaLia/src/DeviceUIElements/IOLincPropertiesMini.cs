/*
 * Edits the local settings of an IOLinc device: relay mode, whether the relay follows the sensor,
 * reversed sensor response and the momentary trigger duration. When the base class swaps devices,
 * OnDeviceChanging detaches from the old IOLinc, and OnDeviceChanged attaches to the new one,
 * rebuilds the duration list and redraws. UpdateUI pulls every control's state from the device.
 * User edits write back into the device, redraw, and most of them ask InsteonDevice to sync
 * properties at high priority. Device events raised on another thread are re-posted to the UI
 * thread with BeginInvoke.
 */
#region Using directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Devices.GenericDevice;
#endregion

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class IOLincPropertiesMini : InsteonDevicePropertiesBase
    {

        #region Private Members

        /// <summary>
        /// Set only while OnDeviceChanged runs. During that time the checkbox CheckedChanged
        /// handlers skip writing back and syncing, because UpdateUI setting Checked would otherwise
        /// push the displayed values straight back to the device.
        /// </summary>
        private bool _deviceChanging;
        /// <summary>
        /// The current Device cast to IOLinc. It is null when there is no device or the device is
        /// some other type, and every method here checks it before touching device state.
        /// </summary>
        private IOLinc _ioLinc;

        #endregion

        #region MomentItem Class

        /// <summary>
        /// One duration entry in cbxDuration. The duration it stands for is _delay × _prescale, and
        /// the label always equals that product in tenths of a second: "2 minutes" is 100 × 12 =
        /// 1200 tenths. ToString supplies the combo box text.
        /// </summary>
        internal class MomentItem
        {
            public int _prescale;
            public int _delay;
            public string _name = string.Empty;

            public MomentItem(string name, int prescale, int delay)
            {
                _name = name;
                _prescale = prescale;
                _delay = delay;
            }

            public override string ToString()
            {
                return _name;
            }
        }

        #endregion

        #region Constructors

        public IOLincPropertiesMini()
        {
            InitializeComponent();
        }

        #endregion

        #region Overloads

        /// <summary>
        /// Unhooks from the outgoing IOLinc before the base class replaces the device, so events
        /// from the old device no longer redraw this control. Removing with a fresh delegate works
        /// because delegates compare equal by target and method.
        /// </summary>
        protected override void OnDeviceChanging()
        {
            if (this._ioLinc != null)
            {
                _ioLinc.OperatingFlagschanged -= new EventHandler(_ioLinc_OperatingFlagschanged);
                _ioLinc.DevicePropertyChanged -= new EventHandler(_device_DevicePropertyChanged);
            }

            base.OnDeviceChanging();
        }

        /// <summary>
        /// The order matters. _ioLinc must be set and the list filled before UpdateUI, because
        /// UpdateDurationDisplay searches cbxDuration for the device's stored pair. If the new
        /// device is not an IOLinc, the list is left as it was and UpdateUI clears the checkboxes
        /// and radios.
        /// </summary>
        protected override void OnDeviceChanged()
        {
            _deviceChanging = true;

            this._ioLinc = this.Device as IOLinc;

            if (_ioLinc != null)
            {
                _ioLinc.OperatingFlagschanged += new EventHandler(_ioLinc_OperatingFlagschanged);
                _ioLinc.DevicePropertyChanged += new EventHandler(_device_DevicePropertyChanged);
                this.FillDurationList();
            }

            this.UpdateUI();

            base.OnDeviceChanged();

            _deviceChanging = false;
        }

        /// <summary>
        /// When raised off the UI thread, this handler posts itself back with the same arguments
        /// without waiting. The second, UI-thread pass does the redraw.
        /// </summary>
        private void _device_DevicePropertyChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_device_DevicePropertyChanged), new object[] { sender, e });
            }
            else
            {

                this.UpdateUI();
            }
        }

        /// <summary>
        /// Uses the same marshal-then-redraw pattern as _device_DevicePropertyChanged, for
        /// operating-flag changes.
        /// </summary>
        private void _ioLinc_OperatingFlagschanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(_ioLinc_OperatingFlagschanged), new object[] { sender, e });
            }
            else
            {
                this.UpdateUI();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds all displayed state from _ioLinc. It is called after every user edit as well as
        /// on device events, so it must stay idempotent apart from the duration write-back done in
        /// UpdateDurationDisplay.
        /// </summary>
        private void UpdateUI()
        {
            if (this._ioLinc != null)
            {
                _cbxRelayFollowsSense.Checked = _ioLinc.RelayFollowsSense;
                _cbxSenseSendsOff.Checked = _ioLinc.SenseSendsOff;

                // Exactly one radio ends up checked for a known mode. The duration controls are
                // enabled only for the three momentary modes, and an unrecognised mode clears
                // every radio.
                switch (_ioLinc.Mode)
                {
                    case IOLincModes.Latching:
                        {
                            _rdoLatching.Checked = true;
                            _rdoMomentaryA.Checked = false;
                            _rdoMomentaryB.Checked = false;
                            _rdoMomentaryC.Checked = false;
                            this.EnableDelayControls(false);
                        }
                        break;
                    case IOLincModes.MomentaryA:
                        {
                            _rdoMomentaryA.Checked = true;
                            _rdoLatching.Checked = false;
                            _rdoMomentaryB.Checked = false;
                            _rdoMomentaryC.Checked = false;
                            this.EnableDelayControls(true);
                        }
                        break;
                    case IOLincModes.MomentaryB:
                        {
                            _rdoMomentaryB.Checked = true;
                            _rdoLatching.Checked = false;
                            _rdoMomentaryA.Checked = false;
                            _rdoMomentaryC.Checked = false;
                            this.EnableDelayControls(true);
                        }
                        break;
                    case IOLincModes.MomentaryC:
                        {
                            _rdoMomentaryC.Checked = true;
                            _rdoLatching.Checked = false;
                            _rdoMomentaryA.Checked = false;
                            _rdoMomentaryB.Checked = false;
                            this.EnableDelayControls(true);
                        }
                        break;
                    default:
                        {
                            _rdoLatching.Checked = false;
                            _rdoMomentaryA.Checked = false;
                            _rdoMomentaryB.Checked = false;
                            _rdoMomentaryC.Checked = false;
                            this.EnableDelayControls(false);
                        }
                        break;
                }

                // This may change the stored duration and call UpdateUI again through
                // cbxDuration_SelectionChangeCommitted. Once a list item has been written back,
                // the stored pair matches it exactly, so the nested pass ends.
                this.UpdateDurationDisplay();

                bool trigger = _ioLinc.RelayFollowsSense;
                bool reverseResponse = _ioLinc.SenseSendsOff;

                // With reverse response off, closing sends On and opening sends Off; with it on,
                // the two are swapped.
                string closeResult = string.Format("When sensor closes, I/O Linc sends {0} command", (reverseResponse == true) ? "Off" : "On");
                string openResult = string.Format("When sensor opens, I/O Linc sends {0} command", (reverseResponse == true) ? "On" : "Off");

                // With the relay following the sensor, Latching and no reverse response, the label
                // reads "When sensor closes, I/O Linc sends On command and closes relay." followed
                // by "When sensor opens, I/O Linc sends Off command and opens relay."
                if (trigger)
                {
                    if (this._ioLinc.Mode == IOLincModes.Latching)
                    {
                        closeResult += string.Format(" and {0} relay", (reverseResponse == true) ? "opens" : "closes");
                        openResult += string.Format(" and {0} relay", (reverseResponse == true) ? "closes" : "opens");
                    }
                    else
                    {
                        // In momentary modes only one sentence gets the relay clause, naming the
                        // selected duration: the open sentence when the response is reversed,
                        // otherwise the close sentence.
                        if (reverseResponse)
                            openResult += string.Format(" and closes relay for {0}", this.cbxDuration.SelectedItem.ToString());
                        else
                            closeResult += string.Format(" and closes relay for {0}", this.cbxDuration.SelectedItem.ToString());
                    }
                }

                _lblSensorDescription.Text = closeResult + ".\r\n" + openResult + ".";
            }
            else
            {
                _cbxRelayFollowsSense.Checked = false;
                _cbxSenseSendsOff.Checked = false;
                _rdoLatching.Checked = false;
                _rdoMomentaryA.Checked = false;
                _rdoMomentaryB.Checked = false;
                _rdoMomentaryC.Checked = false;
            }

            // The group box title flags unsynced edits using the base device's IsPropertyDirty. It
            // is evaluated even when the device is not an IOLinc.
            if ((this.InsteonDevice != null) && this.InsteonDevice.IsPropertyDirty)
            {
                this.gbxSettings.Text = "Local Settings (changes pending)";
            }
            else
            {
                this.gbxSettings.Text = "Local Settings";
            }
        }

        /// <summary>
        /// Writes the new value to the device, redraws, then requests a sync. These sync arguments
        /// differ from btnRefresh_Click only in the first one.
        /// </summary>
        private void _cbxRelayFollowsSense_CheckedChanged(object sender, EventArgs e)
        {
            if (!_deviceChanging)
            {
                if (_ioLinc != null)
                {
                    _ioLinc.RelayFollowsSense = _cbxRelayFollowsSense.Checked;
                }

                UpdateUI();

                if (this.InsteonDevice != null)
                {
                    this.InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                }
            }
        }

        /// <summary>
        /// Follows the same write, redraw, sync sequence as _cbxRelayFollowsSense_CheckedChanged,
        /// for the reversed-response flag.
        /// </summary>
        private void _cbxSenseSendsOff_CheckedChanged(object sender, EventArgs e)
        {
            if (!_deviceChanging)
            {
                if (_ioLinc != null)
                {
                    _ioLinc.SenseSendsOff = _cbxSenseSendsOff.Checked;
                }
                this.UpdateUI();

                if (this.InsteonDevice != null)
                {
                    this.InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                }
            }
        }

        /// <summary>
        /// The radios use Click rather than CheckedChanged, so the Checked changes made in UpdateUI
        /// never write a mode back to the device.
        /// </summary>
        private void _rdoLatching_Click(object sender, EventArgs e)
        {
            this.UpdateMode();
        }

        private void _rdoMomentaryA_Click(object sender, EventArgs e)
        {
            this.UpdateMode();
        }

        private void _rdoMomentaryB_Click(object sender, EventArgs e)
        {
            this.UpdateMode();
        }

        private void _rdoMomentaryC_Click(object sender, EventArgs e)
        {
            this.UpdateMode();
        }

        /// <summary>
        /// Takes the first checked radio in the order Latching, A, B, C. If none is checked, the
        /// mode stays as it was and the UI is simply redrawn.
        /// </summary>
        private void UpdateMode()
        {
            if (_ioLinc != null)
            {
                if (_rdoLatching.Checked)
                {
                    _ioLinc.Mode = IOLincModes.Latching;
                }
                else if (_rdoMomentaryA.Checked)
                {
                    _ioLinc.Mode = IOLincModes.MomentaryA;
                }
                else if (_rdoMomentaryB.Checked)
                {
                    _ioLinc.Mode = IOLincModes.MomentaryB;
                }
                else if (_rdoMomentaryC.Checked)
                {
                    _ioLinc.Mode = IOLincModes.MomentaryC;
                }
            }
            this.UpdateUI();
        }

        /// <summary>
        /// Wired to the "Write To Device" button. It passes true as the first sync argument where
        /// the edit handlers pass false.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (this.InsteonDevice != null)
            {
                this.InsteonDevice.SyncProperties(true, true, TaskPriority.High, false, false);
            }
        }

        /// <summary>
        /// Enables or disables the duration label and combo box together.
        /// </summary>
        private void EnableDelayControls(bool enable)
        {
            _lblPauseDuration.Enabled = enable;
            cbxDuration.Enabled = enable;
        }

        /// <summary>
        /// Builds the list in strictly ascending order of delay × prescale, which the fallback
        /// search in UpdateDurationDisplay depends on. Every delay and prescale stays at or below
        /// 255, so the byte casts in cbxDuration_SelectionChangeCommitted keep them intact.
        /// </summary>
        private void FillDurationList()
        {
            this.cbxDuration.Items.Clear();

            // 1st prescaler
            this.cbxDuration.Items.Add(new MomentItem("0.2 second", 1, 2));
            this.cbxDuration.Items.Add(new MomentItem("0.4 second", 1, 4));
            this.cbxDuration.Items.Add(new MomentItem("0.6 second", 1, 6));
            this.cbxDuration.Items.Add(new MomentItem("0.8 second", 1, 8));
            this.cbxDuration.Items.Add(new MomentItem("1 second", 1, 10));

            // Adds 24 entries, 2 to 25 seconds, with delays 20 to 250.
            for (int i = 2; i < 26; i++)
            {
                this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} seconds", i), 1, i * 10));
            }

            // Without a prescaler the list stops at 25 seconds (1 × 250). The longer ranges below
            // are added only when the device reports HasPrescaler.
            if (_ioLinc.HasPrescaler)
            {
                int prescaler = 10;

                // 2nd prescaler
                for (int i = 26; i < 30; i++)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} seconds", i), prescaler, i));
                }
                // Steps by 5 seconds: 30 to 55 seconds, products 300 to 550.
                for (int i = 30; i < 56; i += 5)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} seconds", i), prescaler, i));
                }

                prescaler = 100;
                // 100 × 6 = 600 tenths, which is 60 seconds.
                this.cbxDuration.Items.Add(new MomentItem("1 minute", prescaler, 6));
                for (int i = 2; i < 30; i++)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} minutes", i), prescaler, i * 6));
                }
                // Covers 30, 35 and 40 minutes, with delays 180, 210 and 240.
                for (int i = 30; i < 45; i += 5)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} minutes", i), prescaler, i * 6));
                }

                // 3rd prescaler
                prescaler = 200;
                // 200 × i × 3 = 600i tenths, so 45 minutes is 200 × 135 = 27000.
                for (int i = 45; i < 90; i += 5)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} minutes", i), prescaler, i * 3));
                }

                prescaler = 250;
                // Each step adds 12 × 250 = 3000 tenths, or 5 minutes, so 90 minutes is 250 × 216
                // = 54000 and 105 minutes is 250 × 252.
                int val = 216;
                for (int i = 90; i < 106; i += 5)
                {
                    this.cbxDuration.Items.Add(new MomentItem(string.Format("{0} minutes", i), prescaler, val));
                    val += 12;
                }
            }
        }

        /// <summary>
        /// WinForms raises SelectionChangeCommitted only for a user's choice, not when SelectedItem
        /// is set in code. That is why UpdateDurationDisplay calls this method directly after
        /// picking an item. Passing null for sender and e is fine because neither is read.
        /// </summary>
        private void cbxDuration_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (this._ioLinc != null)
            {
                MomentItem item = this.cbxDuration.SelectedItem as MomentItem;
                if (item != null)
                {
                    this._ioLinc.MomentaryDelay = (byte)item._delay;
                    this._ioLinc.MomentaryPrescaler = (byte)item._prescale;
                    if (this.InsteonDevice != null)
                    {
                        this.InsteonDevice.SyncProperties(false, true, TaskPriority.High, false, false);
                    }
                }
                this.UpdateUI();
            }
        }

        /// <summary>
        /// Only called from UpdateUI's non-null branch, so _ioLinc is always set here. It first
        /// looks for the stored prescaler and delay pair exactly.
        /// </summary>
        private void UpdateDurationDisplay()
        {
            int prescaler = this._ioLinc.MomentaryPrescaler;
            int delay = this._ioLinc.MomentaryDelay;

            bool foundItem = false;
            foreach (object o in this.cbxDuration.Items)
            {
                MomentItem item = o as MomentItem;
                if ((item != null) && (item._prescale == prescaler) && (item._delay == delay))
                {
                    this.cbxDuration.SelectedItem = item;
                    foundItem = true;
                    break;
                }
            }

            // If no item matches the stored pair exactly, this picks the first item whose product
            // is strictly larger, or the last item when none is larger. That relies on the list
            // being in ascending order of product. A stored 1 × 15 (1.5 seconds) lands on "2 seconds".
            if (!foundItem)
            {
                int totalValue = this._ioLinc.MomentaryDelay * this._ioLinc.MomentaryPrescaler;

                foreach (object o in this.cbxDuration.Items)
                {
                    MomentItem item = o as MomentItem;
                    int valueToCompare = item._delay * item._prescale;
                    if ((item != null) && (totalValue < valueToCompare))
                    {
                        this.cbxDuration.SelectedItem = item;
                        foundItem = true;
                        break;
                    }
                }

                if (!foundItem && this.cbxDuration.Items.Count > 0)
                {
                    this.cbxDuration.SelectedIndex = this.cbxDuration.Items.Count - 1;
                }

                // The chosen item is written back to the device and a sync is requested. A stored
                // pair that is not in the list, such as 1 × 15, is therefore replaced by the list
                // value, here 1 × 20.
                this.cbxDuration_SelectionChangeCommitted(null, null);
            }
        }

        /// <summary>
        /// Wired to the "Read From Device" button. It redraws with whatever values the IOLinc holds
        /// once ReadProperties returns.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (this._ioLinc != null)
            {
                this._ioLinc.ReadProperties();
                this.UpdateUI();
            }
        }

        #endregion

        #region Embedded UI Code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tlbMain;
        private System.Windows.Forms.RadioButton _rdoLatching;
        private System.Windows.Forms.RadioButton _rdoMomentaryA;
        private System.Windows.Forms.RadioButton _rdoMomentaryB;
        private System.Windows.Forms.RadioButton _rdoMomentaryC;
        private System.Windows.Forms.CheckBox _cbxSenseSendsOff;
        private System.Windows.Forms.CheckBox _cbxRelayFollowsSense;
        private System.Windows.Forms.Label _lblPauseDuration;
        private System.Windows.Forms.Label _lblLatchingDescription;
        private System.Windows.Forms.Label _lblMomentaryADescription;
        private System.Windows.Forms.Label _lblMomentaryBDescription;
        private System.Windows.Forms.Label _lblMomentaryCDescription;
        private System.Windows.Forms.Label _lblSensorDescription;
        private System.Windows.Forms.Label _lblChangesPending;
        private System.Windows.Forms.ComboBox cbxDuration;
        private System.Windows.Forms.GroupBox gbxSettings;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnRead;

        /// <summary>
        /// Disposes the designer's component container when there is one, then lets the base class
        /// release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the controls in a five-column, twelve-row table inside gbxSettings. The duration
        /// combo box is DropDownList, so only MomentItem entries can be selected and
        /// cbxDuration_SelectionChangeCommitted always finds a MomentItem.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IOLincPropertiesMini));
            this.gbxSettings = new System.Windows.Forms.GroupBox();
            this._tlbMain = new System.Windows.Forms.TableLayoutPanel();
            this._rdoLatching = new System.Windows.Forms.RadioButton();
            this._rdoMomentaryA = new System.Windows.Forms.RadioButton();
            this._rdoMomentaryB = new System.Windows.Forms.RadioButton();
            this._rdoMomentaryC = new System.Windows.Forms.RadioButton();
            this._cbxSenseSendsOff = new System.Windows.Forms.CheckBox();
            this._cbxRelayFollowsSense = new System.Windows.Forms.CheckBox();
            this._lblPauseDuration = new System.Windows.Forms.Label();
            this._lblLatchingDescription = new System.Windows.Forms.Label();
            this._lblMomentaryADescription = new System.Windows.Forms.Label();
            this._lblMomentaryBDescription = new System.Windows.Forms.Label();
            this._lblMomentaryCDescription = new System.Windows.Forms.Label();
            this._lblSensorDescription = new System.Windows.Forms.Label();
            this._lblChangesPending = new System.Windows.Forms.Label();
            this.cbxDuration = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.gbxSettings.SuspendLayout();
            this._tlbMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxSettings
            // 
            this.gbxSettings.Controls.Add(this._tlbMain);
            this.gbxSettings.Location = new System.Drawing.Point(1, 3);
            this.gbxSettings.Name = "gbxSettings";
            this.gbxSettings.Size = new System.Drawing.Size(538, 347);
            this.gbxSettings.TabIndex = 3;
            this.gbxSettings.TabStop = false;
            this.gbxSettings.Text = "Local Settings";
            // 
            // _tlbMain
            // 
            this._tlbMain.AutoSize = true;
            this._tlbMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._tlbMain.ColumnCount = 5;
            this._tlbMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this._tlbMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlbMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63.25459F));
            this._tlbMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 36.74541F));
            this._tlbMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlbMain.Controls.Add(this._rdoLatching, 1, 1);
            this._tlbMain.Controls.Add(this._rdoMomentaryA, 1, 2);
            this._tlbMain.Controls.Add(this._rdoMomentaryB, 1, 3);
            this._tlbMain.Controls.Add(this._rdoMomentaryC, 1, 4);
            this._tlbMain.Controls.Add(this._cbxSenseSendsOff, 1, 10);
            this._tlbMain.Controls.Add(this._cbxRelayFollowsSense, 1, 9);
            this._tlbMain.Controls.Add(this._lblPauseDuration, 1, 5);
            this._tlbMain.Controls.Add(this._lblLatchingDescription, 2, 1);
            this._tlbMain.Controls.Add(this._lblMomentaryADescription, 2, 2);
            this._tlbMain.Controls.Add(this._lblMomentaryBDescription, 2, 3);
            this._tlbMain.Controls.Add(this._lblMomentaryCDescription, 2, 4);
            this._tlbMain.Controls.Add(this._lblSensorDescription, 1, 8);
            this._tlbMain.Controls.Add(this._lblChangesPending, 1, 0);
            this._tlbMain.Controls.Add(this.cbxDuration, 2, 7);
            this._tlbMain.Controls.Add(this.btnRefresh, 3, 10);
            this._tlbMain.Controls.Add(this.btnRead, 3, 9);
            this._tlbMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlbMain.Location = new System.Drawing.Point(3, 16);
            this._tlbMain.Name = "_tlbMain";
            this._tlbMain.RowCount = 12;
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlbMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this._tlbMain.Size = new System.Drawing.Size(532, 328);
            this._tlbMain.TabIndex = 2;
            // 
            // _rdoLatching
            // 
            this._rdoLatching.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rdoLatching.AutoSize = true;
            this._rdoLatching.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this._rdoLatching.Location = new System.Drawing.Point(13, 9);
            this._rdoLatching.Name = "_rdoLatching";
            this._rdoLatching.Size = new System.Drawing.Size(66, 17);
            this._rdoLatching.TabIndex = 0;
            this._rdoLatching.TabStop = true;
            this._rdoLatching.Text = "Latching";
            this._rdoLatching.UseVisualStyleBackColor = true;
            this._rdoLatching.Click += new System.EventHandler(this._rdoLatching_Click);
            // 
            // _rdoMomentaryA
            // 
            this._rdoMomentaryA.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rdoMomentaryA.AutoSize = true;
            this._rdoMomentaryA.Location = new System.Drawing.Point(13, 48);
            this._rdoMomentaryA.Name = "_rdoMomentaryA";
            this._rdoMomentaryA.Size = new System.Drawing.Size(87, 17);
            this._rdoMomentaryA.TabIndex = 1;
            this._rdoMomentaryA.TabStop = true;
            this._rdoMomentaryA.Text = "Momentary A";
            this._rdoMomentaryA.UseVisualStyleBackColor = true;
            this._rdoMomentaryA.Click += new System.EventHandler(this._rdoMomentaryA_Click);
            // 
            // _rdoMomentaryB
            // 
            this._rdoMomentaryB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rdoMomentaryB.AutoSize = true;
            this._rdoMomentaryB.Location = new System.Drawing.Point(13, 88);
            this._rdoMomentaryB.Name = "_rdoMomentaryB";
            this._rdoMomentaryB.Size = new System.Drawing.Size(87, 17);
            this._rdoMomentaryB.TabIndex = 2;
            this._rdoMomentaryB.TabStop = true;
            this._rdoMomentaryB.Text = "Momentary B";
            this._rdoMomentaryB.UseVisualStyleBackColor = true;
            this._rdoMomentaryB.Click += new System.EventHandler(this._rdoMomentaryB_Click);
            // 
            // _rdoMomentaryC
            // 
            this._rdoMomentaryC.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._rdoMomentaryC.AutoSize = true;
            this._rdoMomentaryC.Location = new System.Drawing.Point(13, 134);
            this._rdoMomentaryC.Name = "_rdoMomentaryC";
            this._rdoMomentaryC.Size = new System.Drawing.Size(87, 17);
            this._rdoMomentaryC.TabIndex = 3;
            this._rdoMomentaryC.TabStop = true;
            this._rdoMomentaryC.Text = "Momentary C";
            this._rdoMomentaryC.UseVisualStyleBackColor = true;
            this._rdoMomentaryC.Click += new System.EventHandler(this._rdoMomentaryC_Click);
            // 
            // _cbxSenseSendsOff
            // 
            this._cbxSenseSendsOff.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._cbxSenseSendsOff, 2);
            this._cbxSenseSendsOff.Location = new System.Drawing.Point(13, 283);
            this._cbxSenseSendsOff.Name = "_cbxSenseSendsOff";
            this._cbxSenseSendsOff.Size = new System.Drawing.Size(149, 17);
            this._cbxSenseSendsOff.TabIndex = 11;
            this._cbxSenseSendsOff.Text = "Reverse sensor response.";
            this._cbxSenseSendsOff.UseVisualStyleBackColor = true;
            this._cbxSenseSendsOff.CheckedChanged += new System.EventHandler(this._cbxSenseSendsOff_CheckedChanged);
            // 
            // _cbxRelayFollowsSense
            // 
            this._cbxRelayFollowsSense.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._cbxRelayFollowsSense, 2);
            this._cbxRelayFollowsSense.Location = new System.Drawing.Point(13, 254);
            this._cbxRelayFollowsSense.Name = "_cbxRelayFollowsSense";
            this._cbxRelayFollowsSense.Size = new System.Drawing.Size(148, 17);
            this._cbxRelayFollowsSense.TabIndex = 7;
            this._cbxRelayFollowsSense.Text = "Relay responds to sensor.";
            this._cbxRelayFollowsSense.UseVisualStyleBackColor = true;
            this._cbxRelayFollowsSense.CheckedChanged += new System.EventHandler(this._cbxRelayFollowsSense_CheckedChanged);
            // 
            // _lblPauseDuration
            // 
            this._lblPauseDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._lblPauseDuration.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblPauseDuration, 3);
            this._lblPauseDuration.Location = new System.Drawing.Point(13, 183);
            this._lblPauseDuration.Name = "_lblPauseDuration";
            this._lblPauseDuration.Size = new System.Drawing.Size(135, 13);
            this._lblPauseDuration.TabIndex = 16;
            this._lblPauseDuration.Text = "Momentary trigger duration:";
            // 
            // _lblLatchingDescription
            // 
            this._lblLatchingDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblLatchingDescription.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblLatchingDescription, 2);
            this._lblLatchingDescription.Location = new System.Drawing.Point(106, 11);
            this._lblLatchingDescription.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._lblLatchingDescription.Name = "_lblLatchingDescription";
            this._lblLatchingDescription.Size = new System.Drawing.Size(392, 13);
            this._lblLatchingDescription.TabIndex = 17;
            this._lblLatchingDescription.Text = "When relay is either opened or closed, it will remain in that state until it is tr" +
                "iggered.";
            // 
            // _lblMomentaryADescription
            // 
            this._lblMomentaryADescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMomentaryADescription.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblMomentaryADescription, 2);
            this._lblMomentaryADescription.Location = new System.Drawing.Point(106, 44);
            this._lblMomentaryADescription.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._lblMomentaryADescription.Name = "_lblMomentaryADescription";
            this._lblMomentaryADescription.Size = new System.Drawing.Size(422, 26);
            this._lblMomentaryADescription.TabIndex = 18;
            this._lblMomentaryADescription.Text = "Either an On or Off command can be programmed to trigger the relay, not both.  You" +
                " can choose which command to use in the links tab.";
            // 
            // _lblMomentaryBDescription
            // 
            this._lblMomentaryBDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMomentaryBDescription.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblMomentaryBDescription, 2);
            this._lblMomentaryBDescription.Location = new System.Drawing.Point(106, 90);
            this._lblMomentaryBDescription.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._lblMomentaryBDescription.Name = "_lblMomentaryBDescription";
            this._lblMomentaryBDescription.Size = new System.Drawing.Size(393, 13);
            this._lblMomentaryBDescription.TabIndex = 19;
            this._lblMomentaryBDescription.Text = "Both On and Off command will trigger the relay, regardless of how the link is setu" +
                "p.";
            // 
            // _lblMomentaryCDescription
            // 
            this._lblMomentaryCDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblMomentaryCDescription.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblMomentaryCDescription, 2);
            this._lblMomentaryCDescription.Location = new System.Drawing.Point(106, 123);
            this._lblMomentaryCDescription.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this._lblMomentaryCDescription.Name = "_lblMomentaryCDescription";
            this._lblMomentaryCDescription.Size = new System.Drawing.Size(392, 39);
            this._lblMomentaryCDescription.TabIndex = 20;
            this._lblMomentaryCDescription.Text = resources.GetString("_lblMomentaryCDescription.Text");
            // 
            // _lblSensorDescription
            // 
            this._lblSensorDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblSensorDescription.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblSensorDescription, 3);
            this._lblSensorDescription.Location = new System.Drawing.Point(13, 228);
            this._lblSensorDescription.Margin = new System.Windows.Forms.Padding(3, 10, 10, 10);
            this._lblSensorDescription.Name = "_lblSensorDescription";
            this._lblSensorDescription.Size = new System.Drawing.Size(70, 13);
            this._lblSensorDescription.TabIndex = 21;
            this._lblSensorDescription.Text = "SensorAction";
            // 
            // _lblChangesPending
            // 
            this._lblChangesPending.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblChangesPending.AutoSize = true;
            this._tlbMain.SetColumnSpan(this._lblChangesPending, 2);
            this._lblChangesPending.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblChangesPending.ForeColor = System.Drawing.SystemColors.Highlight;
            this._lblChangesPending.Location = new System.Drawing.Point(13, 0);
            this._lblChangesPending.Name = "_lblChangesPending";
            this._lblChangesPending.Size = new System.Drawing.Size(0, 1);
            this._lblChangesPending.TabIndex = 22;
            // 
            // cbxDuration
            // 
            this.cbxDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbxDuration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDuration.FormattingEnabled = true;
            this.cbxDuration.Location = new System.Drawing.Point(106, 199);
            this.cbxDuration.Name = "cbxDuration";
            this.cbxDuration.Size = new System.Drawing.Size(121, 21);
            this.cbxDuration.TabIndex = 23;
            this.cbxDuration.SelectionChangeCommitted += new System.EventHandler(this.cbxDuration_SelectionChangeCommitted);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRefresh.Location = new System.Drawing.Point(415, 283);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(113, 23);
            this.btnRefresh.TabIndex = 24;
            this.btnRefresh.Text = "Write To Device";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRead
            // 
            this.btnRead.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRead.Location = new System.Drawing.Point(415, 254);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(113, 23);
            this.btnRead.TabIndex = 25;
            this.btnRead.Text = "Read From Device";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // IOLincPropertiesMini
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxSettings);
            this.Margin = new System.Windows.Forms.Padding(15, 3, 3, 3);
            this.Name = "IOLincPropertiesMini";
            this.Size = new System.Drawing.Size(540, 350);
            this.gbxSettings.ResumeLayout(false);
            this.gbxSettings.PerformLayout();
            this._tlbMain.ResumeLayout(false);
            this._tlbMain.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }

}
