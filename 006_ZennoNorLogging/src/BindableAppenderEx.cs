/*
 * Turns log4net events from the logger named "uflog" into comma-separated fields and exposes them
 * through the same ring-buffer IBindingList scheme as BindableAppender. Logging threads queue raw
 * events in a locked batch and post a drain through the AsyncOperation that AttachUI created. The
 * drain wraps each event in a LoggingEventEx on the posting context's thread and writes it into
 * the ring, which reads back newest first. LoggingEventEx splits the rendered message once and
 * serves fields by position, returning an empty string for any field the message lacks.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using log4net.Filter;
using System.Threading;
using log4net.Core;
using log4net.Layout;
using log4net.Appender;


namespace ZennoNor.Logging
{
	/// <summary>
	/// Read-only view of one event whose rendered message holds comma-separated fields. Example:
	/// "Hall,Lamp,12,Lights,On" gives Room "Hall", DeviceName "Lamp", DeviceID "12", Group "Lights"
	/// and Command "On"; spaces next to commas stay in the fields.
	/// </summary>
	public class LoggingEventEx
	{
        private LoggingEvent _le;
		private string[] _message;

        public LoggingEventEx(LoggingEvent logEvent)
        {
            _le = logEvent;
            // Splitting once here makes each property a plain array read; a message with fewer
            // fields makes the later properties return string.Empty.
            _message = logEvent.RenderedMessage.Split(new char[] { ',' });
		}

		/// <summary>
		/// Timestamp of the logged event, not the time the wrapper was built during the drain.
		/// </summary>
		public DateTime Time
		{
			get { return _le.TimeStamp; }
		}

		public string Room
		{
			get
			{
				if (_message.Length <= 0)
					return string.Empty;

				return _message[0];
			}
		}

		public string DeviceName
		{
			get
			{
				if (_message.Length <= 1)
					return string.Empty;

				return _message[1];
			}
		}

		public string DeviceID
		{
			get
			{
				if (_message.Length <= 2)
					return string.Empty;

				return _message[2];
			}
		}

		public string Group
		{
			get
			{
				if (_message.Length <= 3)
					return string.Empty;

				return _message[3];
			}
		}

		public string Label
		{
			get
			{
				if (_message.Length <= 3)
					return string.Empty;

				return _message[3];
			}
		}

		public string Command
		{
			get
			{
				if (_message.Length <= 4)
					return string.Empty;

				return _message[4];
			}
		}
	}

	/// <summary>
	/// Same batching, threading and ring logic as BindableAppender, with 500 slots by default; the
	/// slots hold LoggingEventEx wrappers instead of raw events.
	/// </summary>
	public class BindableAppenderEx : AppenderSkeleton, IBindingList
	{
		#region Properties

		private int _capacity = 500;
		private int _count;
		private int _currentHead;
		private LevelRangeFilter _lrf = new LevelRangeFilter();
		private bool _pause;
		private LoggingEventEx[] _list;
		private AsyncOperation _asyncOperation;
		private SendOrPostCallback _notifyNewItem;

		/// <summary>
		/// Initial size of each pending batch; a batch still grows past it.
		/// </summary>
		private int _tempCapacity = 500;
		private List<LoggingEvent> _tempList;
		private object _tempListLock = new object();

		#endregion

		#region Constructor

		public BindableAppenderEx()
			: this(500)
		{ }

		public BindableAppenderEx(int capacity)
		{
			_capacity = capacity;
			_list = new LoggingEventEx[_capacity];
			_notifyNewItem = new SendOrPostCallback(NewDataInTempList);
		}

		#endregion

		#region Exposed Functions

		public bool Pause
		{
			get { return _pause; }
			set
			{
				_pause = value;
			}
		}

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
		/// Call on the UI thread, whose SynchronizationContext then runs every drain, clear and
		/// schema post. The immediate post drains events queued while no operation existed.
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
		public int Add(object value)
		{
			return 0;
		}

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
		/// Index 0 is the newest wrapper; unwritten slots return null.
		/// </summary>
		public object this[int index]
		{
			get
			{
				LoggingEventEx o = _list[GetRelativeReadIndex(index)];
				return o;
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
		/// Yields wrappers from newest to oldest, skipping empty slots.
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
		/// Setting it drops every stored wrapper and resets head and count without raising
		/// ListChanged.
		/// </summary>
		public int Capacity
		{
			get { return _capacity; }
			set
			{
				_capacity = value;
				_list = new LoggingEventEx[_capacity];
				_currentHead = 0;
				_count = 0;
			}
		}

		/// <summary>
		/// Paused events are dropped before the logger check. Only events whose logger name is
		/// exactly "uflog" (case-sensitive) are queued; all others are ignored even when the level
		/// filter accepted them.
		/// </summary>
		public void Add(LoggingEvent le)
		{
			if (_pause)
			{
				//And throw away the data
				return;
			}

			if (le.LoggerName != "uflog")
				return;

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
		/// Swaps the batch out under the lock so the next Add starts a fresh batch and posts again.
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
		/// Wrapping happens here on the posting context's thread, so message splitting stays off
		/// the logging threads; one Reset follows each batch.
		/// </summary>
		private void AddLoggingEvents(List<LoggingEvent> list)
		{
			foreach (log4net.Core.LoggingEvent le in list)
			{
                _list[_currentHead] = new LoggingEventEx(le);
				MoveUpCurrentHead();
			}

			if (ListChanged != null)
			{
				ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
			}
		}

		/// <summary>
		/// Because _count is checked before it grows, the schema notice is posted while the second
		/// wrapper is stored. Once the ring is full, the head wraps and the oldest wrapper is
		/// replaced.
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
		/// Steps back from the slot before the head and wraps once. Example with capacity 500 and
		/// head 0 after a wrap: index 0 reads slot 499.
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
		/// Resets the counters and empties the slots, so no old wrapper stays readable.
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

		protected override void Append(log4net.Core.LoggingEvent loggingEvent)
		{
			this.Add(loggingEvent);
		}

		/// <summary>
		/// Calls Add directly for each event, so pause and the logger-name check apply just as for
		/// single appends.
		/// </summary>
		protected override void Append(log4net.Core.LoggingEvent[] loggingEvents)
		{
			foreach (log4net.Core.LoggingEvent le in loggingEvents)
			{
				this.Add(le);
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
			// A null handler is refused with an internal warning, and the current handler is kept.
			set
			{
				lock (this)
				{
					if (value == null)
					{
						log4net.Util.LogLog.Warn(typeof(BindableAppenderEx), "TextWriterAppender: You have tried to set a null error-handler.");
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
