/*
 * Shows the current status text and description of one IGallalixDevice, with a Refresh button.
 * SetDevice moves the DeviceStatusChanged subscription from the old device to the new one, so only
 * one device is observed at a time. Status-change notifications raised on another thread are
 * posted to the UI thread before any label is touched. Refresh raises RefreshButtonPressed and
 * then asks the device to update its status at normal priority. The new text arrives later through
 * the status-changed event, not from the click itself.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	/// <summary>
	/// A user control for displaying status and status description, and a refresh button.
	/// </summary>
	public class DeviceStatusDisplay : UserControl
	{
        /// <summary>
        /// Device currently observed; null means none, in which case Refresh only raises the event.
        /// </summary>
        private IGallalixDevice _device;
        /// <summary>
        /// Fires when the refresh button is pressed.
        /// </summary>
        public event EventHandler RefreshButtonPressed;

		#region Windows Form Designer generated controls
        private System.ComponentModel.IContainer components;
        private Label _lblStatusText;
        private Button _btnRefresh;
        private Label _lblStatusDescription;
        private TableLayoutPanel tableLayoutPanel1;
		#endregion

		/// <summary>
		/// Creates an instance.
		/// </summary>
        public DeviceStatusDisplay()
		{
			// Required for Windows Form Designer support.
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
            base.OnLoad(e);
		}

        /// <summary>
        /// Sets the device whose status is displayed.
        /// </summary>
        /// <param name="device"></param>
        public void SetDevice(IGallalixDevice device)
        {
            if (_device != null)
            {
                // The handler is detached before the field is replaced so the old device stops
                // updating this control. A freshly created delegate removes the earlier one
                // because delegates compare by target and method.
                _device.DeviceStatusChanged -= new EventHandler(_device_DeviceStatusChanged);
            }

            _device = device;

            if (_device != null)
            {
                _device.DeviceStatusChanged += new EventHandler(_device_DeviceStatusChanged);
                // For a device that sleeps, its cached status is not shown; the labels are reset
                // to "Unknown" and only a later status-changed event fills them in.
                if (_device.DeviceSleeps())
                {
                    Reset();
                    return;
                }
                UpdateStatusUIFromDevice();
            }
        }

        /// <summary>
        /// Reset the display to the unknown state - use prior to requesting device status.
        /// </summary>
        public void Reset()
        {
            _lblStatusText.Text = "Unknown";
            _lblStatusDescription.Text = String.Empty;
        }

        /// <summary>
        /// Sets or gets the text of the display.
        /// </summary>
        public string StatusText
        {
            get
            {
                return _lblStatusText.Text;
            }
            set
            {
                _lblStatusText.Text = value;
            }
        }

        /// <summary>
        /// Sets or gets the second smaller text of the display (status description).
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return _lblStatusDescription.Text;
            }
            set
            {
                _lblStatusDescription.Text = value;
            }
        }

        private void _btnRefresh_Click(object sender, EventArgs e)
        {
            if (RefreshButtonPressed != null)
            {
                // The event is raised only when it has subscribers, and it is raised before the
                // device request so handlers run first.
                RefreshButtonPressed(this, e);
            }

            if (_device != null)
            {
                _device.UpdateDeviceStatus(ZennoNor.Gallalix.TaskPriority.Normal);
            }
        }

        private void _device_DeviceStatusChanged(object sender, EventArgs e)
        {

            if (InvokeRequired)
            {
                // BeginInvoke queues the same handler on the UI thread without blocking the
                // raising thread; on re-entry InvokeRequired is false and the labels are updated.
                BeginInvoke(new EventHandler(_device_DeviceStatusChanged), new object[]{sender,e});
                return;
            }

            UpdateStatusUIFromDevice();
        }

        private void UpdateStatusUIFromDevice()
        {
            if (_device != null)
            {
                this.StatusText = _device.CurrentStatus;
                this.StatusDescription = _device.CurrentStatusDescription;

                // An empty or null CurrentStatus is shown as "Unknown", matching Reset, while an
                // empty description is left blank.
                if (String.IsNullOrEmpty(_lblStatusText.Text))
                {
                    _lblStatusText.Text = "Unknown";
                }
            }
            else
            {
                this.Reset();
            }
        }



		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._lblStatusText = new System.Windows.Forms.Label();
            this._btnRefresh = new System.Windows.Forms.Button();
            this._lblStatusDescription = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label lblStatusLable;
            lblStatusLable = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            //
            // lblStatusLable
            //
            lblStatusLable.Anchor = AnchorStyles.Left;
            lblStatusLable.AutoSize = true;
            lblStatusLable.Location = new System.Drawing.Point(3, 8);
            lblStatusLable.Name = "lblStatusLable";
            lblStatusLable.Size = new System.Drawing.Size(77, 13);
            lblStatusLable.TabIndex = 12;
            lblStatusLable.Text = "Current Status:";
            // 
            // _lblStatusText
            // 
            this._lblStatusText.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStatusText.AutoSize = true;
            this._lblStatusText.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblStatusText.Location = new System.Drawing.Point(86, 2);
            this._lblStatusText.Margin = new System.Windows.Forms.Padding(3, 0, 30, 0);
            this._lblStatusText.Name = "_lblStatusText";
            this._lblStatusText.Size = new System.Drawing.Size(97, 24);
            this._lblStatusText.TabIndex = 13;
            this._lblStatusText.Text = "Unknown";
            // 
            // _btnRefresh
            // 
            this._btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._btnRefresh.Location = new System.Drawing.Point(216, 3);
            this._btnRefresh.Name = "_btnRefresh";
            this._btnRefresh.Size = new System.Drawing.Size(75, 23);
            this._btnRefresh.TabIndex = 14;
            this._btnRefresh.Text = "&Refresh";
            this._btnRefresh.UseVisualStyleBackColor = true;
            this._btnRefresh.Click += new System.EventHandler(this._btnRefresh_Click);
            // 
            // _lblStatusDescription
            // 
            this._lblStatusDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lblStatusDescription.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this._lblStatusDescription, 3);
            this._lblStatusDescription.Location = new System.Drawing.Point(3, 39);
            this._lblStatusDescription.Margin = new System.Windows.Forms.Padding(3, 10, 3, 20);
            this._lblStatusDescription.Name = "_lblStatusDescription";
            this._lblStatusDescription.Size = new System.Drawing.Size(95, 13);
            this._lblStatusDescription.TabIndex = 15;
            this._lblStatusDescription.Text = "asdfasfasfasdfasdf";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(lblStatusLable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._lblStatusText, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._btnRefresh, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._lblStatusDescription, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(294, 72);
            this.tableLayoutPanel1.TabIndex = 16;
            // 
            // DeviceStatusDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "DeviceStatusDisplay";
            this.Size = new System.Drawing.Size(294, 72);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion


	}
}
