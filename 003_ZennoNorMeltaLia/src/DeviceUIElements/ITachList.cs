using System.IO;
using System.Windows.Forms;
using System.Xml;

using ZennoNor.Logging;
using Telerik.WinControls;
using ZennoNor.Utilities;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
	internal class ITachList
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
			// The list file sits in the application data folder given by the global settings.
			return Path.Combine(Settings.GlobalSettings.Instance.GetAppDataFolder(), xmlFileName);
		}

		/// <summary>
		/// Read the ITachs.xml file
		/// </summary>
		/// <returns>Returns true if successful, false otherwise</returns>
		public bool LoadData()
		{
			XmlDocument doc = new XmlDocument();

			try
			{
				// Only a missing file or malformed XML yields false. Other load errors, such as a
				// missing folder or denied access, propagate to the caller.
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

			// Selects only ITach elements directly under an ITachs root. A file with no matches
			// still returns true.
			XmlNodeList list = doc.SelectNodes(@"/ITachs/ITach");
			foreach (XmlElement element in list)
			{
			}

			return true;
		}

		/// <summary>
		/// Save the iTach list
		/// </summary>
		/// <returns>Returns true</returns>
		public bool SaveData()
		{
			return true;
		}
	}
}
