/*
 * Holds the device and gateway driver records read from XML settings files and builds driver
 * objects from them by loading assemblies through reflection. LoadSettings must run first: it
 * fills two record lists that every lookup and create call searches in file order, so the first
 * matching record wins. Device lookups try the product key first, then category, subcategory and
 * firmware, and fall back to a generic record. Gateway creation needs an active device at the
 * address; it matches a gateway record and asks a reflected loader object to build the gateway.
 * Each create call returns a result object carrying a result code instead of throwing.
 */
using System.Collections.ObjectModel;
using ZennoNor.Logging;
using System.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ZennoNor.Gallalix.Devices
{
	/// <summary>
	/// Singleton class used to create objects of Gallalix properties from an address.
	/// </summary>
	public sealed class GallalixDeviceFactory
	{
		#region Static Members
		private static readonly ILog log = LogManager.GetLogger("AppLog");

		/// <summary>
		/// Created when the type is initialised, and the constructor is private, so every caller
		/// shares this one instance and its record lists.
		/// </summary>
		private static GallalixDeviceFactory _instance = new GallalixDeviceFactory();
		#endregion

		#region Private Members
		/// <summary>
		/// Filled only by LoadSettings, in the order the nodes appear in each file and the files
		/// appear in the array.
		/// </summary>
		List<DeviceTypeRecord> _deviceRecords = new List<DeviceTypeRecord>();
		List<GatewayTypeRecord> _gateways = new List<GatewayTypeRecord>();
		#endregion

		#region Constructors
		private GallalixDeviceFactory()
		{
		}
		#endregion

		/// <summary>
		/// Singleton accessor.
		/// </summary>
		public static GallalixDeviceFactory Instance
		{
			get { return _instance; }
		}

		#region Setting loading routines
		/// <summary>
		/// Loads settings files.
		/// </summary>
		/// <param name="fileNames">File names to load device records from.</param>
		/// <returns>True on a successful load.</returns>
		internal bool LoadSettings(string[] fileNames)
		{
			// An empty array returns false before the lists are cleared, so any earlier records
			// stay in use.
			if (fileNames.Length <= 0)
				return false;

			// Device and gateway records are both cleared here, so loading settings again
			// replaces the earlier records.
			_deviceRecords.Clear();
			_gateways.Clear();
			// Only a missing file sets this to false; an XML parse error or a bad record node
			// throws out of this method instead.
			bool fullyLoaded = true;
			// Every file is tried even after one is missing, so a result of false can still leave
			// the records from the other files loaded.
			foreach (string filename in fileNames)
				if (!(LoadDeviceSettingFile(filename)))
					fullyLoaded = false;
			return fullyLoaded;
		}

		private bool LoadDeviceSettingFile(string fileName)
		{
			log.DebugFormat("Loading settings from: {0}", fileName);

			if (!(File.Exists(fileName)))
			{
				log.ErrorFormat("Unable to find file: {0}", fileName);
				return false;
			}

			XmlDocument xdoc = new XmlDocument();

			try
			{
				xdoc.Load(fileName);
			}
			catch (Exception exc)
			{
				log.Fatal("Fatal error loading DeviceFactory settings", exc);
				// Rethrowing stops the loop in LoadSettings, so later files are never read, while
				// records from earlier files stay in the lists.
				throw;
			}

			// Within each file, gateways are loaded before devices; the two lists are independent,
			// so this order does not change the lookups.
			LoadAavailableGatewaysNodes(xdoc);
			LoadAvailableDevicesNodes(xdoc);

			return true;
		}

		private bool LoadAvailableDevicesNodes(XmlDocument doc)
		{
			// The path starts at the deviceFactory root element, and the double slash matches
			// device elements at any depth under availableDevices.
			XmlNodeList deviceNodes = doc.SelectNodes("deviceFactory/availableDevices//device");
			foreach (XmlNode node in deviceNodes)
				try
				{
					LoadDeviceNode(node);
				}
				catch (Exception exc)
				{
					log.Error("Error reading device factory node.", exc);
					// A node that the record constructor rejects aborts the whole file; records
					// added from this file before it stay in the list.
					throw;
				}
			return true;
		}

		private bool LoadAavailableGatewaysNodes(XmlDocument doc)
		{
			XmlNodeList deviceNodes = doc.SelectNodes("deviceFactory/availableGateways//gateway");
			foreach (XmlNode node in deviceNodes)
				try
				{
					LoadGatewayNode(node);
				}
				catch (Exception exc)
				{
					log.Error("Error reading device factory node.", exc);
					throw;
				}
			return true;
		}

		private void LoadDeviceNode(XmlNode node)
		{
			DeviceTypeRecord rec = new DeviceTypeRecord(node);
			_deviceRecords.Add(rec);
		}

		private void LoadGatewayNode(XmlNode node)
		{
			GatewayTypeRecord rec = new GatewayTypeRecord(node);
			_gateways.Add(rec);
		}

		#endregion

		#region Device methods

		/// <summary>
		/// Returns a list of all device types.
		/// </summary>
		/// <returns>List of device types available.</returns>
		internal ReadOnlyCollection<DeviceTypeRecord> GetAllDevices()
		{
			// The read-only wrapper is a view over the live list, so a later LoadSettings changes
			// what a caller already holding it sees.
			return new ReadOnlyCollection<DeviceTypeRecord>(_deviceRecords);
		}

		/// <summary>
		/// Returns a list of devices with the passed category.
		/// </summary>
		/// <param name="category">Passed device category.</param>
		/// <returns>List of devices from the passed category.</returns>
		internal ReadOnlyCollection<DeviceTypeRecord> GetDevicesByCategory(GallalixCategory category)
		{
			// A new list is built on each call, so the result is a snapshot in file order and is
			// empty when nothing matches.
			List<DeviceTypeRecord> list = new List<DeviceTypeRecord>();
			foreach (DeviceTypeRecord rec in _deviceRecords)
			{
				if (rec.Category == category)
					list.Add(rec);
			}
			return new ReadOnlyCollection<DeviceTypeRecord>(list);
		}

		/// <summary>
		/// Returns a list of devices with the passed category and subcategory.
		/// </summary>
		/// <param name="category">Passed category.</param>
		/// <param name="subcategory">Passed subcategory.</param>
		/// <returns>List of devices with the passed category and subcategory.</returns>
		internal ReadOnlyCollection<DeviceTypeRecord> GetDevicesBySubcategory(GallalixCategory category, GallalixSubcategory subcategory)
		{
			List<DeviceTypeRecord> list = new List<DeviceTypeRecord>();
			foreach (DeviceTypeRecord rec in _deviceRecords)
			{
				if (rec.Category == category && rec.Subcategory == subcategory)
					list.Add(rec);
			}
			return new ReadOnlyCollection<DeviceTypeRecord>(list);
		}

		/// <summary>
		/// Returns the first record whose product key equals ipk, or null when none does.
		/// </summary>
		internal DeviceTypeRecord GetDevicesByIPK(GallalixProductKey ipk)
		{
			foreach (DeviceTypeRecord rec in _deviceRecords)
			{
				if (rec.ProductKey == ipk)
					return rec;
			}
			return null;
		}

		/// <summary>
		/// Tries the product key, then device info, then the generic record. For example, a valid
		/// device info with no product-key match and no firmware match falls through to the record
		/// with category 0xFF and subcategory 0x00.
		/// </summary>
		internal DeviceTypeRecord GetBestMatchRecord(GallalixDeviceIdentity identity)
		{
			DeviceTypeRecord rec = null;
			// With a null identity the generic record is chosen here, and the non-null rec then
			// short-circuits the later checks before identity is read.
			if (identity == null)
				rec = GetGenericDeviceRecord();
			if (rec == null && identity.ProductKey != null && identity.ProductKey != GallalixProductKey.InvalidProductKey)
				rec = GetBestMatchByIPK(identity.ProductKey);

			if (rec == null && identity.DeviceInfo != null && identity.DeviceInfo.IsValid)
				rec = GetBestMatchByDeviceInfo(identity.DeviceInfo);

			if (rec == null)
				rec = GetGenericDeviceRecord();

			return rec;
		}

		private DeviceTypeRecord GetBestMatchByIPK(GallalixProductKey ipk)
		{
			return GetDevicesByIPK(ipk);
		}

		private DeviceTypeRecord GetBestMatchByDeviceInfo(GallalixDeviceInfo info)
		{
			// Two passes over the same category and subcategory set: the first needs a revision
			// equal to the device firmware, and the second takes the first record that lists a
			// revision with firmware byte 0x00.
			ReadOnlyCollection<DeviceTypeRecord> records = this.GetDevicesBySubcategory(info.Category, info.SubCategory);
			foreach (DeviceTypeRecord rec in records)
			{
				if (rec.RevisionsSupported != null)
				{
					foreach (GallalixFirmware firmware in rec.RevisionsSupported)
					{
						if (firmware == info.FirmwareVersion)
							return rec;
					}
				}
			}

			// second attempt by not specifying the version
			foreach (DeviceTypeRecord rec in records)
			{
				if (rec.RevisionsSupported != null)
				{
					foreach (GallalixFirmware firmware in rec.RevisionsSupported)
					{
						if (firmware.Firmware == 0x00)
							return rec;
					}
				}
			}
			return null;
		}

		private DeviceTypeRecord GetGenericDeviceRecord()
		{
			// The generic record is the first loaded record with category 0xFF and subcategory
			// 0x00; null when none was loaded.
			IList<DeviceTypeRecord> records = this.GetDevicesBySubcategory((GallalixCategory)(byte)0xFF, (GallalixSubcategory)(byte)0x00);
			if (records.Count > 0)
				return records[0];
			return null;
		}

		private DeviceTypeRecord GetPlaceHolderDeviceRecord()
		{
			// Same search as the generic record but with subcategory 0x01.
			IList<DeviceTypeRecord> records = this.GetDevicesBySubcategory((GallalixCategory)(byte)0xFF, (GallalixSubcategory)(byte)0x01);
			if (records.Count > 0)
				return records[0];
			return null;
		}

		/// <summary>
		/// Attempts to create a device for the passed device setting or constructs a generic device.
		/// </summary>
		/// <param name="deviceSetting">Setting node for the device to load.</param>
		/// <returns>Object with status information.</returns>
		public DeviceCreationResult CreateDeviceFromSettings(GallalixDeviceIdentity identity, ZennoNor.Settings.ISettingNode deviceSetting)
		{
			DeviceTypeRecord record = this.GetBestMatchRecord(identity);

			DeviceCreationResult results = null;

			// Record is null only when no record matched and no generic record was loaded.
			if (record != null)
				results = this.CreateDeviceFromRecord(record, identity.Address, identity, deviceSetting);
			else
				results = new DeviceCreationResult(DeviceCreationResult.ResultCode.NOSuitableDriver, deviceSetting);
			return results;
		}

		internal DeviceCreationResult CreateGenericDeviceFromSettings(GallalixDeviceIdentity identity, ZennoNor.Settings.ISettingNode deviceSetting)
		{
			DeviceTypeRecord record = this.GetGenericDeviceRecord();

			DeviceCreationResult results = null;

			if (record != null)
				results = this.CreateDeviceFromRecord(record, identity.Address, identity, deviceSetting);
			else
				results = new DeviceCreationResult(DeviceCreationResult.ResultCode.NOSuitableDriver, deviceSetting);
			return results;
		}

		/// <summary>
		/// Only an address is known here, so OnLoad receives a null identity and null settings.
		/// </summary>
		internal DeviceCreationResult CreateGenericDevice(GallalixAddress address)
		{
			DeviceTypeRecord record = this.GetGenericDeviceRecord();

			if (record != null)
				return this.CreateDeviceFromRecord(record, address);
			else
			{
				log.Warn("No generic devices found");
				return new DeviceCreationResult(DeviceCreationResult.ResultCode.NOSuitableDriver, null);
			}
		}

		internal DeviceCreationResult CreateDevice(DeviceTypeRecord record)
		{
			// The device is built with GallalixAddress.InvalidAddress because no address is given.
			return this.CreateDeviceFromRecord(record, GallalixAddress.InvalidAddress);
		}

		internal DeviceCreationResult CreateDevice(DeviceTypeRecord record, GallalixAddress address)
		{
			return this.CreateDeviceFromRecord(record, address);
		}

		internal DeviceCreationResult CreateDevice(DeviceTypeRecord record, GallalixDeviceIdentity identity)
		{
			return this.CreateDeviceFromRecord(record, identity.Address, identity, null);
		}

		private DeviceCreationResult CreateDeviceFromRecord(DeviceTypeRecord record, GallalixAddress address)
		{
			return this.CreateDeviceFromRecord(record, address, null, null);
		}

		/// <summary>
		/// Resolves the driver assembly, builds the type through its constructor, then lets the
		/// device accept or refuse through OnLoad. The result is AssemblyNotFound, TypeNotFound,
		/// UnknownError, DeviceRejectedCreation or a result holding the new device.
		/// </summary>
		private DeviceCreationResult CreateDeviceFromRecord(DeviceTypeRecord record, GallalixAddress address, GallalixDeviceIdentity identity, ZennoNor.Settings.ISettingNode deviceSetting)
		{
			IGallalixDevice gallalixDevice = null;
			try
			{
				string assemblyFileName = record.AssemblyName;

				// A relative name is resolved against the entry assembly's folder, not the current
				// directory; for example "Driver.dll" becomes that folder plus "Driver.dll".
				if (!Path.IsPathRooted(assemblyFileName))
				{
					string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
					assemblyFileName = Path.Combine(path, assemblyFileName);
				}

				// The result carries the resolved path, so a log or caller sees where the file was
				// looked for.
				if(!File.Exists(assemblyFileName))
					return new DeviceCreationResult(DeviceCreationResult.ResultCode.AssemblyNotFound, assemblyFileName);

				IGallalix plmLink = GallalixCore.IGallalix;
				// The driver type needs a constructor taking (GallalixAddress, IGallalix,
				// DeviceTypeRecord) in exactly this order, or activation throws and the result is
				// TypeNotFound.
				object[] parmeters = new object[] { address, plmLink, record };

				BindingFlags flags = BindingFlags.CreateInstance;
				System.Runtime.Remoting.ObjectHandle objectHandle = Activator.CreateInstanceFrom(assemblyFileName,
					record.TypeName, false, flags, null, parmeters, null, null, null);

				// If the type exists but does not implement IGallalixDevice, this gives null and
				// the result is UnknownError rather than TypeNotFound.
				gallalixDevice = objectHandle.Unwrap() as IGallalixDevice;
			}
			catch (Exception exc)
			{
				// Any failure while loading the assembly, finding the type or running its
				// constructor ends up here and is reported as TypeNotFound with the type name.
				log.Error("Problem creating device", exc);
				log.ErrorFormat("Problem creating device, record details: {0}", record);

				return new DeviceCreationResult(DeviceCreationResult.ResultCode.TypeNotFound, record.TypeName);
			}

			if (gallalixDevice == null)
			{
				log.Warn("Device was not created");
				return new DeviceCreationResult(DeviceCreationResult.ResultCode.UnknownError, record);
			}

			// give the device a chance to accept or reject being loaded
			if (!gallalixDevice.OnLoad(identity, deviceSetting))
			{
				log.NoticeFormat("Failed to load device {0} {1}.", gallalixDevice.FullName, gallalixDevice.Address.StringAddress());
				// A rejected device is disposed if it supports IDisposable and is not returned, so
				// the result holds no device.
				IDisposable disp = gallalixDevice as IDisposable;
				if(disp != null)
					disp.Dispose();
				return new DeviceCreationResult(DeviceCreationResult.ResultCode.DeviceRejectedCreation, null);
			}

			log.DebugFormat("Device {0} {1} was created.", gallalixDevice.FullName, gallalixDevice.Address.StringAddress());
			return new DeviceCreationResult(gallalixDevice);
		}

		#endregion

		#region Gateway methods

		internal ReadOnlyCollection<GatewayTypeRecord> GetAllGateways()
		{
			return new ReadOnlyCollection<GatewayTypeRecord>(_gateways);
		}

		internal ReadOnlyCollection<GatewayTypeRecord> GetGatewaysBySubcategory(GallalixCategory category, GallalixSubcategory subcategory)
		{
			List<GatewayTypeRecord> list = new List<GatewayTypeRecord>();
			foreach (GatewayTypeRecord rec in _gateways)
			{
				if (rec.Category == category && rec.Subcategory == subcategory)
					list.Add(rec);
			}
			return new ReadOnlyCollection<GatewayTypeRecord>(list);
		}

		internal GatewayTypeRecord GetGatewayByIPK(GallalixProductKey ipk)
		{
			foreach (GatewayTypeRecord rec in _gateways)
			{
				if (rec.ProductKey == ipk)
					return rec;
			}
			return null;
		}

		/// <summary>
		/// The gateway is built on top of a device that is already active at the address; without
		/// one, the call returns DeviceNotFound before any record search.
		/// </summary>
		internal GatewayCreationResult CreateGatewayFromSettings(GallalixAddress address, ZennoNor.Settings.ISettingNode gatewaySetting)
		{
			// Make sure the device exists first
			IGallalixDevice device = GallalixCore.IGallalixCore.GetActiveDevice(address);
			if (device == null)
			{
				return new GatewayCreationResult(GatewayCreationResult.ResultCode.DeviceNotFound, address);
			}

			// The identity comes from the active device's own address, device info and product
			// key, not from the setting node.
			GallalixDeviceIdentity identity = new GallalixDeviceIdentity(device.Address, device.DeviceInfo, device.ProductKey);

			GatewayTypeRecord record = this.GetBestMatchGatewayRecord(identity);

			GatewayCreationResult results = null;

			if (record != null)
				results = this.CreateGatewayFromRecord(record, device, gatewaySetting);
			else
				results = new GatewayCreationResult(GatewayCreationResult.ResultCode.NOSuitableDriver, gatewaySetting);

			// Results can only be null here when the loader's CreateGatewayFromDevice returned
			// null.
			if (results == null)
				results = new GatewayCreationResult(GatewayCreationResult.ResultCode.UnknownError, gatewaySetting);

			return results;
		}

		/// <summary>
		/// Same order as device matching but with no generic fallback, so a null result leads to
		/// NOSuitableDriver. Unlike GetBestMatchRecord, a null identity throws here.
		/// </summary>
		internal GatewayTypeRecord GetBestMatchGatewayRecord(GallalixDeviceIdentity identity)
		{
			GatewayTypeRecord rec = null;

			if (rec == null && identity.ProductKey != null && identity.ProductKey != GallalixProductKey.InvalidProductKey)
				rec = GetBestGatewayMatchByIPK(identity.ProductKey);

			if (rec == null && identity.DeviceInfo != null && identity.DeviceInfo.IsValid)
				rec = GetBestGatewayMatchByDeviceInfo(identity.DeviceInfo);

			return rec;
		}

		private GatewayTypeRecord GetBestGatewayMatchByIPK(GallalixProductKey ipk)
		{
			return GetGatewayByIPK(ipk);
		}

		private GatewayTypeRecord GetBestGatewayMatchByDeviceInfo(GallalixDeviceInfo info)
		{
			ReadOnlyCollection<GatewayTypeRecord> records = this.GetGatewaysBySubcategory(info.Category, info.SubCategory);
			foreach (GatewayTypeRecord rec in records)
			{
				if (rec.RevisionsSupported != null)
				{
					foreach (GallalixFirmware firmware in rec.RevisionsSupported)
					{
						if (firmware == info.FirmwareVersion)
							return rec;
					}
				}
			}

			// second attempt by not specifying the version
			foreach (GatewayTypeRecord rec in records)
			{
				if (rec.RevisionsSupported != null)
				{
					foreach (GallalixFirmware firmware in rec.RevisionsSupported)
					{
						if (firmware.Firmware == 0x00)
							return rec;
					}
				}
			}
			return null;
		}

		private GatewayCreationResult CreateGatewayFromRecord(GatewayTypeRecord record, IGallalixDevice device, ZennoNor.Settings.ISettingNode settings)
		{
			// A fresh loader is built on each call, so reflection runs once per gateway created.
			GatewayLoaderCreationResult loaderResults = this.GetGatewayLoaderForRecord(record);
			if (!loaderResults.Success)
				return new GatewayCreationResult(GatewayCreationResult.ResultCode.LoaderNotFound, record);
			return loaderResults.Loader.CreateGatewayFromDevice(device, settings);
		}

		/// <summary>
		/// Loader failures are logged and reported as UnknownError with no detail. A missing
		/// assembly file is the one failure that gets its own code, AssemblyNotFound.
		/// </summary>
		internal GatewayLoaderCreationResult GetGatewayLoaderForRecord(GatewayTypeRecord record)
		{
			IGallalixGatewayLoader loader = null;
			try
			{
				string assemblyFileName = record.LoaderAssembly;

				if (!Path.IsPathRooted(assemblyFileName))
				{
					string path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
					assemblyFileName = Path.Combine(path, assemblyFileName);
				}

				if (!File.Exists(assemblyFileName))
					return new GatewayLoaderCreationResult(GatewayLoaderCreationResult.ResultCode.AssemblyNotFound, assemblyFileName);
				// The loader type needs a constructor taking (core, IGallalix, GatewayTypeRecord)
				// in this order.
				object[] parmeters = new object[] { GallalixCore.IGallalixCore, GallalixCore.IGallalix, record };

				BindingFlags flags = BindingFlags.CreateInstance;
				System.Runtime.Remoting.ObjectHandle objectHandle = Activator.CreateInstanceFrom(assemblyFileName,
																record.LoaderTypeName, false, flags, null, parmeters, null, null, null);

				loader = objectHandle.Unwrap() as IGallalixGatewayLoader;
			}
			catch (Exception exc)
			{
				log.Error("Problem creating gateway loader object.", exc);
				log.ErrorFormat("Problem creating gateway loader object, record details: {0}", record);
			}
			if (loader != null)
				return new GatewayLoaderCreationResult(loader);
			else
				return new GatewayLoaderCreationResult(GatewayLoaderCreationResult.ResultCode.UnknownError, null);
		}
		#endregion

		#region helpers

		/// <summary>
		/// Copies TopLevel from the matching record's revision entry into devInfo's firmware
		/// version; a null devInfo or no matching record leaves it unchanged.
		/// </summary>
		internal void GetTopLevel(ref ZennoNor.Gallalix.GallalixDeviceInfo devInfo)
		{
			if (devInfo != null)
			{
				DeviceTypeRecord rec = this.GetBestMatchByDeviceInfo(devInfo);
				if (rec != null)
				{
					// RevisionsSupported is not null here because both matching passes skip
					// records without it. If the record came from the second pass and no revision
					// equals the device firmware, nothing changes.
					foreach (GallalixFirmware firmware in rec.RevisionsSupported)
					{
						if (firmware == devInfo.FirmwareVersion)
						{
							// The firmware is copied out, changed and assigned back, which keeps
							// the update correct if GallalixFirmware is a value type.
							GallalixFirmware f = devInfo.FirmwareVersion;
							f.TopLevel = firmware.TopLevel;
							devInfo.FirmwareVersion = f;
							break;
						}
					}
				}
			}
		}

		#endregion
	}
}
