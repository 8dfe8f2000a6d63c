/*
 * Holds one XmlDocument whose root element must be named settings. The constructor loads it from a
 * file, or builds an empty one when the file is missing or cannot be parsed. Callers reach data
 * through RootNode or GetFirstNodeAt, which walk XmlSettingNode wrappers that all share this
 * object's SyncRoot. Save rotates timed backup copies of the existing file, deletes it, stamps the
 * version attribute and writes the document back under the same name, while SaveCopyToFile writes
 * elsewhere without backups. The version and name are read from root attributes each time a
 * document is loaded.
 */
using System;
using System.Xml;
using System.IO;
using ZennoNor.Logging;

namespace ZennoNor.Settings
{
    internal class XmlSettings
    {
        XmlDocument _doc;
        ISettingNode _rootNode;
        XmlElement _rootElement;
        string _fileName = string.Empty;
        string _version = string.Empty;
        string _settingsName = string.Empty;
        static ILog log = LogManager.GetLogger( "AppLog");

        /// <summary>
        /// One backup slot: NameMod is inserted before the extension, and HoursToLive is how old
        /// the slot's file may get before BackupFile overwrites it.
        /// </summary>
        private class BackupInfo
        {
            public string NameMod = string.Empty;
            public int HoursToLive = 1;

            public BackupInfo(string nameMod, int hoursToLive)
            {
                NameMod = nameMod;
                HoursToLive = hoursToLive;
            }

            public string GetFileName(string baseFileName)
            {
                string fileName = string.Empty;

                // For example, base Settings\HouseLinc.settings.xml with NameMod h1 gives
                // Settings\HouseLinc.settings.h1.xml, since only the last extension is split off.
                fileName = Path.Combine(Path.GetDirectoryName(baseFileName),
                    string.Format("{0}.{1}{2}", Path.GetFileNameWithoutExtension(baseFileName), NameMod, Path.GetExtension(baseFileName)));
                return fileName;
            }
        }

        /// <summary>
        /// Ordered from youngest to oldest. BackupFile walks the list from the end, so each slot
        /// copies from its younger neighbour before that neighbour is refreshed.
        /// </summary>
        static XmlSettings.BackupInfo[] _backupList =
        {
            new XmlSettings.BackupInfo("back",0), //back - optionally removed
            
            new XmlSettings.BackupInfo("h1",1), //h1 - 1 hour
            new XmlSettings.BackupInfo("h2",2), //h2 - 2 hour
            new XmlSettings.BackupInfo("h3",3), //h3 - 3 hour
            new XmlSettings.BackupInfo("h4",4), //h4 - 4 hour
            new XmlSettings.BackupInfo("h5",5), //h5 - 5 hour
            new XmlSettings.BackupInfo("h6",6), //h6 - 6 hour
            new XmlSettings.BackupInfo("h7",7), //h7 - 7 hour
            new XmlSettings.BackupInfo("h8",8), //h8 - 8 hour
            new XmlSettings.BackupInfo("h9",9), //h9 - 9 hour
            new XmlSettings.BackupInfo("h10",10), //h10 - 10 hour
            
            new XmlSettings.BackupInfo("d1",24), //d1 - 1 day    = 24 hours
            new XmlSettings.BackupInfo("d2",48), //d2 - 2 day    = 48 hours
            new XmlSettings.BackupInfo("d3",72), //d3 - 3 day    = 72
            new XmlSettings.BackupInfo("d4",96), //d4 - 4 day    = 96 hours
            new XmlSettings.BackupInfo("d5",120), //d5 - 5 day   = 120 hours
            new XmlSettings.BackupInfo("d6",144), //d6 - 6 day   = 144 hours
            new XmlSettings.BackupInfo("d7",168), //d7 - 7 day   = 168 hours
            
            new XmlSettings.BackupInfo("m1", 720), //m1 30 days
            new XmlSettings.BackupInfo("m2", 1440), //m2 60 days
            new XmlSettings.BackupInfo("m3", 2160), //m3 90 days
        };

        /// <summary>
        /// Loading happens at once. The object is usable even when the file is absent, holding an
        /// empty settings root in memory, and the file is written only on Save.
        /// </summary>
        internal XmlSettings(string fileName)
        {
            _fileName = fileName;
            Load();
        }

        /// <summary>
        /// GetFirstNodeAt splits paths on '/' only.
        /// </summary>
        char[] _pathSplit = { '/' };
        object _syncRoot = new object();

        internal object SyncRoot
        {
            get { return _syncRoot; }
        }


        #region ISettings Members
        public string GetCurrentFileName()
        {
            return _fileName;
        }

        public string SettingsVersion
        {
            get { return _version; }
        }

        public string SettingsName
        {
            get { return _settingsName; }
            set { _settingsName = value; }
        }

        public bool SaveCopyToFile(string fileName)
        {
            if (_doc == null)
            {
                return false;
            }

            bool bSuccess = false;
            try
            {
                _doc.Save(fileName);
                bSuccess = true;
            }
            catch (Exception e)
            {
                log.Error("XmlSettings.SaveCopyToFile failed:", e);
            }
            return bSuccess;
        }


