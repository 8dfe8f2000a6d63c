/*
 * Edits a camera device's connection, login, refresh and pan/tilt/zoom command settings, and shows
 * a live preview of the camera's image next to them. When a device is assigned, the text boxes are
 * data-bound to the Camera, and every later property change is pushed on to the preview control.
 * After the LAN or WAN URL is edited, the first preview request that returns invalid content opens
 * a find-camera flow. That flow asks for a camera type, writes the detected image URL and command
 * URLs into the camera, and then re-reads the bindings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using ZennoNor.Gallalix.Devices;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    /// <summary>
    /// Works only when the base class's Device is a Camera; for any other device the handlers below
    /// do nothing.
    /// </summary>
    public class CameraProperties : DevicePropertiesBase
    {
        #region Data

        /// <summary>
        /// Stop delay given to a detected camera type whose commands include a non-empty stop URL.
        /// </summary>
        const int defaultStopDelay = 1000;

        /// <summary>
        /// Armed by an edit to Url or ExternalUrl, and cleared before the find dialog opens, so one
        /// URL edit can open the dialog at most once.
        /// </summary>
        bool findCameraDialogEnabled;

        #endregion // Data

        #region Initialization

        public CameraProperties()
        {
            InitializeComponent();
        }

        #endregion // Initialization

        #region UI Elements
        private IContainer components;
        private System.Windows.Forms.GroupBox settingsGroupBox;
        private System.Windows.Forms.TextBox zoomOutTextBox;
        private System.Windows.Forms.TextBox zoomInTextBox;
        private System.Windows.Forms.TextBox tiltDownTextBox;
        private System.Windows.Forms.TextBox tiltUpTextBox;
        private System.Windows.Forms.TextBox panRightTextBox;
        private System.Windows.Forms.ComboBox refreshRateComboBox;
        private System.Windows.Forms.CheckBox loginRequiredCheckBox;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.Label userNameLabel;
        private System.Windows.Forms.TextBox userNameTextBox;
        private System.Windows.Forms.TextBox urlTextBox;
        private System.Windows.Forms.TextBox externalUrlTextBox;
        /// <summary>
        /// The preview control; its WebRequestFailed event is wired to
        /// webMotionImage_WebRequestFailed in InitializeComponent.
        /// </summary>
        private WebMotionImage webMotionImage;
        private System.Windows.Forms.TextBox panLeftTextBox;
        #endregion // UI Elements

        #region Protected Methods

        protected override void OnDevicePropertyChanged(string propertyName)
        {
            // Only URL edits arm the find-camera flow, but every property change falls through to
            // refresh the login controls and the preview.
            switch (propertyName)
            {
                case "Url":
                case "ExternalUrl":
                    findCameraDialogEnabled = true;
                    break;
            }

            UpdateControls();
        }

        protected override void OnDeviceChanged()
        {
            Camera camera = Device as Camera;
            if (camera != null)
                InitializeControls(camera);
        }

        #endregion // Protected Methods

        #region Private Methods

        void InitializeControls(Camera camera)
        {
            // A camera with either a user name or a password set counts as needing a login.
            loginRequiredCheckBox.Checked = !string.IsNullOrEmpty(camera.UserName) ||
                !string.IsNullOrEmpty(camera.Password);

            BindControls(camera);
            UpdateControls(camera);

            // Disarming here means the preview's first failed request, started on the next line,
            // cannot open the find dialog until the user edits a URL.
            findCameraDialogEnabled = false; // Don't find the camera yet.
            webMotionImage.Start();
        }

        void BindControls(Camera camera)
        {
            // These bindings are the ones that ShowFindCameraDialog re-reads and that the Enter
            // key handlers write through.
            urlTextBox.DataBindings.Add("Text", camera, "Url");
            externalUrlTextBox.DataBindings.Add("Text", camera, "ExternalUrl");
            userNameTextBox.DataBindings.Add("Text", camera, "UserName");
            passwordTextBox.DataBindings.Add("Text", camera, "Password");
            refreshRateComboBox.DataBindings.Add("Text", camera, "Frequency");
            panLeftTextBox.DataBindings.Add("Text", camera, "LeftUrl");
            panRightTextBox.DataBindings.Add("Text", camera, "RightUrl");
            tiltUpTextBox.DataBindings.Add("Text", camera, "UpUrl");
            tiltDownTextBox.DataBindings.Add("Text", camera, "DownUrl");
            zoomInTextBox.DataBindings.Add("Text", camera, "InUrl");
            zoomOutTextBox.DataBindings.Add("Text", camera, "OutUrl");
        }

        void UpdateControls()
        {
            Camera camera = Device as Camera;
            if (camera != null)
                UpdateControls(camera);
        }

        void UpdateControls(Camera camera)
        {
            UpdateLoginControls();
            UpdateWebMotionImageProperties(camera);
        }

        void UpdateLoginControls()
        {
            bool loginRequired = loginRequiredCheckBox.Checked;
            userNameLabel.Enabled = loginRequired;
            userNameTextBox.Enabled = loginRequired;
            passwordLabel.Enabled = loginRequired;
            passwordTextBox.Enabled = loginRequired;
        }

        void UpdateWebMotionImageProperties(Camera camera)
        {
            // The LAN URL is preferred; if it is null or empty, the preview falls back to the WAN
            // URL.
            webMotionImage.Url = !string.IsNullOrEmpty(camera.Url) ? camera.Url : camera.ExternalUrl;
            webMotionImage.UserName = camera.UserName;
            webMotionImage.Password = camera.Password;
            webMotionImage.UpdateInterval = camera.Frequency;
            webMotionImage.PanLeftUrl = camera.LeftUrl;
            webMotionImage.PanRightUrl = camera.RightUrl;
            webMotionImage.TiltUpUrl = camera.UpUrl;
            webMotionImage.TiltDownUrl = camera.DownUrl;
            webMotionImage.ZoomInUrl = camera.InUrl;
            webMotionImage.ZoomOutUrl = camera.OutUrl;
            webMotionImage.StopUrl = camera.StopUrl;
            webMotionImage.UserInfoParam = camera.UserInfoParam;
            webMotionImage.StopDelay = camera.StopDelay;
        }

        /// <summary>
        /// Cancelling Validating keeps the focus in the combo box. For example, "abc" fails the
        /// parse and has its text selected for retyping, "0" fails the range check with its text
        /// left as it is, and "5" passes; both failures show the same warning.
        /// </summary>
        void RefreshRateComboBox_Validating(object sender, CancelEventArgs e)
        {
            int refreshRate = 0;
            if (!int.TryParse(refreshRateComboBox.Text, out refreshRate))
            {
                e.Cancel = true;
                refreshRateComboBox.Select(0, refreshRateComboBox.Text.Length);
            }
            else if (refreshRate < 1)
            {
                e.Cancel = true;
            }

            if (e.Cancel)
            {
                MessageBox.Show(this, "Please specify a whole number greater than zero for the refresh rate.", 
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        void LoginRequiredCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateLoginControls();
            
            // Unchecking wipes the credential boxes, so an unchecked login never keeps stale
            // values on screen.
            if (!loginRequiredCheckBox.Checked)
            {
                userNameTextBox.Text = string.Empty;
                passwordTextBox.Text = string.Empty;
            }
        }

        void ShowFindCameraDialog()
        {
            Camera camera = Device as Camera;
            if (camera == null)
                return;

            // Stays false unless both dialogs are confirmed, so cancelling either dialog ends in
            // the "not found" message.
            bool cameraFound = false;
            // The preview is stopped for the duration of the search and is restarted at the end on
            // every path, found or not.
            webMotionImage.Stop();
            webMotionImage.ShowStatusInfo = false;
            // Clears the model and command settings of any earlier detection, so a failed or
            // cancelled search leaves none behind; Url and the login settings are kept.
            camera.Model = string.Empty;
            camera.LeftUrl = string.Empty;
            camera.RightUrl = string.Empty;
            camera.UpUrl = string.Empty;
            camera.DownUrl = string.Empty;
            camera.InUrl = string.Empty;
            camera.OutUrl = string.Empty;
            camera.StopUrl = string.Empty;
            camera.UserInfoParam = string.Empty;
            camera.StopDelay = 0;

            CameraTypeList cameraTypeList;
            FindCameraDialog findCameraDialog = new FindCameraDialog();
            // The find dialog uses the preview control to probe the host and returns the candidate
            // camera types; the choose dialog then picks one of them.
            if (findCameraDialog.ShowDialog(this.TopLevelControl, webMotionImage, out cameraTypeList))
            {
                CameraType cameraType;
                ChooseCameraDialog chooseCameraDialog = new ChooseCameraDialog();
                if (chooseCameraDialog.ShowDialog(this.TopLevelControl, cameraTypeList, out cameraType))
                {
                    var url = webMotionImage.GetFullPathUrl(
                        cameraType.SelectedImage.GetExpandedPath());
                    cameraFound = true;
                    camera.Url = url;
                    camera.Model = cameraType.ToString();

                    // Command URLs and the user-info parameter are copied only when the chosen
                    // type defines commands; otherwise they stay empty from the reset above.
                    if (cameraType.Commands != null &&
                        cameraType.Commands.Count > 0)
                    {
                        camera.LeftUrl = cameraType.Commands["PanLeft"];
                        camera.RightUrl = cameraType.Commands["PanRight"];
                        camera.UpUrl = cameraType.Commands["TiltUp"];
                        camera.DownUrl = cameraType.Commands["TiltDown"];
                        camera.InUrl = cameraType.Commands["ZoomIn"];
                        camera.OutUrl = cameraType.Commands["ZoomOut"];
                        camera.StopUrl = cameraType.Commands["Stop"];
                        camera.UserInfoParam = cameraType.SelectedImage.UserInfoParam;

                        if (!string.IsNullOrEmpty(camera.StopUrl))
                            camera.StopDelay = defaultStopDelay;
                    }
                }
            }

            webMotionImage.ShowStatusInfo = true;
            // Mono's bindings follow a "<property>Changed" event only, not PropertyChanged, so the
            // boxes read the camera's found settings here (or a box would write its old text back).
            foreach (Control control in settingsGroupBox.Controls)
                foreach (Binding binding in control.DataBindings)
                    binding.ReadValue();

            if (!cameraFound)
            {
                webMotionImage.ShowError("Unable to find camera image.");

                string message = string.Format("Unable to find a camera image at {0}.",
                    webMotionImage.GetHostDisplayName());

                // NotFound and InvalidContent are already described by the message, so the
                // preview's last error text is appended only for other failure statuses.
                if (webMotionImage.LastStatus != WebMotionImageRequestStatus.NotFound &&
                    webMotionImage.LastStatus != WebMotionImageRequestStatus.InvalidContent)
                {
                    message += Environment.NewLine + webMotionImage.LastError;
                }

                MessageBox.Show(this.TopLevelControl, message, "Find Camera",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            webMotionImage.Start();
        }

        /// <summary>
        /// Only an invalid-content failure triggers the flow. The flag is cleared before the dialog
        /// opens, so a failure from the preview restarted inside ShowFindCameraDialog cannot reopen
        /// it.
        /// </summary>
        void webMotionImage_WebRequestFailed(object sender, EventArgs e)
        {
            if (webMotionImage.LastStatus == WebMotionImageRequestStatus.InvalidContent &&
                findCameraDialogEnabled)
            {
                findCameraDialogEnabled = false;
                ShowFindCameraDialog();
            }
        }

        void urlTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the Enter key; marking it handled keeps it out of the box, and
            // WriteValue pushes the typed URL into the camera without waiting for the box to lose
            // focus.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                urlTextBox.DataBindings["Text"].WriteValue();
            }
        }

        void externalUrlTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same Enter handling as for the LAN URL box, here for the WAN URL.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                externalUrlTextBox.DataBindings["Text"].WriteValue();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the designer container when disposing; the base class then disposes the
                // child controls.
                if (components != null) 
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion // Private Methods
        
        #region Generated Code

        /// <summary>
        /// Builds the layout and wires the event handlers: Validating on the refresh combo box,
        /// which offers 1, 10 or 60 as presets, CheckedChanged on the login check box, KeyPress on
        /// both URL boxes, and WebRequestFailed on the preview.
        /// </summary>
        private void InitializeComponent()
        {
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.webMotionImage = new ZennoNor.MeltaLia.DeviceUIElements.WebMotionImage();
            this.zoomOutTextBox = new System.Windows.Forms.TextBox();
            this.zoomInTextBox = new System.Windows.Forms.TextBox();
            this.tiltDownTextBox = new System.Windows.Forms.TextBox();
            this.tiltUpTextBox = new System.Windows.Forms.TextBox();
            this.panRightTextBox = new System.Windows.Forms.TextBox();
            this.panLeftTextBox = new System.Windows.Forms.TextBox();
            this.refreshRateComboBox = new System.Windows.Forms.ComboBox();
            this.loginRequiredCheckBox = new System.Windows.Forms.CheckBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.urlTextBox = new System.Windows.Forms.TextBox();
            this.externalUrlTextBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label refreshRateUnitsLabel;
            System.Windows.Forms.Label zoomOutUrlLabel;
            System.Windows.Forms.Label zoomInUrlLabel;
            System.Windows.Forms.Label panDownURlLabel;
            System.Windows.Forms.Label panUpUrlLabel;
            System.Windows.Forms.Label panRightUrlLabel;
            System.Windows.Forms.Label panLeftUrlLabel;
            System.Windows.Forms.Label urlNoteLabel;
            System.Windows.Forms.Label refreshRateLabel;
            System.Windows.Forms.Label externalUrlLabel;
            System.Windows.Forms.Label urlLabel;
            this.settingsGroupBox.SuspendLayout();
            this.SuspendLayout();
            refreshRateUnitsLabel = new System.Windows.Forms.Label();
            refreshRateUnitsLabel.AutoSize = true;
            refreshRateUnitsLabel.Location = new System.Drawing.Point(435, 162);
            refreshRateUnitsLabel.Name = "refreshRateUnitsLabel";
            refreshRateUnitsLabel.Size = new System.Drawing.Size(47, 13);
            refreshRateUnitsLabel.TabIndex = 62;
            refreshRateUnitsLabel.Text = "seconds";
            zoomOutUrlLabel = new System.Windows.Forms.Label();
            zoomOutUrlLabel.AutoSize = true;
            zoomOutUrlLabel.Location = new System.Drawing.Point(389, 595);
            zoomOutUrlLabel.Name = "zoomOutUrlLabel";
            zoomOutUrlLabel.Size = new System.Drawing.Size(57, 13);
            zoomOutUrlLabel.TabIndex = 61;
            zoomOutUrlLabel.Text = "Zoom Out:";
            zoomOutUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            zoomInUrlLabel = new System.Windows.Forms.Label();
            zoomInUrlLabel.AutoSize = true;
            zoomInUrlLabel.Location = new System.Drawing.Point(397, 569);
            zoomInUrlLabel.Name = "zoomInUrlLabel";
            zoomInUrlLabel.Size = new System.Drawing.Size(49, 13);
            zoomInUrlLabel.TabIndex = 60;
            zoomInUrlLabel.Text = "Zoom In:";
            zoomInUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            panDownURlLabel = new System.Windows.Forms.Label();
            panDownURlLabel.AutoSize = true;
            panDownURlLabel.Location = new System.Drawing.Point(222, 595);
            panDownURlLabel.Name = "panDownURLLabel";
            panDownURlLabel.Size = new System.Drawing.Size(38, 13);
            panDownURlLabel.TabIndex = 59;
            panDownURlLabel.Text = "Down:";
            panDownURlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            panUpUrlLabel = new System.Windows.Forms.Label();
            panUpUrlLabel.AutoSize = true;
            panUpUrlLabel.Location = new System.Drawing.Point(236, 566);
            panUpUrlLabel.Name = "panUpUrlLabel";
            panUpUrlLabel.Size = new System.Drawing.Size(24, 13);
            panUpUrlLabel.TabIndex = 58;
            panUpUrlLabel.Text = "Up:";
            panUpUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            panRightUrlLabel = new System.Windows.Forms.Label();
            panRightUrlLabel.AutoSize = true;
            panRightUrlLabel.Location = new System.Drawing.Point(31, 592);
            panRightUrlLabel.Name = "panRightUrlLabel";
            panRightUrlLabel.Size = new System.Drawing.Size(35, 13);
            panRightUrlLabel.TabIndex = 57;
            panRightUrlLabel.Text = "Right:";
            panRightUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            panLeftUrlLabel = new System.Windows.Forms.Label();
            panLeftUrlLabel.AutoSize = true;
            panLeftUrlLabel.Location = new System.Drawing.Point(38, 566);
            panLeftUrlLabel.Name = "panLeftUrlLabel";
            panLeftUrlLabel.Size = new System.Drawing.Size(28, 13);
            panLeftUrlLabel.TabIndex = 56;
            panLeftUrlLabel.Text = "Left:";
            panLeftUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            urlNoteLabel = new System.Windows.Forms.Label();
            urlNoteLabel.AutoSize = true;
            urlNoteLabel.Location = new System.Drawing.Point(435, 37);
            urlNoteLabel.Name = "urlNoteLabel";
            urlNoteLabel.Size = new System.Drawing.Size(119, 13);
            urlNoteLabel.TabIndex = 42;
            urlNoteLabel.Text = "* required for IP Camera";
            refreshRateLabel = new System.Windows.Forms.Label();
            refreshRateLabel.AutoSize = true;
            refreshRateLabel.Location = new System.Drawing.Point(295, 162);
            refreshRateLabel.Name = "refreshRateLabel";
            refreshRateLabel.Size = new System.Drawing.Size(73, 13);
            refreshRateLabel.TabIndex = 41;
            refreshRateLabel.Text = "Refresh Rate:";
            refreshRateLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            externalUrlLabel = new System.Windows.Forms.Label();
            externalUrlLabel.AutoSize = true;
            externalUrlLabel.Location = new System.Drawing.Point(85, 58);
            externalUrlLabel.Name = "externalUrlLabel";
            externalUrlLabel.Size = new System.Drawing.Size(106, 13);
            externalUrlLabel.TabIndex = 34;
            externalUrlLabel.Text = "Camera URL (WAN):";
            externalUrlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            urlLabel = new System.Windows.Forms.Label();
            urlLabel.AutoSize = true;
            urlLabel.Location = new System.Drawing.Point(90, 34);
            urlLabel.Name = "urlLabel";
            urlLabel.Size = new System.Drawing.Size(101, 13);
            urlLabel.TabIndex = 32;
            urlLabel.Text = "Camera URL (LAN):";
            urlLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // settingsGroupBox
            // 
            this.settingsGroupBox.Controls.Add(this.webMotionImage);
            this.settingsGroupBox.Controls.Add(refreshRateUnitsLabel);
            this.settingsGroupBox.Controls.Add(zoomOutUrlLabel);
            this.settingsGroupBox.Controls.Add(zoomInUrlLabel);
            this.settingsGroupBox.Controls.Add(panDownURlLabel);
            this.settingsGroupBox.Controls.Add(panUpUrlLabel);
            this.settingsGroupBox.Controls.Add(panRightUrlLabel);
            this.settingsGroupBox.Controls.Add(panLeftUrlLabel);
            this.settingsGroupBox.Controls.Add(this.zoomOutTextBox);
            this.settingsGroupBox.Controls.Add(this.zoomInTextBox);
            this.settingsGroupBox.Controls.Add(this.tiltDownTextBox);
            this.settingsGroupBox.Controls.Add(this.tiltUpTextBox);
            this.settingsGroupBox.Controls.Add(this.panRightTextBox);
            this.settingsGroupBox.Controls.Add(this.panLeftTextBox);
            this.settingsGroupBox.Controls.Add(urlNoteLabel);
            this.settingsGroupBox.Controls.Add(refreshRateLabel);
            this.settingsGroupBox.Controls.Add(this.refreshRateComboBox);
            this.settingsGroupBox.Controls.Add(this.loginRequiredCheckBox);
            this.settingsGroupBox.Controls.Add(this.passwordLabel);
            this.settingsGroupBox.Controls.Add(this.passwordTextBox);
            this.settingsGroupBox.Controls.Add(this.userNameLabel);
            this.settingsGroupBox.Controls.Add(this.userNameTextBox);
            this.settingsGroupBox.Controls.Add(externalUrlLabel);
            this.settingsGroupBox.Controls.Add(this.urlTextBox);
            this.settingsGroupBox.Controls.Add(urlLabel);
            this.settingsGroupBox.Controls.Add(this.externalUrlTextBox);
            this.settingsGroupBox.Location = new System.Drawing.Point(3, 3);
            this.settingsGroupBox.Name = "settingsGroupBox";
            this.settingsGroupBox.Size = new System.Drawing.Size(564, 629);
            this.settingsGroupBox.TabIndex = 0;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = "Settings";
            // 
            // webMotionImage
            // 
            this.webMotionImage.FrameColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.webMotionImage.Location = new System.Drawing.Point(55, 197);
            this.webMotionImage.Name = "webMotionImage";
            this.webMotionImage.PanLeftUrl = null;
            this.webMotionImage.PanRightUrl = null;
            this.webMotionImage.Password = "";
            this.webMotionImage.Size = new System.Drawing.Size(427, 341);
            this.webMotionImage.StopDelay = 0;
            this.webMotionImage.StopUrl = null;
            this.webMotionImage.TabIndex = 43;
            this.webMotionImage.TabStop = false;
            this.webMotionImage.TiltDownUrl = null;
            this.webMotionImage.TiltUpUrl = null;
            this.webMotionImage.UpdateInterval = 1000;
            this.webMotionImage.Url = null;
            this.webMotionImage.UserInfoParam = null;
            this.webMotionImage.UserName = "";
            this.webMotionImage.ZoomInUrl = null;
            this.webMotionImage.ZoomOutUrl = null;
            this.webMotionImage.WebRequestFailed += new System.EventHandler(this.webMotionImage_WebRequestFailed);
            // 
            // zoomOutTextBox
            // 
            this.zoomOutTextBox.Location = new System.Drawing.Point(454, 592);
            this.zoomOutTextBox.Name = "zoomOutTextBox";
            this.zoomOutTextBox.Size = new System.Drawing.Size(100, 20);
            this.zoomOutTextBox.TabIndex = 11;
            // 
            // zoomInTextBox
            // 
            this.zoomInTextBox.Location = new System.Drawing.Point(454, 566);
            this.zoomInTextBox.Name = "zoomInTextBox";
            this.zoomInTextBox.Size = new System.Drawing.Size(100, 20);
            this.zoomInTextBox.TabIndex = 10;
            // 
            // tiltDownTextBox
            // 
            this.tiltDownTextBox.Location = new System.Drawing.Point(268, 592);
            this.tiltDownTextBox.Name = "tiltDownTextBox";
            this.tiltDownTextBox.Size = new System.Drawing.Size(100, 20);
            this.tiltDownTextBox.TabIndex = 9;
            // 
            // tiltUpTextBox
            // 
            this.tiltUpTextBox.Location = new System.Drawing.Point(268, 563);
            this.tiltUpTextBox.Name = "tiltUpTextBox";
            this.tiltUpTextBox.Size = new System.Drawing.Size(100, 20);
            this.tiltUpTextBox.TabIndex = 8;
            // 
            // panRightTextBox
            // 
            this.panRightTextBox.Location = new System.Drawing.Point(74, 589);
            this.panRightTextBox.Name = "panRightTextBox";
            this.panRightTextBox.Size = new System.Drawing.Size(100, 20);
            this.panRightTextBox.TabIndex = 7;
            // 
            // panLeftTextBox
            // 
            this.panLeftTextBox.Location = new System.Drawing.Point(74, 563);
            this.panLeftTextBox.Name = "panLeftTextBox";
            this.panLeftTextBox.Size = new System.Drawing.Size(100, 20);
            this.panLeftTextBox.TabIndex = 6;
            // 
            // refreshRateComboBox
            // 
            this.refreshRateComboBox.FormattingEnabled = true;
            this.refreshRateComboBox.Items.AddRange(new object[] {
            "1",
            "10",
            "60"});
            this.refreshRateComboBox.Location = new System.Drawing.Point(374, 159);
            this.refreshRateComboBox.Name = "refreshRateComboBox";
            this.refreshRateComboBox.Size = new System.Drawing.Size(55, 21);
            this.refreshRateComboBox.TabIndex = 5;
            this.refreshRateComboBox.Text = "10";
            this.refreshRateComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.RefreshRateComboBox_Validating);
            // 
            // loginRequiredCheckBox
            // 
            this.loginRequiredCheckBox.AutoSize = true;
            this.loginRequiredCheckBox.Location = new System.Drawing.Point(199, 84);
            this.loginRequiredCheckBox.Name = "loginRequiredCheckBox";
            this.loginRequiredCheckBox.Size = new System.Drawing.Size(98, 17);
            this.loginRequiredCheckBox.TabIndex = 2;
            this.loginRequiredCheckBox.Text = "Login Required";
            this.loginRequiredCheckBox.UseVisualStyleBackColor = true;
            this.loginRequiredCheckBox.CheckedChanged += new System.EventHandler(this.LoginRequiredCheckBox_CheckedChanged);
            // 
            // passwordLabel
            // 
            this.passwordLabel.AutoSize = true;
            this.passwordLabel.Location = new System.Drawing.Point(135, 140);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(56, 13);
            this.passwordLabel.TabIndex = 38;
            this.passwordLabel.Text = "Password:";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(197, 133);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(232, 20);
            this.passwordTextBox.TabIndex = 4;
            // 
            // userNameLabel
            // 
            this.userNameLabel.AutoSize = true;
            this.userNameLabel.Location = new System.Drawing.Point(128, 114);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.Size = new System.Drawing.Size(63, 13);
            this.userNameLabel.TabIndex = 36;
            this.userNameLabel.Text = "User Name:";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // userNameTextBox
            // 
            this.userNameTextBox.Location = new System.Drawing.Point(197, 107);
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.Size = new System.Drawing.Size(232, 20);
            this.userNameTextBox.TabIndex = 3;
            // 
            // urlTextBox
            // 
            this.urlTextBox.Location = new System.Drawing.Point(197, 34);
            this.urlTextBox.Name = "urlTextBox";
            this.urlTextBox.Size = new System.Drawing.Size(232, 20);
            this.urlTextBox.TabIndex = 0;
            this.urlTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.urlTextBox_KeyPress);
            // 
            // externalUrlTextBox
            // 
            this.externalUrlTextBox.Location = new System.Drawing.Point(197, 58);
            this.externalUrlTextBox.Name = "externalUrlTextBox";
            this.externalUrlTextBox.Size = new System.Drawing.Size(232, 20);
            this.externalUrlTextBox.TabIndex = 1;
            this.externalUrlTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.externalUrlTextBox_KeyPress);
            // 
            // CameraProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsGroupBox);
            this.Name = "CameraProperties";
            this.Size = new System.Drawing.Size(570, 635);
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion // Generated Code
    }
}
