namespace ZennoNor.MeltaLia.EventsAndTimers.ActionsUI
{
    partial class TempLincHeatPointControl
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
            this.cboPoints.Location = new System.Drawing.Point(1, 1);
            this.cboPoints.Name = "cboPoints";
            this.cboPoints.Size = new System.Drawing.Size(42, 21);
            this.cboPoints.TabIndex = 0;
            // 
            // TempLincHeatPointControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboPoints);
            this.Name = "TempLincHeatPointControl";
            this.Size = new System.Drawing.Size(45, 24);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox cboPoints;
    }
}
