using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Devices
{
    /// <summary>
    /// Keeps the devices that are not on the powerline/radio network: the network cameras of the
    /// settings' "cameras" node, one "camera" child each (the node TouchLinc's SettingsHelper
    /// edits), read when first asked for after a settings file opens, the main window adding and
    /// removing them here, and the iTachs, which 003's ITachList reads from the data folder's
    /// ITachs.xml into ITachs and writes from there. The core's generic-device lookup finds them
    /// under their type name, the genericType of their scripting ID.
    /// </summary>
    public static class GenericDeviceManager
    {
        private static List<Camera> _cameras;
        private static readonly List<ITach> _iTachs = new List<ITach>();

        static GenericDeviceManager()
        {
            ((GallalixCore)GallalixCore.IGallalixCore).SetGenericDeviceGetter(typeof(Camera).Name, FindCamera);
            ((GallalixCore)GallalixCore.IGallalixCore).SetGenericDeviceGetter(typeof(ITach).Name, FindITach);
            // The cameras are those of the settings file open: one opened later is read again.
            SLSettings.NewSettingsFileOpened += delegate { _cameras = null; };
        }

        public static List<ITach> ITachs
        {
            get { return _iTachs; }
        }

        /// <summary>
        /// Null when no iTach has that ID.
        /// </summary>
        public static ITach FindITach(int id)
        {
            return _iTachs.Find(iTach => iTach.ID == id);
        }

        public static IList<Camera> Cameras
        {
            get
            {
                if (_cameras == null)
                {
                    _cameras = new List<Camera>();
                    foreach (ISettingNode node in SLSettings.GetNodeAt("cameras", true).GetChildren("camera"))
                    {
                        Camera camera = new Camera();
                        GenericDeviceSettingsHelper.LoadDevice(node, camera);
                        _cameras.Add(camera);
                    }
                }
                return _cameras;
            }
        }

        /// <summary>
        /// Null when no camera has that ID.
        /// </summary>
        public static Camera FindCamera(int id)
        {
            foreach (Camera camera in Cameras)
            {
                if (camera.ID == id)
                    return camera;
            }
            return null;
        }
    }

    /// <summary>
    /// Writes and reads a generic device's settings: each property marked with a Setting attribute
    /// is a value of the node (or of its child element, when the attribute names one), in the
    /// attribute's order; the device's own OnSaveSettings/OnLoad run after.
    /// </summary>
    public static class GenericDeviceSettingsHelper
    {
        public static bool SaveDevice(ISettingNode node, IDevice device)
        {
            foreach (KeyValuePair<PropertyInfo, SettingAttribute> setting in GetSettings(device))
            {
                object value = setting.Key.GetValue(device, null);
                GetNode(node, setting.Value, true).SetStringValue(GetName(setting),
                    TypeDescriptor.GetConverter(setting.Key.PropertyType).ConvertToInvariantString(value) ?? string.Empty);
            }
            return device.OnSaveSettings(node);
        }

        /// <summary>
        /// Values the node lacks keep the device's own.
        /// </summary>
        public static bool LoadDevice(ISettingNode node, IDevice device)
        {
            foreach (KeyValuePair<PropertyInfo, SettingAttribute> setting in GetSettings(device))
            {
                ISettingNode valueNode = GetNode(node, setting.Value, false);
                string text = valueNode == null ? null : valueNode.GetStringValue(GetName(setting), null);
                if (text != null)
                    setting.Key.SetValue(device, TypeDescriptor.GetConverter(setting.Key.PropertyType).ConvertFromInvariantString(text), null);
            }
            return device.OnLoad(null, node);
        }

        private static List<KeyValuePair<PropertyInfo, SettingAttribute>> GetSettings(IDevice device)
        {
            List<KeyValuePair<PropertyInfo, SettingAttribute>> settings = new List<KeyValuePair<PropertyInfo, SettingAttribute>>();
            foreach (PropertyInfo property in device.GetType().GetProperties())
            {
                SettingAttribute attribute = (SettingAttribute)Attribute.GetCustomAttribute(property, typeof(SettingAttribute));
                if (attribute != null && property.CanWrite)
                    settings.Add(new KeyValuePair<PropertyInfo, SettingAttribute>(property, attribute));
            }
            settings.Sort((a, b) => a.Value.Order.CompareTo(b.Value.Order));
            return settings;
        }

        private static ISettingNode GetNode(ISettingNode node, SettingAttribute attribute, bool create)
        {
            return attribute.ElementName == null ? node : node.GetFirstChild(attribute.ElementName, create);
        }

        private static string GetName(KeyValuePair<PropertyInfo, SettingAttribute> setting)
        {
            return setting.Value.AttributeName ?? setting.Key.Name;
        }
    }
}
