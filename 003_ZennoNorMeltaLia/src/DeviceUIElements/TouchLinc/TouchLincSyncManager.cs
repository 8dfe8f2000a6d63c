using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Logging;
using ZennoNor.TouchLinc;


namespace ZennoNor.MeltaLia.DeviceUIElements.TouchLinc
{
	/// <summary>
	/// This is the Sync Manager for TouchLinc - the application-specific contact point between UI and Insteon code.
	/// </summary>
	public class TouchLincSyncManager
	{
		#region Private data members

		private static readonly ILog Log = LogManager.GetLogger( "AppLog" );

		private readonly IGallalixDevice _touchLincDevice;
		private bool _savedFromUsbDelegate;

		private TouchLincConfig _config;
		private TouchLincLinks _links;

		#endregion Private data members

		#region Constructors

		/// <summary>
		/// TouchLinc Sync Manager constructor.
		/// </summary>
		/// <param name="touchLincDevice">The TouchLinc device where we want to make all the changes.</param>
		public TouchLincSyncManager( IGallalixDevice touchLincDevice )
		{
			// Every other member uses the device address, so a null device is rejected here.
			if ( touchLincDevice == null )
			{
				throw new ArgumentNullException();
			}

			_touchLincDevice = touchLincDevice;
		}

		#endregion Constructors

		#region Public methods

		/// <summary>
		/// Uploads any changes here to the associated TouchLinc hardware.
		/// </summary>
		public bool Synchronize( IWin32Window owner )
		{
			return this.Synchronize( owner, null );
		}

		/// <summary>
		/// Uploads any changes here to the associated TouchLinc hardware.
		/// Also saves room names to the Linc.
		/// </summary>
		public bool Synchronize( IWin32Window owner, MethodInvoker saveRooms )
		{
			// If a USB Linc is connected, then show the Sync page for USB...
			var letter = Common.FindDriveLetter();
			// A USB drive letter takes precedence; WiFi is used only when no drive is found.
			if ( letter != null )
			{
				return this.ShowUploadUsb( owner, saveRooms );
			}
			else
				// ...otherwise, just show the Sync page for WiFi.
			{
				return this.ShowUploadWifi( owner, saveRooms );
			}
		}

		public IGallalixDevice TouchLincDevice { get { return _touchLincDevice; } }

		#endregion Public methods

		#region Private methods

		private static IEnumerable< IGallalixDevice > GetTouchLincDevices()
		{
			var devices = new List< IGallalixDevice >();
			foreach ( var device in GallalixCore.IGallalixCore.ActiveDevices.Values )
			{
				var type = device.GetType();

				// Matches TouchLinc01 and any type derived from it, so subclassed controller
				// models are included.
				if ( ( type == typeof( TouchLinc01 ) ) || ( type.IsSubclassOf( typeof( TouchLinc01 ) ) ) )
				{
					devices.Add( device );
				}
			}

			return devices.ToArray();
		}

		private static TouchLincSyncManager[] GetTouchLincSyncManagers()
		{
			var managers = new List< TouchLincSyncManager >();
			foreach ( var device in TouchLincSyncManager.GetTouchLincDevices() )
			{
				managers.Add( new TouchLincSyncManager( device ) );
			}

			return managers.ToArray();
		}

		public TouchLincConfig GetConfig()
		{
			if ( _config == null )
			{
				var gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
				var gatewayDevice = ( gateway != null )? gateway.GetGatewayDevice() : null;
				// With no current gateway, the config is built with a null gateway device.
				_config = new TouchLincConfig( Common.GetSettingsFilePath( _touchLincDevice.Address.Address ), _touchLincDevice, gatewayDevice );
			}

			return _config;
		}

		public TouchLincLinks GetLinks()
		{
			// The settings config must exist before the links are built, because they are given
			// _config.
			if ( _config == null )
			{
				this.GetConfig();
			}

			if ( _links == null )
			{
				var gateway = GallalixCore.IGallalixCore.GetCurrentGateway();
				var gatewayDevice = ( gateway != null )? gateway.GetGatewayDevice() : null;
				// Links are built from the upload file, read separately from the settings file
				// held in _config, and both configs are passed in.
				var config = new TouchLincConfig( Common.GetUploadFilePath( _touchLincDevice.Address.Address ), _touchLincDevice, gatewayDevice );
				_links = new TouchLincLinks( _touchLincDevice, config, _config );
			}

			return _links;
		}

		private bool ShowUploadWifi( IWin32Window owner, MethodInvoker saveRooms )
		{
			var upForm = new UploadFormWifi( _touchLincDevice );

			try
			{
				upForm.Uploading += ( sender, e ) =>
				{
					// Save room names to the Linc
					if ( saveRooms != null )
					{
						// Room names are saved before the links so both go out in the same upload.
						saveRooms();
					}

					// false here and true in the USB path tell SaveLinks which transport the links
					// are being saved for.
					this.GetLinks().SaveLinks( false );
				};

				// Pending links are brought into step only after the WiFi upload completes, not
				// while it is uploading.
				upForm.OnComplete += ( _, __ ) => this.GetLinks().SynchronizePendingLinks();

				// The link-database file follows the configuration to the TouchLinc, sent the same way.
				upForm.OnComplete += ( _, __ ) => GallalixCore.IGallalixCore.QueueBackgroundTask( new TransferTouchLincDbFile( _touchLincDevice, true ), TaskPriority.Normal );

				// Cleared before each WiFi dialog so a USB save from an earlier call cannot make
				// this upload report success.
				_savedFromUsbDelegate = false;

				// If user clicked on the cable form button...
				upForm.btnOpenCableForm.Click += ( _, __ ) =>
				{
					// ...then open the cable instructions form.
					this.ShowUploadUsb( owner, saveRooms );
				};
			}

			catch ( Exception exc )
			{
				MessageBox.Show( exc.Message );
				Log.Error( "TouchLincLinks.SaveLinks()", exc );
				return false;
			}

			upForm.ShowDialog(); // modal

			// Saved is true only if the WiFi upload itself saved; otherwise the result of a USB
			// upload opened from the cable button counts instead.
			return (upForm.Saved)? true : _savedFromUsbDelegate;
		}

		private bool ShowUploadUsb( IWin32Window owner, MethodInvoker saveRooms )
		{
			var uploadForm = new UploadForm( _touchLincDevice, Common.GetUploadFilePath( _touchLincDevice.Address.Address ) );

			// Save room names to the Linc
			uploadForm.Uploading += ( sender, e ) =>
			{
				if ( saveRooms != null )
				{
					saveRooms();
				}

				this.GetLinks().SaveLinks( true );
			};

			uploadForm.ShowDialog( owner );

			// Recorded so that a WiFi dialog which opened this USB dialog can report the USB save
			// as its own result.
			_savedFromUsbDelegate = uploadForm.Saved;

			return uploadForm.Saved;
		}

		#endregion Private methods
	}
}
