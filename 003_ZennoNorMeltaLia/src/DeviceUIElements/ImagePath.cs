/*
 * Holds a camera image URL template and builds the final address from it. Format placeholders in
 * the path are filled from the parameter collection, with the resolution written into that
 * collection first. Credentials can then be added as a query string fragment.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using ZennoNor.MeltaLia.Properties;

using ZennoNor.Gallalix.Devices;
using System.IO;
using System.Net.NetworkInformation;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class ImagePath
    {
        public ImagePath(string path, string resolution, NameValueCollection parameters, string userInfoParam)
        {
            this.Path = path;
            this.Resolution = resolution;

            this.Parameters = parameters;
            this.UserInfoParam = userInfoParam;
        }

        public string Path { get; private set; }
        public string Resolution { get; private set; }
        public string UserInfoParam { get; private set; }

        public bool Active { get; set; }
        public bool Default { get; set; }

        /// <summary>
        /// This collection is the caller's instance, and expanding the path writes the "Resolution"
        /// entry back into it.
        /// </summary>
        public NameValueCollection Parameters { get; private set; }

        public string GetExpandedPath()
        {
            return GetExpandedResolution();
        }
        public string GetExpandedPath(string userName, string password)
        {
            string path = GetExpandedResolution();
            path = GetExpandedUserInfo(path, this.UserInfoParam, userName, password);
            return path;
        }
        private string GetExpandedResolution()
        {
            // With no parameters the path is returned unformatted, so the resolution is never
            // applied and braces in it stay as they are.
            if (Parameters.Count > 0)
            {
                if (!string.IsNullOrEmpty(Resolution))
                {
                    Parameters["Resolution"] = Resolution;
                }
                // The format arguments are all values stored under the collection's first key. For
                // example, a path "img?res={0}" whose first key is "Resolution" with value
                // "640x480" gives "img?res=640x480".
                return string.Format(Path, Parameters.GetValues(0));
            }

            return Path;
        }

        private static string GetExpandedUserInfo(string path, string userInfoParam, string userName, string password)
        {
            if (!string.IsNullOrEmpty(userInfoParam))
            {
                if (userInfoParam.StartsWith("?"))
                {
                    // TrimStart strips every leading '?', so the right separator can be added
                    // below whether or not the template already had one.
                    userInfoParam = userInfoParam.TrimStart('?');
                }
                userInfoParam = userInfoParam.Replace("{UserName}", userName);
                userInfoParam = userInfoParam.Replace("{Password}", password);
                // The separator depends on whether the path already has a query. For example,
                // "a?x=1" with "user={UserName}" and user "u" gives "a?x=1&user=u", while "a"
                // gives "a?user=u".
                if (path.IndexOf('?') < 0)
                {
                    path += "?" + userInfoParam;
                }
                else
                {
                    path += "&" + userInfoParam;
                }
            }

            return path;
        }
    }
}
