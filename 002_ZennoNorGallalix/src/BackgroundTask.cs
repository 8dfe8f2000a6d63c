using System;
using System.Threading;

namespace ZennoNor.Gallalix
{
   /// <summary>
   /// The BackgroundTask is the base for all async operatons (background tasks) in the 
   /// Gallalix system.  It provides a interface for management of async operations. 
   /// All async operations in the BackgroundWorker tasks inherit
   /// from BackgroundTask
   /// </summary>
   public abstract class BackgroundTask
   {
      //--------------
      /// <summary>
      /// Event raised when an async operation is completed
      /// </summary>
      public event BackgroundTaskCompletedHandler CompletedEvent;

      /// <summary>
      /// indicates whether or not the task can be cancelled
      /// </summary>
      protected bool _canCancel = true;

      /// <summary>
      /// indicates whether or not the task reports progress
      /// </summary>
      protected bool _reportsProgress = true;

      /// <summary>
      /// indicates whether or not the task reports status information
      /// </summary>
      protected bool _reportsStatus = true;

      /// <summary>
      /// indicates whether or not the task can be paused
      /// </summary>
      protected bool _canPause = true;

      /// <summary>
      /// indicates whether or not the task is being executed in silent mode
      /// </summary>
      protected bool _silentMode = true;

      /// <summary>
      /// indicates if this background task is a house sync or not
      /// </summary>
      protected bool _houseSync = false;

      /// <summary>
      /// the status of the task
      /// </summary>
      protected BackgroundTaskStatus _status = BackgroundTaskStatus.Queued;

      /// <summary>
      /// the title of the background task
      /// </summary>
      public abstract string Title { get; }

      /// <summary>
      /// if an error occurred while running the background task, 
      /// the exception is accessible here
      /// </summary>
      protected Exception _error = null;
      /// <summary>
      /// Set by CheckCancel and cleared when the status is reset to Queued. Cancel itself only
      /// changes the status.
      /// </summary>
      private bool _canceled = false;
      private bool _pauseRequested = false;

      /// <summary>
      /// the device room, if any, that this task is applied to
      /// </summary>
      protected string _deviceRoom = string.Empty;

      /// <summary>
      /// the device name, if any, that this task is applied to
      /// </summary>
      protected string _deviceName = string.Empty;

      /// <summary>
      /// the address of the device that this task is applied to
      /// </summary>
      protected GallalixAddress _deviceAddress = GallalixAddress.InvalidAddress;

      /// <summary>
      /// the start time of the task
      /// </summary>
      protected DateTime _startTime = DateTime.MinValue;

      /// <summary>
      /// the end time of the task
      /// </summary>
      protected DateTime _endTime = DateTime.MinValue;

      private IBackgroundTaskCB _cb = null;

      /// <summary>
      /// the last reported progress meter value - sometimes we may want to check it
      /// </summary>
      protected int _lastPercent = 0;

      /// <summary>
      /// Created signaled, meaning not paused. Pause resets it and Resume sets it.
      /// </summary>
      ManualResetEvent _pause = new ManualResetEvent(true);

      /// <summary>
      /// Last reported status
      /// </summary>
      protected string _lastStatus = string.Empty;

      /// <summary>
      /// Start the background task
      /// </summary>
      /// <param name="cb">the callback interface</param>
      internal void Start(IBackgroundTaskCB cb)
      {
         // The callback is stored first so progress reported from OnTaskStarting or DoWork reaches
         // it.
         _cb = cb;

         // A cancel requested while still queued skips DoWork entirely. The task still ends as
         // Canceled and CompletedEvent is raised.
         if (!CheckCancel())
         {
            // Start runs only from Queued. Running again needs Status set back to Queued through
            // the internal setter.
            if (_status != BackgroundTaskStatus.Queued)
            {
               throw new InvalidOperationException("Task is not ready to start.  Make sure you queue it first.");
            }
            _startTime = DateTime.Now;
            OnTaskStarting();

            lock (this)
            {
               _status = BackgroundTaskStatus.Running;
            }

            try
            {
               // After DoWork, only Failed survives. Any other status it leaves becomes Completed,
               // unless CheckCancel saw a cancel. A cancel that DoWork never checks also ends as
               // Completed.
               DoWork();
            }
            catch (Exception e)
            {
               // The exception is not rethrown. Callers read it through Error.
               lock (this)
               {
                  _error = e;
                  _status = BackgroundTaskStatus.Failed;
               }
            }
         }

         lock (this)
         {
            // Canceled takes precedence over Failed.
            if (_canceled)
            {
               _status = BackgroundTaskStatus.Canceled;
            }
            else if (_status != BackgroundTaskStatus.Failed)
            {
               _status = BackgroundTaskStatus.Completed;
            }
         }

         _endTime = DateTime.Now;
         OnTaskCompleted();

         if (CompletedEvent != null)
         {
            CompletedEvent(this, new BackgroundTaskCompletedEventArgs(this));
         }
      }

