/*
 * Dialog that saves a TouchLinc configuration file over Wi-Fi. On load a background thread looks
 * up the device's IP from its Insteon address, reads the upload file and sends it with
 * ClientServer.QuickSend, retrying the sequence on failure. The worker touches controls only
 * through helpers that marshal onto the UI thread with BeginInvoke. On failure it shows an error
 * icon and offers Retry, which starts a new worker, and a USB-cable button.
 */
using System;
using System.Management;
using System.IO;
using System.Windows.Forms;

using ZennoNor.Logging;
using ZennoNor.Gallalix;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.DeviceUIElements.TouchLinc;
using System.Threading;
using System.ServiceProcess;


namespace ZennoNor.TouchLinc
{
	public partial class UploadFormWifi : Form
	{
		private static readonly ILog log = LogManager.GetLogger("AppLog");
		public bool Saved { get; private set; }
		public event EventHandler Uploading;
		public event EventHandler OnComplete;

		private string _sourceFilePath;
		private string _touchLincInsteonAddress;
		/// <summary>
		/// The worker is static, so every instance shares it, and Load aborts any worker still held
		/// here before starting a new one.
		/// </summary>
		private static System.Threading.Thread _worker;
		private IGallalixDevice _stickapter;

		public UploadFormWifi(IGallalixDevice stickapter)
		{
			InitializeComponent();

			// With a null device no address or file path is set, and the title keeps its designer
			// text.
			if (stickapter != null)
			{
				_stickapter = stickapter;
				_touchLincInsteonAddress = stickapter.Address.StringAddress();
				_sourceFilePath = ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.Common.GetUploadFilePath(_touchLincInsteonAddress);
				this.Text = string.Format("Saving To {0} {1}", _stickapter.DisplayName, _touchLincInsteonAddress);
			}
		}

		private void DeployForm_Load(object sender, EventArgs e)
		{
			this.Saved = false;
			if (_worker != null)
				_worker.Abort();

			_worker = new Thread(new ParameterizedThreadStart(Start));
			// The argument is the retry count. With 5, Start runs at most six times, and each
			// failed lookup or send uses one attempt.
			_worker.Start(5);
		}

		private void Start(object retry)
		{
			FillProgressBar(0);
			UpdateLabel(string.Format("Getting TouchLinc IP - {0} attempt(s) remaining...", retry));
			var tlIp = TouchLincUpdater.GetTouchLincIP(_touchLincInsteonAddress);

			// Each retry recurses on the worker thread with one fewer attempt. When the count
			// reaches 0, a null IP falls through to the failure message.
			if (tlIp == null && Convert.ToByte(retry) > 0)
			{
				Start((Convert.ToByte(retry) - 1));
				return;
			}

			FillProgressBar(15);

			Boolean isConnectedOverWifi = (tlIp != null);

			if (isConnectedOverWifi)
			{
				// Uploading and OnComplete are raised on the worker thread, not the UI thread.
				if (Uploading != null)
					Uploading.Invoke(this, EventArgs.Empty);

				if (File.Exists(_sourceFilePath))
				{
					FillProgressBar(25);
					FileStream fStream = new FileStream(_sourceFilePath, FileMode.Open, FileAccess.Read);

					UpdateLabel("Reading configuration file...");
					byte[] configData = new byte[fStream.Length];

					using (fStream)
					{
						fStream.Read(configData, 0, configData.Length);
					}

					FillProgressBar(50);
					UpdateLabel(string.Format("Sending file over WI-FI to {0}...", tlIp));

					try
					{
						// Any exception from the send, while attempts remain, restarts the whole
						// sequence, including a new IP lookup.
						ClientServer.QuickSend(RequestType.SaveConfig, tlIp, 8221, configData);
					}
					catch
					{
						if (Convert.ToByte(retry) > 0)
						{
							Start((Convert.ToByte(retry) - 1));
							return;
						}
						UpdateLabel(string.Format("Please enable WI-FI on your TouchLinc - IP({0})\nand ensure that it is on the same network as this computer.", tlIp));
						LoadIconsStatus(false);
						return;
					}

					UpdateLabel(string.Format("Configuration saved successfully.\nPlease allow {0} some time to update all devices.", "HouseLinc"));
					// Saved becomes true only after the send returns without an exception.
					this.Saved = true;

					if (OnComplete != null)
						OnComplete.Invoke(this, EventArgs.Empty);

					FillProgressBar(100);
					LoadIconsStatus(true);

					// The button text is changed through BeginInvoke because this line runs on the
					// worker thread.
					this.BeginInvoke(new ThreadStart(() => btnCancel.Text = "OK"));
				}
				else
				{
					UpdateLabel("Source File Missing");
					LoadIconsStatus(false);
				}
			}
			else
			{
				UpdateLabel("Cannot locate TouchLinc via Insteon.\nMake sure TouchLinc App is running with the usb stick plugged in.");
				LoadIconsStatus(false);
			}
		}

