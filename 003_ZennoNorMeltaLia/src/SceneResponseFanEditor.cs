/*
 * Edits how one scene member responds when it is a fan. Data1 holds a FanSpeed value cast to a
 * byte, and Load casts it straight back into the speed selector. The read button queries the
 * member with command bytes 0x19 and 3, then maps the reply's Command2 through ByteToFanSpeed. The
 * test button sends the selected speed in an extended message. SaveResponse writes the speed
 * together with fixed Data2 and Data3 bytes. No device call changes _member.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.MeltaLia
{
    public class SceneResponseFanEditor : SceneResponseEditor
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadButton btnOK;
        private Telerik.WinControls.UI.RadGroupBox gbxResponse;
        private Telerik.WinControls.UI.RadButton btnTestOnLevel;
        private Telerik.WinControls.UI.RadButton btnReadOnLevel;
        private Label lblOnLevel;
        private Telerik.WinControls.UI.RadButton btnCancel;
        /// <summary>
        /// The designer starts it at Medium and adds it to components, so Dispose releases it.
        /// </summary>
        private FanSpeedSelector cbxFanSpeed;

        public SceneResponseFanEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Data1 is cast directly to FanSpeed, so a stored byte that matches no enum value is
        /// handed to the selector as is. The read path instead goes through ByteToFanSpeed's
        /// ranges.
        /// </summary>
        private void SceneResponseFanEditor_Load(object sender, EventArgs e)
        {
            if (_scene != null)
            {
                this.Text =  "  " + _scene.Name;
            }
            if (_member != null)
            {
                gbxResponse.Text = _member.MemberName + " Fan Response";

                cbxFanSpeed.SelectedSpeed = (FanSpeed)_member.Data1;
            }
        }

        private void btnReadOnLevel_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool Failed = true;

            if (_member != null && _member.MemberAddress != ZennoNor.Gallalix.GallalixAddress.InvalidAddress)
            {
                GallalixMessage Msg = new GallalixMessage(_member.MemberAddress, _member.MemberAddress, new GallalixMessageFlags(5), 0x19, 3);
                // This send omits the second argument that the test send passes as 2.
                SendMessageResult Res = GallalixCore.IGallalix.SendGallalixMessage(Msg);

                if (Res.Success && Res.Reply != null)
                {
                    // The reply byte is bucketed by ByteToFanSpeed rather than cast, so any level
                    // from the device maps to one of four speeds.
                    cbxFanSpeed.SelectedSpeed = ByteToFanSpeed(Res.Reply.Command2);
                    Failed = false;
                }
            }

            this.Cursor = Cursors.Default;

            if (Failed)
            {
                MessageBox.Show(this, "Unable to read current settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Uses an extended message with flags 0x15 and command 0x11, carrying the speed byte. As
        /// with reading, Failed stays true unless the send succeeds, and the cursor is restored
        /// before any error box.
        /// </summary>
        private void btnTestOnLevel_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            bool Failed = true;

            if (_member != null && _member.MemberAddress != ZennoNor.Gallalix.GallalixAddress.InvalidAddress)
            {
                byte Level = (byte)cbxFanSpeed.SelectedSpeed;
                GallalixExtendedMessage Msg = new GallalixExtendedMessage(_member.MemberAddress, _member.MemberAddress, new GallalixMessageFlags(0x15), 0x11, Level);
                // Set after construction and before sending, so the outgoing message carries 0x02
                // in its first data byte.
                Msg.Data[0] = 0x02;
                SendMessageResult Res = GallalixCore.IGallalix.SendGallalixMessage(Msg, 2);

                if (Res.Success)
                {
                    Failed = false;
                }
            }

            this.Cursor = Cursors.Default;

            if (Failed)
            {
                MessageBox.Show(this, "Unable to send message", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Data2 and Data3 are overwritten with the same constants whatever speed is chosen.
        /// Nothing happens when _member is null.
        /// </summary>
        public override void SaveResponse()
        {
            if (_member != null)
            {
                _member.Data1 = (byte)cbxFanSpeed.SelectedSpeed;
                _member.Data2 = 0x1c;
                _member.Data3 = 0x02;
            }
        }

        /// <summary>
        /// Maps a level byte to a speed by descending thresholds. For example, 255 gives High, 200
        /// and 128 give Medium, 127 and 1 give Low, and 0 gives Off. Since a byte tops out at 255,
        /// only 255 reaches High.
        /// </summary>
        private FanSpeed ByteToFanSpeed(byte speed)
        {
            if (speed > 254)
            {
                return FanSpeed.High;
            }
            if (speed > 127)
            {
                return FanSpeed.Medium;
            }
            if (speed > 0)
            {
                return FanSpeed.Low;
            }
            return FanSpeed.Off;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Here InitializeComponent creates components and passes it to the FanSpeedSelector
            // constructor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            btnOK = new Telerik.WinControls.UI.RadButton();
            gbxResponse = new Telerik.WinControls.UI.RadGroupBox();
            cbxFanSpeed = new FanSpeedSelector(components);
            btnTestOnLevel = new Telerik.WinControls.UI.RadButton();
            btnReadOnLevel = new Telerik.WinControls.UI.RadButton();
            lblOnLevel = new System.Windows.Forms.Label();
            btnCancel = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)btnOK).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gbxResponse).BeginInit();
            gbxResponse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)btnTestOnLevel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnReadOnLevel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)btnCancel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnOK.Location = new System.Drawing.Point(214, 156);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 24);
            btnOK.TabIndex = 11;
            btnOK.Text = "OK";
            // 
            // gbxResponse
            // 
            gbxResponse.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            gbxResponse.Controls.Add(cbxFanSpeed);
            gbxResponse.Controls.Add(btnTestOnLevel);
            gbxResponse.Controls.Add(btnReadOnLevel);
            gbxResponse.Controls.Add(lblOnLevel);
            gbxResponse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            gbxResponse.FooterImageIndex = -1;
            gbxResponse.FooterImageKey = "";
            gbxResponse.HeaderImageIndex = -1;
            gbxResponse.HeaderImageKey = "";
            gbxResponse.HeaderMargin = new System.Windows.Forms.Padding(0);
            gbxResponse.HeaderText = "Scene Response";
            gbxResponse.Location = new System.Drawing.Point(12, 12);
            gbxResponse.Name = "gbxResponse";
            gbxResponse.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            // 
            // 
            // 
            gbxResponse.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
            gbxResponse.Size = new System.Drawing.Size(369, 134);
            gbxResponse.TabIndex = 10;
            gbxResponse.Text = "Scene Response";
            // 
            // cbxFanSpeed
            // 
            cbxFanSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbxFanSpeed.FormattingEnabled = true;
            cbxFanSpeed.Location = new System.Drawing.Point(68, 24);
            cbxFanSpeed.Name = "cbxFanSpeed";
            cbxFanSpeed.SelectedSpeed = ZennoNor.Gallalix.FanSpeed.Medium;
            cbxFanSpeed.Size = new System.Drawing.Size(130, 21);
            cbxFanSpeed.TabIndex = 12;
            // 
            // btnTestOnLevel
            // 
            btnTestOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnTestOnLevel.Location = new System.Drawing.Point(68, 98);
            btnTestOnLevel.Name = "btnTestOnLevel";
            btnTestOnLevel.Size = new System.Drawing.Size(130, 24);
            btnTestOnLevel.TabIndex = 11;
            btnTestOnLevel.Text = "Test Fan Mode";
            btnTestOnLevel.Click += btnTestOnLevel_Click;
            // 
            // btnReadOnLevel
            // 
            btnReadOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnReadOnLevel.Location = new System.Drawing.Point(68, 61);
            btnReadOnLevel.Name = "btnReadOnLevel";
            btnReadOnLevel.Size = new System.Drawing.Size(130, 24);
            btnReadOnLevel.TabIndex = 10;
            btnReadOnLevel.Text = "Read Fan Mode";
            btnReadOnLevel.Click += btnReadOnLevel_Click;
            // 
            // lblOnLevel
            // 
            lblOnLevel.AutoSize = true;
            lblOnLevel.Location = new System.Drawing.Point(9, 27);
            lblOnLevel.Name = "lblOnLevel";
            lblOnLevel.Size = new System.Drawing.Size(53, 13);
            lblOnLevel.TabIndex = 6;
            lblOnLevel.Text = "On Level:";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnCancel.Location = new System.Drawing.Point(305, 156);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 24);
            btnCancel.TabIndex = 12;
            btnCancel.Text = "Cancel";
            // 
            // SceneResponseFanEditor
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(393, 186);
            Controls.Add(btnOK);
            Controls.Add(gbxResponse);
            Controls.Add(btnCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SceneResponseFanEditor";
            RootElement.ApplyShapeToControl = true;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "SceneResponseFanEditor";
            Load += SceneResponseFanEditor_Load;
            ((System.ComponentModel.ISupportInitialize)btnOK).EndInit();
            ((System.ComponentModel.ISupportInitialize)gbxResponse).EndInit();
            gbxResponse.ResumeLayout(false);
            gbxResponse.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)btnTestOnLevel).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnReadOnLevel).EndInit();
            ((System.ComponentModel.ISupportInitialize)btnCancel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);

        }

        #endregion
    }
}
