/*
 * Pushes a device's locally stored settings file to the device over the network as a background
 * task, and provides a grid cell that shows a drop-down button hosting an on-level and ramp-rate
 * editor. The task first looks up the device's IP from its address string, then reads the whole
 * file into memory and sends it in one request. Every outcome ends in a progress report and a log
 * line, and failure or cancellation also ends in an exception.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using ZennoNor.Gallalix;
using System.IO;
using ZennoNor.TouchLinc;
namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
    public class TransferTouchLincDbFile : BackgroundTask
    {
		string _touchLincIID = String.Empty;
		string _taskTitle = "Updating TouchLinc settings file";
		/// <summary>
		/// A null device leaves the address empty and keeps the generic title.
		/// </summary>
		public TransferTouchLincDbFile(IGallalixDevice touchLinc, bool silent)
		{
			if(touchLinc != null)
			{
				_touchLincIID = touchLinc.Address.StringAddress();
				_taskTitle = String.Format("Updating {0} {1} {2} settings file", touchLinc.Room, touchLinc.DisplayName, _touchLincIID);
			}
			SilentMode = silent;
		}

		public override string Title
        {
            get
            {
                return _taskTitle;
            }
        }
        protected override void DoWork()
        {
			log.InfoFormat("<<< {0}", _taskTitle);

			string errorMessage = String.Empty;

			if(CheckCancel())
			{
				_status = BackgroundTaskStatus.Canceled;
				errorMessage = "Task has been canceled";
			}
			ReportProgress(0, "Getting TouchLinc IP Address...");
			// A null result means the IP could not be found and the task ends as Failed.
			string ipAddress = TouchLincUpdater.GetTouchLincIP(_touchLincIID);

			if (CheckCancel())
			{
				_status = BackgroundTaskStatus.Canceled;
				errorMessage = "Task has been canceled";
			}
			if (ipAddress != null)
			{
				ReportProgress(50, "Transfering file...");
				string fileName = Common.GetTouchLincDBFilePath(_touchLincIID);
				if (File.Exists(fileName) == true)
				{
					// The buffer is sized from the stream length before the read, so the whole
					// file is sent as a single byte array.
					FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
					byte[] bf = new byte[fs.Length];
					using (fs)
					{
						fs.Read(bf, 0, bf.Length);
					}
					try
					{
						// Any exception from the send marks the task Failed and its message
						// becomes the reported error.
						ClientServer.QuickSend(RequestType.SaveDB, ipAddress, 8221, bf);
						_status = BackgroundTaskStatus.Completed;
					}
					catch (Exception ex)
					{
						_status = BackgroundTaskStatus.Failed;
						errorMessage = ex.Message;
					}
				}
				else
				{
					_status = BackgroundTaskStatus.Failed;
					errorMessage = "File not exists: " + fileName;
				}
			}
			else
			{
				_status = BackgroundTaskStatus.Failed;
				errorMessage = "Cannot locate TouchLinc IP";
			}
			switch (_status)
			{
				case BackgroundTaskStatus.Completed:
					log.InfoFormat(">>> {0} Succeeded", _taskTitle);
					ReportProgress(100, "Succeeded.");
					break;
				case BackgroundTaskStatus.Canceled:
				case BackgroundTaskStatus.Failed:
					log.InfoFormat(">>> {0} FAILED: {1}.", _taskTitle, errorMessage);
					ReportProgress(100, string.Format("FAILED: {0}.", errorMessage));
					// Throwing lets the caller see the failure after the final progress report; a
					// status outside these three cases ends without an exception.
					throw new Exception(errorMessage);
			}
        }

		protected static readonly ZennoNor.Logging.ILog log = ZennoNor.Logging.LogManager.GetLogger("AppLog");

	}
	public class OnLevelRampRateRadEditCell : GridDataCellElement
	{
		public RadDropDownButtonElement _button = new RadDropDownButtonElement();
		public OnLevelRampRateRadEditUserControl _userControl = new OnLevelRampRateRadEditUserControl();
		public OnLevelRampRateRadEditCell(GridViewColumn column,
										  GridRowElement row,
										  string text,
										  object onlevel,
										  object rampRate)
	: base(column, row)
		{
			_button.Text = text;
			// A null on-level defaults to "On" and a null ramp rate to 31 as a byte.
			_userControl.radDropDownList_OnLevel.SelectedValue = onlevel == null ? "On" : onlevel;
			_userControl.radDropDownList_RampRate.SelectedValue = rampRate == null ? (byte)31 : rampRate;
		}
		public OnLevelRampRateRadEditCell(string text,
							  object onlevel, object rampRate)
			: base(null, null)
		{
			_button.Text = text;
			_userControl.radDropDownList_OnLevel.SelectedValue = onlevel == null ? "On" : onlevel;
			_userControl.radDropDownList_RampRate.SelectedValue = rampRate == null ? (byte)31 : rampRate;
		}

		protected override void CreateChildElements()
		{
			// The base elements are created first, and then the button is added as a child of this
			// cell.
			base.CreateChildElements();
			_button.Items.Add(CreateDropDownButton());
			_button.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.Children.Add(_button);
		}
		private RadMenuHostItem CreateDropDownButton()
		{
			// The user control is wrapped in a menu host item so that it opens as the button's
			// drop-down. Its maximum width is set to the control's own width, and the height is
			// left at 0.
			return new RadMenuHostItem(_userControl)
			{
				MaxSize = new System.Drawing.Size(_userControl.Size.Width, 0)
			};
		}
	}
}
