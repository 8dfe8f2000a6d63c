using System;
using System.Xml;
using ZennoNor.Settings;
using System.IO;

namespace ZennoNor.TouchLinc
{
    /// <summary>
    /// SettingsHelper is a singleton class which works as a helper wrapper around the ZennoNor Settings framework.
    /// It helps to read/write settings from/to the currect settings file.
    /// </summary>
    public class SettingsHelper
    {
        // Singleton instance
        public static SettingsHelper INSTANCE
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// Read once when the type initializes, before _instance is built; the constructor below
        /// depends on this value, so this line must stay above _instance.
        /// </summary>
        private static string _settingsFileName = SLSettings.CurrentFileName;
        private static SettingsHelper _instance = new SettingsHelper();
        private XmlDocument _xmlDoc = new XmlDocument();

        /// <summary>
        /// SettingsHelper constructor which loads the xml file using the XmlDocument object.
        /// See INSTANCE for creating this singleton class.
        /// </summary>
        private SettingsHelper()
        {
            if (File.Exists(_settingsFileName))
            {
                _xmlDoc.Load(_settingsFileName);
                return;
            }
            // A missing settings file makes the static initializer throw, so any first use of
            // INSTANCE fails with a TypeInitializationException wrapping this exception.
            throw new Exception("SettingsHelper(): file not found : " + _settingsFileName);
        }

        /// <summary>
        /// Return an array of camera nodes.
        /// </summary>
        public ISettingNode[] GetCameras()
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            return cameras.GetChildren("camera");
        }

        /// <summary>
        /// Returns a camera ISettingsNode based on the passed in cameraId.
        /// </summary>
        public ISettingNode GetCamera(string cameraId)
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            foreach (ISettingNode node in cameras.GetChildren("camera"))
            {
                // Ids are compared as strings, so "01" does not match "1"; with duplicate ids only
                // the first match is returned.
                string id = node.GetValue<string>("id", "");
                if (id == cameraId)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Create a camera node in the settings file using the passed in parameters.
        /// </summary>
        public void CreateCamera(string url, string name, int freq)
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            ISettingNode newCamera = cameras.AddChild("camera");
            // The id is derived before any values are set on the new node, which has no id yet and
            // so would count as 0. With cameras 1, 2 and 5 the new one gets 6.
            int maxID = GetCameraMaxId() + 1;
            newCamera.SetStringValue("id", "" + maxID);
            newCamera.SetStringValue("name", name);
            newCamera.SetStringValue("url", url);
            newCamera.SetStringValue("freq", "" + freq);
            SLSettings.Save(true);
        }

        /// <summary>
        /// Updates the specified camera node in the settings file.
        /// </summary>
        public void UpdateCamera(string cameraId, string url, string name, int freq)
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            foreach (ISettingNode node in cameras.GetChildren("camera"))
            {
                string id = node.GetValue<string>("id", "");
                if (id == cameraId)
                {
                    node.SetStringValue("url", url);
                    node.SetStringValue("name", name);
                    node.SetStringValue("freq", "" + freq);
                    break;
                }
            }
            // Saves even when no camera matched, so an unknown id changes nothing but still
            // rewrites the file.
            SLSettings.Save(true);
        }

        /// <summary>
        /// Removes  the specified cameraId camera node in the settings file.
        /// </summary>
        public void RemoveCamera(string cameraId)
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            foreach (ISettingNode node in cameras.GetChildren("camera"))
            {
                string id = node.GetValue<string>("id", "");
                if (id == cameraId)
                {
                    // The loop exits right after removing, so it never keeps iterating over a
                    // collection it has just changed.
                    cameras.RemoveChild(node);
                    break;
                }
            }
            SLSettings.Save(true);
        }

        /// <summary>
        /// Returns the cameras node of the loaded xml document, creating it if needed.
        /// </summary>
        public XmlNode CreateCamerasNode()
        {
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            // This searches the privately loaded copy of the file, not the SLSettings tree, so a
            // node appended here is not written by SLSettings.Save.
            XmlNode node= _xmlDoc.SelectSingleNode("//settings/cameras");
            if(node == null)
            {
                node = _xmlDoc.CreateElement("cameras");
                _xmlDoc.DocumentElement.AppendChild(node);
            }
            return node;
        }

        /// <summary>
        /// Returns the highest camera ID.
        /// </summary>
        public int GetCameraMaxId()
        {
            // Starting at 0 means an empty list yields 0 and the first new camera gets id 1; with
            // ids 2 and 7 the result is 7.
            int maxID = 0;
            ISettingNode cameras = SLSettings.GetNodeAt("cameras", true);
            foreach (ISettingNode node in cameras.GetChildren("camera"))
            {
                // Ids that are missing or not numeric count as 0, so they never raise the maximum.
                int id = node.GetValue<int>("id", 0);
                if (id > maxID)
                {
                    maxID = id;
                }
            }
            return maxID;
        }

        /// <summary>
        /// Adds an attribute node to the specified node.
        /// </summary>
        public void AddAttribute(XmlDocument xmlDoc, XmlNode node, string attrName, string attrValue)
        {
            XmlAttribute attrNode = xmlDoc.CreateAttribute(attrName);
            attrNode.InnerXml = attrValue;
            node.Attributes.Append(attrNode);
        }
    }
}
