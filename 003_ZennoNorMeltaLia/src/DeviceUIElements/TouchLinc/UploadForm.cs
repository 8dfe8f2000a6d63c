using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    /// <summary>
    /// Saves a TouchLinc's configuration over the USB cable: the tablet shows up as a drive, the
    /// user picks it, Uploading lets the caller write the upload file, and the file is copied to
    /// the root of that drive.
    /// </summary>
    public class UploadForm : Form
    {
        private readonly string _sourceFilePath;
        private Label lbl;
        private ComboBox cboDrives;
        private Button btnUpload;

        /// <summary>
        /// True once the file has been copied to the drive.
        /// </summary>
        public bool Saved { get; private set; }

        /// <summary>
        /// Raised before the copy, so the caller can write the file to upload.
        /// </summary>
        public event EventHandler Uploading;

        public UploadForm(IGallalixDevice device, string sourceFilePath)
        {
            _sourceFilePath = sourceFilePath;

            lbl = new Label();
            lbl.Location = new Point(12, 12);
            lbl.Size = new Size(360, 40);
            lbl.Text = "Connect the TouchLinc with the USB cable, select its drive and click Upload.";
            cboDrives = new ComboBox();
            cboDrives.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDrives.Location = new Point(12, 58);
            cboDrives.Size = new Size(200, 21);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                cboDrives.Items.Add(drive.Name);
            }
            btnUpload = new Button();
            btnUpload.Location = new Point(218, 57);
            btnUpload.Text = "Upload";
            btnUpload.Click += new EventHandler(btnUpload_Click);
            Button btnCancel = new Button();
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(297, 57);
            btnCancel.Text = "Cancel";
            this.Controls.AddRange(new Control[] { lbl, cboDrives, btnUpload, btnCancel });

            this.CancelButton = btnCancel;
            this.ClientSize = new Size(384, 92);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = device != null ? string.Format("Saving To {0} {1}", device.DisplayName, device.Address.StringAddress()) : "Saving To TouchLinc";
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (cboDrives.SelectedItem == null)
            {
                lbl.Text = "Please select the TouchLinc drive and click Upload.";
                return;
            }
            if (Uploading != null)
            {
                Uploading(this, EventArgs.Empty);
            }
            try
            {
                File.Copy(_sourceFilePath, Path.Combine((string)cboDrives.SelectedItem, Path.GetFileName(_sourceFilePath)), true);
                this.Saved = true;
                lbl.Text = "Configuration saved successfully.";
                btnUpload.Enabled = false;
            }
            catch (Exception ex)
            {
                lbl.Text = "Unable to copy the configuration file: " + ex.Message;
            }
        }
    }
}
