/*
 * Reads camera definitions from an XML file in the application data folder into a read-only list
 * of CameraType objects. It also indexes every ImagePath it creates by its path expanded with the
 * given credentials. Create builds both through LoadData and returns null when the file is missing
 * or not well-formed XML. Callers then read the distinct expanded paths, activate everything
 * behind one with SetActivePath, and count or clone the cameras that became active. Activation
 * only flips flags on ImagePath objects that the camera lists share with the index.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class CameraTypeList : ReadOnlyCollection<CameraType>
    {
        const string xmlFileName = "Cameras.xml";
        /// <summary>
        /// Maps each expanded path to every ImagePath that produced it. These are the same objects
        /// held in the cameras' Images lists, so flags set here show up in CameraType.Active.
        /// </summary>
        readonly Dictionary<string, List<ImagePath>> dictionary;

        CameraTypeList(List<CameraType> list, Dictionary<string, List<ImagePath>> dictionary)
            : base(list)
        {
            this.dictionary = dictionary;
        }

        /// <summary>
        /// Returns null rather than an empty list when loading fails, so callers must check for it.
        /// </summary>
        public static CameraTypeList Create(string userName, string password)
        {
            List<CameraType> list = new List<CameraType>();
            Dictionary<string, List<ImagePath>> dictionary = new Dictionary<string, List<ImagePath>>();

            if (LoadData(list, dictionary, userName, password) == true)
                return new CameraTypeList(list, dictionary);
            else
                return null;
        }

        /// <summary>
        /// Gives a snapshot of the index keys, each distinct, in the dictionary's enumeration
        /// order.
        /// </summary>
        public string[] GetUniquePaths()
        {
            string[] array = new string[dictionary.Keys.Count];
            dictionary.Keys.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// An unknown path is ignored. This only ever sets flags to true and never clears any.
        /// </summary>
        public void SetActivePath(string uniquePath)
        {
            if (dictionary.ContainsKey(uniquePath))
            {
                List<ImagePath> pathlist = dictionary[uniquePath];
                foreach (ImagePath path in pathlist)
                {
                    path.Active = true;
                }
            }
        }

        public int GetActiveCount()
        {
            int nCount = 0;
            foreach (CameraType type in this)
            {
                if (type.Active)
                    ++nCount;
            }
            return nCount;
        }

        /// <summary>
        /// Takes the first active camera in list order and copies it under the name "(Generic
        /// Camera)". The copy shares that camera's command collection and the same ImagePath
        /// objects in a new list. Returns null when no camera is active.
        /// </summary>
        public CameraType GetGenericCamera()
        {
            CameraType generic = null;
            foreach (CameraType type in this)
            {
                if (type.Active)
                {
                    generic = new CameraType("(Generic Camera)", type.Commands);
                    generic.Images.AddRange(type.Images);
                    break;
                }
            }
            return generic;
        }

        static bool LoadData(List<CameraType> list, Dictionary<string, List<ImagePath>> dictionary, string userName, string password)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, the loader does not fetch external entities or DTDs referenced by
            // the file.
            document.XmlResolver = null;
            try
            {
                // Only a missing file or malformed XML yields false. Other I/O errors, such as a
                // missing directory, propagate to the caller.
                document.Load(GetDataFilePath());
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (XmlException)
            {
                return false;
            }

            XmlNodeList camList = document.SelectNodes("/Cameras/Camera");
            foreach (XmlElement camElem in camList)
            {
                NameValueCollection commands = GetNameValuePairs(camElem.SelectNodes("Command"), "Name", "Path");
                CameraType camType = new CameraType(camElem.GetAttribute("Name"), commands);
                list.Add(camType);

                // Only Image elements whose Type is JPEG are read; all others are skipped.
                XmlNodeList imageElemList = camElem.SelectNodes("Image[@Type='JPEG']");
                foreach (XmlElement imageElement in imageElemList)
                {
                    string imageUserInfoParam = imageElement.GetAttribute("UserInfoParam");
                    // An image with a non-empty UserInfoParam is kept only when a user name or
                    // password was supplied. Images without that attribute are always kept.
                    if (string.IsNullOrEmpty(imageUserInfoParam) == true || !string.IsNullOrEmpty(userName) || !string.IsNullOrEmpty(password))
                    {
                        XmlElement resolutionElem = imageElement.SelectSingleNode("Param[@Name=\"Resolution\"]") as XmlElement;
                        NameValueCollection parameters = GetNameValuePairs(imageElement.SelectNodes("Param"), "Name", "DefaultValue");

                        if (resolutionElem == null)
                        {   // No resolution parameters

                            ImagePath imagePath = new ImagePath(imageElement.GetAttribute("Path"), string.Empty, parameters, imageUserInfoParam);
                            camType.Images.Add(imagePath);
                            AddUniquePath(dictionary, imagePath, userName, password);
                        }
                        else
                        {   // Resolutions found, but use all of them
                            // Takes the first Default attribute on any Param child, not
                            // necessarily the one on the Resolution Param.
                            XmlNode defaultAttribute = imageElement.SelectSingleNode("Param/@Default");
                            string defVal = defaultAttribute != null ? defaultAttribute.Value : null;

                            // Creates one ImagePath per ParamValue, so values 640x480 and 1280x960
                            // give two entries with the same Path. The value that equals Default,
                            // ignoring case, is flagged Default. A Resolution Param with no
                            // ParamValue children adds no image at all.
                            foreach (XmlElement supportedResElem in resolutionElem.SelectNodes("ParamValue"))
                            {
                                string itemVal = supportedResElem.GetAttribute("Value");

                                ImagePath imagePath = new ImagePath(imageElement.GetAttribute("Path"), itemVal, parameters, imageUserInfoParam);
                                bool isDefValue = string.Equals(itemVal, defVal, StringComparison.InvariantCultureIgnoreCase);
                                if (isDefValue == true)
                                    imagePath.Default = true;
                                camType.Images.Add(imagePath);
                                AddUniquePath(dictionary, imagePath, userName, password);
                            }
                        }
                    }
                }
            }//foreach camera
            return true;
        }

        static void AddUniquePath(Dictionary<string, List<ImagePath>> dictionary, ImagePath imagePath, string userName, string password)
        {
            // Images whose paths expand to the same string share one list, so activating that key
            // activates all of them.
            string uniquePath = imagePath.GetExpandedPath(userName, password);
            if (dictionary.ContainsKey(uniquePath) == false)
                dictionary[uniquePath] = new List<ImagePath>();
            dictionary[uniquePath].Add(imagePath);
        }

        /// <summary>
        /// NameValueCollection keeps a repeated name as several values under one key. A missing
        /// attribute contributes an empty string.
        /// </summary>
        static NameValueCollection GetNameValuePairs(XmlNodeList nodes, string nameKey, string valueKey)
        {
            NameValueCollection collection = new NameValueCollection();
            if (nodes != null)
            {
                foreach (XmlElement node in nodes)
                {
                    collection.Add(node.GetAttribute(nameKey), node.GetAttribute(valueKey));
                }
            }
            return collection;
        }

        /// <summary>
        /// The data file sits in the application data folder reported by the global settings
        /// singleton.
        /// </summary>
        static string GetDataFilePath()
        {
            return Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), xmlFileName);
        }
    }
}
