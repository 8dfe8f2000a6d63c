/*
 * Keeps one XmlSettings document for the whole process in a static field and reaches it only
 * through static members. Open loads or creates the document and raises NewSettingsFileOpened.
 * Node lookups walk slash-separated paths into the document. Save and SaveToFile first raise
 * SaveSettings while holding the document's lock, so values that subscribers write into the tree
 * are included in what gets written. Members that touch the document need Open to have run: some
 * return defaults when it has not, while GetNodeAt and CurrentFileName dereference it directly.
 * The remaining members build file paths under the application data folders and read version
 * attributes from the device and camera XML files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using zennonor = ZennoNor.Gallalix;
using ZennoNor.Logging;

namespace ZennoNor.Settings
{
    public class SLSettings
    {
        /// <summary>
        /// Raised by Open after the new document has replaced the old one, with a null sender and
        /// empty args. Nodes obtained before that point still wrap elements of the previous
        /// document.
        /// </summary>
        static public event EventHandler NewSettingsFileOpened;
        /// <summary>
        /// Raised by Save and SaveToFile while SyncRoot is held and before writing, so changes that
        /// handlers make to the tree are included in the file. Other threads using nodes of this
        /// document block on the same lock until the save ends.
        /// </summary>
        static public event EventHandler SaveSettings;

        /// <summary>
        /// Creates the file's directory, then replaces the shared document with one loaded from
        /// fileName. When the file is missing or unreadable, the new document is a fresh empty
        /// settings root instead. Always returns true.
        /// </summary>
        static public bool Open(string fileName)
        {
            EnsurePathAvaiable(fileName);
            _settings = new XmlSettings(fileName);

            if (NewSettingsFileOpened != null)
            {
                NewSettingsFileOpened(null, EventArgs.Empty);
            }

            return true;
        }

        static public string SettingsName
        {
            get
            {
                if (_settings == null)
                {
                    return string.Empty;
                }
                return _settings.SettingsName;
            }
        }

        /// <summary>
        /// "0.0" serves here only as the no-document marker. XmlSettings maps a stored or missing
        /// "0.0" to "2.0", so an opened document does not report it.
        /// </summary>
        static public string SettingsVersion
        {
            get
            {
                if (_settings == null)
                {
                    return "0.0";
                }
                return _settings.SettingsVersion;
            }
        }


        /// <summary>
        /// Writes a copy of the current document to fileName without changing CurrentFileName and
        /// without the rotating backups that Save makes. Returns false only when no document is
        /// open. The directory is created before the null check, so it appears even when nothing is
        /// saved.
        /// </summary>
        static public bool SaveToFile(string fileName, bool validateFile)
        {
            EnsurePathAvaiable(fileName);

            if (_settings == null)
            {
                return false;
            }

            int saveTries = 1;
            bool bSuccess = false;
            lock (_settings.SyncRoot)
            {
                if (SaveSettings != null)
                {
                    SaveSettings(null, EventArgs.Empty);
                }

                do
                {
                    _settings.SaveCopyToFile(fileName);
                    bSuccess = true;
                    if (!bSuccess)
                    {
                        log.Error(string.Format("Saving settings to {0} try {1} failed.", fileName, saveTries));
                        saveTries++;
                    }
                }
                while (!bSuccess && saveTries < 4);
            }
            return bSuccess;
        }


        /// <summary>
        /// Writes the document back to the file it was opened from and stamps the root's version
        /// attribute with _currentVersion. XmlSettings.Save rotates backups of the old file before
        /// writing. Returns false when no document is open.
        /// </summary>
        static public bool Save(bool validateFile)
        {
            if (_settings == null)
            {
                return false;
            }

            int saveTries = 1;
            bool bSuccess = false;
            lock (_settings.SyncRoot)
            {
                if (SaveSettings != null)
                {
                    SaveSettings(null, EventArgs.Empty);
                }

                do
                {
                    _settings.Save(_currentVersion);
                    bSuccess = true;
                    if (!bSuccess)
                    {
                        log.Error(string.Format("Saving settings try {0} failed.", saveTries));
                        saveTries++;
                    }
                }
                while (!bSuccess && saveTries < 4);
            }
            return bSuccess;
        }

        static public ISettingNode SettingsRoot
        {
            get
            {
                if (_settings == null)
                {
                    return null;
                }
                return _settings.RootNode;
            }
        }

        /// <summary>
        /// Missing nodes along the path are created, so once a document is open this form does not
        /// yield null.
        /// </summary>
        static public ISettingNode GetNodeAt(string path)
        {
            return GetNodeAt(path, true);
        }

        /// <summary>
        /// Needs Open to have run, because _settings is dereferenced without a null check. With
        /// create false, the first missing segment makes the result null.
        /// </summary>
        static public ISettingNode GetNodeAt(string path, bool create)
        {
            return _settings.GetFirstNodeAt(path, create);
        }

        /// <summary>
        /// Like GetNodeAt, this reads _settings without a null check.
        /// </summary>
        static public string CurrentFileName
        {
            get
            {
                return _settings.GetCurrentFileName();
            }
        }

        /// <summary>
        /// Creates every missing directory above filename. Directory.Create does nothing when the
        /// directory already exists. Always returns true.
        /// </summary>
        static bool EnsurePathAvaiable(string filename)
        {
            FileInfo fi = new FileInfo(filename);
            fi.Directory.Create();
            return true;
        }


        /// <summary>
        /// Gets list of the store device factory files.  This allows the factory to be divided up amongst
        /// multipple files. 
        /// </summary>
        static public string[] GetDeviceFactorySettingsPaths()
        {
            List<string> paths = new List<string>();

            string settingsFileBaseName = "Devices.xml";
            string settingsFile = string.Empty;
            string settingsPath = GlobalSettings.Instance.GetAppDataFolder();

            //
            // Load all devices store in Device directory in local app data dir.
            //
            string folder = Path.Combine(settingsPath,"Devices");
            // Every *.xml file under the Devices folder, subfolders included, comes first in the
            // result, in the order Directory.GetFiles returns them.
            if ( Directory.Exists(folder))
            {
                string[] files = System.IO.Directory.GetFiles(folder, "*.xml", System.IO.SearchOption.AllDirectories);
                if (files != null)
                {
                    paths.AddRange(files);
                }
            }
           
            //
            // Check if the Devices.xml exists in the the local app data dir.  IF not try to copy over
            // the default one from all user app data dir.
            //

            settingsFile = Path.Combine(settingsPath, settingsFileBaseName);

            // A missing top-level Devices.xml is restored from Devices\Devices.hlbak when that
            // backup exists. This File.Copy does not overwrite, and the target was just found
            // absent.
            if (!File.Exists(settingsFile))
            {
                string bkPath = Path.Combine(folder, "Devices.hlbak");

                if (File.Exists(bkPath))
                {
                    File.Copy(bkPath, settingsFile);
                }

                
            }

            // If neither file exists, the path falls back to the all-users copy, which is added
            // without checking that it exists.
            if (!File.Exists(settingsFile))
            {
                string appPath = GetAllUsersApplicationDataDir();
                settingsFile = Path.Combine(appPath, settingsFileBaseName);
            }

            log.DebugFormat("Adding device factory setting path: {0}", settingsFile);
            // The main Devices.xml path is always the last entry.
            paths.Add(settingsFile);

            return paths.ToArray();
        }


        static public string GetDefaultSettingsFileName()
        {
            // All three file-name helpers combine the per-user app data folder with the Settings
            // subfolder. None of them creates the folder; Open and SaveToFile do that through
            // EnsurePathAvaiable.
            string version = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Settings\\HouseLinc.settings.xml");
            return version;
        }

        static public string GetDefaultSettingsCSVFileName()
        {
            string version = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Settings\\HouseLincSettings.csv");
            return version;
        }

        static public string GetSettingsBaseFileName()
        {
            string version = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Settings\\HouseLinc.settingsbase.xml");
            return version;
        }

        /// <summary>
        /// Snapshots the open document into the base file when overwrite is set or the base file is
        /// absent. An existing base file with overwrite false returns true without touching
        /// anything. The copy fallback runs only when SaveToFile returns false, as it does when no
        /// document is open.
        /// </summary>
        static public bool CreateSettingsBase(bool overwrite)
        {
            string baseName = SLSettings.GetSettingsBaseFileName();
            int tries = -1;

            if (overwrite || !File.Exists(baseName))
            {
                if (SLSettings.SaveToFile(baseName, true))
                {
                    // success
                }
                else
                {
                    // failed, try to copy current.  Could already be valid.
                    string defaultName = SLSettings.GetDefaultSettingsFileName();
                    // Three attempts are made. A successful copy sets tries to -1 and ends the
                    // loop, while three failures leave it at 0, the only value that makes the
                    // method return false.
                    tries = 3;
                    do
                    {
                        try
                        {
                            File.Copy(defaultName, baseName , true);
                            tries = -1;
                        }
                        catch
                        {
                            tries--;
                        }
                    } while (tries > 0);
                }
            }
            return (tries != 0);
        }


        /// <summary>
        /// Gives CommonApplicationData\&lt;company&gt;\HouseLinc. The company is the entry
        /// assembly's AssemblyCompany, or "ZennoNor" when that attribute is absent.
        /// </summary>
        static public string GetAllUsersApplicationDataDir()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string company = "ZennoNor";
            if (Attribute.IsDefined(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute)))
            {
                AssemblyCompanyAttribute act = Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute)) as AssemblyCompanyAttribute;

                if (act != null)
                {
                    company = act.Company;
                }
            }
            appData = Path.Combine(appData, company);
            string productName = "HouseLinc";
            appData = Path.Combine(appData, productName);
            return appData;
        }

        static public string GetDeviceFactoryVersion()
        {
            string devicePath = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Devices.xml");
            string devVersion = "1.0.0.0";

            if (File.Exists(devicePath))
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    xmlDoc.Load(devicePath);
                    devVersion = xmlDoc.DocumentElement.Attributes["version"].Value;
                }
                catch ( Exception e)
                {
                    log.Info("Unable to retrieve version of Devices.xml.",e);
                }
            }

            return devVersion;
        }
        static public string GetCamerasDatabaseVersion()
        {
            // Follows the same scheme for Cameras.xml, but the attribute is Version with a capital
            // V, the default is "1.0.0", and failures are not logged.
            string devicePath = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "Cameras.xml");
            string devVersion = "1.0.0";

            if (File.Exists(devicePath))
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                try
                {
                    xmlDoc.Load(devicePath);
                    devVersion = xmlDoc.DocumentElement.Attributes["Version"].Value;
                }
                catch
                {

                }

            }
           
            return devVersion;
        }

        /// <summary>
        /// A file matches only if gallalix/active_devices holds the same number of devices as the
        /// live list, every address is present, and each device has the same number of database
        /// records. Anything missing gives false.
        /// </summary>
        static private bool ValidateFile(string settingsFile)
        {
            if (!File.Exists(settingsFile))
            {
                return false;
            }

            // Compares against the live device list of the running core, so the result depends on
            // current process state as well as on the file.
            zennonor.GallalixDeviceList devices = zennonor.GallalixCore.IGallalixCore.ActiveDevices;
            if (devices == null)
            {
                return false;
            }

            // The file was just seen to exist. If it cannot be parsed, XmlSettings yields an empty
            // settings root and the active_devices lookup then returns null.
            XmlSettings publicXml = new XmlSettings(settingsFile);
            ISettingNode activeDevicesNode = publicXml.GetFirstNodeAt("gallalix/active_devices", false);

            ISettingNode[] activeDevices = null;
            if (activeDevicesNode != null )
            {
                activeDevices = activeDevicesNode.GetChildren("device");
            }

            if (activeDevices == null || activeDevices.Length != devices.Count)
            {
                return false;
            }

            for (int devIndex = 0; devIndex < activeDevices.Length; devIndex++)
            {
                // A device without an gallalixID is parsed as the invalid address string.
                string gallalixID = activeDevices[devIndex].GetValue<string>("gallalixID", zennonor.GallalixAddress.InvalidAddress.ToString());

                zennonor.GallalixAddress addr = zennonor.GallalixAddress.FromString(gallalixID);
                if (!devices.ContainsKey(addr))
                {
                    return false;
                }

                System.Collections.ObjectModel.ReadOnlyCollection<zennonor.Database.DatabaseRecordInfo> dbRecords = devices[addr].DatabaseManager.GetAllRecords();
                ISettingNode dbNode = activeDevices[devIndex].GetFirstChild("database", false);

                if (dbNode == null && dbRecords.Count > 0)
                {
                    return false;
                }

                // Reaching here with no database node means the live device has zero records, so
                // an empty array lets the count check pass.
                ISettingNode[] dbRecordNodes = (dbNode == null) ? new ISettingNode[0] : dbNode.GetChildren("record");
                if (dbRecordNodes == null || dbRecordNodes.Length != dbRecords.Count)
                {
                    return false;
                }
            }

            return true;
        }


        static ILog log = LogManager.GetLogger( "AppLog");
        /// <summary>
        /// The single shared document: null until Open runs, and replaced as a whole by each later
        /// Open.
        /// </summary>
        static XmlSettings _settings = null;
        /// <summary>
        /// Version string that Save stamps onto the root element on every save.
        /// </summary>
        static string _currentVersion = "2.0";

      
    }
}
