/*
 * Runs background tasks on two queues, high and normal, each drained by a thread-pool wait
 * registered on its own auto-reset event. Queueing a task adds it under that queue's lock and sets
 * the event. The registered callback then runs the queued tasks one at a time on a pool thread,
 * sends starting and completed notices to listeners through proxies, and registers itself again.
 * While the high queue has work it holds a pause token on the normal queue, so a running normal
 * task is paused and the normal worker takes no new task until the token is released. Start must
 * be called before anything runs, and ShutDown unregisters both waits, clears the queues and
 * cancels the running tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ZennoNor.Logging;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Tasks
{
	public class BackgroundTaskManager : IDisposable, IBackgroundTaskCB
	{
		/// <summary>
		/// Static, so the nested pause-token classes log through the same logger.
		/// </summary>
		protected static readonly ILog log = LogManager.GetLogger("AppLog");
        /// <summary>
        /// Each registration is set to fire only once, so this handle is replaced on every
        /// re-registration, and ShutDown unregisters whichever one is latest.
        /// </summary>
        private RegisteredWaitHandle _hpQRegisteredWaitHandle;
        private RegisteredWaitHandle _lpQRegisteredWaitHandle;
        /// <summary>
        /// The task each worker is running, or null between tasks; it is set and cleared under that
        /// queue's lock and read by the pause tokens, SaveTasks and ShutDown.
        /// </summary>
        private BackgroundTask _hpQCurrentTask;
		private BackgroundTask _lpQCurrentTask;
        /// <summary>
        /// Count of pause tokens not yet disposed for each queue. A worker takes no new task while
        /// its count is 1 or more. Tokens change it with Interlocked, and workers read it under the
        /// queue lock.
        /// </summary>
        private int _hpQLockCount;
		private int _lpQLockCount;

		/// <summary>
		/// Progress counters shared by both queues. The total rises on each queue-in and the
		/// current number rises on each start. Both are reset to zero when a completion finds
		/// current &gt;= total: with three tasks queued, the third completion sees 3 &gt;= 3 and
		/// resets.
		/// </summary>
		private int _currentTaskNumber;
        private int _totalTaskCount;
        #region Private variables

        /// <summary>
        /// Listeners for start, progress, completion and error, keyed by the notify object so each
        /// is registered once. The dictionary is also the lock held while notices are sent.
        /// </summary>
        private Dictionary<IBackgroundTaskNotify, BackgroundTaskNotifyProxy> _listeners
            = new Dictionary<IBackgroundTaskNotify, BackgroundTaskNotifyProxy>();
        /// <summary>
        /// Queue-in and queue-out listeners, kept apart from _listeners and locked on their own.
        /// </summary>
        private Dictionary<IBackgroundTaskNotify, BackgroundTaskNotifyProxy> _queueListeners
            = new Dictionary<IBackgroundTaskNotify, BackgroundTaskNotifyProxy>();
        /// <summary>
        /// First-in, first-out lists with the next task at index 0. Each list is also the lock that
        /// guards its current task and the reads of its pause count.
        /// </summary>
        private List<BackgroundTask> _hpQ = new List<BackgroundTask>();
		private List<BackgroundTask> _lpQ = new List<BackgroundTask>();
		
        /// <summary>
        /// Created unsignaled, so no callback runs until a task is queued. A Set made while the
        /// worker is busy stays pending and fires the next registered wait at once.
        /// </summary>
        private AutoResetEvent _hpQContinueEvent = new AutoResetEvent(false);
		private AutoResetEvent _lpQContinueEvent = new AutoResetEvent(false);

		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Creating the manager registers no workers; that waits for Start.
		/// </summary>
		internal BackgroundTaskManager()
		{
		}

		#endregion

		/// <summary>
		/// Returns both counters as they stand; see the fields for when they are reset.
		/// </summary>
		public void GetQueueInfo(out int totalTaskCount, out int currentTaskNumber)
        {
            totalTaskCount = _totalTaskCount;
            currentTaskNumber = _currentTaskNumber;
        }
        /// <summary>
        /// High or All checks only the high queue, and any other value checks the normal queue. The
        /// running task counts as well as the waiting ones.
        /// </summary>
        public bool IsProcessingATask(TaskPriority priority)
        {
            if (priority == TaskPriority.High || priority == TaskPriority.All)
            {
                return _hpQCurrentTask != null || _hpQ.Count > 0;
            }
            else
            {
                return _lpQCurrentTask != null || _lpQ.Count > 0;
            }
        }
        /// <summary>
        /// Always returns true. A listener that is already registered keeps its existing proxy.
        /// </summary>
        public bool RegisterForNotification(IBackgroundTaskNotify notify)
        {
            lock (_listeners)
            {
                if (!_listeners.ContainsKey(notify))
                {
                    _listeners.Add(notify, new BackgroundTaskNotifyProxy(notify));
                }
            }
            return true;
        }
        /// <summary>
        /// Removes the proxy, then disposes it, which ends its AsyncOperation. Returns false when
        /// the listener was not registered.
        /// </summary>
        public bool UnRegisterForNotification(IBackgroundTaskNotify notify)
        {
            lock (_listeners)
            {
                if (_listeners.ContainsKey(notify))
                {
                    BackgroundTaskNotifyProxy tnp = _listeners[notify];
                    _listeners.Remove(notify);
                    tnp.Dispose();
                    return true;
                }
            }
            return false;
        }
        public bool RegisterForQueueNotification(IBackgroundTaskNotify notify)
        {
            lock (_queueListeners)
            {
                if (!_queueListeners.ContainsKey(notify))
                {
                    _queueListeners.Add(notify, new BackgroundTaskNotifyProxy(notify));
                }
            }
            return true;
        }
        public bool UnRegisterForQueueNotification(IBackgroundTaskNotify notify)
        {
            lock (_queueListeners)
            {
                if (_queueListeners.ContainsKey(notify))
                {
                    BackgroundTaskNotifyProxy tnp = _queueListeners[notify];
                    _queueListeners.Remove(notify);
                    tnp.Dispose();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts waiting tasks only, not the one each worker is running. All sums both queues.
        /// </summary>
        public int GetRemainingTaskCount(TaskPriority priority)
        {
            int count = 0;
            if (priority == TaskPriority.All || priority == TaskPriority.High)
            {
                lock (_hpQ)
                {
                    count += _hpQ.Count;
                }
            }
            if (priority == TaskPriority.All || priority == TaskPriority.Normal)
            {
                lock (_lpQ)
                {
                    count += _lpQ.Count;
                }
            }
            return count;
        }


        /// <summary>
        /// Searches the high queue first, then the normal one. A task that a worker has already
        /// taken is no longer in the list, so it is not found and false is returned. The queue-out
        /// notice is sent only for a real removal.
        /// </summary>
        public bool RemoveTask(BackgroundTask task)
        {
            bool removed = false;

            lock (_hpQ)
            {
                removed = _hpQ.Remove(task);
                if (removed)
                {
                    OnTaskQueueOut(task, TaskPriority.High);
                }
            }
            if (!removed)
            {
                lock (_lpQ)
                {
                    removed = _lpQ.Remove(task);
                    if (removed)
                    {
                        OnTaskQueueOut(task, TaskPriority.Normal);
                    }
                }
            }
            return removed;
        }

		/// <summary>
		/// Marks the task Queued and sends the queue-in notice under the lock, then sets the event
		/// to wake the normal worker.
		/// </summary>
		public void QueueLPTask(BackgroundTask task) 
		{
			lock (_lpQ)
			{
				_lpQ.Add(task);
                task.Status = BackgroundTaskStatus.Queued;
                OnTaskQueueIn(task, TaskPriority.Normal);
            }
			_lpQContinueEvent.Set();
		}

		/// <summary>
		/// Same as QueueLPTask for the high queue. The high worker will pause the normal queue
		/// while it drains.
		/// </summary>
		public void QueueHPTask(BackgroundTask task) 
		{
			lock (_hpQ)
			{
				_hpQ.Add(task);
                task.Status = BackgroundTaskStatus.Queued;
                OnTaskQueueIn(task, TaskPriority.High);
            }
			_hpQContinueEvent.Set();
		}

		/// <summary>
		/// Each call adds one to the pause count. The normal queue stays paused until every
		/// returned token has been disposed once.
		/// </summary>
		public IDisposable PauseLPQ()
		{
			return new LPQPauseToken(this);
		}
		public IDisposable PauseHPQ()
		{
			return new HPQPauseToken(this);
		}
		
		/// <summary>
		/// Tasks queued before Start have left their events signaled, so they run as soon as the
		/// waits are registered.
		/// </summary>
		public void Start() 
		{
			log.Trace("Starting background task manager");
			HpQRegisterWorkerThread();
            LpQRegisterWorkerThread();
		}

		/// <summary>
		/// Clearing the lists sends no queue-out notices. The running tasks are read into a local
		/// once, so the worker setting the field to null between the check and Cancel cannot cause
		/// a null call.
		/// </summary>
		public void ShutDown()
		{
			log.Trace("Shutting down background task manager");

            if (_hpQRegisteredWaitHandle != null)
            {
                _hpQRegisteredWaitHandle.Unregister(null);
            }
            if (_lpQRegisteredWaitHandle != null)
            {
                _lpQRegisteredWaitHandle.Unregister(null);
            }

            lock (_hpQ)
            {
                _hpQ.Clear();
            }
            lock (_lpQ) 
			{
				_lpQ.Clear();
			}

            BackgroundTask task = _lpQCurrentTask;
            if (task != null)
            {
                task.Cancel();
            }
            task = _hpQCurrentTask;
            if (task != null)
            {
                task.Cancel();
            }
        }

        /// <summary>
        /// High-queue callback; timedOut is always false because the wait has no timeout. It reads
        /// the count first and takes the normal-queue pause only when there is work. The loop ends
        /// when the queue is empty or a high pause token exists.
        /// </summary>
        private void ProcessHPQueueItems(object state, bool timedOut)
        {
            int count = 0;
            lock (_hpQ)
            {
                count = _hpQ.Count;
            }
            if (count > 0)
            {
                // The pause is held for the whole drain. Releasing it resumes the paused normal
                // task and sets the normal event.
                using (PauseLPQ())
                {
                    int pauseRequestCount = 0;
                    lock (_hpQ)
                    {
                        pauseRequestCount = _hpQLockCount;
                    }
                    while (count > 0 && pauseRequestCount < 1)
                    {
                        lock (_hpQ)
                        {
                            // The head is taken and removed under the same lock RemoveTask uses,
                            // so a task is either run here or removed there, never both.
                            _hpQCurrentTask = _hpQ.Count > 0 ? _hpQ[0] : null;
                            if (_hpQCurrentTask != null)
                            {
                                _hpQ.Remove(_hpQCurrentTask);
                            }
                        }

                        // The list can be emptied between the count check and this point by
                        // RemoveTask or ShutDown.
                        if (_hpQCurrentTask == null)
                        {
                            break;
                        }

                        OnTaskStarting(_hpQCurrentTask);
                        // Runs the task synchronously on this pool thread and outside the lock, so
                        // queueing and pause tokens are not blocked. The manager is passed as the
                        // sink for progress and error reports.
                        _hpQCurrentTask.Start(this);
                        OnTaskCompleted(_hpQCurrentTask);

                        // The count and pause count are refreshed together under the lock for the
                        // next loop test.
                        lock (_hpQ)
                        {
                            _hpQCurrentTask = null;
                            count = _hpQ.Count;
                            pauseRequestCount = _hpQLockCount;
                        }
                    }
                }
            }
            // Runs whether or not any task ran, because each registered wait fires only once.
            HpQRegisterWorkerThread();
        }

        /// <summary>
        /// Normal-queue callback: the same loop, but it pauses nothing. It stops when a pause token
        /// is held, and the token's release sets the event again.
        /// </summary>
        private void ProcessLPQueueItems(object state, bool timedOut)
        {
            int count;
            int pauseLockCount;
            lock (_lpQ)
            {
                count = _lpQ.Count;
                pauseLockCount = _lpQLockCount;
            }
            // Example: the high worker takes a pause while a normal task runs. That task is paused
            // inside its Start. When it returns, pauseLockCount is 1, so the loop exits and the
            // callback re-registers. When the token is released, the event is set and the
            // remaining tasks run.
            while (count > 0 && pauseLockCount < 1)
            {
                lock (_lpQ)
                {
                    _lpQCurrentTask = _lpQ.Count > 0 ? _lpQ[0] : null;
                    if (_lpQCurrentTask != null)
                    {
                        _lpQ.Remove(_lpQCurrentTask);
                    }
                }

                if (_lpQCurrentTask == null)
                {
                    break;
                }

                OnTaskStarting(_lpQCurrentTask);
                _lpQCurrentTask.Start(this);
                OnTaskCompleted(_lpQCurrentTask);

                lock (_lpQ)
                {
                    _lpQCurrentTask = null;
                    count = _lpQ.Count;
                    pauseLockCount = _lpQLockCount;
                }
            }
            LpQRegisterWorkerThread();
        }

        /// <summary>
        /// Timeout.Infinite with executeOnlyOnce true means one callback per signal on a pool
        /// thread.
        /// </summary>
        private void LpQRegisterWorkerThread()
        {
            _lpQRegisteredWaitHandle = ThreadPool.RegisterWaitForSingleObject(
                    _lpQContinueEvent,
                    ProcessLPQueueItems,
                    null,
                    Timeout.Infinite,
                    true);
        }
        private void HpQRegisterWorkerThread()
		{ 
			_hpQRegisteredWaitHandle = ThreadPool.RegisterWaitForSingleObject(
					_hpQContinueEvent,
        			ProcessHPQueueItems,
					null,
					Timeout.Infinite,
					true);
		}

		#region IDisposable Members
		/// <summary>
		/// Empty hook for subclasses, called before PrivateDispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{ }
		/// <summary>
		/// Only explicit disposal calls ShutDown; on the finalizer path this does nothing.
		/// </summary>
		private void PrivateDispose(bool disposing)
		{ 
			if (disposing)
            {
                ShutDown();
			}
		}
		public void Dispose()
		{
			this.Dispose(true);
			this.PrivateDispose(true);
			GC.SuppressFinalize(this);
		}
		~BackgroundTaskManager()
		{
			this.Dispose(false);
			this.PrivateDispose(false);
		}
		#endregion

        #region IBackgroundTaskCB members
        /// <summary>
        /// Also called by a pause token on resume, which counts the same task as started a second
        /// time.
        /// </summary>
        private void OnTaskStarting(BackgroundTask task)
        {
            lock (_listeners)
            {
                _currentTaskNumber++;
                foreach (BackgroundTaskNotifyProxy tnp in _listeners.Values)
                {
                    tnp.OnTaskStarting(task);
                }
            }
        }
        /// <summary>
        /// After the listeners are told, house-sync tasks are handed to the report manager. The
        /// counters are then reset if every counted task has started.
        /// </summary>
        private void OnTaskCompleted(BackgroundTask task)
        {
            lock (_listeners)
            {
                foreach (BackgroundTaskNotifyProxy tnp in _listeners.Values)
                {
                    tnp.OnTaskCompleted(task);
                }
                if (task.IsHouseSync)
                    Reports.ReportManager.Instance.Add(task);
                if (_currentTaskNumber >= _totalTaskCount)
                {
                    _currentTaskNumber = 0;
                    _totalTaskCount = 0;
                }
            }
        }
        /// <summary>
        /// Running tasks call this through IBackgroundTaskCB. Each proxy posts to its listener's
        /// context, so this call does not wait for the listeners to handle it.
        /// </summary>
        public void OnReportProgress(BackgroundTask task, int percentCompleted, string statusText)
        {
            lock (_listeners)
            {
                foreach (BackgroundTaskNotifyProxy tnp in _listeners.Values)
                {
                    tnp.OnReportProgress(task, percentCompleted, statusText);
                }
            }
        }
        public void OnErrorOccurred(string errormsg)
        {
            lock (_listeners)
            {
                foreach (BackgroundTaskNotifyProxy tnp in _listeners.Values)
                {
                    tnp.OnErrorOccurred(errormsg);
                }
            }
        }
        /// <summary>
        /// Callers hold the queue lock, so _totalTaskCount is raised in step with the list add.
        /// </summary>
        private void OnTaskQueueIn(BackgroundTask task, TaskPriority prioriry)
        {
            _totalTaskCount++;
            log.DebugFormat("Queue in {0}", task.Title);

            lock (_queueListeners)
            {
                foreach (BackgroundTaskNotifyProxy tnp in _queueListeners.Values)
                {
                    tnp.OnTaskQueueIn(task, prioriry);
                }
            }
        }
        /// <summary>
        /// Sent only by RemoveTask. Tasks taken by a worker or cleared by ShutDown send no
        /// queue-out notice.
        /// </summary>
        private void OnTaskQueueOut(BackgroundTask task, TaskPriority prioriry)
        {
            log.DebugFormat("Queue out {0}", task.Title);
            lock (_queueListeners)
            {
                foreach (BackgroundTaskNotifyProxy tnp in _queueListeners.Values)
                {
                    tnp.OnTaskQueueOut(task, prioriry);
                }
            }
        }

        #endregion

        #region save/load support
        /// <summary>
        /// Rewrites the "tasks" child, creating it if missing. It writes the running high task,
        /// then the waiting high tasks, then the same for the normal queue, tagged 1 and 2, so the
        /// saved order is the run order. Errors are logged, not thrown.
        /// </summary>
        public void SaveTasks(ISettingNode settingNode)
        {
            if (settingNode != null)
            {
                try
                {
                    ISettingNode tasksNode = settingNode.GetFirstChild("tasks", true);
                    tasksNode.RemoveAllChildren();

                    lock (_hpQ)
                    {
                        SaveTask(tasksNode, _hpQCurrentTask, 1);
                        foreach (BackgroundTask task in _hpQ)
                        {
                            SaveTask(tasksNode, task, 1);
                        }
                    }
                    lock (_lpQ)
                    {
                        SaveTask(tasksNode, _lpQCurrentTask, 2);
                        foreach (BackgroundTask task in _lpQ)
                        {
                            SaveTask(tasksNode, task, 2);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Exception occured while saving tasks: ", ex);
                }
            }
        }

        /// <summary>
        /// Only DeviceDBSyncTask (as "DBS") and SyncPropertiesTask (as "PRS") are written, keyed by
        /// device address; other task types and null are skipped.
        /// </summary>
        private void SaveTask(ISettingNode node, BackgroundTask task, int priority)
        {
            if (task != null)
            {
                string taskName = String.Empty;
                DeviceDBSyncTask dbsTask = task as DeviceDBSyncTask;
                if (dbsTask != null)
                {
                    taskName = "DBS";
                }
                else
                {
                    SyncPropertiesTask prTask = task as SyncPropertiesTask;
                    if (prTask != null)
                    {
                        taskName = "PRS";
                    }
                }

                if (taskName != String.Empty)
                {
                    ISettingNode child = node.AddChild("task");
                    child.SetStringValue("iid", task.DeviceAddress.StringAddress());
                    child.SetStringValue("name", taskName);
                    child.SetValue<int>("priority", priority);
                }
            }
        }

        /// <summary>
        /// Rebuilds saved tasks by asking each active device to sync again, and skips devices that
        /// are not active. The saved nodes are then removed so they are not loaded twice. Returns
        /// true only if at least one task node was found and no exception occurred.
        /// </summary>
        public bool LoadTasks(ISettingNode settingNode)
        {
            bool result = false;
            try
            {
                if (settingNode != null)
                {
                    ISettingNode tasksNode = settingNode.GetFirstChild("tasks", false);
                    if (tasksNode != null)
                    {
                        ISettingNode[] taskNodes = tasksNode.GetChildren("task");
                        if (taskNodes.Length > 0)
                        {
                            IGallalixCore core = GallalixCore.IGallalixCore;
                            foreach (ISettingNode taskNode in taskNodes)
                            {
                                // A missing iid falls back to a default address string, which is
                                // looked up like any other.
                                GallalixAddress iid = GallalixAddress.FromString(taskNode.GetStringValue("iid", "00.00.00"));

                                IGallalixDevice device = core.GetActiveDevice(iid);
                                if (device != null)
                                {
                                    string taskName = taskNode.GetStringValue("name", String.Empty);
                                    // A missing priority reads as 2, which maps to Normal. Only 1
                                    // maps to High.
                                    int priority = taskNode.GetValue<int>("priority", 2);
                                    TaskPriority tp = priority == 1 ? TaskPriority.High : TaskPriority.Normal;
                                    if (taskName == "DBS")
                                    {
                                        device.SyncDatabase(true, true, tp, false, false);
                                    }
                                    else if (taskName == "PRS")
                                    {
                                        device.SyncProperties(true, true, tp, false, false);
                                    }
                                }
                            }

                            tasksNode.RemoveAllChildren();
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Exception occured while loading tasks: ", ex);
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Constructing a token raises the normal-queue pause count and pauses the running normal
        /// task. Dispose lowers the count, and at zero it resumes that task and sets the event so
        /// the worker goes on.
        /// </summary>
        private class LPQPauseToken : IDisposable
		{
			private BackgroundTaskManager _tm;
			public LPQPauseToken(BackgroundTaskManager tm)
			{
				log.Debug("Low priority tasks, pause requested");
				_tm = tm;
				// The count is raised before the lock is taken, so a worker reading it under the
				// lock sees it before it picks its next task.
				Interlocked.Increment(ref _tm._lpQLockCount);
				lock (_tm._lpQ)
				{
					if (_tm._lpQCurrentTask != null)
					{
						_tm._lpQCurrentTask.Pause();
					}
				}
			}

			public void Dispose()
			{
				int count = Interlocked.Decrement(ref _tm._lpQLockCount);
                log.DebugFormat("Low priority tasks, pause released. There are {0} pause requests pending.", count);
				if (count < 1)
				{
                    lock (_tm._lpQ)
                    {
                        if (_tm._lpQCurrentTask != null)
                        {
                            _tm.OnTaskStarting(_tm._lpQCurrentTask);
                            _tm._lpQCurrentTask.Resume();
                        }
                        _tm._lpQContinueEvent.Set();
                    }
                }
			}

        }

        /// <summary>
        /// Same as LPQPauseToken for the high queue; it is created only through PauseHPQ.
        /// </summary>
        private class HPQPauseToken : IDisposable
        {
            private BackgroundTaskManager _tm;
            public HPQPauseToken(BackgroundTaskManager tm)
            {
                log.Debug("High priority tasks, pause requested");
                _tm = tm;
                Interlocked.Increment(ref _tm._hpQLockCount);
                lock (_tm._hpQ)
                {
                    if (_tm._hpQCurrentTask != null)
                    {
                        _tm._hpQCurrentTask.Pause();
                    }
                }
            }

            public void Dispose()
            {
                int count = Interlocked.Decrement(ref _tm._hpQLockCount);
                log.DebugFormat("High priority tasks, pause released. There are {0} pause requests pending.", count);
                if (count < 1)
                {
                    lock (_tm._hpQ)
                    {
                        if (_tm._hpQCurrentTask != null)
                        {
                            _tm.OnTaskStarting(_tm._hpQCurrentTask);
                            _tm._hpQCurrentTask.Resume();
                        }
                        _tm._hpQContinueEvent.Set();
                    }
                }
            }

        }
    }
}
