using System.Drawing;
using System.Windows.Forms;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Lets the user pick the camera model among those FindCameraDialog found, or the generic
    /// camera made from the first of them.
    /// </summary>
    internal class ChooseCameraDialog : Form
    {
        private ListBox _lstCameras;

        public ChooseCameraDialog()
        {
            _lstCameras = new ListBox();
            _lstCameras.Location = new Point(12, 12);
            _lstCameras.Size = new Size(300, 121);
            Button btnOK = new Button();
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(156, 140);
            btnOK.Text = "OK";
            Button btnCancel = new Button();
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(237, 140);
            btnCancel.Text = "Cancel";
            this.Controls.AddRange(new Control[] { _lstCameras, btnOK, btnCancel });

            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(324, 174);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Choose Camera Model";
        }

        /// <summary>
        /// On OK the chosen model comes back with its SelectedImage set to an active image, the
        /// default resolution when that one is active.
        /// </summary>
        public bool ShowDialog(IWin32Window owner, CameraTypeList cameraTypeList, out CameraType cameraType)
        {
            cameraType = null;
            foreach (CameraType type in cameraTypeList)
            {
                if (type.Active)
                    _lstCameras.Items.Add(type);
            }
            CameraType generic = cameraTypeList.GetGenericCamera();
            if (generic != null)
                _lstCameras.Items.Add(generic);
            if (_lstCameras.Items.Count > 0)
                _lstCameras.SelectedIndex = 0;

            if (ShowDialog(owner) != DialogResult.OK || _lstCameras.SelectedItem == null)
                return false;

            cameraType = (CameraType)_lstCameras.SelectedItem;
            foreach (ImagePath image in cameraType.Images)
            {
                if (image.Active && (cameraType.SelectedImage == null || (image.Default && !cameraType.SelectedImage.Default)))
                    cameraType.SelectedImage = image;
            }
            return true;
        }
    }
}
