/*
 * Edits a hex-encoded command string in a dialog. The constructor passes the incoming hex to Init,
 * which presets the message-type combo and either the direct fields (device ID, start hop, command
 * bytes) or the group fields (group number, two-byte command). Changing the combo selection swaps
 * which of the direct and group panels is visible. On OK, btnOK_Click validates the active panel
 * and rebuilds the hex string from GetInsteonProtocal's prefix, the address, GetInsteonFlag's flag
 * byte and the command text, then exposes it through Message. If validation fails, the dialog
 * result is reset so the form stays open.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.Utilities;

namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    public partial class CommandEditor : Form
    {     
        #region Private Member Variables
        /// <summary>
        /// Assigned only by btnOK_Click after a valid OK, so it stays null if the dialog is
        /// cancelled or never passes validation.
        /// </summary>
        private string _message;
        #endregion Private Member Variables

        #region Constructors
        public CommandEditor(string eventName, string message)
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Sets the window title to the event name, replacing the designer's "Command Editor"
            // text.
            this.Text = eventName;
            
            //Initialize Command Controls based on message.
            Init(message);
        }
        #endregion Constructors

        #region Public Properties
        /// <summary>
        /// Message set on exit.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
        }
        #endregion Public Properties
        #region Private Helper Functions
        /// <summary>
        /// Initialize Command Controls based on message.
        /// </summary>
        /// <param name="msgString">String message to parse.</param>
        private void Init(string msgString)
        {
            // Decodes the hex to bytes. Byte 0 is never inspected; byte 1 picks the layout. A null
            // or one-byte result falls through to the Direct Standard default.
            byte[] message = SmartConverter.HexStringToByteArray(msgString);
            if (message != null && message.Length > 1)
            {
                int messageLength = message.Length;
                // Group layout: byte 2 is the group number and bytes 3-4 are the command, shown as
                // four hex digits. A shorter message only sets the message type. If byte 1 is
                // neither 0x61 nor 0x62, no control is set at all.
                if (message[1] == 0x61)
                {
                    cbxMsgType.SelectedIndex = Const.GroupCommand;
                    if (messageLength > 4)
                    {
                        nudGroup.Value = (decimal)message[2];
                        txtGroupCommand.Text = string.Format("{0:X2}{1:X2}", message[3], message[4]);
                    }
                }
                else if (message[1] == 0x62)
                {
                    // These defaults stand when the message is too short to carry a flag byte:
                    // Direct Standard, start hop 3 and an empty command.
                    bool direct = false;
                    int hop = 3;
                    StringBuilder ss = new StringBuilder();
                    if (messageLength > 4)
                    {                        
                            txtDeviceID.Address = GallalixAddress.FromBytes(message, 2);

                        if (messageLength > 5)
                        {
                            // Bit 0x10 of the flag byte marks an extended message. The low nibble
                            // holds the hop count the way GetInsteonFlag writes it, so 0x0F gives
                            // 3, 0x0A gives 2, 0x05 gives 1 and 0x00 gives 0. Any other nibble
                            // leaves hop at 3.
                            direct = (message[5] & 0x10) == 0x10;
                            int maxHops = message[5] & 0x0F;
                            if (maxHops == 0x0F)
                            {
                                hop = 3;
                            }
                            else if (maxHops == 0x0A)
                            {
                                hop = 2;
                            }
                            else if (maxHops == 0x05)
                            {
                                hop = 1;
                            }
                            else if (maxHops == 0x00)
                            {
                                hop = 0;
                            }
                            // Every byte after the flag becomes two uppercase hex digits. A 2-byte
                            // command therefore comes back as 4 characters and a 16-byte one as
                            // 32, the lengths btnOK_Click requires.
                            for (int i = 6; i < messageLength; i++)
                            {
                                ss.AppendFormat("{0:X2}", message[i]);
                            }
                        }
                    }
                    cbxMsgType.SelectedIndex = direct ? Const.DirectExtended : Const.DirectStandard;                    
                    nudStartHop.Value = hop;
                    txtCommand.Text = ss.ToString();
                }
            }
            else
            {
                // Used when the input decodes to null or to fewer than two bytes.
                cbxMsgType.SelectedIndex = Const.DirectStandard;
            }
        }
        #endregion Private Helper Functions

        #region Private Events
        private void cbxMsgType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only one input panel is shown at a time, and btnOK_Click reads only the fields of
            // the panel matching the selection.
            if (cbxMsgType.SelectedIndex == Const.GroupCommand)
            {
                pnlDirect.Visible = false;
                pnlGroup.Visible = true;
            }
            else
            {
                pnlDirect.Visible = true;
                pnlGroup.Visible = false;
            }
        }

        private void nudStartHop_KeyUp(object sender, KeyEventArgs e)
        {
            int hopValue;
            // The typed text is checked on key release. Non-numeric text resets the value to 1.
            // Numbers outside the control's limits (0 to 3 here) are clamped by rewriting the text
            // to the limit.
            if (!int.TryParse(nudStartHop.Text, out hopValue))
            {
                nudStartHop.Value = 1;
            }
            else
            {
                if (hopValue > nudStartHop.Maximum)
                {
                    nudStartHop.Text = nudStartHop.Maximum.ToString();
                    e.Handled = true;
                }
                if (hopValue < nudStartHop.Minimum)
                {
                    nudStartHop.Text = nudStartHop.Minimum.ToString();
                    e.Handled = true;
                }
            }
        }
        private void txtCommand_KeyPress(object sender, KeyPressEventArgs e)
        {
            char keyPressed = e.KeyChar;

            // Lets through only hex digits in either case and backspace (0x08).
            // CharacterCasing.Upper on both boxes shows letters in uppercase, so the commands
            // built on OK are uppercase hex.
            if (((keyPressed < '0') || (keyPressed > '9')) && ((keyPressed < 'A') || (keyPressed > 'F')) && ((keyPressed < 'a') || (keyPressed > 'f')) && (keyPressed != 0x08))
            {                
                e.Handled = true; //Eat the keys except 0 - F.
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The OK button carries DialogResult.OK, so each failing branch sets DialogResult.None
            // to keep the dialog open. Each return after a message is built skips the following
            // break.
            switch (cbxMsgType.SelectedIndex)
            {
                case Const.DirectStandard:
                    {
                        // The device ID is checked before the command length, so an invalid ID is
                        // reported first.
                        if (txtDeviceID.ValidAddress)                        
                        {
                            string command = txtCommand.Text.Trim();
                            // Four hex digits are the two command bytes of a standard message.
                            // Example with start hop 3, ID 11.22.33 and command 11FF: "0262" +
                            // "112233" + "0F" + "11FF" gives "02621122330F11FF".
                            if (command.Length == 4)
                            {
                                _message = string.Format("{0}{1}{2}{3}",
                                    GetInsteonProtocal(Const.DirectStandard),
                                    txtDeviceID.Address.StringAddress().Replace(".", string.Empty),
                                    GetInsteonFlag(Const.DirectStandard, (int)nudStartHop.Value),
                                    command);
                                return;
                            }
                            else
                            {
                                MessageBox.Show(this,
                                        "Please enter a valid Direct Standard command",
                                        "Invalid Direct Standard Command",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                                this.DialogResult = DialogResult.None;
                            }
                        }
                        else
                        {
                            MessageBox.Show(this,
                                        "Please enter a valid device ID.",
                                        "Invalid Device ID",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                            this.DialogResult = DialogResult.None;
                        }
                    }                    
                    break;

                case Const.DirectExtended:
                    {
                        if (txtDeviceID.ValidAddress)
                        {
                            string command = txtCommand.Text.Trim();
                            // An extended command must be 32 hex digits (16 bytes). Its flag also
                            // carries bit 0x10, so start hop 3 yields "1F".
                            if (command.Length == 32)
                            {
                                _message = string.Format("{0}{1}{2}{3}",
                                        GetInsteonProtocal(Const.DirectExtended),
                                        txtDeviceID.Address.StringAddress().Replace(".", string.Empty),
                                        GetInsteonFlag(Const.DirectExtended, (int)nudStartHop.Value),
                                        command);
                                return;
                            }
                            else
                            {
                                MessageBox.Show(this,
                                        "Please enter a valid Direct Extended command",
                                        "Invalid Direct Extended Command",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                                this.DialogResult = DialogResult.None;                                
                            }
                        }
                        else
                        {
                            MessageBox.Show(this,
                                        "Please enter a valid device ID.",
                                        "Invalid Device ID",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                            this.DialogResult = DialogResult.None;
                        }
                    }
                    break;

                case Const.GroupCommand:
                    {
                        string command = txtGroupCommand.Text.Trim();
                        if (command.Length == 4)
                        {
                            // A group message has no address or flag: "0261", then the group as
                            // two hex digits, then the command. Group 1 with 11FF gives
                            // "02610111FF".
                            _message = string.Format("{0}{1:X2}{2}",
                                    GetInsteonProtocal(Const.GroupCommand),
                                    (int)nudGroup.Value,
                                    command);
                            return;
                        }
                        else
                        {
                            MessageBox.Show(this,
                                        "Please enter a valid Group command",
                                        "Invalid Group Command",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand);
                            this.DialogResult = DialogResult.None;
                        }
                    }                    
                    break;

                default:                    
                    // With no selection (index -1) or any other index, the dialog stays open and
                    // no message is built.
                    this.DialogResult = DialogResult.None;
                    break;
            }            
        }

        /// <summary>
        /// Returns "0261" for group commands and "0262" for both direct types. Init reads the
        /// second byte of this prefix (0x61 or 0x62) to tell the layouts apart.
        /// </summary>
        private string GetInsteonProtocal(int messageType)
        {
            if (messageType == Const.GroupCommand)
            {
                return "0261";
            }
            return "0262";
        }

        private string GetInsteonFlag(int messageType, int hop)
        {
            // Copies the hop count into bits 0-1 and bits 2-3 of the low nibble, so hop 2 gives 8
            // | 2 = 0x0A. A hop above 3 would spill past the nibble; the spin box caps it at 3.
            byte hopValue = (byte)((hop << 2) | hop);
            if (messageType == Const.DirectStandard)
            {
                return string.Format("{0:X2}", hopValue);
            }
            // Any type other than Direct Standard gets bit 0x10, the bit Init reads back as
            // "extended".
            return string.Format("{0:X2}", hopValue | 0x10);
        }

        private void txtDeviceID_AddressChanged(object sender, EventArgs e)
        {
            
        }
        #endregion Private Events

        #region Private Classes
        /// <summary>
        /// Private constants class.
        /// </summary>
        private static class Const
        {
            /// <summary>
            /// Indexes into cbxMsgType.Items. Init, the panel toggle and btnOK_Click all compare
            /// SelectedIndex against these values.
            /// </summary>
            public const int DirectStandard = 0;
            public const int DirectExtended = 1;
            public const int GroupCommand = 2;
        }
        #endregion Private Classes

        private void llblHelpLink_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows a wait cursor while the help page is opened through Process.Start. Any
                // exception is reported as a warning, and finally restores the default cursor
                // either way.
                this.Cursor = Cursors.WaitCursor;
                Process.Start("http://www.vendor.example/custom-commands.html");
            }
            catch
            {
                MessageBox.Show(this, "Unable to open the Web page.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
