/*
 * Wraps one XmlElement as an ISettingNode. Child nodes are child elements found by XPath relative
 * to this element, and values are the element's attributes, converted to and from strings by the
 * TypeConverter for the requested type. Each lookup builds a fresh wrapper that shares the
 * syncRoot of the node it came from, so all nodes from one XmlSettings lock the same object. Reads
 * and attribute writes take that lock, while the removal methods act on the element directly.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using ZennoNor.Logging;

namespace ZennoNor.Settings
{
    public class XmlSettingNode : ISettingNode
    {
        protected internal static XmlElement _root = null;
        protected internal static object _settingLock = new object();

        /// <summary>
        /// Shared with every node derived from this one, and equal to XmlSettings.SyncRoot for
        /// nodes that start there.
        /// </summary>
        private object _syncRoot;
        private XmlElement _element;
        protected string _name = string.Empty;
        protected string _path = string.Empty;

        public XmlSettingNode(object syncRoot, XmlElement element)
        {
            _syncRoot = syncRoot;
            _element = element;
        }
        #region ISettingNode Members

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// name is evaluated as an XPath expression against this element, so a plain name finds the
        /// first child element with that tag. When no match exists and create is set, an empty
        /// element of that name is appended and returned; otherwise the result is null.
        /// </summary>
        public ISettingNode GetFirstChild(string name, bool create)
        {
            lock (_syncRoot)
            {
                XmlElement child = _element.SelectSingleNode(name) as XmlElement;
                if (child != null)
                {
                    return new XmlSettingNode(_syncRoot, child);
                }
                else if (create)
                {
                    return AddNewNode(name);
                }
            }
            return null;
        }

        /// <summary>
        /// The XPath selection runs under the lock and the matches are wrapped outside it.
        /// Non-element matches such as text or attribute nodes are skipped, and no match gives an
        /// empty array rather than null.
        /// </summary>
        public ISettingNode[] GetChildren(string name)
        {
            ISettingNode[] children = null;
            XmlNodeList childNodes = null;

            lock (_syncRoot)
            {
                childNodes = _element.SelectNodes(name);
            }


            if (childNodes != null)
            {
                List<ISettingNode> childList = new List<ISettingNode>();
                foreach (XmlNode node in childNodes)
                {
                    XmlElement child = node as XmlElement;
                    if (child != null)
                    {
                        childList.Add(new XmlSettingNode(_syncRoot, child));
                    }
                }
                children = childList.ToArray();
            }
            if (children == null)
            {
                children = new ISettingNode[0];
            }


            return children;
        }

        public ISettingNode AddChild(string name)
        {
            return AddNewNode(name);
        }

        /// <summary>
        /// XmlElement.RemoveAll drops attributes as well as child nodes, so every value on this
        /// node is cleared too.
        /// </summary>
        public bool RemoveAllChildren()
        {
            _element.RemoveAll();
            return true;
        }

        public bool RemoveAllChildren(string name)
        {
            // RemoveChild throws for any matched element that is not a direct child of this
            // element, which an XPath selecting deeper nodes would produce.
            XmlNodeList childNodes = _element.SelectNodes(name);
            foreach (XmlNode node in childNodes)
            {
                XmlElement child = node as XmlElement;
                if (child != null)
                {
                    _element.RemoveChild(child);
                }
            }
            return true;
        }


        /// <summary>
        /// Only XmlSettingNode instances can be removed; any other ISettingNode returns false. The
        /// child's element must be a direct child of this element.
        /// </summary>
        public bool RemoveChild(ISettingNode childNode)
        {
            XmlSettingNode node = childNode as XmlSettingNode;

            if (node == null)
            {
                return false;
            }

            _element.RemoveChild(node._element);

            return true;
        }

        public bool RemoveValue(string name)
        {
            _element.RemoveAttribute(name);

            return true;
        }

        /// <summary>
        /// A missing attribute, or a string the converter cannot parse, yields default(T), for
        /// example 0 for int. Callers therefore cannot tell an absent value from an invalid one or
        /// from a stored zero.
        /// </summary>
        public T GetValue<T>(string name)
        {
            T value;
            value = default(T);

            lock (_syncRoot)
            {
                if (_element.Attributes[name] != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                    if (converter != null)
                    {
                        try
                        {
                            value = (T)converter.ConvertFromString(_element.Attributes[name].Value);
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Uses the same conversion, but returns defaultValue when the attribute is missing or
        /// fails to convert. For example, GetValue("version", "0.0") returns "0.0" when the root
        /// has no version attribute.
        /// </summary>
        public T GetValue<T>(string name, T defaultValue)
        {
            T value = defaultValue;

            lock (_syncRoot)
            {
                if (_element.Attributes[name] != null)
                {
                    TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                    if (converter != null)
                    {
                        try
                        {
                            value = (T)converter.ConvertFromString(_element.Attributes[name].Value);
                        }
                        catch (Exception)
                        {
                            value = defaultValue;
                        }
                    }
                }
            }
            return value;
        }

        public string GetStringValue(string name)
        {
            lock (_syncRoot)
            {
                if (_element.Attributes[name] != null)
                {
                    return _element.Attributes[name].Value;
                }
            }

            return string.Empty;
        }

        public string GetStringValue(string name, string defaultValue)
        {
            lock (_syncRoot)
            {
                if (_element.Attributes[name] != null)
                {
                    return _element.Attributes[name].Value;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Attribute names are unique on one element, so Add cannot meet a duplicate key. The
        /// dictionary is a snapshot, and later changes to the node do not reach it.
        /// </summary>
        public Dictionary<string, string> GetAllValuesAsString()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();

            lock (_syncRoot)
            {
                foreach (XmlAttribute attribute in _element.Attributes)
                {
                    values.Add(attribute.Name, attribute.Value);
                }
            }

            return values;
        }

        /// <summary>
        /// Stores the TypeConverter's string form, overwriting any existing attribute, and
        /// GetValue&lt;T&gt; parses it back with the same converter. The value passed in is
        /// returned unchanged.
        /// </summary>
        public T SetValue<T>(string name, T value)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter != null)
            {
                string attributeValue = converter.ConvertToString(value);
                lock (_syncRoot)
                {
                    _element.SetAttribute(name, attributeValue);
                }
            }

            return value;
        }

        public string SetStringValue(string name, string value)
        {
            lock (_syncRoot)
            {
                _element.SetAttribute(name, value);
            }

            return value;
        }
        #endregion

        /// <summary>
        /// CreateElement throws for a name that is not a valid XML element name. GetFirstChild with
        /// create therefore only works when its XPath name is also a plain tag.
        /// </summary>
        private ISettingNode AddNewNode(string name)
        {
            XmlElement newElement = _element.OwnerDocument.CreateElement(name);
            _element.AppendChild(newElement);

            return new XmlSettingNode(_syncRoot, newElement);
        }
    }
}
