/*
 * Holds one camera definition: its display name, a command table given at construction, and a list
 * of image paths that the loader fills after construction. ToString returns the name, for display
 * in lists.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace ZennoNor.MeltaLia.DeviceUIElements
{
    internal class CameraType
    {
        readonly List<ImagePath> images = new List<ImagePath>();

        public CameraType(string name, NameValueCollection commands)
        {
            Name = name;
            Commands = commands;
        }

        public string Name { get; private set; }

        public string Model { get; private set; }

        public ImagePath SelectedImage { get; set; }

        public List<ImagePath> Images { get { return images; } }

        public NameValueCollection Commands { get; private set; }

        /// <summary>
        /// True as soon as any image path in the list is flagged active; a camera with no images is
        /// never active.
        /// </summary>
        public bool Active
        {
            get
            {
                foreach (ImagePath path in Images)
                {
                    if (path.Active == true)
                        return true;
                }
                return false;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
