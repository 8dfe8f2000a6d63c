namespace ZennoNor.MeltaLia.DeviceUIElements
{
    partial class MotionSensorPropertiesMini01
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._trackDelay = new System.Windows.Forms.TrackBar();
            this._trackIntensity = new System.Windows.Forms.TrackBar();
            this._trackDarkness = new System.Windows.Forms.TrackBar();
            this.lblDarknessDescription = new System.Windows.Forms.Label();
            this._lblCurrentDelay = new System.Windows.Forms.Label();
            this._lblDelayValue = new System.Windows.Forms.Label();
            this._lblIntensityValue = new System.Windows.Forms.Label();
            this._lblCurrentIntensity = new System.Windows.Forms.Label();
            this._lblCurrentDarkness = new System.Windows.Forms.Label();
            this._lblDarknessValue = new System.Windows.Forms.Label();
            this._lblPending = new System.Windows.Forms.Label();
            this._cbxStatusUpdates = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel _tlbKnobs = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label lblDelaytime = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblLEDInstensity = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblDarkness = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblDealyDescription = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblIntensityDescription = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            _tlbKnobs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._trackDelay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackIntensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackDarkness)).BeginInit();
            this.SuspendLayout();
            // 
            // _tlbKnobs
            // 
            _tlbKnobs.ColumnCount = 6;
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 11F));
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            _tlbKnobs.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tlbKnobs.Controls.Add(lblDelaytime, 1, 2);
            _tlbKnobs.Controls.Add(lblLEDInstensity, 1, 5);
            _tlbKnobs.Controls.Add(lblDarkness, 1, 8);
            _tlbKnobs.Controls.Add(this._trackDelay, 4, 2);
            _tlbKnobs.Controls.Add(this._trackIntensity, 4, 5);
            _tlbKnobs.Controls.Add(this._trackDarkness, 4, 8);
            _tlbKnobs.Controls.Add(lblDealyDescription, 3, 1);
            _tlbKnobs.Controls.Add(lblIntensityDescription, 3, 4);
            _tlbKnobs.Controls.Add(this.lblDarknessDescription, 3, 7);
            _tlbKnobs.Controls.Add(this._lblCurrentDelay, 1, 3);
            _tlbKnobs.Controls.Add(this._lblDelayValue, 2, 3);
            _tlbKnobs.Controls.Add(this._lblIntensityValue, 2, 6);
            _tlbKnobs.Controls.Add(this._lblCurrentIntensity, 1, 6);
            _tlbKnobs.Controls.Add(this._lblCurrentDarkness, 1, 9);
            _tlbKnobs.Controls.Add(this._lblDarknessValue, 2, 9);
            _tlbKnobs.Controls.Add(label1, 3, 2);
            _tlbKnobs.Controls.Add(label2, 5, 2);
            _tlbKnobs.Controls.Add(label3, 3, 5);
            _tlbKnobs.Controls.Add(label4, 5, 5);
            _tlbKnobs.Controls.Add(label5, 3, 8);
            _tlbKnobs.Controls.Add(label6, 5, 8);
            _tlbKnobs.Controls.Add(this._lblPending, 1, 1);
            _tlbKnobs.Controls.Add(this._cbxStatusUpdates, 4, 11);
            _tlbKnobs.Controls.Add(this.label22, 1, 11);
            _tlbKnobs.Location = new System.Drawing.Point(3, 13);
            _tlbKnobs.Name = "_tlbKnobs";
            _tlbKnobs.RowCount = 13;
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tlbKnobs.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tlbKnobs.Size = new System.Drawing.Size(867, 289);
            _tlbKnobs.TabIndex = 2;
            _tlbKnobs.BackColorChanged += new System.EventHandler(this._tlbKnobs_BackColorChanged);
            // 
            // lblDelaytime
            // 
            lblDelaytime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblDelaytime.AutoSize = true;
            _tlbKnobs.SetColumnSpan(lblDelaytime, 2);
            lblDelaytime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDelaytime.Location = new System.Drawing.Point(14, 28);
            lblDelaytime.Name = "lblDelaytime";
            lblDelaytime.Size = new System.Drawing.Size(49, 16);
            lblDelaytime.TabIndex = 0;
            lblDelaytime.Text = "Delay";
            // 
            // lblLEDInstensity
            // 
            lblLEDInstensity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblLEDInstensity.AutoSize = true;
            _tlbKnobs.SetColumnSpan(lblLEDInstensity, 2);
            lblLEDInstensity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblLEDInstensity.Location = new System.Drawing.Point(14, 107);
            lblLEDInstensity.Name = "lblLEDInstensity";
            lblLEDInstensity.Size = new System.Drawing.Size(129, 16);
            lblLEDInstensity.TabIndex = 1;
            lblLEDInstensity.Text = "Indicator Intensity";
            // 
            // lblDarkness
            // 
            lblDarkness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblDarkness.AutoSize = true;
            _tlbKnobs.SetColumnSpan(lblDarkness, 2);
            lblDarkness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDarkness.Location = new System.Drawing.Point(14, 186);
            lblDarkness.Name = "lblDarkness";
            lblDarkness.Size = new System.Drawing.Size(101, 16);
            lblDarkness.TabIndex = 2;
            lblDarkness.Text = "Ambient Light";
            // 
            // _trackDelay
            // 
            this._trackDelay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._trackDelay.LargeChange = 10;
            this._trackDelay.Location = new System.Drawing.Point(190, 31);
            this._trackDelay.Maximum = 239;
            this._trackDelay.Name = "_trackDelay";
            _tlbKnobs.SetRowSpan(this._trackDelay, 2);
            this._trackDelay.Size = new System.Drawing.Size(634, 45);
            this._trackDelay.SmallChange = 2;
            this._trackDelay.TabIndex = 3;
            this._trackDelay.TickFrequency = 10;
            this._trackDelay.Value = 1;
            this._trackDelay.ValueChanged += new System.EventHandler(this._trackDelay_ValueChanged);
            // 
            // _trackIntensity
            // 
            this._trackIntensity.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._trackIntensity.LargeChange = 10;
            this._trackIntensity.Location = new System.Drawing.Point(190, 110);
            this._trackIntensity.Maximum = 255;
            this._trackIntensity.Minimum = 1;
            this._trackIntensity.Name = "_trackIntensity";
            _tlbKnobs.SetRowSpan(this._trackIntensity, 2);
            this._trackIntensity.Size = new System.Drawing.Size(634, 45);
            this._trackIntensity.SmallChange = 2;
            this._trackIntensity.TabIndex = 4;
            this._trackIntensity.TickFrequency = 10;
            this._trackIntensity.Value = 1;
            this._trackIntensity.ValueChanged += new System.EventHandler(this._trackIntensity_ValueChanged);
            // 
            // _trackDarkness
            // 
            this._trackDarkness.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._trackDarkness.LargeChange = 10;
            this._trackDarkness.Location = new System.Drawing.Point(190, 189);
            this._trackDarkness.Maximum = 50;
            this._trackDarkness.Minimum = 1;
            this._trackDarkness.Name = "_trackDarkness";
            _tlbKnobs.SetRowSpan(this._trackDarkness, 2);
            this._trackDarkness.Size = new System.Drawing.Size(634, 45);
            this._trackDarkness.SmallChange = 2;
            this._trackDarkness.TabIndex = 5;
            this._trackDarkness.TickFrequency = 10;
            this._trackDarkness.Value = 1;
            this._trackDarkness.ValueChanged += new System.EventHandler(this._trackDarkness_ValueChanged);
            // 
            // lblDealyDescription
            // 
            lblDealyDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            lblDealyDescription.AutoSize = true;
            _tlbKnobs.SetColumnSpan(lblDealyDescription, 2);
            lblDealyDescription.Location = new System.Drawing.Point(410, 15);
            lblDealyDescription.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            lblDealyDescription.Name = "lblDealyDescription";
            lblDealyDescription.Size = new System.Drawing.Size(153, 13);
            lblDealyDescription.TabIndex = 12;
            lblDealyDescription.Text = "Timeout (30 seconds - 2 hours)";
            // 
            // lblIntensityDescription
            // 
            lblIntensityDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            lblIntensityDescription.AutoSize = true;
            _tlbKnobs.SetColumnSpan(lblIntensityDescription, 2);
            lblIntensityDescription.Location = new System.Drawing.Point(430, 94);
            lblIntensityDescription.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            lblIntensityDescription.Name = "lblIntensityDescription";
            lblIntensityDescription.Size = new System.Drawing.Size(113, 13);
            lblIntensityDescription.TabIndex = 13;
            lblIntensityDescription.Text = "Indicator LED intensity";
            // 
            // lblDarknessDescription
            // 
            this.lblDarknessDescription.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDarknessDescription.AutoSize = true;
            _tlbKnobs.SetColumnSpan(this.lblDarknessDescription, 2);
            this.lblDarknessDescription.Location = new System.Drawing.Point(378, 173);
            this.lblDarknessDescription.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            this.lblDarknessDescription.Name = "lblDarknessDescription";
            this.lblDarknessDescription.Size = new System.Drawing.Size(217, 13);
            this.lblDarknessDescription.TabIndex = 14;
            this.lblDarknessDescription.Text = "Ambient Light (sensitivity to surrounding light)";
            // 
            // _lblCurrentDelay
            // 
            this._lblCurrentDelay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCurrentDelay.AutoSize = true;
            this._lblCurrentDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurrentDelay.ForeColor = System.Drawing.Color.Navy;
            this._lblCurrentDelay.Location = new System.Drawing.Point(14, 53);
            this._lblCurrentDelay.Name = "_lblCurrentDelay";
            this._lblCurrentDelay.Size = new System.Drawing.Size(16, 16);
            this._lblCurrentDelay.TabIndex = 9;
            this._lblCurrentDelay.Text = "--";
            // 
            // _lblDelayValue
            // 
            this._lblDelayValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblDelayValue.AutoSize = true;
            this._lblDelayValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDelayValue.ForeColor = System.Drawing.SystemColors.Highlight;
            this._lblDelayValue.Location = new System.Drawing.Point(127, 53);
            this._lblDelayValue.Name = "_lblDelayValue";
            this._lblDelayValue.Size = new System.Drawing.Size(16, 16);
            this._lblDelayValue.TabIndex = 6;
            this._lblDelayValue.Text = "--";
            // 
            // _lblIntensityValue
            // 
            this._lblIntensityValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblIntensityValue.AutoSize = true;
            this._lblIntensityValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblIntensityValue.ForeColor = System.Drawing.SystemColors.Highlight;
            this._lblIntensityValue.Location = new System.Drawing.Point(127, 132);
            this._lblIntensityValue.Name = "_lblIntensityValue";
            this._lblIntensityValue.Size = new System.Drawing.Size(16, 16);
            this._lblIntensityValue.TabIndex = 7;
            this._lblIntensityValue.Text = "--";
            // 
            // _lblCurrentIntensity
            // 
            this._lblCurrentIntensity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCurrentIntensity.AutoSize = true;
            this._lblCurrentIntensity.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurrentIntensity.ForeColor = System.Drawing.Color.Navy;
            this._lblCurrentIntensity.Location = new System.Drawing.Point(14, 132);
            this._lblCurrentIntensity.Name = "_lblCurrentIntensity";
            this._lblCurrentIntensity.Size = new System.Drawing.Size(16, 16);
            this._lblCurrentIntensity.TabIndex = 10;
            this._lblCurrentIntensity.Text = "--";
            // 
            // _lblCurrentDarkness
            // 
            this._lblCurrentDarkness.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblCurrentDarkness.AutoSize = true;
            this._lblCurrentDarkness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblCurrentDarkness.ForeColor = System.Drawing.Color.Navy;
            this._lblCurrentDarkness.Location = new System.Drawing.Point(14, 211);
            this._lblCurrentDarkness.Name = "_lblCurrentDarkness";
            this._lblCurrentDarkness.Size = new System.Drawing.Size(16, 16);
            this._lblCurrentDarkness.TabIndex = 11;
            this._lblCurrentDarkness.Text = "--";
            // 
            // _lblDarknessValue
            // 
            this._lblDarknessValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblDarknessValue.AutoSize = true;
            this._lblDarknessValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblDarknessValue.ForeColor = System.Drawing.SystemColors.Highlight;
            this._lblDarknessValue.Location = new System.Drawing.Point(127, 211);
            this._lblDarknessValue.Name = "_lblDarknessValue";
            this._lblDarknessValue.Size = new System.Drawing.Size(16, 16);
            this._lblDarknessValue.TabIndex = 8;
            this._lblDarknessValue.Text = "--";
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(152, 47);
            label1.Name = "label1";
            label1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _tlbKnobs.SetRowSpan(label1, 2);
            label1.Size = new System.Drawing.Size(32, 13);
            label1.TabIndex = 17;
            label1.Text = "30 s";
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(830, 47);
            label2.Name = "label2";
            _tlbKnobs.SetRowSpan(label2, 2);
            label2.Size = new System.Drawing.Size(22, 13);
            label2.TabIndex = 18;
            label2.Text = "2 h";
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(158, 126);
            label3.Name = "label3";
            label3.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _tlbKnobs.SetRowSpan(label3, 2);
            label3.Size = new System.Drawing.Size(26, 13);
            label3.TabIndex = 19;
            label3.Text = "Off";
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(830, 126);
            label4.Name = "label4";
            _tlbKnobs.SetRowSpan(label4, 2);
            label4.Size = new System.Drawing.Size(34, 13);
            label4.TabIndex = 20;
            label4.Text = "Bright";
            // 
            // label5
            // 
            label5.Anchor = System.Windows.Forms.AnchorStyles.Right;
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(149, 205);
            label5.Name = "label5";
            label5.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            _tlbKnobs.SetRowSpan(label5, 2);
            label5.Size = new System.Drawing.Size(35, 13);
            label5.TabIndex = 21;
            label5.Text = "Light";
            // 
            // label6
            // 
            label6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(830, 205);
            label6.Name = "label6";
            _tlbKnobs.SetRowSpan(label6, 2);
            label6.Size = new System.Drawing.Size(30, 13);
            label6.TabIndex = 22;
            label6.Text = "Dark";
            // 
            // _lblPending
            // 
            this._lblPending.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._lblPending.AutoSize = true;
            _tlbKnobs.SetColumnSpan(this._lblPending, 2);
            this._lblPending.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblPending.ForeColor = System.Drawing.SystemColors.Highlight;
            this._lblPending.Location = new System.Drawing.Point(85, 6);
            this._lblPending.Name = "_lblPending";
            this._lblPending.Size = new System.Drawing.Size(58, 16);
            this._lblPending.TabIndex = 24;
            this._lblPending.Text = "Pending";
            // 
            // _cbxStatusUpdates
            // 
            this._cbxStatusUpdates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxStatusUpdates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxStatusUpdates.FormattingEnabled = true;
            this._cbxStatusUpdates.Items.AddRange(new object[] {
            "Once (Next Availability)",
            "Low (Every Hour)",
            "Medium (Every Day)",
            "High (Every Time Motion sensor is available)"});
            this._cbxStatusUpdates.Location = new System.Drawing.Point(190, 260);
            this._cbxStatusUpdates.Name = "_cbxStatusUpdates";
            this._cbxStatusUpdates.Size = new System.Drawing.Size(634, 21);
            this._cbxStatusUpdates.TabIndex = 40;
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.label22.AutoSize = true;
            _tlbKnobs.SetColumnSpan(this.label22, 3);
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(14, 257);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(98, 27);
            this.label22.TabIndex = 41;
            this.label22.Text = "Status Updates:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MotionSensorPropertiesMini01
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_tlbKnobs);
            this.Name = "MotionSensorPropertiesMini01";
            this.Size = new System.Drawing.Size(870, 304);
            this.Load += new System.EventHandler(this.MotionSensorPropertiesMini01_Load);
            _tlbKnobs.ResumeLayout(false);
            _tlbKnobs.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._trackDelay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackIntensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._trackDarkness)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TrackBar _trackDelay;
        private System.Windows.Forms.TrackBar _trackIntensity;
        private System.Windows.Forms.TrackBar _trackDarkness;
        private System.Windows.Forms.Label lblDarknessDescription;
        private System.Windows.Forms.Label _lblCurrentDelay;
        private System.Windows.Forms.Label _lblDelayValue;
        private System.Windows.Forms.Label _lblIntensityValue;
        private System.Windows.Forms.Label _lblCurrentIntensity;
        private System.Windows.Forms.Label _lblCurrentDarkness;
        private System.Windows.Forms.Label _lblDarknessValue;
        private System.Windows.Forms.Label _lblPending;
        private System.Windows.Forms.ComboBox _cbxStatusUpdates;
        private System.Windows.Forms.Label label22;
    }
}
