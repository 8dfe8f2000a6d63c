/*
 * Collects log4net events into a fixed-size ring buffer and exposes them as a read-only
 * IBindingList, so a UI control can bind to the latest entries. Logging threads reach Add through
 * Append. Add only queues events in a locked temporary batch, and the first event of each batch
 * posts NewDataInTempList through the AsyncOperation that AttachUI created. That callback swaps
 * the batch out under the lock, copies it into the ring on the posting context's thread and raises
 * a Reset. The ring, head and count are written by the posted callbacks and the Capacity setter,
 * while the batch is guarded by _tempListLock.
 */
using System;
using System.Collections;
using System.ComponentModel;
using log4net.Appender;
using System.Collections.Generic;
using log4net.Filter;
using System.Threading;
using log4net.Core;
using log4net.Layout;

namespace ZennoNor.Logging
{
    public class BindableAppender : AppenderSkeleton, IBindingList
    {
        #region Properties

        /// <summary>
        /// Number of ring slots; once _count reaches it, each new event overwrites the oldest slot.
        /// </summary>
        private int _capacity = 5000;
        /// <summary>
        /// Number of filled slots, from 0 up to _capacity; it stops growing once the ring wraps.
        /// </summary>
        private int _count;
        /// <summary>
        /// Slot the next event is written to; the newest stored event sits just before it.
        /// </summary>
        private int _currentHead;
        private LevelRangeFilter _lrf = new LevelRangeFilter();
        private bool _pause;
        private LoggingEvent[] _list;
        private AsyncOperation _asyncOperation;
        private SendOrPostCallback _notifyNewItem;

	    /// <summary>
	    /// Only the starting size of each batch list; a batch grows past it if the UI context does
	    /// not drain it in time.
	    /// </summary>
	    private int _tempCapacity = 500;
	    /// <summary>
	    /// Batch of events waiting for the UI-side drain; null means no drain is pending, so the
	    /// next Add must post one.
	    /// </summary>
	    private List<LoggingEvent> _tempList;
	    private object _tempListLock = new object();

        #endregion

        #region Constructor

        public BindableAppender() : this(5000)
        { }

        public BindableAppender(int capacity)
        {
            _capacity = capacity;
            _list = new LoggingEvent[_capacity];
            _notifyNewItem = new SendOrPostCallback(NewDataInTempList);
        }

        #endregion

        #region Exposed Functions

        /// <summary>
        /// While true, Add returns at once, so events logged during the pause are lost rather than
        /// buffered.
        /// </summary>
        public bool Pause
        {
            get { return _pause; }
            set
            {
                _pause = value;
            }
        }

        /// <summary>
        /// Resets the filter to accept Info through Off and registers this appender through
        /// BasicConfigurator. Levels set before this call are overwritten, so set MinLogLevel and
        /// MaxLogLevel afterwards.
        /// </summary>
        public bool Configure()
        {
            _lrf.AcceptOnMatch = true;
            _lrf.LevelMax = log4net.Core.Level.Off;
            _lrf.LevelMin = log4net.Core.Level.Info;
            AddFilter(_lrf);
            log4net.Config.BasicConfigurator.Configure(this);

            return true;
        }

        /// <summary>
        /// Call on the UI thread: AsyncOperationManager binds the operation to that thread's
        /// SynchronizationContext, and every later drain, clear and schema post runs there. Any
        /// previous operation is completed first. The immediate post drains events queued before a
        /// UI was attached. Those Adds found no operation to post through and left _tempList
        /// non-null, which stops later Adds from posting.
        /// </summary>
        public void AttachUI()
        {
            if (_asyncOperation != null)
            {
                _asyncOperation.OperationCompleted();
                _asyncOperation = null;
            }
            _asyncOperation = AsyncOperationManager.CreateOperation(this);
            if (_asyncOperation != null)
            {
                _asyncOperation.Post(_notifyNewItem, null);
            }
        }

        public log4net.Core.Level MaxLogLevel
        {
            get
            {
                return _lrf.LevelMax;
            }
            set
            {
                _lrf.LevelMax = value;
            }
        }

        public log4net.Core.Level MinLogLevel
        {
            get
            {
                return _lrf.LevelMin;
            }
            set
            {
                _lrf.LevelMin = value;
            }
        }

        #endregion

        #region IBindingList
        public event ListChangedEventHandler ListChanged;

        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public object AddNew()
        {
            throw new NotSupportedException();
        }