        /// <summary>
        /// The existing file is backed up and deleted before writing; a failure in either step is
        /// logged and the write still goes ahead. A null or empty settingsVersion leaves the stored
        /// version attribute untouched.
        /// </summary>
        public bool Save(string settingsVersion)
        {
            if (_doc == null)
            {
                return false;
            }
            string saveFileName = _fileName;

            if (File.Exists(_fileName))
            {
                try
                {
                    BackupFile(_fileName);

                    File.Delete(_fileName);
                }
                catch (Exception e)
                {
                    log.Error("XmlSettings.Save - Backup failed:", e);
                }
            }
            bool bSuccess = false;
            try
            {
                if (!string.IsNullOrEmpty(settingsVersion))
                {
                    if (_version.CompareTo(settingsVersion) != 0)
                    {
                        _version = settingsVersion;
                    }

                    // Written even when the version did not change, so a file saved from a fresh
                    // document gains the version attribute here.
                    _rootNode.SetValue("version", _version);
                }

                _doc.Save(saveFileName);
                bSuccess = true;
            }
            catch (Exception e)
            {
                log.Error("XmlSettings.Save failed:", e);
            }
            return bSuccess;
        }

        public ISettingNode RootNode
        {
            get { return _rootNode; }
        }

        /// <summary>
        /// Each '/'-separated segment is looked up with GetFirstChild under the shared lock, and a
        /// segment missing with create false stops the walk and returns null. For example,
        /// "gallalix/active_devices" finds gallalix under the root, then active_devices under that.
        /// Empty segments from a leading or doubled '/' are passed on unchanged.
        /// </summary>
        public ISettingNode GetFirstNodeAt(string path, bool create)
        {
            string[] nodes = path.Split(_pathSplit);
            lock (_syncRoot)
            {
                ISettingNode rootNode = _rootNode;
                foreach (string node in nodes)
                {
                    rootNode = rootNode.GetFirstChild(node, create);
                    if (rootNode == null)
                    {
                        break;
                    }
                }
                return rootNode;
            }
        }
        #endregion

        /// <summary>
        /// A file that exists but fails to parse, or has no settings root, also falls through to a
        /// new empty document. A later Save then replaces that file after backing it up.
        /// </summary>
        private bool Load()
        {
            bool bSuccess = false;

            if (File.Exists(_fileName))
            {
                bSuccess = LoadFromFile(_fileName);
            }

            if (!bSuccess)
            {
                bSuccess = CreateNewSettingsFile(_fileName);
            }

            return bSuccess;
        }

        private bool CreateNewSettingsFile(string fileName)
        {
            lock (_syncRoot)
            {
                _doc = null;
                _rootNode = null;
                _doc = new XmlDocument();
                XmlElement rootElement = _doc.CreateElement("settings");
                _doc.AppendChild(rootElement);
                UpdateRootNode();
            }

            return true;
        }

        bool LoadFromFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            bool bSuccess = false;
            lock (_syncRoot)
            {
                // _rootNode is cleared first, so a failed load leaves no root wrapper until Load
                // falls back to CreateNewSettingsFile.
                _rootNode = null;
                _doc = null;
                try
                {
                    _doc = new XmlDocument();
                    _doc.Load(fileName);
                    bSuccess = UpdateRootNode();
                }
                catch (Exception e)
                {
                    log.Error("XmlSettings.LoadFromFile failed:", e);
                    bSuccess = false;
                }
            }

            return bSuccess;
        }

        private bool UpdateRootNode()
        {
            // The XPath "settings" from the document selects only a root element with that name;
            // any other root makes loading fail.
            _rootElement = _doc.SelectSingleNode("settings") as XmlElement;
            if (_rootElement == null)
            {
                return false;
            }

            _rootNode = new XmlSettingNode(SyncRoot, _rootElement);
            // A missing version reads as "0.0" and is then mapped to "2.0", so a document without
            // a version is treated as version 2.0.
            _version = _rootNode.GetValue("version", "0.0");
            _settingsName = _rootNode.GetStringValue("name", string.Empty);
            //
            // set back to 2.0 if 0.0
            if (_version.CompareTo("0.0") == 0)
            {
                _version = "2.0";
            }

            return true;
        }

        private void BackupFile(string fileName)
        {
            // Example of one save: if the h2 file was last written 2.5 hours ago, it is past its
            // 2-hour life and takes a copy of the h1 file. Then h1, if over an hour old, takes the
            // back file, and finally back takes the live file. A slot whose file is still young
            // keeps it, and slot i copies from slot i-1 only if that file exists.
            for (int i = _backupList.Length - 1; i >= 0; i--)
            {
                BackupInfo backupInfo = _backupList[i];

                string destName = backupInfo.GetFileName(fileName);
                bool bExpired = true;
                if (File.Exists(destName))
                {
                    FileInfo fInfo = new FileInfo(destName);
                    // back has zero hours to live, so unless its timestamp lies in the future it
                    // is always expired and refreshed from the live file on every save.
                    if ((DateTime.Now - fInfo.LastWriteTime).TotalHours < backupInfo.HoursToLive)
                    {
                        bExpired = false;
                    }
                }
                if (bExpired)
                {
                    string source = string.Empty;

                    if (i > 0)
                    {
                        BackupInfo bInfo = _backupList[i - 1];
                        source = bInfo.GetFileName(fileName);
                    }
                    else
                    {
                        source = fileName;
                    }
                    if (File.Exists(source))
                    {
                        File.Copy(source, destName, true);
                    }
                }
            }
        }
    }
}
