namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class X10DirectControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOn = new System.Windows.Forms.Button();
            this.btnOff = new System.Windows.Forms.Button();
            this.btnBright = new System.Windows.Forms.Button();
            this.btnDim = new System.Windows.Forms.Button();
            this.tplLayout = new System.Windows.Forms.TableLayoutPanel();
            this.rdoBoth = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.rdoTransmitter = new System.Windows.Forms.RadioButton();
            this.rdoReceiver = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.unitCodeSelector = new ZennoNor.X10.UIElements.X10UnitCodeSelector();
            this.houseCodeSelector = new ZennoNor.X10.UIElements.X10HouseCodeSelector();
            this.chkDimmable = new System.Windows.Forms.CheckBox();
            this.tplLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOn
            // 
            this.btnOn.Location = new System.Drawing.Point(3, 3);
            this.btnOn.Name = "btnOn";
            this.btnOn.Size = new System.Drawing.Size(75, 23);
            this.btnOn.TabIndex = 0;
            this.btnOn.Text = "Turn On";
            this.btnOn.UseVisualStyleBackColor = true;
            this.btnOn.Click += new System.EventHandler(this.btnOn_Click);
            // 
            // btnOff
            // 
            this.btnOff.Location = new System.Drawing.Point(84, 3);
            this.btnOff.Name = "btnOff";
            this.btnOff.Size = new System.Drawing.Size(75, 23);
            this.btnOff.TabIndex = 1;
            this.btnOff.Text = "Turn Off";
            this.btnOff.UseVisualStyleBackColor = true;
            this.btnOff.Click += new System.EventHandler(this.btnOff_Click);
            // 
            // btnBright
            // 
            this.btnBright.Location = new System.Drawing.Point(3, 32);
            this.btnBright.Name = "btnBright";
            this.btnBright.Size = new System.Drawing.Size(75, 23);
            this.btnBright.TabIndex = 2;
            this.btnBright.Text = "Brighten";
            this.btnBright.UseVisualStyleBackColor = true;
            this.btnBright.Click += new System.EventHandler(this.btnBright_Click);
            // 
            // btnDim
            // 
            this.btnDim.Location = new System.Drawing.Point(84, 32);
            this.btnDim.Name = "btnDim";
            this.btnDim.Size = new System.Drawing.Size(75, 23);
            this.btnDim.TabIndex = 3;
            this.btnDim.Text = "Dim";
            this.btnDim.UseVisualStyleBackColor = true;
            this.btnDim.Click += new System.EventHandler(this.btnDim_Click);
            // 
            // tplLayout
            // 
            this.tplLayout.AutoSize = true;
            this.tplLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tplLayout.ColumnCount = 2;
            this.tplLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplLayout.Controls.Add(this.btnDim, 1, 1);
            this.tplLayout.Controls.Add(this.btnBright, 0, 1);
            this.tplLayout.Controls.Add(this.btnOff, 1, 0);
            this.tplLayout.Controls.Add(this.btnOn, 0, 0);
            this.tplLayout.Location = new System.Drawing.Point(92, 116);
            this.tplLayout.Name = "tplLayout";
            this.tplLayout.RowCount = 2;
            this.tplLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplLayout.Size = new System.Drawing.Size(162, 58);
            this.tplLayout.TabIndex = 4;
            // 
            // rdoBoth
            // 
            this.rdoBoth.AutoSize = true;
            this.rdoBoth.Location = new System.Drawing.Point(285, 62);
            this.rdoBoth.Name = "rdoBoth";
            this.rdoBoth.Size = new System.Drawing.Size(47, 17);
            this.rdoBoth.TabIndex = 45;
            this.rdoBoth.TabStop = true;
            this.rdoBoth.Text = "Both";
            this.rdoBoth.UseVisualStyleBackColor = true;
            this.rdoBoth.Click += new System.EventHandler(this.deviceType_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 13);
            this.label2.TabIndex = 38;
            this.label2.Text = "X10 House Code:";
            // 
            // rdoTransmitter
            // 
            this.rdoTransmitter.AutoSize = true;
            this.rdoTransmitter.Location = new System.Drawing.Point(285, 39);
            this.rdoTransmitter.Name = "rdoTransmitter";
            this.rdoTransmitter.Size = new System.Drawing.Size(77, 17);
            this.rdoTransmitter.TabIndex = 44;
            this.rdoTransmitter.TabStop = true;
            this.rdoTransmitter.Text = "Transmitter";
            this.rdoTransmitter.UseVisualStyleBackColor = true;
            this.rdoTransmitter.Click += new System.EventHandler(this.deviceType_Click);
            // 
            // rdoReceiver
            // 
            this.rdoReceiver.AutoSize = true;
            this.rdoReceiver.Location = new System.Drawing.Point(285, 16);
            this.rdoReceiver.Name = "rdoReceiver";
            this.rdoReceiver.Size = new System.Drawing.Size(68, 17);
            this.rdoReceiver.TabIndex = 43;
            this.rdoReceiver.TabStop = true;
            this.rdoReceiver.Text = "Receiver";
            this.rdoReceiver.UseVisualStyleBackColor = true;
            this.rdoReceiver.Click += new System.EventHandler(this.deviceType_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(223, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 42;
            this.label4.Text = "X10 Type:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 40;
            this.label3.Text = "X10 Unit Code:";
            // 
            // unitCodeSelector
            // 
            this.unitCodeSelector.DisplayMember = "DisplayName";
            this.unitCodeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitCodeSelector.FormattingEnabled = true;
            this.unitCodeSelector.Location = new System.Drawing.Point(96, 43);
            this.unitCodeSelector.Name = "unitCodeSelector";
            this.unitCodeSelector.Size = new System.Drawing.Size(39, 21);
            this.unitCodeSelector.TabIndex = 41;
            this.unitCodeSelector.SelectedIndexChanged += new System.EventHandler(this.unitCodeSelector_SelectedIndexChanged);
            // 
            // houseCodeSelector
            // 
            this.houseCodeSelector.DisplayMember = "DisplayName";
            this.houseCodeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.houseCodeSelector.FormattingEnabled = true;
            this.houseCodeSelector.Location = new System.Drawing.Point(96, 12);
            this.houseCodeSelector.Name = "houseCodeSelector";
            this.houseCodeSelector.Size = new System.Drawing.Size(39, 21);
            this.houseCodeSelector.TabIndex = 39;
            this.houseCodeSelector.SelectedIndexChanged += new System.EventHandler(this.houseCodeSelector_SelectedIndexChanged);
            // 
            // chkDimmable
            // 
            this.chkDimmable.AutoSize = true;
            this.chkDimmable.Location = new System.Drawing.Point(96, 80);
            this.chkDimmable.Name = "chkDimmable";
            this.chkDimmable.Size = new System.Drawing.Size(72, 17);
            this.chkDimmable.TabIndex = 46;
            this.chkDimmable.Text = "Dimmable";
            this.chkDimmable.UseVisualStyleBackColor = true;
            this.chkDimmable.Click += new System.EventHandler(this.chkDimmable_Click);
            // 
            // X10DirectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.rdoBoth);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rdoTransmitter);
            this.Controls.Add(this.rdoReceiver);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.unitCodeSelector);
            this.Controls.Add(this.houseCodeSelector);
            this.Controls.Add(this.chkDimmable);
            this.Controls.Add(this.tplLayout);
            this.Margin = new System.Windows.Forms.Padding(100, 3, 3, 3);
            this.Name = "X10DirectControl";
            this.Size = new System.Drawing.Size(395, 179);
            this.tplLayout.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnOn;
        private System.Windows.Forms.Button btnOff;
        private System.Windows.Forms.Button btnBright;
        private System.Windows.Forms.Button btnDim;
        private System.Windows.Forms.TableLayoutPanel tplLayout;
        private System.Windows.Forms.RadioButton rdoBoth;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rdoTransmitter;
        private System.Windows.Forms.RadioButton rdoReceiver;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private ZennoNor.X10.UIElements.X10UnitCodeSelector unitCodeSelector;
        private ZennoNor.X10.UIElements.X10HouseCodeSelector houseCodeSelector;
        private System.Windows.Forms.CheckBox chkDimmable;
    }
}