		private void ShowCableUploadForm()
		{
			if (_stickapter != null)
			{
				// The cable form gets the same upload path. Its Uploading event is forwarded as
				// this form's Uploading, so subscribers see uploads by either route.
				var upForm = new UploadForm(_stickapter, ZennoNor.MeltaLia.DeviceUIElements.TouchLinc.Common.GetUploadFilePath(_touchLincInsteonAddress));
				upForm.Uploading += (param0, param1) =>
				{
					if (Uploading != null)
						Uploading.Invoke(this, EventArgs.Empty);
				};

				// This form is closed, marshalled if needed, before the cable form is shown
				// modally to the same owner.
				CloseForm();
				upForm.ShowDialog(this.Owner);
			}
		}

		private void CloseForm()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThreadStart(CloseForm));
				return;
			}
			Close();
		}

		public void LoadIconsStatus(object success)
		{
			if (this.InvokeRequired)
			{
				// Each UI helper takes an object so it fits WaitCallback and can be posted again
				// to the UI thread with the same argument.
				this.BeginInvoke(new System.Threading.WaitCallback(LoadIconsStatus), new object[] { success });
				return;
			}

			System.Drawing.Bitmap bmp = success.Equals(true) ?
			ZennoNor.MeltaLia.Properties.Resources.Symbol_Check_32x32_32 :
			ZennoNor.MeltaLia.Properties.Resources.Symbol_Delete_32x32_32;

			pictureBox1.Image = bmp;
			// On failure, progress resets to 0 and Retry is shown and re-enabled, together with
			// the cable button.
			if (success.Equals(false))
			{
				FillProgressBar(0);
				btnRetry.Visible = btnRetry.Enabled = btnOpenCableForm.Visible = true;
			}
		}

		private void UpdateLabel(object text)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new System.Threading.WaitCallback(UpdateLabel), new object[] { text });
				return;
			}
			lbl.Text = text.ToString();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			_worker.Abort();
			Close();
		}

		private void FillProgressBar(object value)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new System.Threading.WaitCallback(FillProgressBar), new object[] { value });
				return;
			}

			progressBar1.Minimum = 0;
			progressBar1.Maximum = 100;
			// The range is set to 0–100 on every call, so the percentages Start passes (0, 15, 25,
			// 50, 100) fit.
			progressBar1.Value = Convert.ToInt32(value);

		}

		private void UploadFormWifi_FormClosing(object sender, FormClosingEventArgs e)
		{
			_worker.Abort();
		}

		private void btnOpenCableForm_Click(object sender, EventArgs e)
		{
			if (_worker != null)
				_worker.Abort();
			Close();
		}

		private void btnRetry_Click(object sender, EventArgs e)
		{
			_worker = new Thread(new ParameterizedThreadStart(Start));
			_worker.Start(5);
			// Retry stays disabled until the new attempt fails and LoadIconsStatus enables it
			// again.
			btnRetry.Enabled = false;
		}
	}
}
