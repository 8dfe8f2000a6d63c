/*
 * Keeps the shared iTach device collection in GenericDeviceManager in step with an ITachs.xml file
 * in the application data folder. LoadData replaces the collection's contents with one ITach per
 * /ITachs/ITach element, each filled by GenericDeviceSettingsHelper.LoadDevice. SaveData writes
 * every device in the collection under a new ITachs root, replacing the file.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ZennoNor.Gallalix.Devices;
using ZennoNor.Logging;
using Telerik.WinControls;
using ZennoNor.Utilities;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	public class ITachList
	{
		const string xmlFileName = "ITachs.xml";

		/// <summary>
		/// Constructor for the iTach list
		/// </summary>
		public ITachList()
		{
		}

		static string GetDataFilePath()
		{
			return Path.Combine(Settings.GlobalSettings.Instance.GetAppDataFolder(), xmlFileName);
		}

		/// <summary>
		/// Read the ITachs.xml file
		/// </summary>
		/// <returns>Returns true if successful, false otherwise</returns>
		public bool LoadData()
		{
			XmlDocument doc = new XmlDocument();

			// A missing file or malformed XML returns false before the collection is cleared, so
			// the devices already loaded stay as they were.
			try
			{
				doc.Load(GetDataFilePath());
			}
			catch (System.IO.FileNotFoundException)
			{
				return false;
			}
			catch (XmlException)
			{
				return false;
			}

			XmlNodeList list = doc.SelectNodes(@"/ITachs/ITach");
			GenericDeviceManager.ITachs.Clear();
			foreach (XmlElement element in list)
			{
				ITach iTach = new ITach();
				GenericDeviceSettingsHelper.LoadDevice(new Settings.XmlSettingNode(doc, element), iTach);
				GenericDeviceManager.ITachs.Add(iTach);
			}

			return true;
		}

		/// <summary>
		/// Save the iTach list
		/// </summary>
		/// <returns>Returns true</returns>
		public bool SaveData()
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ITachs");
			doc.AppendChild(root);
			foreach (ITach iTach in GenericDeviceManager.ITachs)
			{
				// Each device gets its own ITach child element under the root, and SaveDevice
				// writes that device's settings into it.
				GenericDeviceSettingsHelper.SaveDevice(new Settings.XmlSettingNode(doc, (XmlElement)root.AppendChild(doc.CreateElement("ITach"))), iTach);
			}
			doc.Save(GetDataFilePath());
			return true;
		}
	}
}
