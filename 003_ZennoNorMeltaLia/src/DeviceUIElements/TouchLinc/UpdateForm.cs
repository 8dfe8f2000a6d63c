/*
 * Copies a downloaded TouchLinc package onto the tablet's storage drive and shows progress in the
 * form. On load it looks for a disk whose model and signature match values read from the settings
 * file. If there is none, it waits for a WMI USB event, searches again, and if the disk is still
 * missing lets the user pick a drive by hand. Once a drive root is known, StartSetup downloads the
 * update to a temp zip, removes any older install from the drive, extracts the zip there and marks
 * the form complete. Worker-thread steps reach the controls only through Invoke or BeginInvoke,
 * and the download loop polls the cancel flag set by the Cancel button.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;
using ZennoNor.TouchLinc;

namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
	/// <summary>
	/// Provides instructions and updates the status of a deploy operation for TouchLinc.
	/// </summary>
	public partial class UpdateForm : Form
	{
		/// <summary>
		/// Fixed temp location, overwritten on each run by FileMode.Create and deleted after a
		/// successful extract.
		/// </summary>
		private static readonly string Filepath = Path.GetTempPath() + "TouchLinc.zip";
		private delegate void _delegate(object obj);

		/// <summary>
		/// Defaults used by FindDriveLetter when the settings file has no touchlinc element or
		/// lacks the child node; being static, a value read by one form also stays for later forms.
		/// </summary>
		private static string _drivemodel = "Telechip MassStorage";
		private static string _drivesignature = "1";

		/// <summary>
		/// Drive root ending in a backslash, such as E:\, so Uninstall and UnzipFile can append
		/// names to it directly.
		/// </summary>
		private string _driveName;
		private ManagementEventWatcher _watcher;
		private bool _downloadCanceling;
		/// <summary>
		/// Set by Uninstall when a TouchLinc folder already exists; OnComplete uses it to choose
		/// the final message.
		/// </summary>
		private bool _isUpgrade;
		private IGallalixDevice _device;
		private TouchLincUpdater _updater;

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateForm"/> class.
		/// </summary>
		/// <param name="updater">TouchLincUpdater object</param>
		/// <param name="device">Device object</param>
		public UpdateForm( TouchLincUpdater updater, IGallalixDevice device )
		{
			InitializeComponent();
			_device = device;
			_updater = updater;

			// Initialize _drivemodel and driveSignature from file
			InitializeDriveInfo();
		}

		/// <summary>
		/// Reloads the settings file each time a form is built and reads only the first touchlinc
		/// element.
		/// </summary>
		private void InitializeDriveInfo()
		{
			var doc = new XmlDocument();
			doc.Load( SLSettings.CurrentFileName );
			XmlNodeList elemList = doc.GetElementsByTagName( "touchlinc" );

			// No touchlinc element, so the current model and signature stay as they are.
			if( elemList.Count <= 0 )
				return;

			// Get drive model
			XmlNode node = elemList[0].SelectSingleNode( "driveModel" );

			if( node != null )
				_drivemodel = node.InnerText;

			// Get drive signature
			node = elemList[0].SelectSingleNode( "driveSignature" );

			if( node != null )
				_drivesignature = node.InnerText;
		}

		/// <summary>
		/// Handle form load event.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event parameters</param>
		private void DeployFormLoad( object sender, EventArgs e )
		{
			// Searching before any watcher is set up lets a tablet that is already connected start
			// at once.
			_driveName = FindDriveLetter();
			if( _driveName == null )
			{
				// Add USB device handle
				AddUSBHandler();
			}
			else
			{
				lbl.Text = "TouchLinc found. Copying file...";
				// Runs the download on a pool thread so the UI thread stays free to handle the
				// BeginInvoke updates.
				ThreadPool.QueueUserWorkItem( param0 => StartSetup() );
			}
		}

		private void AddUSBHandler()
		{
			// WMI checks for new USB controller devices every 2 seconds, so detection can lag
			// insertion by up to that long.
			var scope = new ManagementScope( "root\\CIMV2" ) { Options = { EnablePrivileges = true } };

			try
			{
				// This query is used to detect that USB device is connected
				var q = new WqlEventQuery
				{
					EventClassName = "__InstanceCreationEvent",
					WithinInterval = new TimeSpan( 0, 0, 2 ),
					Condition = @"TargetInstance ISA 'Win32_USBControllerdevice'"
				};

				// Initialize an event watcher
				_watcher = new ManagementEventWatcher( scope, q );

				// Attach an event handler when volume is inserted and start listening for the event
				_watcher.EventArrived += USBInserted;
				// From here on, USBInserted is raised on a WMI thread rather than the UI thread.
				_watcher.Start();

				// Stop listening when the form is closed by any means
				FormClosed += ( s, args ) =>
				{
					_watcher.EventArrived -= USBInserted;
					_watcher.Stop();
					_watcher.Dispose();
				};
			}
			catch
			{
				// If building the scope or query threw, no watcher exists and the form stays as it
				// was; otherwise the started watcher is stopped and the user is told.
				if( _watcher == null )
					return;

				_watcher.Stop();
				lbl.Text = "An error occured while waiting.";
			}
		}

		/// <summary>
		/// Triggered when an USB device is inserted.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event parameters</param>
		private void USBInserted( object sender, EventArrivedEventArgs e )
		{
			// Stop listening for USB event
			_watcher.Stop();
			// Watching is one-shot: the first USB arrival ends it, whether or not that device is
			// the TouchLinc.
			_watcher.Dispose();

			_driveName = FindDriveLetter();
			if( _driveName == null )
			{
				// Invoke waits for the UI thread, because this handler runs on a WMI thread and
				// OnDriveNotFound changes controls.
				Invoke( new _delegate( OnDriveNotFound ), new object[] { "Please select the TouchLinc drive and click Upload." } );
			}
			else
			{
				// Here StartSetup runs directly on the event thread instead of being queued.
				StartSetup();
			}
		}

		private void OnDriveNotFound( object labelText )
		{
			lbl.Text = labelText.ToString();
			cboDrives.Visible = btnDeploy.Visible = true;

			// Add more drive into combo-box
			DriveInfo[] drives = DriveInfo.GetDrives();
			foreach( DriveInfo d in drives )
			{
				try
				{
					// Reading VolumeLabel throws for a drive that is not ready, and the empty
					// catch leaves such drives out of the list.
					cboDrives.Items.Add( d.Name + d.VolumeLabel );
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Get drive name of USB device
		/// </summary>
		/// <returns>Drive letter</returns>
		private string FindDriveLetter()
		{
			// Walks each matching disk to its partitions and then to their logical disks,
			// returning the first name found with a backslash added (F: becomes F:\); it returns
			// null if no disk matches or a matching disk has no lettered volume.
			var managementClass = new ManagementClass( "Win32_Diskdrive" );

			ManagementObjectCollection objCollection = managementClass.GetInstances();
			foreach( ManagementObject objMo in objCollection )
			{
				// A disk must match both Model and Signature, each compared as text.
				if( objMo["Model"].ToString() != _drivemodel || objMo["Signature"].ToString() != _drivesignature )
					continue;

				foreach( ManagementObject objMo1 in objMo.GetRelated( "Win32_DiskPartition" ) )
				{
					foreach( ManagementBaseObject objMo2 in objMo1.GetRelated( "Win32_LogicalDisk" ) )
						return string.Format( "{0}\\", objMo2["Name"] );
				}
			}

			return null;
		}

		private void LoadIconsStatus( bool success )
		{
			// These relative paths resolve against the working directory; if the file is missing,
			// the picture is left unchanged.
			string link = success ? "TouchLinc/Symbol-Check_32x32-32.png" : "TouchLinc/Symbol-Delete_32x32-32.png";

			if( !File.Exists( link ) )
				return;

			Image img = Image.FromFile( link );
			pictureBox1.Image = img;
		}

		/// <summary>
		/// Update label status from working thread.
		/// </summary>
		/// <param name="text">New text</param>
		private void UpdateLabel( object text )
		{
			// Posts itself to the UI thread without waiting, so the worker keeps going.
			if( InvokeRequired )
			{
				BeginInvoke( new _delegate( UpdateLabel ), new[] { text } );
			}
			else
			{
				lbl.Text = text.ToString();
			}
		}

		/// <summary>
		/// Handle event when user clicks Cancel or "Close" button.
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event parameters</param>
		private void BtnCancelClick( object sender, EventArgs e )
		{
			// Stop listening for USB event
			if( _watcher != null )
			{
				_watcher.Stop();
				_watcher.Dispose();
			}

			// StartSetup checks this only inside its download loop, so setting it after the
			// download has finished does not stop the uninstall or the extract.
			_downloadCanceling = true;

			// Close the form
			Close();
		}

		/// <summary>
		/// Handler event when user click "Upload" button.
		/// (Only for user to choose manually)
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event parameters</param>
		private void BtnCopyClick( object sender, EventArgs e )
		{
			// Takes the text before the first colon, so an item such as E:\Label becomes E:\.
			_driveName = cboDrives.Text.Split( ':' )[0] + ":\\";
			ThreadPool.QueueUserWorkItem( param0 => StartSetup() );
		}

		/// <summary>
		/// Handle event when user presses a key in the drive box
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event parameters</param>
		private void CboDrivesKeyDown( object sender, KeyEventArgs e )
		{
			// Ignore typed keys
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// Start downloading the update file and install it
		/// </summary>
		private void StartSetup()
		{
			// Declared outside the try so that finally can close it on every exit path.
			FileStream fs = null;
			try
			{
				UpdateLabel( "Downloading file, please wait..." );

				// Send request to GET the update file from server
				WebRequest req = WebRequest.Create( _updater.NewUpdateFileLocation );
				WebResponse response = req.GetResponse();
				using( Stream stream = response.GetResponseStream() )
				{
					// Create/modify the update file on this computer
					fs = new FileStream( Filepath, FileMode.Create );

					byte[] buffer = new byte[1024];
					int np, i = 0;
					// ContentLength is -1 when the server sends no length, and progress then stays
					// at 0.
					long fileSizeLimit = response.ContentLength;

					// Write (from server) the update file content to this computer again
					do
					{
						// Read at a time 1024 byte
						np = stream.Read( buffer, 0, 1024 );

						// Accumulate byte sequence
						i += np;

						// Write those bytes to local file
						fs.Write( buffer, 0, np );

						// Flush binary file
						fs.Flush();

						// Notify download progress
						var value = 0;
						// For example, 512000 of 1024000 bytes gives 50. The last read returns 0
						// bytes, which still writes nothing and reports the final percentage
						// before the loop ends.
						if( fileSizeLimit > 0 )
							value = (int)( ( i * 1.0 / fileSizeLimit ) * 100.0 );

						NotifyDownloadProgress( value, null );

						// Cancelling leaves a partial temp file and skips the uninstall and
						// extract.
						if( _downloadCanceling )
						{
							fs.Close();
							stream.Close();
							return;
						}
					}
					while( np > 0 );

					fs.Close();
				}
			}
			catch
			{
				// Any failure in the request, read or write is reported as a connection problem,
				// and setup stops.
				UpdateLabel( "Please verify that you have internet connection." );
				return;
			}
			finally
			{
				if( fs != null )
				{
					// Close current FileStream
					fs.Close();
				}
			}

			UpdateLabel( "File downloaded." );

			// Remove old version
			Uninstall();

			// Uninstall has already run, so ExtractToDirectory, which throws when a target file
			// exists, does not meet files from the old version.
			UpdateLabel( "Copying files, please wait..." );
			try
			{
				UnzipFile();
			}
			catch
			{
				UpdateLabel( "An error occured while copying files." );
				return;
			}

			// Working is complete, notify it done
			OnComplete( null, null );

			// Try deleting temp file
			if( File.Exists( Filepath ) )
				File.Delete( Filepath );
		}

		/// <summary>
		/// Unpacks the downloaded app onto the drive.
		/// </summary>
		private void UnzipFile()
		{
			// Entries keep their folder paths under the drive root.
			ZipFile.ExtractToDirectory( Filepath, _driveName );
		}

		private void Uninstall()
		{
			var path = _driveName + "TouchLinc";
			var fileLink = _driveName + "TouchLincSetup.lnk";
			var fileExe = _driveName + "TouchLincSetup.exe";

			try
			{
				// Remove TouchLinc folder
				if( Directory.Exists( path ) )
				{
					// Files directly in the folder are deleted first, then the recursive delete
					// removes what remains. Errors are swallowed, so extraction proceeds even
					// after a partial removal.
					_isUpgrade = true;
					UpdateLabel( "Uninstalling..." );

					// Delete all files in the folder first
					string[] filenames = Directory.GetFiles( path );
					foreach( string filename in filenames )
					{
						File.Delete( filename );
					}

					// Delete the folder itself
					Directory.Delete( path, true );
				}

				// Remove TouchLincSetup.lnk
				if( File.Exists( fileLink ) )
					File.Delete( fileLink );

				// Remove TouchLincSetup.exe
				if( File.Exists( fileExe ) )
					File.Delete( fileExe );
			}
			catch( Exception )
			{
			}
		}

		/// <summary>
		/// Notifies any listeners that file deploy is complete.
		/// </summary>
		/// <param name="obj">obj</param>
		/// <param name="args">args</param>
		private void OnComplete( object obj, EventArgs args )
		{
			// Re-enters on the UI thread with BeginInvoke and returns at once.
			if( InvokeRequired )
			{
				BeginInvoke( new EventHandler( OnComplete ), new object[] { null, null } );
				return;
			}

			UpdateLabel( _isUpgrade ? "Setup complete.\nPlease restart the TouchLinc Tablet in the settings screen." : "Setup complete.\nOn the TouchLinc Tablet screen,\nopen the My Computer icon.\nThen open the NAND folder and double-click on TouchLincSetup" );

			// Change text on Cancel button to "OK"
			btnCancel.Text = "OK";
			LoadIconsStatus( true );

			// Only a PLM03 device gets its stored version set to the new one.
			if( !( _device is PLM03 ) )
				return;

			PLM03 plm03 = _device as PLM03;
			plm03._version = _updater.NewVersion;
		}

		private void NotifyDownloadProgress( object value, EventArgs args )
		{
			if( InvokeRequired )
			{
				BeginInvoke( new EventHandler( NotifyDownloadProgress ), new[] { value, null } );
				return;
			}

			// Setting the Minimum property of the Progress bar to 0 and Maximum property to 100.
			progressBar1.Minimum = 0;
			// The bounds are set again on every call, and StartSetup only passes values from 0 to
			// 100.
			progressBar1.Maximum = 100;

			// Take the value of the Trackbar in the Progress bar
			progressBar1.Value = Convert.ToInt32( value );

			// Displaying the value
			lblPercentage.Text = value + "%";
		}
	}
}
