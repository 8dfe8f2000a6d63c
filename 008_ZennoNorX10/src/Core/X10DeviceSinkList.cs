/*
 * Keeps, for each X10 address, a list of listeners, and each of those lists is itself an
 * IX10Notify that passes one message on to all of its members. Every public member locks the
 * dictionary, and a per-address list is locked only while the dictionary lock is held, or alone
 * when a message is delivered, so the lock order is always dictionary first. Add creates a list on
 * first use. The Remove overloads drop lists that become empty. The enumerator and Keys hand out
 * copies, while the indexer hands out the live list.
 */
using System;
using System.Collections.Generic;
using ZennoNor.X10;


namespace ZennoNor.X10.Core
{
	/// <summary>
	/// Equal but separate X10Address instances find the same entry because the dictionary uses
	/// X10Address.Equals and GetHashCode.
	/// </summary>
	public class X10DeviceSinkList : IEnumerable<KeyValuePair<X10Address,IX10NotifyList>>
	{
      private Dictionary<X10Address, IX10NotifyList> _list = new Dictionary<X10Address,IX10NotifyList>();

		/// <summary>
		/// The same sink may be added twice to one address; it is then called twice per message,
		/// and each Remove takes away only one occurrence.
		/// </summary>
		public void Add(X10Address address, IX10Notify sink)
		{
         lock (_list)
         {
            if (!_list.ContainsKey(address))
            {
               _list.Add(address, new IX10NotifyList());
            }

            IX10NotifyList sinks = _list[address];
            
            lock (sinks)
            {
               sinks.Add(sink);
            }
         }
		}

      public void Clear()
      {
         lock (_list)
         {
            _list.Clear();
         }
      }

      /// <summary>
      /// Returns false, without sweeping, when the address is unknown or the sink is not in its
      /// list; otherwise removes one occurrence of the sink and deletes the address once its list
      /// is empty.
      /// </summary>
      public bool Remove(X10Address key, IX10Notify sink)
      {
         lock (_list)
         {
            if (!_list.ContainsKey(key))
            {
               return false;
            }

            IX10NotifyList sinks = _list[key];

            lock (sinks)
            {
               if (!sinks.Remove(sink))
               {
                  return false;
               }

               if (sinks.Count == 0)
               {
                  _list.Remove(key);
               }
            }

            // Also drops other lists that were emptied through the live list returned by the
            // indexer.
            CleanUpEmptyLists();
         }
         return true;
      }

      /// <summary>
      /// Removes one occurrence of the sink from every address and returns true if at least one
      /// list held it.
      /// </summary>
      public bool Remove(IX10Notify sink)
      {
         bool removed = false;
         
         lock (_list)
         {
            foreach (IX10NotifyList sinks in _list.Values)
            {
               lock (sinks)
               {
                  if (sinks.Remove(sink))
                  {
                     removed = true;
                  }
               }
            }
            CleanUpEmptyLists();
         }

         return removed;
      }

      /// <summary>
      /// Keys are collected first and removed afterwards because removing from a Dictionary while
      /// enumerating its Keys throws InvalidOperationException. The lock is re-entrant, so calls
      /// from Remove, which already holds it, do not block.
      /// </summary>
      private void CleanUpEmptyLists()
      {
         List<X10Address> emptyList;

			lock (_list)
			{
            emptyList = new List<X10Address>();

            foreach (X10Address key in _list.Keys)
            {
               if (_list[key].Count <= 0)
               {
                  emptyList.Add(key);
               }
            }

            foreach (X10Address key in emptyList)
            {
               _list.Remove(key);
            }
         }
      }

      public bool ContainsKey(X10Address key)
      {
         bool result;
			lock (_list)
			{
				result = _list.ContainsKey(key);
			}
        	return result;
		}

      /// <summary>
      /// Counts addresses, not listeners.
      /// </summary>
      public int Count
      {
         get
          {
             int count;
            lock (_list)
            {
               count = _list.Count;
            }

            return count;
         }
      }

     public Dictionary<X10Address, IX10NotifyList>.KeyCollection Keys
		{
			get
			{
                Dictionary<X10Address,IX10NotifyList>.KeyCollection keys;
                lock (_list)
				{
                    // The keys of a copy, so iterating them after the lock is released is safe.
                    keys = new Dictionary<X10Address,IX10NotifyList>(_list).Keys;
				}

                return keys;
			}
		}

      /// <summary>
      /// Throws KeyNotFoundException for an unknown address; callers that change the returned list
      /// should lock it, as this class does.
      /// </summary>
      public IX10NotifyList this[X10Address key]
      {
         get
         {
            IX10NotifyList ret;

            lock (_list)
            {
               ret = _list[key];
            }

            return ret;
         }
      }

      #region IEnumerable<KeyValuePair<X10Address,IX10NotifyList>> Members

      public IEnumerator<KeyValuePair<X10Address,IX10NotifyList>> GetEnumerator()
      {
         // Enumerates a copy of the dictionary taken under the lock.
         lock (_list)
         {
            return new List<KeyValuePair<X10Address,IX10NotifyList>>(_list).GetEnumerator();
         }
      }

      #endregion

      #region IEnumerable Members

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }

   public class IX10NotifyList : List<IX10Notify>, IX10Notify
   {
      #region IX10Notify Members

      void IX10Notify.OnX10Message(X10Message message)
      {
         // The list is copied under the lock and the listeners run outside it, so a listener may
         // add or remove listeners for this same address; changes apply from the next message.
         IX10Notify[] sinks;
         lock (this)
         {
            sinks = this.ToArray();
         }
         foreach (IX10Notify sink in sinks)
         {
            sink.OnX10Message(message);
         }
      }
      #endregion
   }
}
