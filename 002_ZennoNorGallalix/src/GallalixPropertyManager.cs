/*
 * Keeps GallalixProperty objects in a dictionary keyed by name, where a lookup of an unknown name
 * creates and stores a new property. Load reads each "p" child of a settings node into the
 * dictionary and reuses objects it already holds, while Save clears the node and writes one "p"
 * child per entry. The indexer, IsDirty, Load and Save lock the dictionary; GetProperty and the
 * Properties getter do not.
 */
using System.Collections.Generic;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// This class manages loading and saving a collection of properties via the ZennoNor.Settings utility class
    /// </summary>
    public class GallalixPropertyManager
    {
        #region Constructors
        /// <summary>
        /// Keeps named GallalixProperty objects and loads and saves them as "p" children of a
        /// settings node.
        /// </summary>
        public GallalixPropertyManager()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the live dictionary field itself, so callers that read or change it do so
        /// without the lock the other members take.
        /// </summary>
        public Dictionary<string, GallalixProperty> Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Never fails for a missing name: it adds a property with device value 0, and that entry
        /// is then saved like any other.
        /// </summary>
        public GallalixProperty this[string index]
        {
            get 
            {
                GallalixProperty property = null;
                lock (_properties)
                {
                    if (_properties.ContainsKey(index))
                    {
                        property = _properties[index];
                    }
                    else
                    {
                        // Not found, create/save it with a zero value
                        property = new GallalixProperty(index);
                        _properties[index] = property;
                    }
                }
                return property;
            }
        }

        public bool IsDirty
        {
            get 
            {
                // True as soon as any one property holds a pending value; the loop stops at the
                // first one found.
                bool dirty = false;
                lock (_properties)
                {
                    foreach (GallalixProperty property in _properties.Values)
                    {
                        if (property.IsDirty)
                        {
                            dirty = true;
                            break;
                        }
                    }
                }
                return dirty;
            }
        }
        #endregion

        #region Private Fields
        private Dictionary<string, GallalixProperty> _properties = new Dictionary<string, GallalixProperty>();
        #endregion

        #region GetProperty, Save
        /// <summary>
        /// Unlike the indexer, a new property starts with defaultValue as its device value; for an
        /// existing property defaultValue is ignored. This method works without taking the lock.
        /// </summary>
        public GallalixProperty GetProperty(string name, byte defaultValue)
        {
            GallalixProperty property;
            if (_properties.ContainsKey(name))
            {
                property = _properties[name];
            }
            else
            {
                // Property not in the collection, create it
                property = new GallalixProperty(name, defaultValue, string.Empty);
                _properties.Add(name, property);
            }                        
            return property;
        }

        public void Load(ISettingNode propertiesNode)
        {
            if (propertiesNode != null)
            {
                lock (_properties)
                {
                    // Now load the specified set of nodes
                    ISettingNode[] properties = propertiesNode.GetChildren("p");
                    foreach (ISettingNode node in properties)
                    {
                        // Load the property
                        string propName = node.GetValue<string>("name");
                        // Reusing an existing object means references held elsewhere see the
                        // loaded values. Properties already held but absent from the node stay in
                        // the dictionary.
                        GallalixProperty prop = _properties.ContainsKey(propName) ? _properties[propName] : new GallalixProperty(propName);
                        // GallalixProperty.Load returns true for any non-null node, so each loaded
                        // property is stored.
                        if (prop.Load(node))
                        {
                            _properties[propName] = prop;
                        }
                    }
                }
            }
        }

        public void Save(ISettingNode propertiesNode)
        {
            if (propertiesNode != null)
            {
                lock (_properties)
                {
                    // Children named "property" are removed as well as "p", so afterwards the node
                    // holds only the entries written below.
                    propertiesNode.RemoveAllChildren("property");
                    propertiesNode.RemoveAllChildren("p");

                    foreach (KeyValuePair<string, GallalixProperty> entry in _properties)
                    {
                        ISettingNode propertyNode = propertiesNode.AddChild("p");
                        // The dictionary key is written as the name; GallalixProperty.Save then
                        // writes its own _name over it.
                        propertyNode.SetValue<string>("name", entry.Key);
                        entry.Value.Save(propertyNode);
                    }
                }
            }
        }
        #endregion
    }
}