      /// <summary>
      /// called by the FlightController DoWork callback to actially
      /// perform work.  When this method returns, the task is considered complete
      /// </summary>
      protected abstract void DoWork();

      /// <summary>
      /// Cancel the background task
      /// </summary>
      public void Cancel()
      {
         // Does nothing when CanCancel is false. Otherwise it overwrites the current status, and
         // DoWork must call CheckCancel to act on it.
         if (CanCancel)
         {
            lock (this)
            {
               _status = BackgroundTaskStatus.CancelRequested;
            }
         }
      }

      /// <summary>
      /// Pause the background task
      /// </summary>
      public void Pause()
      {
         // Nothing stops here. The task blocks the next time DoWork calls CheckPause.
         lock (this)
         {
            _pauseRequested = true;
            _pause.Reset();
         }
      }

      /// <summary>
      /// resume the background task if it is paused.
      /// </summary>
      public void Resume()
      {
         lock (this)
         {
            // The last progress is re-sent before the wait is released, but only if something was
            // reported.
            _pauseRequested = false;
            if (_reportsProgress)
            {
               if (_lastPercent > 0 || _lastStatus != string.Empty)
               {
                  ReportProgress(_lastPercent, _lastStatus);
               }
            }
            _pause.Set();
         }
      }


      /// <summary>
      /// the status of the task
      /// </summary>
      public BackgroundTaskStatus Status
      {
         get
         {
            return _status;
         }
         internal set
         {
            lock (this)
            {
               // Any value other than Queued is ignored.
               if (value == BackgroundTaskStatus.Queued)
               {//can only reset to queued
                  _status = value;
                  _canceled = false;
               }
            }
         }
      }

      /// <summary>
      /// returns the error that occurred while executing the task
      /// null if no error occurred
      /// </summary>
      public Exception Error
      {
         get
         {
            return _error;
         }
      }

      /// <summary>
      /// indicates whether or not the task can be cancelled
      /// </summary>
      public bool CanCancel
      {
         get
         {
            return _canCancel;
         }
      }

      /// <summary>
      /// indicates whether or not the task can be paused
      /// </summary>
      public bool CanPause
      {
         get
         {
            return _canPause;
         }
      }

      /// <summary>
      /// indicates whether or not the task reports progress
      /// </summary>
      public bool ReportsProgress
      {
         get
         {
            return _reportsProgress;
         }
      }

      /// <summary>
      /// indicates whether or not the task reports status information
      /// </summary>
      public bool ReportsStatus
      {
         get
         {
            return _reportsStatus;
         }
      }

      /// <summary>
      /// indicates whether or not a cancelation request is pending
      /// </summary>
      public bool CancellationPending
      {
         // True only while the status is CancelRequested. A status set by DoWork or by CheckPause
         // hides a pending request.
         get
         {
            return _status == BackgroundTaskStatus.CancelRequested;
         }
      }

      /// <summary>
      /// indicates whether or not a pause request is pending
      /// </summary>
      public bool PauseRequested
      {
         get
         {
            return _pauseRequested;
         }
      }

      /// <summary>
      /// Indicates whether the task was cancelled or completed successfully
      /// </summary>
      protected bool Canceled
      {
         get
         {
            return _canceled;
         }
      }

      /// <summary>
      /// if true no error messages will be displayed, none will be logged
      /// </summary>
      public bool SilentMode
      {
         get
         {
            return _silentMode;
         }
         set
         {
            _silentMode = value;
         }
      }

      /// <summary>
      /// check the task to see if it has been cancelled
      /// </summary>
      /// <returns>true if cancel requested, false otherwise</returns>
      protected bool CheckCancel()
      {
         if (CancellationPending)
         {
            // The flag latches. OnTaskCanceled runs on every call that finds the request pending,
            // not just the first.
            _canceled = true;
            OnTaskCanceled();
            return true;
         }

         return false;
      }

