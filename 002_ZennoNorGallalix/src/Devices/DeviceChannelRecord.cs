/*
 * Reads one device channel's settings from an XML element: an optional defaultName attribute, a
 * controller child with assembly, type and group attributes, and a responder child with assembly
 * and type attributes. The constructor loads at once, and any value whose attribute or child is
 * absent keeps its empty or InvalidGroup default. ControllerValid and ResponderValid then tell
 * callers whether each side has enough values to be used.
 */
using System.Xml;

using ZennoNor.Gallalix.Devices;

namespace ZennoNor.Gallalix.Devices
{
    public class DeviceChannelRecord
    {
        // Channel Default names
        string _defaultName = string.Empty;
    
        /// <summary>
        /// Nothing in this class assigns _ID after this initializer, so ID returns -1.
        /// </summary>
        int _ID = -1;

        // Controller and Responder aseemblies
        string _controllerAssembly = string.Empty;
        string _controllerType     = string.Empty;
        /// <summary>
        /// InvalidGroup stands for "no group read" and is one of the values ControllerValid checks.
        /// </summary>
        GallalixGroup _controllerGroup     = GallalixGroup.InvalidGroup;

        string _responderAssembly = string.Empty;
        string _responderType     = string.Empty;

        public DeviceChannelRecord(XmlNode node)
        {
            // LoadFromSettings is internal and can run again; a later call overwrites only the
            // values whose attributes it finds and leaves the rest as they were.
            LoadFromSettings(node);
        }

        /// <summary>
        /// Is enough info present to continue
        /// </summary>
        public bool ControllerValid
        {
            get 
            {
                bool result = false;
                // All three controller values are needed: a controller element with assembly and
                // type but no group attribute keeps InvalidGroup, so this yields false.
                result = _controllerAssembly!=string.Empty && 
                         _controllerType!=string.Empty     && 
                         _controllerGroup!=GallalixGroup.InvalidGroup ? true : false;
                return result;
            }
        }

        /// <summary>
        /// Is enough info present to continue
        /// </summary>
        public bool ResponderValid
        {
            get 
            {
                bool result = false;
                // The responder side has no group, so only assembly and type are checked; an
                // attribute given as an empty string counts the same as a missing one.
                result = _responderAssembly!=string.Empty && 
                         _responderType!=string.Empty ? true : false;
                return result;
            }
        }

        public int ID
        {
            get { return _ID; }
        }
        public string ControllerAssembly
        {
            get { return _controllerAssembly; }
        }
        public string ControllerType
        {
            get { return _controllerType; }
        }
        public GallalixGroup ControllerGroup
        {
            get { return _controllerGroup; }
        }
        public string ResponderAssembly
        {
            get { return _responderAssembly; }
        }
        public string ResponderType
        {
            get { return _responderType; }
        }


        /// <summary>
        /// The node must be an element: XmlNode.Attributes is null for other node kinds, and the
        /// first GetNamedItem call would then throw.
        /// </summary>
        internal void LoadFromSettings(XmlNode node)
        {
            // Load the default name of the channel
            XmlNode attribute = node.Attributes.GetNamedItem("defaultName");
            if (attribute != null)
            {
                _defaultName = attribute.Value;
            }
            // Read DeviceController class type and group assignment.
            XmlNode controllerNode = node.SelectSingleNode("controller");
            if (controllerNode != null)
            {
                XmlNode controllerAttrib = controllerNode.Attributes.GetNamedItem("assembly");
                if (controllerAttrib != null)
                {
                    _controllerAssembly = controllerAttrib.Value;
                }

                XmlNode controllerTypeAttrib = controllerNode.Attributes.GetNamedItem("type");
                if (controllerTypeAttrib != null)
                {
                    _controllerType = controllerTypeAttrib.Value;
                }

                XmlNode controllerGroupAttrib = controllerNode.Attributes.GetNamedItem("group");
                if (controllerGroupAttrib != null)
                {
                    // An unparseable group string is left to GallalixGroup.FromString to handle.
                    _controllerGroup = GallalixGroup.FromString(controllerGroupAttrib.Value);
                }
            }

            // Read DeviceResponder class type and device ID
            XmlNode responderNode = node.SelectSingleNode("responder");
            if (responderNode != null)
            {
                XmlNode responderAttrib = responderNode.Attributes.GetNamedItem("assembly");
                if (responderAttrib != null)
                {
                    _responderAssembly = responderAttrib.Value;
                }

                XmlNode responderTypeAttrib = responderNode.Attributes.GetNamedItem("type");
                if (responderTypeAttrib != null)
                {
                    _responderType = responderTypeAttrib.Value;
                }
            }
        }
    }
}