        public bool AllowEdit
        {
            get { return false; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return false; }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        public bool IsSorted
        {
            get { return false; }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        public void RemoveSort()
        {
            throw new NotSupportedException();
        }

        public ListSortDirection SortDirection
        {
            get { throw new NotSupportedException(); }
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// True because ListChanged is raised after each drained batch, after a clear, and as a
        /// schema notice.
        /// </summary>
        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }
        #endregion

        #region IList
        /// <summary>
        /// Returns 0 without storing anything; events enter the buffer only through
        /// Add(LoggingEvent).
        /// </summary>
        public int Add(object value)
        {
            return 0;
        }

        /// <summary>
        /// Posts the reset to the UI context so it runs on the same thread as the drain; with no UI
        /// attached nothing is cleared. Events still waiting in _tempList are kept.
        /// </summary>
        public void Clear()
        {
            if (_asyncOperation != null)
            {
                _asyncOperation.Post(new SendOrPostCallback(ClearInternal), null);
            }
        }

        public bool Contains(object value)
        {
            return false;
        }

        public int IndexOf(object value)
        {
            return 0;
        }

        public void Insert(int index, object value)
        {
            ;
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Index 0 is the newest event and higher indices go back in time. Example with capacity 5
        /// after three events (head 3): index 0 reads slot 2, index 2 reads slot 0, and index 3
        /// reads slot 4, which is still null.
        /// </summary>
        public object this[int index]
        {
            get
            {
                int x = GetRelativeReadIndex(index);
                object oo = _list[x];
                return oo;
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region ICollection
        public void CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Counts filled slots, not events ever logged, so it never exceeds Capacity.
        /// </summary>
        public int Count
        {
            get { return _count; }
        }

        public bool IsSynchronized
        {
            get { return true; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        #endregion

        #region IEnumerable
        /// <summary>
        /// Walks every slot from newest to oldest and skips nulls, so before the ring fills it
        /// yields only the stored events.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < _capacity; i++)
            {
                object o = this[i];
                if (o != null)
                    yield return o;
            }
        }

        #endregion

        #region Logic
        /// <summary>
        /// Setting it allocates a new array, dropping every stored event and resetting head and
        /// count without raising ListChanged.
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
            set
            {
                _capacity = value;
                _list = new LoggingEvent[_capacity];
                _currentHead = 0;
                _count = 0;
            }
        }

        /// <summary>
        /// Runs on logging threads. Only the first Add after a drain creates a batch and posts the
        /// drain; later Adds append to that batch until the UI thread takes it. The post is made
        /// after the lock is released.
        /// </summary>
        public void Add(LoggingEvent le)
        {
            if (_pause)
            {
                //And throw away the data
                return;
            }

		    bool notify = false;

		    lock (_tempListLock)
		    {
			    if (_tempList == null)
			    {
				    _tempList = new List<LoggingEvent>(_tempCapacity);

				    notify = true;
			    }

			    _tempList.Add(le);
		    }


		    if (notify)
		    {
			    if (_asyncOperation != null)
			    {
				    _asyncOperation.Post(_notifyNewItem, null);
			    }
		    }
		}

        private void NotifySchemaChange(object o)
        {
            if (ListChanged != null)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.PropertyDescriptorAdded, 0));
            }
        }

	    /// <summary>
	    /// Takes the batch and nulls the field under the lock, so the next Add starts a new batch
	    /// and posts again; the copy into the ring runs without the lock.
	    /// </summary>
	    private void NewDataInTempList(object o)
	    {
            List<LoggingEvent> p = null;

		    lock (_tempListLock)
		    {
                p = _tempList;
			    _tempList = null;
		    }

		    if (p != null)
		    {
			    AddLoggingEvents(p);
		    }
	    }

        /// <summary>
        /// Writes each event at the head and advances it, then raises one Reset for the whole batch
        /// rather than one notification per event.
        /// </summary>
        private void AddLoggingEvents(List<LoggingEvent> list)
        {
            foreach (log4net.Core.LoggingEvent le in list)
            {
                _list[_currentHead] = le;
                MoveUpCurrentHead();
            }

            if (ListChanged != null)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
            }
        }

        /// <summary>
        /// _count is tested before it grows, so the schema notice is posted while the second event
        /// is stored. Example with capacity 3: writes go to slots 0, 1 and 2, head wraps to 0, and
        /// the fourth event replaces the first while _count stays 3.
        /// </summary>
        private void MoveUpCurrentHead()
        {
            _currentHead++;

            if (_count == 1)
            {
                if (_asyncOperation != null)
                {
                    _asyncOperation.Post(new SendOrPostCallback(NotifySchemaChange), null);

                }
            }

            if (_count < _capacity)
            {
                _count++;
            }
            if (_currentHead >= _capacity)
            {
                _currentHead = 0;
            }
        }

        /// <summary>
        /// Maps an offset forward from the head: with capacity 5, head 3 and index 4, the sum 7
        /// becomes slot 2.
        /// </summary>
        private int GetRelativeIndex(int index)
        {
            int l = _currentHead + index;
            if (l > _capacity)
            {
                l -= _capacity;
            }

            return l;
        }

        /// <summary>
        /// Counts back from the slot before the head and wraps by adding _capacity once; every
        /// index from 0 to Capacity-1 yields a slot inside the array.
        /// </summary>
        private int GetRelativeReadIndex(int index)
        {
            int l = _currentHead - index - 1;
            if (l < 0)
            {
                l += _capacity;
            }

            return l;
        }

        /// <summary>
        /// Resets the counters and empties the slots, so the indexer and enumerator show no old
        /// entries.
        /// </summary>
        private void ClearInternal(object o)
        {
            _count = 0;
            _currentHead = 0;
            Array.Clear(_list, 0, _list.Length);

            if (ListChanged != null)
            {
                ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
            }

        }
        #endregion


        #region Overrides
        protected override bool PreAppendCheck()
        {
            if (!base.PreAppendCheck())
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// log4net's filters have already run by the time Append is called, so pause and batching
        /// apply only to accepted events.
        /// </summary>
        protected override void Append(log4net.Core.LoggingEvent loggingEvent)
        {
            this.Add(loggingEvent);
        }

        protected override void Append(log4net.Core.LoggingEvent[] loggingEvents)
        {
            foreach (log4net.Core.LoggingEvent le in loggingEvents)
            {
                this.Append(le);
            }
        }

        protected override void OnClose()
        {
            lock (this)
            {
            }
        }

        override public log4net.Core.IErrorHandler ErrorHandler
        {
            get
            {
                return base.ErrorHandler;
            }
            // A null handler is refused with an internal log4net warning, and the current handler
            // stays in place.
            set
            {
                lock (this)
                {
                    if (value == null)
                    {
                        log4net.Util.LogLog.Warn(typeof(BindableAppender), "TextWriterAppender: You have tried to set a null error-handler.");
                    }
                    else
                    {
                        base.ErrorHandler = value;
                    }
                }
            }
        }
        #endregion

    }
}
