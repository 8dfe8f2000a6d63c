/*
 * Wraps a dictionary of devices keyed by address, taking a monitor on the dictionary itself around
 * each single read or write. Adding, removing, clearing and replacing entries are internal to the
 * assembly, while lookups, counts and enumeration are public. SyncRoot hands out the same lock
 * object, so a caller that needs several calls or an enumeration to see one consistent state can
 * lock it around them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// this class is a thread safe collection of IGallalixDevices
    /// </summary>
    public sealed class GallalixDeviceList : IEnumerable<KeyValuePair<GallalixAddress, IGallalixDevice>>
    {
        /// <summary>
        /// The dictionary also serves as the lock object for every member and for SyncRoot.
        /// </summary>
        private Dictionary<GallalixAddress, IGallalixDevice> _list = new Dictionary<GallalixAddress, IGallalixDevice>();

        internal void Add(GallalixAddress key, IGallalixDevice value)
        {
            Monitor.Enter(_list);
            try
            {
                // Dictionary.Add throws on a duplicate address; the finally block still releases
                // the lock before the exception leaves.
                _list.Add(key, value);
            }
            finally
            {
                Monitor.Exit(_list);
            }
        }

        internal void Clear()
        {
            Monitor.Enter(_list);
            try
            {
                _list.Clear();
            }
            finally
            {
                Monitor.Exit(_list);
            }
        }

        internal bool Remove(GallalixAddress key)
        {
            bool removed;

            Monitor.Enter(_list);
            try
            {
                removed = _list.Remove(key);
            }
            finally
            {
                Monitor.Exit(_list);
            }

            return removed;
        }

        public object SyncRoot
        {
            get { return _list; }
        }
        
        public bool ContainsKey(GallalixAddress key)
        {
            // A null key returns false here rather than reaching the dictionary, which would throw
            // on null.
            if (key == null)
            {
                return false;
            }

            bool hasKey;

            Monitor.Enter(_list);
            try
            {
                hasKey = _list.ContainsKey(key);
            }
            finally
            {
                Monitor.Exit(_list);
            }

            return hasKey;
        }

        public bool ContainsValue(IGallalixDevice value)
        {
            bool hasValue;

            Monitor.Enter(_list);
            try
            {
                hasValue = _list.ContainsValue(value);
            }
            finally
            {
                Monitor.Exit(_list);
            }

            return hasValue;
        }

        public int Count
        {
            get
            {
                int count;

                Monitor.Enter(_list);
                try
                {
                    count = _list.Count;
                }
                finally
                {
                    Monitor.Exit(_list);
                }

                return count;
            }
        }

        public Dictionary<GallalixAddress, IGallalixDevice>.KeyCollection Keys
        {
            get 
            {
                Dictionary<GallalixAddress, IGallalixDevice>.KeyCollection keys;

                Monitor.Enter(_list);
                try
                {
                    // The lock covers only fetching the collection object; the returned collection
                    // is a live view of the dictionary, so reading it later happens outside this
                    // lock.
                    keys = _list.Keys;
                }
                finally
                {
                    Monitor.Exit(_list);
                }

                return keys; 
            }
        }

        public bool TryGetValue(GallalixAddress key, out IGallalixDevice value)
        {
            bool gotValue;

            Monitor.Enter(_list);
            try
            {
                // Unlike the indexer, an address that is not stored returns false, with value set
                // to null.
                gotValue = _list.TryGetValue(key, out value);
            }
            finally
            {
                Monitor.Exit(_list);
            }

            return gotValue;
        }

        public Dictionary<GallalixAddress, IGallalixDevice>.ValueCollection Values
        {
            get 
            {
                Dictionary<GallalixAddress, IGallalixDevice>.ValueCollection values;

                Monitor.Enter(_list);
                try
                {
                    values = _list.Values;
                }
                finally
                {
                    Monitor.Exit(_list);
                }

                return values;
            }
        }

        public IGallalixDevice this[GallalixAddress key]
        {
            get
            {
                IGallalixDevice element;

                Monitor.Enter(_list);
                try
                {
                    // An absent address makes the dictionary indexer throw KeyNotFoundException;
                    // TryGetValue is the non-throwing way to look up.
                    element = _list[key];
                }
                finally
                {
                    Monitor.Exit(_list);
                }

                return element;
            }

            internal set
            {
                Monitor.Enter(_list);
                try
                {
                    // Unlike Add, the internal setter inserts or overwrites, so a duplicate
                    // address replaces the stored device.
                    _list[key] = value;
                }
                finally
                {
                    Monitor.Exit(_list);
                }
            }
        }

        #region IEnumerable<KeyValuePair<GallalixAddress,IGallalixDevice>> Members

        public IEnumerator<KeyValuePair<GallalixAddress, IGallalixDevice>> GetEnumerator()
        {
            // Enumeration goes straight to the dictionary without taking the lock. A caller whose
            // loop may run alongside changes should hold SyncRoot for the whole loop, since the
            // dictionary's enumerator throws if the dictionary is modified mid-loop.
            return ((IEnumerable<KeyValuePair<GallalixAddress,IGallalixDevice>>)_list).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable)_list).GetEnumerator();
        }
        
        #endregion
    }
}