      /// <summary>
      /// Report progress to the UI to update the progress meter
      /// </summary>
      /// <param name="total">the total number of steps</param>
      /// <param name="current">the current step</param>
      /// <param name="statusText">status text to display for the task</param>
      protected void ReportProgress(int total, int current, string statusText)
      {
         int percent = 0;

         // A total of zero or less gives 0%. The long product avoids overflow: current 30,000,000
         // × 100 exceeds int. Total 7 and current 3 give 42, truncated.
         if (total > 0)
         {
            percent = (int)((long)current * 100 / total);
         }

         ReportProgress(percent, statusText);
      }

      /// <summary>
      /// Report progress to the UI to update the progress meter
      /// </summary>
      /// <param name="percentCompleted">the current progress</param>
      /// <param name="statusText">status text to display for the task</param>
      protected virtual void ReportProgress(int percentCompleted, string statusText)
      {
         // Kept so Resume can replay it.
         _lastPercent = percentCompleted;
         _lastStatus = statusText;

         if (_cb != null)
         {
            _cb.OnReportProgress(this, percentCompleted, statusText);
         }
      }

      /// <summary>
      /// Report error to the UI to update the status.
      /// </summary>
      /// <param name="errormsg">text to display for the error message</param>
      public void ErrorOccurred(string errormsg)
      {
         if (_cb != null)
         {
            _cb.OnErrorOccurred(errormsg);
         }

         // The error text becomes LastStatus while the percentage stays, so Resume replays it as
         // the status text.
         _lastStatus = errormsg;
      }

      /// <summary>
      /// Override to receive notification that the task has been completed (returned)
      /// </summary>
      protected virtual void OnTaskCompleted()
      {
      }

      /// <summary>
      /// Override to receive notification that the task has been started
      /// </summary>
      protected virtual void OnTaskStarting()
      {
      }

      /// <summary>
      /// Override to receive notification that the task has been cancelled
      /// </summary>
      protected virtual void OnTaskCanceled()
      {
      }

      /// <summary>
      /// this call will block until the task is resumed if it has been paused
      /// </summary>
      /// <returns>true if the task was paused</returns>
      protected bool CheckPause()
      {
         bool bRslt = false;

         // The zero timeout only probes, so an unpaused task does not block here.
         if (_pause.WaitOne(0, false) == false)
         {
            bRslt = true;
            BackgroundTaskStatus previousStatus;
            lock (this)
            {
               previousStatus = _status;
               _status = BackgroundTaskStatus.Paused;
            }

            // Waits with no timeout. Cancel does not wake it; only Resume does.
            _pause.WaitOne();

            lock (this)
            {
               // The previous status is restored only if nothing changed it while paused, so a
               // cancel requested during the pause stays pending.
               if (_status == BackgroundTaskStatus.Paused)
               {
                  _status = previousStatus;
               }
            }
         }

         return bRslt;
      }

      /// <summary>
      /// indicates if this background task is a house sync or not
      /// </summary>
      public bool IsHouseSync
      {
         get
         {
            return _houseSync;
         }
      }

      /// <summary>
      /// returns the device room, if any, that this task is applied to
      /// </summary>
      public string DeviceRoom
      {
         get
         {
            return _deviceRoom;
         }
      }

      /// <summary>
      /// returns the device name, if any, that this task is applied to
      /// </summary>
      public string DeviceName
      {
         get
         {
            return _deviceName;
         }
      }

      /// <summary>
      /// returns the address, if any, that this task is applied to
      /// </summary>
      public GallalixAddress DeviceAddress
      {
         get
         {
            return _deviceAddress;
         }
      }

      /// <summary>
      /// returns the task's start time
      /// </summary>
      public DateTime StartTime
      {
         get
         {
            return _startTime;
         }
      }

      /// <summary>
      /// returns the task's end time
      /// useful for determining task duration for reporting, etc.
      /// </summary>
      public DateTime EndTime
      {
         get
         {
            return _endTime;
         }
      }

      /// <summary>
      /// return the last status message 
      /// </summary>
      public string LastStatus
      {
         get
         {
            return _lastStatus;
         }
      }
   }
}
