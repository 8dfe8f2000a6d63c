namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    partial class CommandEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandEditor));
            this.cbxMsgType = new System.Windows.Forms.ComboBox();
            this.lblMsgType = new System.Windows.Forms.Label();
            this.lblDeviceID = new System.Windows.Forms.Label();
            this.lblStartHop = new System.Windows.Forms.Label();
            this.nudStartHop = new System.Windows.Forms.NumericUpDown();
            this.txtCommand = new System.Windows.Forms.TextBox();
            this.lblCommand = new System.Windows.Forms.Label();
            this.txtGroupCommand = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblGroupCommand = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMsgType = new System.Windows.Forms.Panel();
            this.pnlGroup = new System.Windows.Forms.Panel();
            this.nudGroup = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlDirect = new System.Windows.Forms.Panel();
            this.txtDeviceID = new InsteonAddressEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.llblHelpLink = new System.Windows.Forms.LinkLabel();
            this.lblDivider = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHop)).BeginInit();
            this.pnlMsgType.SuspendLayout();
            this.pnlGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).BeginInit();
            this.pnlDirect.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbxMsgType
            // 
            this.cbxMsgType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxMsgType.FormattingEnabled = true;
            this.cbxMsgType.Items.AddRange(new object[] {
            "Direct Standard",
            "Direct Extended"});
            this.cbxMsgType.Location = new System.Drawing.Point(89, 6);
            this.cbxMsgType.Name = "cbxMsgType";
            this.cbxMsgType.Size = new System.Drawing.Size(112, 21);
            this.cbxMsgType.TabIndex = 0;
            this.cbxMsgType.SelectedIndexChanged += new System.EventHandler(this.cbxMsgType_SelectedIndexChanged);
            // 
            // lblMsgType
            // 
            this.lblMsgType.AutoSize = true;
            this.lblMsgType.Location = new System.Drawing.Point(7, 9);
            this.lblMsgType.Name = "lblMsgType";
            this.lblMsgType.Size = new System.Drawing.Size(76, 13);
            this.lblMsgType.TabIndex = 1;
            this.lblMsgType.Text = "Message type:";
            // 
            // lblDeviceID
            // 
            this.lblDeviceID.AutoSize = true;
            this.lblDeviceID.Location = new System.Drawing.Point(7, 9);
            this.lblDeviceID.Name = "lblDeviceID";
            this.lblDeviceID.Size = new System.Drawing.Size(72, 13);
            this.lblDeviceID.TabIndex = 2;
            this.lblDeviceID.Text = "To device ID:";
            // 
            // lblStartHop
            // 
            this.lblStartHop.AutoSize = true;
            this.lblStartHop.Location = new System.Drawing.Point(9, 38);
            this.lblStartHop.Name = "lblStartHop";
            this.lblStartHop.Size = new System.Drawing.Size(53, 13);
            this.lblStartHop.TabIndex = 4;
            this.lblStartHop.Text = "Start hop:";
            // 
            // nudStartHop
            // 
            this.nudStartHop.Location = new System.Drawing.Point(89, 36);
            this.nudStartHop.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudStartHop.Name = "nudStartHop";
            this.nudStartHop.Size = new System.Drawing.Size(37, 20);
            this.nudStartHop.TabIndex = 5;
            this.nudStartHop.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudStartHop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudStartHop_KeyUp);
            // 
            // txtCommand
            // 
            this.txtCommand.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCommand.Location = new System.Drawing.Point(89, 65);
            this.txtCommand.Name = "txtCommand";
            this.txtCommand.Size = new System.Drawing.Size(267, 20);
            this.txtCommand.TabIndex = 6;
            this.txtCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand_KeyPress);
            // 
            // lblCommand
            // 
            this.lblCommand.AutoSize = true;
            this.lblCommand.Location = new System.Drawing.Point(7, 68);
            this.lblCommand.Name = "lblCommand";
            this.lblCommand.Size = new System.Drawing.Size(57, 13);
            this.lblCommand.TabIndex = 7;
            this.lblCommand.Text = "Command:";
            // 
            // txtGroupCommand
            // 
            this.txtGroupCommand.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtGroupCommand.Location = new System.Drawing.Point(89, 37);
            this.txtGroupCommand.Name = "txtGroupCommand";
            this.txtGroupCommand.Size = new System.Drawing.Size(48, 20);
            this.txtGroupCommand.TabIndex = 9;
            this.txtGroupCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCommand_KeyPress);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(3, 9);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(39, 13);
            this.lblGroup.TabIndex = 10;
            this.lblGroup.Text = "Group:";
            // 
            // lblGroupCommand
            // 
            this.lblGroupCommand.AutoSize = true;
            this.lblGroupCommand.Location = new System.Drawing.Point(3, 40);
            this.lblGroupCommand.Name = "lblGroupCommand";
            this.lblGroupCommand.Size = new System.Drawing.Size(57, 13);
            this.lblGroupCommand.TabIndex = 11;
            this.lblGroupCommand.Text = "Command:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(192, 13);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 15;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(281, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // pnlMsgType
            // 
            this.pnlMsgType.Controls.Add(this.lblMsgType);
            this.pnlMsgType.Controls.Add(this.cbxMsgType);
            this.pnlMsgType.Location = new System.Drawing.Point(3, 3);
            this.pnlMsgType.Name = "pnlMsgType";
            this.pnlMsgType.Size = new System.Drawing.Size(361, 29);
            this.pnlMsgType.TabIndex = 0;
            // 
            // pnlGroup
            // 
            this.pnlGroup.Controls.Add(this.nudGroup);
            this.pnlGroup.Controls.Add(this.label2);
            this.pnlGroup.Controls.Add(this.lblGroup);
            this.pnlGroup.Controls.Add(this.txtGroupCommand);
            this.pnlGroup.Controls.Add(this.lblGroupCommand);
            this.pnlGroup.Location = new System.Drawing.Point(3, 135);
            this.pnlGroup.Name = "pnlGroup";
            this.pnlGroup.Size = new System.Drawing.Size(361, 61);
            this.pnlGroup.TabIndex = 1;
            // 
            // nudGroup
            // 
            this.nudGroup.Location = new System.Drawing.Point(89, 7);
            this.nudGroup.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudGroup.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudGroup.Name = "nudGroup";
            this.nudGroup.Size = new System.Drawing.Size(48, 20);
            this.nudGroup.TabIndex = 8;
            this.nudGroup.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(139, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "(2 bytes in hex, eg. 11FF for On)";
            // 
            // pnlDirect
            // 
            this.pnlDirect.Controls.Add(this.lblDeviceID);
            this.pnlDirect.Controls.Add(this.txtDeviceID);
            this.pnlDirect.Controls.Add(this.lblStartHop);
            this.pnlDirect.Controls.Add(this.nudStartHop);
            this.pnlDirect.Controls.Add(this.txtCommand);
            this.pnlDirect.Controls.Add(this.lblCommand);
            this.pnlDirect.Location = new System.Drawing.Point(3, 38);
            this.pnlDirect.Name = "pnlDirect";
            this.pnlDirect.Size = new System.Drawing.Size(361, 91);
            this.pnlDirect.TabIndex = 2;
            // 
            // txtDeviceID
            // 
            this.txtDeviceID.Location = new System.Drawing.Point(89, 6);
            this.txtDeviceID.Mask = ">AA.AA.AA";
            this.txtDeviceID.Name = "txtDeviceID";
            this.txtDeviceID.Size = new System.Drawing.Size(63, 20);
            this.txtDeviceID.TabIndex = 3;
            this.txtDeviceID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pnlDirect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlMsgType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.pnlGroup, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlButtons, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(369, 245);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.llblHelpLink);
            this.pnlButtons.Controls.Add(this.lblDivider);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Location = new System.Drawing.Point(3, 202);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(361, 39);
            this.pnlButtons.TabIndex = 4;
            // 
            // llblHelpLink
            // 
            this.llblHelpLink.AutoSize = true;
            this.llblHelpLink.Location = new System.Drawing.Point(7, 18);
            this.llblHelpLink.Name = "llblHelpLink";
            this.llblHelpLink.Size = new System.Drawing.Size(127, 13);
            this.llblHelpLink.TabIndex = 18;
            this.llblHelpLink.TabStop = true;
            this.llblHelpLink.Text = "Using Custom Commands";
            this.llblHelpLink.Click += new System.EventHandler(this.llblHelpLink_Click);
            // 
            // lblDivider
            // 
            this.lblDivider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDivider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDivider.Location = new System.Drawing.Point(7, 3);
            this.lblDivider.Name = "lblDivider";
            this.lblDivider.Size = new System.Drawing.Size(349, 2);
            this.lblDivider.TabIndex = 17;
            // 
            // CommandEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(369, 245);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Command Editor";
            ((System.ComponentModel.ISupportInitialize)(this.nudStartHop)).EndInit();
            this.pnlMsgType.ResumeLayout(false);
            this.pnlMsgType.PerformLayout();
            this.pnlGroup.ResumeLayout(false);
            this.pnlGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGroup)).EndInit();
            this.pnlDirect.ResumeLayout(false);
            this.pnlDirect.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.pnlButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbxMsgType;
        private System.Windows.Forms.Label lblMsgType;
        private System.Windows.Forms.Label lblDeviceID;
        private InsteonAddressEdit txtDeviceID;
        private System.Windows.Forms.Label lblStartHop;
        private System.Windows.Forms.NumericUpDown nudStartHop;
        private System.Windows.Forms.TextBox txtCommand;
        private System.Windows.Forms.Label lblCommand;
        private System.Windows.Forms.TextBox txtGroupCommand;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.Label lblGroupCommand;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlMsgType;
        private System.Windows.Forms.Panel pnlGroup;
        private System.Windows.Forms.Panel pnlDirect;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudGroup;
        private System.Windows.Forms.Label lblDivider;
        private System.Windows.Forms.LinkLabel llblHelpLink;
    }
}
