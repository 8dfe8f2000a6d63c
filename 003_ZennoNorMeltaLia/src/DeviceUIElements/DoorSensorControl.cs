namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Shows whether a door sensor is open or closed: its status, kept up to date, with a button
    /// to read it again.
    /// </summary>
    public class DoorSensorControl : DeviceControlBase
    {
        private DeviceStatusDisplay _statusDisplay;

        public DoorSensorControl()
        {
            InitializeComponent();
        }

        protected override void OnDeviceChanged()
        {
            base.OnDeviceChanged();
            _statusDisplay.SetDevice(_insteonDevice);
        }

        private void InitializeComponent()
        {
            this._statusDisplay = new ZennoNor.MeltaLia.DeviceUIElements.DeviceStatusDisplay();
            this.SuspendLayout();
            // 
            // _statusDisplay
            // 
            this._statusDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this._statusDisplay.Name = "_statusDisplay";
            this._statusDisplay.TabIndex = 0;
            // 
            // DoorSensorControl
            // 
            this.Controls.Add(this._statusDisplay);
            this.Name = "DoorSensorControl";
            this.Size = new System.Drawing.Size(401, 73);
            this.ResumeLayout(false);
        }
    }
}
