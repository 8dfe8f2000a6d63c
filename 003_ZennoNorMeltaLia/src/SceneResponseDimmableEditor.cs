/*
 * Edits how one scene member responds when it is a dimmable device. On Load, the member's Data1
 * fills the on-level selector and Data2 fills the ramp-rate selector. Two buttons talk to the
 * member at its own address: one reads its current level into the selector, and the other sends
 * the selected level so the user can see it. No device call changes the member. Only SaveResponse
 * copies the two selections back into Data1 and Data2. _scene and _member come from the base
 * editor, and every use checks them for null first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZennoNor;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia.UIElements;

namespace ZennoNor.MeltaLia
{
    public class SceneResponseDimmableEditor : SceneResponseEditor
    {
        private System.ComponentModel.IContainer components;
        private Telerik.WinControls.UI.RadGroupBox gbxResponse;
        private Telerik.WinControls.UI.RadButton btnOK;
        private Telerik.WinControls.UI.RadButton btnCancel;
        private Telerik.WinControls.UI.RadButton btnTestOnLevel;
        private Telerik.WinControls.UI.RadButton btnReadOnLevel;
        /// <summary>
        /// Its item list is replaced with the BulbLinc table in Load for DimmableBulb members.
        /// Otherwise it keeps the list it starts with.
        /// </summary>
        private RampRateSelector cbxRampRate;
        private System.Windows.Forms.Label lblOnLevel;
        private System.Windows.Forms.Label lblRampRate;
        private OnLevelSelector cbxOnLevel;

        public SceneResponseDimmableEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer title with two spaces and the scene name. If _member is null, both
        /// selectors stay at the null selection the designer set.
        /// </summary>
        private void SceneResponseDimmableEditor_Load(object sender, EventArgs e)
        {
            if (_scene != null)
            {
                this.Text = "  " + _scene.Name;
            }

            if (_member != null)
            {
                gbxResponse.Text = _member.MemberName + " Response";

                // Data1 is wrapped in GallalixOnLevel so that it can be assigned as the selector's
                // selected level.
                GallalixOnLevel OnLv = new GallalixOnLevel(_member.Data1);
                cbxOnLevel.SelectedLevel = OnLv;

                // DimmableBulb members use the BulbLinc ramp-rate table, so both the list
                // items and the decoding of Data2 must switch together; otherwise the stored byte
                // would map to the wrong rate.
                if (_member.GroupType == ResponseType.DimmableBulb)
                {
                    cbxRampRate.SetItemData(GallalixRampRate.BulbLincRampRates);
                    GallalixRampRate RR = new GallalixRampRate(_member.Data2, GallalixRampRate.BulbLincRampRates);
                    cbxRampRate.SelectedRate = RR;
                }
                else
                {
                    // No table is passed here, so the selector's item list is left as it was.
                    GallalixRampRate RR = new GallalixRampRate(_member.Data2);
                    cbxRampRate.SelectedRate = RR;
                }

            }
        }

        /// <summary>
        /// Failed starts true, so every path that doesn't reach a reply shows the error. This
        /// covers a null member, an invalid address, a failed send and a missing reply. The message
        /// goes from the member's address to that same address with command bytes 0x19 and 0x00.
        /// The selector takes its level from the reply's Command2.
        /// </summary>
        private void btnReadOnLevel_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            bool Failed = true;

            if (_member != null && _member.MemberAddress != GallalixAddress.InvalidAddress)
            {
                GallalixMessage Msg = new GallalixMessage(_member.MemberAddress, _member.MemberAddress, new GallalixMessageFlags(5), 0x19, 0x00);
                SendMessageResult Res = GallalixCore.IGallalix.SendGallalixMessage(Msg, 2);

                // Success alone is not enough, because the level is read from the reply.
                if (Res.Success && Res.Reply != null)
                {
                    GallalixOnLevel OnLv = new GallalixOnLevel(Res.Reply.Command2);
                    cbxOnLevel.SelectedLevel = OnLv;
                    Failed = false;
                }
            }

            // The cursor is reset on every path before any message box, so the error dialog never
            // shows under a wait cursor.
            this.Cursor = Cursors.Default;

            if (Failed)
            {
                MessageBox.Show(this, "Unable to read current settings.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Sends the selected level as the second command byte after 0x11. Only Success is checked
        /// and no reply is read. _member is not touched, so a tested level is kept only if
        /// SaveResponse runs later.
        /// </summary>
        private void btnTestOnLevel_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            bool Failed = true;

            if (_member != null && _member.MemberAddress != GallalixAddress.InvalidAddress)
            {
                byte Level = (byte)cbxOnLevel.SelectedLevel;
                GallalixMessage Msg = new GallalixMessage(_member.MemberAddress, _member.MemberAddress, new GallalixMessageFlags(5), 0x11, Level);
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
        /// Does nothing when _member is null. Data2 gets the rate chosen from whichever list Load
        /// set up, so bulb members keep using the BulbLinc table.
        /// </summary>
        public override void SaveResponse()
        {
            if (_member != null)
            {
                _member.Data1 = (byte)cbxOnLevel.SelectedLevel;

                _member.Data2 = (byte)cbxRampRate.SelectedRate;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class's InitializeComponent, so this branch is
            // skipped here and only base.Dispose runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.gbxResponse = new Telerik.WinControls.UI.RadGroupBox();
			this.btnTestOnLevel = new Telerik.WinControls.UI.RadButton();
			this.btnReadOnLevel = new Telerik.WinControls.UI.RadButton();
			this.cbxRampRate = new ZennoNor.MeltaLia.UIElements.RampRateSelector();
			this.lblOnLevel = new System.Windows.Forms.Label();
			this.lblRampRate = new System.Windows.Forms.Label();
			this.cbxOnLevel = new ZennoNor.MeltaLia.UIElements.OnLevelSelector();
			this.btnOK = new Telerik.WinControls.UI.RadButton();
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).BeginInit();
			this.gbxResponse.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnTestOnLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnReadOnLevel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// gbxResponse
			// 
			this.gbxResponse.Controls.Add(this.btnTestOnLevel);
			this.gbxResponse.Controls.Add(this.btnReadOnLevel);
			this.gbxResponse.Controls.Add(this.cbxRampRate);
			this.gbxResponse.Controls.Add(this.lblOnLevel);
			this.gbxResponse.Controls.Add(this.lblRampRate);
			this.gbxResponse.Controls.Add(this.cbxOnLevel);
			this.gbxResponse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gbxResponse.FooterImageIndex = -1;
			this.gbxResponse.FooterImageKey = "";
			this.gbxResponse.HeaderImageIndex = -1;
			this.gbxResponse.HeaderImageKey = "";
			this.gbxResponse.HeaderMargin = new System.Windows.Forms.Padding(0);
			this.gbxResponse.HeaderText = "Scene Response";
			this.gbxResponse.Location = new System.Drawing.Point(12, 12);
			this.gbxResponse.Name = "gbxResponse";
			this.gbxResponse.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
			// 
			// 
			// 
			this.gbxResponse.RootElement.Padding = new System.Windows.Forms.Padding(10, 20, 10, 10);
			this.gbxResponse.Size = new System.Drawing.Size(394, 134);
			this.gbxResponse.TabIndex = 0;
			this.gbxResponse.Text = "Scene Response";
			// 
			// btnTestOnLevel
			// 
			this.btnTestOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnTestOnLevel.Location = new System.Drawing.Point(68, 98);
			this.btnTestOnLevel.Name = "btnTestOnLevel";
			this.btnTestOnLevel.Size = new System.Drawing.Size(130, 24);
			this.btnTestOnLevel.TabIndex = 11;
			this.btnTestOnLevel.Text = "Test On Level";
			this.btnTestOnLevel.Click += new System.EventHandler(this.btnTestOnLevel_Click);
			// 
			// btnReadOnLevel
			// 
			this.btnReadOnLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnReadOnLevel.Location = new System.Drawing.Point(68, 61);
			this.btnReadOnLevel.Name = "btnReadOnLevel";
			this.btnReadOnLevel.Size = new System.Drawing.Size(130, 24);
			this.btnReadOnLevel.TabIndex = 10;
			this.btnReadOnLevel.Text = "Read Current On Level";
			this.btnReadOnLevel.Click += new System.EventHandler(this.btnReadOnLevel_Click);
			// 
			// cbxRampRate
			// 
			this.cbxRampRate.DisplayMember = "FriendlyName";
			this.cbxRampRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxRampRate.FormattingEnabled = true;
			this.cbxRampRate.Location = new System.Drawing.Point(284, 23);
			this.cbxRampRate.Name = "cbxRampRate";
			this.cbxRampRate.SelectedRate = null;
			this.cbxRampRate.Size = new System.Drawing.Size(85, 21);
			this.cbxRampRate.TabIndex = 9;
			// 
			// lblOnLevel
			// 
			this.lblOnLevel.AutoSize = true;
			this.lblOnLevel.Location = new System.Drawing.Point(9, 27);
			this.lblOnLevel.Name = "lblOnLevel";
			this.lblOnLevel.Size = new System.Drawing.Size(53, 13);
			this.lblOnLevel.TabIndex = 6;
			this.lblOnLevel.Text = "On Level:";
			// 
			// lblRampRate
			// 
			this.lblRampRate.AutoSize = true;
			this.lblRampRate.Location = new System.Drawing.Point(214, 27);
			this.lblRampRate.Name = "lblRampRate";
			this.lblRampRate.Size = new System.Drawing.Size(64, 13);
			this.lblRampRate.TabIndex = 8;
			this.lblRampRate.Text = "Ramp Rate:";
			// 
			// cbxOnLevel
			// 
			this.cbxOnLevel.DisplayMember = "DisplayName";
			this.cbxOnLevel.FormattingEnabled = true;
			this.cbxOnLevel.Location = new System.Drawing.Point(68, 23);
			this.cbxOnLevel.Name = "cbxOnLevel";
			this.cbxOnLevel.SelectedLevel = null;
			this.cbxOnLevel.Size = new System.Drawing.Size(130, 21);
			this.cbxOnLevel.TabIndex = 7;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOK.Location = new System.Drawing.Point(240, 156);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 24);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnCancel.Location = new System.Drawing.Point(331, 156);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 24);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			// 
			// SceneResponseDimmableEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(418, 187);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.gbxResponse);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SceneResponseDimmableEditor";
			this.RootElement.ApplyShapeToControl = true;
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = " Scene  Response  Editor";
			this.Load += new System.EventHandler(this.SceneResponseDimmableEditor_Load);
			((System.ComponentModel.ISupportInitialize)(this.gbxResponse)).EndInit();
			this.gbxResponse.ResumeLayout(false);
			this.gbxResponse.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnTestOnLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnReadOnLevel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

        }

        #endregion
    }
}
