/*
 * Keeps, for each device address, the list of sinks that want that address's messages. An
 * address's list is created on the first add and dropped once it empties. Every member takes the
 * dictionary lock, and any change to one address's list also takes that list's own lock, in that
 * order; the list takes the same lock when it copies itself to forward a message. Keys and
 * enumeration return snapshots, while the indexer returns the live list object.
 */
namespace ZennoNor.Gallalix.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class GallalixDeviceSinkList : IEnumerable<KeyValuePair<GallalixAddress, IGallalixNotifyList>>
    {
        private Dictionary<GallalixAddress, IGallalixNotifyList> _list = new Dictionary<GallalixAddress, IGallalixNotifyList>();

        /// <summary>
        /// A sink added twice under one address is held twice and receives each message twice; each
        /// Remove call drops one of those entries.
        /// </summary>
        internal void Add(GallalixAddress address, IGallalixNotify sink)
        {
            lock (this._list)
            {
                if (!this._list.ContainsKey(address))
                {
                    this._list.Add(address, new IGallalixNotifyList());
                }
                
                IGallalixNotifyList list = this._list[address];
                lock (list)
                {
                    list.Add(sink);
                }
            }
        }

        /// <summary>
        /// Drops every address and its list in one step, without taking the per-list locks.
        /// </summary>
        internal void Clear()
        {
            lock (this._list)
            {
                this._list.Clear();
            }
        }

        /// <summary>
        /// Returns false when the address is unknown or the sink is not in its list, leaving the
        /// dictionary unchanged. Otherwise the address is dropped if its list is now empty, and the
        /// sweep below removes any other empty list.
        /// </summary>
        internal bool Remove(GallalixAddress key, IGallalixNotify sink)
        {
            lock (this._list)
            {
                if (!this._list.ContainsKey(key))
                {
                    return false;
                }

                IGallalixNotifyList list = this._list[key];
                lock (list)
                {
                    if (!list.Remove(sink)) return false;
                    if (list.Count == 0) this._list.Remove(key);
                }

                this.CleanUpEmptyLists();
            }
            return true;
        }

        /// <summary>
        /// Removes one entry of the sink from every address's list it appears in and returns true
        /// if any list held it; lists left empty are then swept out.
        /// </summary>
        internal bool Remove(IGallalixNotify sink)
        {
            bool result = false;
            lock (this._list)
            {
                foreach (IGallalixNotifyList list in this._list.Values)
                {
                    lock (list)
                    {
                        if (list.Remove(sink))
                        {
                            result = true;
                        }
                    }
                }
                this.CleanUpEmptyLists();
            }
            return result;
        }

        private void CleanUpEmptyLists()
        {
            // Both callers already hold the dictionary lock; Monitor locks are reentrant, so
            // taking it again here does not block.
            lock (this._list)
            {
                // Keys are gathered first because removing from a Dictionary while enumerating it
                // throws.
                List<GallalixAddress> list = new List<GallalixAddress>();
                foreach (GallalixAddress key in this._list.Keys)
                {
                    if (this._list[key].Count <= 0)
                    {
                        list.Add(key);
                    }
                }
                foreach (GallalixAddress address in list)
                {
                    this._list.Remove(address);
                }
            }
        }

        public bool ContainsKey(GallalixAddress key)
        {
            lock (this._list)
            {
                return this._list.ContainsKey(key);
            }
        }

        public int Count
        {
            get
            {
                lock (this._list)
                {
                    return this._list.Count;
                }
            }
        }

        /// <summary>
        /// Returns the keys of a copy taken under the lock, so iterating them afterwards is safe.
        /// </summary>
        public Dictionary<GallalixAddress, IGallalixNotifyList>.KeyCollection Keys
        {
            get
            {
                lock (this._list)
                {
                    return new Dictionary<GallalixAddress, IGallalixNotifyList>(this._list).Keys;
                }
            }
        }

        public IGallalixNotifyList this[GallalixAddress key]
        {
            get
            {
                lock (this._list)
                {
                    // Throws KeyNotFoundException for an unregistered address, so check
                    // ContainsKey first; the returned list is the shared one, not a copy.
                    return this._list[key];
                }
            }
        }

        /// <summary>
        /// Enumerates a copy of the dictionary taken under the lock.
        /// </summary>
        public IEnumerator<KeyValuePair<GallalixAddress, IGallalixNotifyList>> GetEnumerator()
        {
            lock (this._list)
            {
                return new List<KeyValuePair<GallalixAddress, IGallalixNotifyList>>(this._list).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
