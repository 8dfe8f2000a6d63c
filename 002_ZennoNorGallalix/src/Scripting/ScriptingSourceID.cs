/*
 * Interns identifiers for scripting sources, where each ID is a source type plus a string
 * attribute dictionary. CreateID returns an already registered instance with a matching type and
 * attributes, or creates one and adds it to a static list guarded by a lock. Helper overloads
 * build the attribute sets for generic devices, device channels, devices and scenes. Because of
 * the interning, equal keys normally resolve to one shared object, while Equals compares type and
 * attribute contents.
 */
using System;
using System.Collections.Generic;

namespace ZennoNor.Gallalix.Scripting
{
    public class ScriptingSourceID : IEquatable<ScriptingSourceID>, IEqualityComparer<ScriptingSourceID>
    {
        private ScriptingSourceType _sourceType;
        /// <summary>
        /// The caller's dictionary is kept by reference and exposed through Attributes, so changing
        /// it later changes how this ID matches.
        /// </summary>
        private Dictionary<string, string> _attributes;

        protected ScriptingSourceID(ScriptingSourceType type, Dictionary<string, string> attributes)
        {
            _sourceType = type;
            _attributes = attributes;
        }

        public ScriptingSourceType SourceType { get { return _sourceType; } }

        public Dictionary<string, string> Attributes { get { return _attributes; } }

        /// <summary>
        /// Process-wide registry; entries are added and never removed.
        /// </summary>
        private static List<ScriptingSourceID> _sourceIDs = new List<ScriptingSourceID>();

        public bool Equals(ScriptingSourceID other)
        {
            // Compares contents; other's fields are read directly, so it must not be null.
            return ScriptingSourceID.Compare(_sourceType, other._sourceType, _attributes, other._attributes);
        }

        public bool Equals(ScriptingSourceID x, ScriptingSourceID y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(ScriptingSourceID obj)
        {
            // GetHashCode is not overridden in this class, so this is the object's reference hash.
            return obj.GetHashCode();
        }

        public static ScriptingSourceID CreateID(ScriptingSourceType type)
        {
            // Each call passes a new empty dictionary, and two empty dictionaries compare equal,
            // so a given type always gets the same instance back.
            return CreateID(type, new Dictionary<string, string>());
        }

        public static ScriptingSourceID CreateID(ScriptingSourceType type, Dictionary<string,string> attributes)
        {
            ScriptingSourceID id = null;
            // Lookup and insert share one lock, so two threads asking for the same key get the
            // same instance; the lock is reentrant, so GetExistingID taking it again does not
            // block.
            lock(_sourceIDs)
            {
                id = GetExistingID(type, attributes);
                if(id == null)
                {
                    id = new ScriptingSourceID(type, attributes);
                    _sourceIDs.Add(id);
                }
            }
            return id;
        }

        public static ScriptingSourceID CreateGenericDeviceID(string genericType, string genericID)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            attributes.Add("genericType", genericType);
            attributes.Add("genericID", genericID);

            return CreateID(ScriptingSourceType.GenericDevice, attributes);       
        }
        
        /// <summary>
        /// For non-generic types this only looks up and returns null when no ID exists yet. For
        /// generic devices it creates the ID if needed, requires the genericType and genericID keys
        /// and ignores any others.
        /// </summary>
        public static ScriptingSourceID GetID(ScriptingSourceType type, Dictionary<string,string> attributes)
        {
            ScriptingSourceID id = null;
            if(type != ScriptingSourceType.GenericDevice)
            {
                id = GetExistingID(type, attributes);
            }
            else
            {
                id = GetGenericDeviceID(attributes);
            }

            return id;
        }

        public static ScriptingSourceID GetID(IGallalixChannel channel)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            // Unlike GetID(type, attributes), this creates the ID when none exists.
            attributes.Add("address", channel.Device.Address.StringAddress());
            attributes.Add("channelID", channel.ChannelID.ToString());
            ScriptingSourceID id = CreateID(ScriptingSourceType.GallalixDevice, attributes);
            
            return id;
        }

        public static ScriptingSourceID GetID(IGallalixDevice device)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            attributes.Add("address", device.Address.StringAddress());
            // Devices use channelID "0", so a channel whose ChannelID prints as "0" shares the
            // device's ID.
            attributes.Add("channelID", "0");
            ScriptingSourceID id = CreateID(ScriptingSourceType.GallalixDevice, attributes);

            return id;
        }

        public static ScriptingSourceID GetID(Scene s)
        {
            Dictionary<string, string> attributes = new Dictionary<string, string>();
            attributes.Add("sceneID", s.ID.ToString());
            ScriptingSourceID id = CreateID(ScriptingSourceType.Scene, attributes);

            return id;
        }

        private static ScriptingSourceID GetExistingID(ScriptingSourceType type, Dictionary<string, string> attributes)
        {
            lock (_sourceIDs)
            {
                foreach (ScriptingSourceID id in _sourceIDs)
                {
                    // Short cut for scenes since duplicates have been found in the past.
                    if(type == ScriptingSourceType.Scene && 
                       id.SourceType == ScriptingSourceType.Scene)
                    {
                        // Scene IDs match on sceneID alone; other attributes are ignored, and a
                        // missing dictionary or key means no match.
                        if (attributes != null && 
                            id._attributes != null && 
                            attributes.ContainsKey("sceneID") == true && 
                            id._attributes.ContainsKey("sceneID") == true && 
                            attributes["sceneID"] == id._attributes["sceneID"])
                        {
                            return id;
                        }

                        // A stored scene entry never reaches the general comparison below.
                        continue;
                    }

                    // Argument order doesn't matter, since Compare first requires equal counts.
                    if (ScriptingSourceID.Compare(id._sourceType, type, id._attributes, attributes))
                    {
                        return id;
                    }
                }
            }

            return null;
        }

        private static ScriptingSourceID GetGenericDeviceID(Dictionary<string, string> attributes)
        {
            return CreateGenericDeviceID(attributes["genericType"], attributes["genericID"]);
        }

        private static bool Compare(ScriptingSourceType type1, ScriptingSourceType type2,
                                    Dictionary<string, string> attrib1, Dictionary<string, string> attrib2)
        {
            if(type1 != type2)
            {
                return false;
            }

            // Both null counts as equal; exactly one null does not.
            if(attrib1 == null && attrib2 == null)
            {
                return true;
            }

            if (attrib1 == null || attrib2 == null || attrib1.Count != attrib2.Count)
            {
                return false;
            }

            // With equal counts, finding every key of attrib1 in attrib2 with the same value means
            // the key sets are equal. Example: address A with channelID 1 matches channelID 1 with
            // address A, in either insertion order.
            foreach(string key in attrib1.Keys)
            {
                if(attrib2.ContainsKey(key) == false)
                {
                    return false;
                }

                // String == is ordinal and case-sensitive.
                if (attrib1[key] != attrib2[key])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
