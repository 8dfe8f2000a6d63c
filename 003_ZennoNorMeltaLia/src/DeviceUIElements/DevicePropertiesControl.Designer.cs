using System;
using System.Windows.Forms;
using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    public class DevicePropertiesControl : UserControl
    {
        protected IGallalixDevice _device;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _tableSummary;
        private System.Windows.Forms.TextBox _txtDeviceName;
        private System.Windows.Forms.Label _lblAddress;
        private System.Windows.Forms.TextBox _txtNotes;
        private System.Windows.Forms.Label _lblType;
        private System.Windows.Forms.Label _lblVersionInfo;
        private System.Windows.Forms.Label lblProductInfo;
        private System.Windows.Forms.Label _lblProductInfo;
        private System.Windows.Forms.TextBox _txtLocation;

        public DevicePropertiesControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OnDevicechangedInternal();
        }

        public void SetDevice(IGallalixDevice device)
        {
            _device = device;
            OnDevicechanged();
            OnDevicechangedInternal();
        }

        public void UnsetDevice()
        {
            if (_device != null)
            {
                OnDeviceChanging();
            }
        }

        protected virtual void OnDeviceChanging()
        {            
        }

        protected virtual void OnDevicechanged()
        {            
        }

        public virtual void SetReadOnly(bool readOnly)
        {
            _txtDeviceName.ReadOnly = readOnly;
            _txtLocation.ReadOnly = readOnly;
            _txtNotes.ReadOnly = readOnly;
        }

        protected void OnDevicechangedInternal()
        {
            if (_device == null)
            {
                _txtDeviceName.Enabled = false;
                _txtNotes.Enabled = false;
                _lblAddress.Text = string.Empty;
                _lblProductInfo.Text = string.Empty;
                _lblType.Text = string.Empty;
                _lblVersionInfo.Text = string.Empty;
                _txtDeviceName.Text = string.Empty;
                _txtNotes.Text = string.Empty;
                _txtLocation.Text = string.Empty;

                return;
            }

            _txtNotes.Text = _device.Notes;
            _txtDeviceName.Text = _device.UserDefinedName;
            _lblAddress.Text = _device.Address.ToString();
            _lblProductInfo.Text = string.Format("{0}, {1} - {2}", _device.DeviceInfo.Category, _device.DeviceInfo.SubCategory, _device.ProductKey);
            _lblType.Text = _device.Description;
            _txtLocation.Text = _device.Location;
            _lblVersionInfo.Text = string.Format("0x{0:X2}", _device.DeviceInfo.FirmwareVersion.Firmware);

            _txtDeviceName.Enabled = true;
            _txtNotes.Enabled = true;
        }

        private void _txtDeviceName_TextChanged(object sender, EventArgs e)
        {
            if (_device != null)
            {
                _device.UserDefinedName = _txtDeviceName.Text;
            }
        }

        private void _txtNotes_TextChanged(object sender, EventArgs e)
        {
            if (_device != null)
            {
                _device.Notes = _txtNotes.Text;
            }
        }

        private void _txtLocation_TextChanged(object sender, EventArgs e)
        {
            if (_device != null)
            {
                _device.Location = _txtLocation.Text;
            }
        }        

        private void DevicePropertiesControl_DockChanged(object sender, EventArgs e)
        {
            _tableSummary.Width = Width;
        }

        protected override void Dispose(bool disposing)
        {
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
            this._tableSummary = new System.Windows.Forms.TableLayoutPanel();
            this._txtLocation = new System.Windows.Forms.TextBox();
            this._txtDeviceName = new System.Windows.Forms.TextBox();
            this._lblAddress = new System.Windows.Forms.Label();
            this._txtNotes = new System.Windows.Forms.TextBox();
            this._lblType = new System.Windows.Forms.Label();
            this._lblVersionInfo = new System.Windows.Forms.Label();
            this.lblProductInfo = new System.Windows.Forms.Label();
            this._lblProductInfo = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblDeviceName;
            System.Windows.Forms.Label _lblInsteonID;
            System.Windows.Forms.Label lblDescription;
            System.Windows.Forms.Label _lblNotes;
            System.Windows.Forms.Label _lblFirmwareRevision;
            System.Windows.Forms.Label lblLocation;

            this._tableSummary.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDeviceName
            // 
            lblDeviceName = new System.Windows.Forms.Label();
            lblDeviceName.AutoSize = true;
            lblDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDeviceName.Location = new System.Drawing.Point(3, 8);
            lblDeviceName.Margin = new System.Windows.Forms.Padding(3);
            lblDeviceName.Name = "lblDeviceName";
            lblDeviceName.Size = new System.Drawing.Size(102, 18);
            lblDeviceName.TabIndex = 0;
            lblDeviceName.Text = "Device Name:";
            // 
            // _lblInsteonID
            // 
            _lblInsteonID = new System.Windows.Forms.Label();
            _lblInsteonID.AutoSize = true;
            _lblInsteonID.Dock = System.Windows.Forms.DockStyle.Fill;
            _lblInsteonID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _lblInsteonID.Location = new System.Drawing.Point(3, 56);
            _lblInsteonID.Margin = new System.Windows.Forms.Padding(3);
            _lblInsteonID.Name = "lblInsteonID";
            _lblInsteonID.Size = new System.Drawing.Size(102, 18);
            _lblInsteonID.TabIndex = 4;
            _lblInsteonID.Text = "INSTEON ID:";
            // 
            // lblDescription
            // 
            lblDescription = new System.Windows.Forms.Label();
            lblDescription.AutoSize = true;
            lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDescription.Location = new System.Drawing.Point(3, 32);
            lblDescription.Margin = new System.Windows.Forms.Padding(3);
            lblDescription.Name = "lblType";
            lblDescription.Size = new System.Drawing.Size(102, 18);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "Type:";
            lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblNotes
            // 
            _lblNotes = new System.Windows.Forms.Label();
            _lblNotes.AutoSize = true;
            _lblNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            _lblNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _lblNotes.Location = new System.Drawing.Point(3, 104);
            _lblNotes.Margin = new System.Windows.Forms.Padding(3);
            _lblNotes.Name = "lblNotes";
            _lblNotes.Size = new System.Drawing.Size(102, 13);
            _lblNotes.TabIndex = 9;
            _lblNotes.Text = "Notes:";
            // 
            // _lblFirmwareRevision
            // 
            _lblFirmwareRevision = new System.Windows.Forms.Label();
            _lblFirmwareRevision.AutoSize = true;
            _lblFirmwareRevision.Dock = System.Windows.Forms.DockStyle.Fill;
            _lblFirmwareRevision.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _lblFirmwareRevision.Location = new System.Drawing.Point(3, 217);
            _lblFirmwareRevision.Margin = new System.Windows.Forms.Padding(3);
            _lblFirmwareRevision.Name = "lblFirmwareRevision";
            _lblFirmwareRevision.Size = new System.Drawing.Size(102, 21);
            _lblFirmwareRevision.TabIndex = 13;
            _lblFirmwareRevision.Text = "Firmware Revision:";
            // 
            // lblLocation
            // 
            lblLocation = new System.Windows.Forms.Label();
            lblLocation.AutoSize = true;
            lblLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            lblLocation.Location = new System.Drawing.Point(3, 77);
            lblLocation.Name = "lblLocation";
            lblLocation.Size = new System.Drawing.Size(102, 24);
            lblLocation.TabIndex = 7;
            lblLocation.Text = "Location:";
            lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _tableSummary
            // 
            this._tableSummary.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
            this._tableSummary.ColumnCount = 2;
            this._tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableSummary.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tableSummary.Controls.Add(this._txtLocation, 1, 3);
            this._tableSummary.Controls.Add(_lblNotes, 0, 4);
            this._tableSummary.Controls.Add(lblDeviceName, 0, 0);
            this._tableSummary.Controls.Add(this._txtDeviceName, 1, 0);
            this._tableSummary.Controls.Add(_lblInsteonID, 0, 2);
            this._tableSummary.Controls.Add(this._lblAddress, 1, 2);
            this._tableSummary.Controls.Add(this._txtNotes, 0, 5);
            this._tableSummary.Controls.Add(lblDescription, 0, 1);
            this._tableSummary.Controls.Add(this._lblType, 1, 1);
            this._tableSummary.Controls.Add(this._lblVersionInfo, 1, 7);
            this._tableSummary.Controls.Add(this.lblProductInfo, 0, 6);
            this._tableSummary.Controls.Add(_lblFirmwareRevision, 0, 7);
            this._tableSummary.Controls.Add(this._lblProductInfo, 1, 6);
            this._tableSummary.Controls.Add(lblLocation, 0, 3);
            this._tableSummary.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._tableSummary.Location = new System.Drawing.Point(0, 0);
            this._tableSummary.MinimumSize = new System.Drawing.Size(560, 240);
            this._tableSummary.Name = "_tableSummary";
            this._tableSummary.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._tableSummary.RowCount = 8;
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this._tableSummary.Size = new System.Drawing.Size(565, 241);
            this._tableSummary.TabIndex = 0;
            // 
            // _txtLocation
            // 
            this._txtLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtLocation.Location = new System.Drawing.Point(111, 80);
            this._txtLocation.Name = "_txtLocation";
            this._txtLocation.Size = new System.Drawing.Size(451, 20);
            this._txtLocation.TabIndex = 8;
            this._txtLocation.TextChanged += new System.EventHandler(this._txtLocation_TextChanged);
            // 
            // _txtDeviceName
            // 
            this._txtDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtDeviceName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtDeviceName.Location = new System.Drawing.Point(111, 8);
            this._txtDeviceName.Name = "_txtDeviceName";
            this._txtDeviceName.Size = new System.Drawing.Size(451, 20);
            this._txtDeviceName.TabIndex = 1;
            this._txtDeviceName.TextChanged += new System.EventHandler(this._txtDeviceName_TextChanged);
            // 
            // _lblAddress
            // 
            this._lblAddress.AutoSize = true;
            this._lblAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblAddress.Location = new System.Drawing.Point(111, 56);
            this._lblAddress.Margin = new System.Windows.Forms.Padding(3);
            this._lblAddress.Name = "_lblAddress";
            this._lblAddress.Size = new System.Drawing.Size(451, 18);
            this._lblAddress.TabIndex = 5;
            this._lblAddress.Text = "Address";
            // 
            // _txtNotes
            // 
            this._tableSummary.SetColumnSpan(this._txtNotes, 2);
            this._txtNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this._txtNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._txtNotes.Location = new System.Drawing.Point(3, 123);
            this._txtNotes.Multiline = true;
            this._txtNotes.Name = "_txtNotes";
            this._txtNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._txtNotes.Size = new System.Drawing.Size(559, 64);
            this._txtNotes.TabIndex = 10;
            this._txtNotes.TextChanged += new System.EventHandler(this._txtNotes_TextChanged);
            // 
            // _lblType
            // 
            this._lblType.AutoSize = true;
            this._lblType.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblType.Location = new System.Drawing.Point(111, 32);
            this._lblType.Margin = new System.Windows.Forms.Padding(3);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(451, 18);
            this._lblType.TabIndex = 3;
            this._lblType.Text = "Type";
            this._lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblVersionInfo
            // 
            this._lblVersionInfo.AutoSize = true;
            this._lblVersionInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblVersionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblVersionInfo.Location = new System.Drawing.Point(111, 217);
            this._lblVersionInfo.Margin = new System.Windows.Forms.Padding(3);
            this._lblVersionInfo.Name = "_lblVersionInfo";
            this._lblVersionInfo.Size = new System.Drawing.Size(451, 21);
            this._lblVersionInfo.TabIndex = 14;
            this._lblVersionInfo.Text = "Version Info";
            // 
            // lblProductInfo
            // 
            this.lblProductInfo.AutoSize = true;
            this.lblProductInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProductInfo.Location = new System.Drawing.Point(3, 193);
            this.lblProductInfo.Margin = new System.Windows.Forms.Padding(3);
            this.lblProductInfo.Name = "lblProductInfo";
            this.lblProductInfo.Size = new System.Drawing.Size(102, 18);
            this.lblProductInfo.TabIndex = 11;
            this.lblProductInfo.Text = "Product Information:";
            this.lblProductInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblProductInfo
            // 
            this._lblProductInfo.AutoSize = true;
            this._lblProductInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lblProductInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblProductInfo.Location = new System.Drawing.Point(111, 193);
            this._lblProductInfo.Margin = new System.Windows.Forms.Padding(3);
            this._lblProductInfo.Name = "_lblProductInfo";
            this._lblProductInfo.Size = new System.Drawing.Size(451, 18);
            this._lblProductInfo.TabIndex = 12;
            this._lblProductInfo.Text = "Product Info";
            this._lblProductInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DevicePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableSummary);
            this.MinimumSize = new System.Drawing.Size(565, 240);
            this.Name = "DevicePropertiesControl";
            this.Size = new System.Drawing.Size(565, 242);
            this.DockChanged += new System.EventHandler(this.DevicePropertiesControl_DockChanged);
            this._tableSummary.ResumeLayout(false);
            this._tableSummary.PerformLayout();
            this.ResumeLayout(false);
        }
		#endregion
    }
}
