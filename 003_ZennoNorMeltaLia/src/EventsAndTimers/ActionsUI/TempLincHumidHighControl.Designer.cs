namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    partial class TempLincHumidHighControl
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
            this.cboPoints = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cboPoints
            // 
            this.cboPoints.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPoints.FormattingEnabled = true;
            this.cboPoints.Location = new System.Drawing.Point(3, 3);
            this.cboPoints.Name = "cboPoints";
            this.cboPoints.Size = new System.Drawing.Size(42, 21);
            this.cboPoints.TabIndex = 1;
            // 
            // TempLincHumidHighControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboPoints);
            this.Name = "TempLincHumidHighControl";
            this.Size = new System.Drawing.Size(48, 26);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboPoints;
    }
}
