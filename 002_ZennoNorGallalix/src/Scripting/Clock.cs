/*
 * Runs a background thread that fires time-based script triggers (fixed time of day, sunrise,
 * sunset) and also evaluates day, time and daylight conditions and a cancellable Wait action. Each
 * subscription becomes a TimerItem in a shared list guarded by a lock. The thread sorts that list
 * and sleeps until the earliest due time, but never much more than an hour. It then removes the
 * due entries, fires their handlers and resubscribes the recurring ones with a fresh run time.
 * Adding entries or changing the location sets the auto-reset continue event so the thread
 * recomputes its wait; Shutdown or Dispose stop the thread and release pending pauses.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZennoNor.Gallalix.Scripting
{
    internal class Clock : IDisposable, IScriptingNode
    {
        protected List<ScriptingItemDescriptor> _scripting;
        private ScriptingSourceID _myId;
        private Thread _clockThread;
        /// <summary>
        /// Starts signalled so the thread's first wait returns at once; each Set wakes the clock
        /// thread one time to recompute its sleep.
        /// </summary>
        private AutoResetEvent _continueEvent = new AutoResetEvent(true);
        /// <summary>
        /// Manual reset: once Shutdown sets it, the current Pause and every later one end at once
        /// and report false.
        /// </summary>
        private ManualResetEvent _shutdownEvent = new ManualResetEvent(false);
        private bool _exit;
        /// <summary>
        /// Shared between the clock thread and subscribing callers; every access locks on the list
        /// itself.
        /// </summary>
        private List<TimerItem> _timeList = new List<TimerItem>();
        /// <summary>
        /// Location passed to the sunrise and sunset calculations; zero until SetLatLon is called.
        /// </summary>
        private decimal _lat, _lon;

        public Clock()
        {
            // Field initializers have already created the list and both events, which is all the
            // thread uses, so it can start before the ID and descriptors are set.
            _clockThread = new Thread(this.ClockThreadProc);
            _clockThread.Name = "Clock Thread";
            _clockThread.IsBackground = true;
            _clockThread.Start();

            _myId = ScriptingSourceID.CreateID(ScriptingSourceType.Clock);

            // add scripting options
            _scripting = new List<ScriptingItemDescriptor>();
            _scripting.Add(ScriptingItemDescriptor.Get("TimeOfDay"));
            _scripting.Add(ScriptingItemDescriptor.Get("Wait"));
            _scripting.Add(ScriptingItemDescriptor.Get("Sunrise"));
            _scripting.Add(ScriptingItemDescriptor.Get("Sunset"));
            _scripting.Add(ScriptingItemDescriptor.Get("LightOutside"));
            _scripting.Add(ScriptingItemDescriptor.Get("DarkOutside"));
            _scripting.Add(ScriptingItemDescriptor.Get("TimeOfDayCondition"));
        }

        public void Shutdown()
        {
            // The flag is set before the wake-up so the thread sees it as soon as WaitOne returns
            // and leaves without running a tick.
            _exit = true;
            _continueEvent.Set();
            _shutdownEvent.Set();
        }

        public void SetLatLon(decimal lat, decimal lon)
        {
            _lat = lat;
            _lon = lon;
            // Sunrise and sunset run times depend on the location, so every queued entry is
            // rescheduled.
            RecalculateAllEvents();
        }

        #region IScriptingNode Members

        string IScriptingNode.SourceName { get { return "Clock"; } }

        ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        ScriptingSourceID IScriptingNode.SourceID
        {
            get { return _myId; }
        }
 
        bool IScriptingNode.SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return SubscribeTriggerNotification(trigger, handler);
        }

        bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return UnsubscribeTriggerNotification(trigger, handler);
        }

        bool IScriptingNode.EvaluateCondition(Condition condition)
        {
            return EvaluateCondition(condition);
        }

        bool IScriptingNode.PerformAction(Action action)
        {
            bool rc = false;

            // Only the Wait descriptor is handled; any other action returns false.
            if (action.Descriptor == ScriptingItemDescriptor.Get("Wait"))
            {
                PauseAction p = action as PauseAction;
                if (p != null)
                {
                    rc = Pause(p);
                    // Called after the pause returns, whether it ran its full length or was cut
                    // short.
                    p.Reset();
                }
            }

            return rc;
        }

        IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
        {
            ActionHandler d = new ActionHandler(((IScriptingNode)this).PerformAction);
            if (d != null)
            {
                // The delegate travels as the async state so EndPerformAction can find it and call
                // EndInvoke.
                return d.BeginInvoke(action, callBack, d);
            }

            return null;
        }

        bool IScriptingNode.EndPerformAction(IAsyncResult result)
        {
            bool rc = false;
            ActionHandler handler = result.AsyncState as ActionHandler;

            if (handler != null)
            {
                rc = handler.EndInvoke(result);
            }

            return rc;
        }
        #endregion

        #region IScriptingNode Utility routines
        private bool Pause(PauseAction pa)
        {
            // Index 0 is shutdown and index 1 is the action's own cancel event; WaitAny returns
            // the index of the signalled handle, or WaitTimeout once the full duration has passed.
            WaitHandle[] waitHandles = new WaitHandle[] { this._shutdownEvent, pa.CancelEvent };
            int rc = WaitHandle.WaitAny(waitHandles, (int)pa.PauseDuration.TotalMilliseconds, false);

            // True means the whole pause elapsed; false means shutdown or cancellation ended it
            // early.
            if (rc >= WaitHandle.WaitTimeout)
            {
                return true;
            }

            return false;
        }

        public bool SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // MaxValue marks a trigger type this clock cannot schedule, so nothing is queued and
            // false is returned.
            DateTime next = GetNextRunTime(trigger);
            if (next != DateTime.MaxValue)
            {
                // The 'next' DateTime represents a valid result.
                TimeTriggerHandler t = new TimeTriggerHandler(trigger, handler, next);
                return AddItemToList(t);
            }

            return false;
        }

        public bool UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // The probe carries only the trigger and handler; TimeTriggerHandler == ignores run
            // time, so it matches a queued entry with the same trigger and an equal delegate.
            TimeTriggerHandler t = new TimeTriggerHandler(trigger, handler, DateTime.MaxValue);
            lock (_timeList)
            {
                foreach (TimerItem item in _timeList)
                {
                    if(t == (item as TimeTriggerHandler))
                    {
                        _timeList.Remove(item);
                        // Leaving the loop right after Remove keeps foreach from continuing over a
                        // modified list, which would throw; only the first match is removed, and
                        // the method returns false in every case.
                        break;
                    }
                }
            }

            return false;
        }

        private void RequeueTriggerIfRequired(TimeTriggerHandler item)
        {
            Type type = item.Trigger.GetType();
            // Only these three kinds recur. The check accepts subclasses too, but GetNextRunTime
            // matches exact types, so a subclass gets MaxValue and is not queued again.
            if (typeof(TimeOfTheDayTrigger).IsAssignableFrom(type) ||
                typeof(SunriseTrigger).IsAssignableFrom(type) ||
                typeof(SunsetTrigger).IsAssignableFrom(type))
            {
                // Forces the next run onto tomorrow. Example: a 18:30 trigger fires, and the new
                // random offset of +4 would give 18:34 today, still ahead, so without this flag it
                // would fire twice in one day.
                item.Trigger.Triggered = true;
                SubscribeTriggerNotification(item.Trigger, item.handler);
            }
        }

        private bool AddItemToList(TimerItem item)
        {
            lock(_timeList)
            {
                // Contains goes through Equals(object), whose chain ends in object reference
                // equality, so only the same instance counts as already present.
                if (_timeList.Contains(item) == false)
                {
                    _timeList.Add(item);
                    // Wakes the thread so an entry due sooner than its current wait is not missed.
                    _continueEvent.Set();
                    return true;
                }
            }
            return false;
        }

        private DateTime GetNextRunTime(Trigger t)
        {
            DateTime rc = DateTime.MaxValue;
            Type type = t.GetType();


            if(typeof(TimeOfTheDayTrigger) == type)
            {
                TimeOfTheDayTrigger tod = t as TimeOfTheDayTrigger;
                // A fresh offset is drawn on each scheduling, so the run time differs from day to
                // day.
                int vary = GetRandomMinuteVariations(tod.Vary);
                rc = GetNextRunTime(tod.Time, vary, tod.Triggered);
                // Triggered is consumed here, so only the first run time after a firing is pushed
                // to the next day.
                tod.Triggered = false;
            }
            else if(typeof(SunriseTrigger) == type)
            {
                SunriseTrigger sunrise = t as SunriseTrigger;
                rc = NAA.GetNextSunriseTime(_lat, _lon, sunrise.Offset);
            }
            else if (typeof(SunsetTrigger) == type)
            {
                SunsetTrigger sunset = t as SunsetTrigger;
                rc = NAA.GetNextSunsetTime(_lat, _lon, sunset.Offset);
            }

            return rc;
        }

        private int GetRandomMinuteVariations(int varyby)
        {
            int rc = 0;

            if (varyby != 0)
            {
                Random r = new Random();
                int offsetAbs = Math.Abs(varyby);
                int offsetNeg = -offsetAbs;
                // Random.Next excludes its upper bound: varyby 5 or -5 gives an offset from -5 to
                // 4 minutes.
                rc = r.Next(offsetNeg, offsetAbs);
            }

            return rc;
        }

        /// <summary>
        /// Example: ts 07:00, vary 3, not triggered, current time 08:00. Today's 07:03 is already
        /// past, so the result is 07:03 tomorrow.
        /// </summary>
        private DateTime GetNextRunTime(TimeSpan ts, int vary, bool hasBeenTriggered)
        {
            // Today is local midnight, so ts counts from the start of the current local day.
            DateTime now = DateTime.Today;
            DateTime nextRun;

            // get the next DateTime
            nextRun = now.Add(ts).AddMinutes(vary);

            // check to see if the DateTime has been triggered do to a multiday wait or pause is pending.
            // check to seee if the next run time scheduled for today is already in the past.
            if(hasBeenTriggered || nextRun < DateTime.Now)
            {
                // roll the runtime to the next day.
                nextRun = nextRun.AddDays(1);
            }

            return nextRun;
        }

        private void ClockThreadProc()
        {
            while (!_exit)
            {
                TimeSpan nextRun = GetNextExecutetime();
                // Returns early when a new subscription, a location change or Shutdown sets the
                // continue event; otherwise it returns after the computed span.
                _continueEvent.WaitOne(nextRun, false);
                // Checked right after waking so Shutdown ends the loop before another tick.
                if (_exit) { return; };
                TimerTick();
            }
        }

        private TimeSpan GetNextExecutetime()
        {
            DateTime nextRun = DateTime.MaxValue;
            TimeSpan ts;
            // sort and get the next run time.
            lock (_timeList)
            {
                if (_timeList.Count > 0)
                {
                    // Sort uses CompareTo, which orders by NextRunTime, so index 0 is the
                    // earliest.
                    _timeList.Sort();
                    nextRun = _timeList[0].NextRunTime;
                }
            }

            // An empty list leaves MaxValue, and the resulting span is far beyond the limits
            // below.
            ts = nextRun - DateTime.Now;

            // Spans too large for WaitOne's milliseconds, spans in the past, and spans over an
            // hour all become one hour. Example: due in 10 minutes gives a 10 minute 2 second
            // wait; due in 3 hours gives 1 hour 2 seconds.
            if(ts.TotalMilliseconds > Int32.MaxValue ||
               ts.TotalMilliseconds < 0 ||
               ts.TotalMinutes > 60)
            {
                ts = TimeSpan.FromHours(1);
            }
    
            // The margin puts the wake-up just after the due time, so TimerTick's NextRunTime <=
            // now test includes the entry.
            ts = ts.Add(TimeSpan.FromSeconds(2));

            return ts;
        }

        private void TimerTick()
        {
            // A single snapshot, so every entry is judged against the same instant.
            DateTime now = DateTime.Now;
            List<TimerItem> list = new List<TimerItem>();

            //copy the list for iteration so that we dont get recursive lock conditions.
            lock (_timeList)
            {
                foreach (TimerItem item in _timeList)
                {
                    if (item.NextRunTime <= now)
                    {
                        list.Add(item);
                    }
                }

                // Due entries leave the list under the lock; their handlers and resubscription
                // then run without holding it.
                foreach (TimerItem item in list)
                {
                    _timeList.Remove(item);
                }
            }

            foreach (TimerItem item in list)
            {
                // remove the items then fire the events.
                try
                {
                    // The clock itself is passed as sender, with EventArgs.Empty.
                    item.InvokeHandler(this);
                }

                finally
                {
                    // Placed in finally so a recurring trigger is queued again even if invoking
                    // its handler throws.
                    TimeTriggerHandler handler = item as TimeTriggerHandler;

                    if(handler != null)
                    {
                        RequeueTriggerIfRequired(handler);
                    }
                }
            }
        }

        private void RecalculateAllEvents()
        {
            lock (_timeList)
            {
                foreach (TimerItem item in _timeList)
                {
                    TimeTriggerHandler handler = item as TimeTriggerHandler;
                    if(handler != null)
                    {
                        // For a time-of-day trigger this also draws a new random offset and clears
                        // Triggered.
                        handler.NextRunTime = GetNextRunTime(handler.Trigger);
                    }
                }
            }

            _continueEvent.Set();
        }
        #endregion
        /// <summary>
        /// Matches exact types only. LightOutside and DarkOutside arrive as plain Condition objects
        /// and are told apart by their descriptor; anything else gives false.
        /// </summary>
        private bool EvaluateCondition(Condition c)
        {
            Type type = c.GetType();

            if(typeof(DayOfWeekCondition) == type)
            {
                DayOfWeekCondition dow = c as DayOfWeekCondition;
                DayOfWeek day = DateTime.Today.DayOfWeek;
                return dow.IsSelected(day);
            }

            if (typeof(TimeOfDayCondition) == type)
            {
                TimeOfDayCondition tod = c as TimeOfDayCondition;
                return tod.IsInRange(DateTime.Now);
            }

            if (typeof(Condition) == type)
            {
                if (c.Descriptor == ScriptingItemDescriptor.Get("LightOutside"))
                {
                    DateTime dt = DateTime.Now;
                    DateTime sunrise = NAA.GetSunriseTime(_lat, _lon, dt);
                    DateTime sunset = NAA.GetSunsetTime(_lat, _lon, dt);

                    // Light means strictly between today's sunrise and sunset. Example: sunrise
                    // 06:40, sunset 19:10 and a time of 12:00 give light; exactly 06:40 counts as
                    // dark.
                    if (dt > sunrise && dt < sunset)
                    {
                        return true;
                    }

                    return false;
                }
                else if (c.Descriptor == ScriptingItemDescriptor.Get("DarkOutside"))
                {
                    DateTime dt = DateTime.Now;
                    DateTime sunrise = NAA.GetSunriseTime(_lat, _lon, dt);
                    DateTime sunset = NAA.GetSunsetTime(_lat, _lon, dt);

                    if (dt > sunrise && dt < sunset)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        // Public implementation of Dispose pattern callable by consumers. 
        public void Dispose() 
        {
            Dispose(true);
            // Dispose(true) is an empty hook for subclasses; PrivateDispose stops the thread.
            PrivateDispose(true);
            GC.SuppressFinalize(this); 
        }

        // Protected implementation of Dispose pattern. 
        protected virtual void Dispose(bool disposing) 
        {
        }

        private void PrivateDispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();

                if (_clockThread.IsAlive)
                {
                    // Gives the loop one second to exit before aborting the thread.
                    if (!_clockThread.Join(1000))
                    {
                        _clockThread.Abort();
                    }
                }
            }
        }

        ~Clock()
        {
            // From the finalizer disposing is false, so PrivateDispose leaves the thread alone.
            Dispose(false);
            PrivateDispose(false);
        }

        #region TimerIems
        /// <summary>
        /// Queue entry pairing a handler with its due time. Sort order comes from CompareTo, while
        /// == compares only the handler delegates.
        /// </summary>
        private class TimerItem : IComparable<TimerItem>
        {
            protected DateTime _nextRunTime;
            protected EventHandler _eh;

            public TimerItem(EventHandler eh, DateTime nextRunTime)
            {
                _eh = eh;
                _nextRunTime = nextRunTime;
            }

            public DateTime NextRunTime
            {
                get { return _nextRunTime; }
                // The internal setter lets RecalculateAllEvents reschedule an entry in place; the
                // list is sorted again before each wait.
                internal set { _nextRunTime = value; }
            }

            public EventHandler handler { get { return _eh; } }

            public virtual void InvokeHandler(Object sender)
            {
                AsyncHelper.FireAsync(_eh, new object[] { sender, EventArgs.Empty });
            }

            public int CompareTo(TimerItem other)
            {
                return (_nextRunTime.CompareTo(other._nextRunTime));
            }

            public static bool operator ==(TimerItem lhs, TimerItem rhs)
            {
                // Delegate equality: the same target and method count as equal, whatever the run
                // times.
                return lhs._eh == rhs._eh;
            }

            public static bool operator !=(TimerItem lhs, TimerItem rhs)
            {
                return !(lhs == rhs);
            }

            public override bool Equals(object obj)
            {
                TimerItem t = obj as TimerItem;

                if(ReferenceEquals(t, null))
                {
                    return false;
                }

                // base.Equals is object reference equality here, so this is true only for the very
                // same instance.
                return base.Equals(obj) && (this == t);
            }

            public bool Equals(TimerItem r)
            {
                return this == r;
            }

            public override int GetHashCode()
            {
                // A reference-based hash, consistent with the reference check in Equals.
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Entry for a subscribed trigger. Its == requires both the trigger and the handler to
        /// match, and treats null operands or null fields as unequal.
        /// </summary>
        private class TimeTriggerHandler : TimerItem, IEquatable<TimeTriggerHandler>
        {
            Trigger _t;

            public TimeTriggerHandler(Trigger t, EventHandler eh, DateTime nextRunTime)
                : base(eh, nextRunTime)
            {
                _t = t;
            }

            public Trigger Trigger { get { return _t; } }

            public static bool operator ==(TimeTriggerHandler lhs, TimeTriggerHandler rhs)
            {
                if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null) ||
                    lhs._t == null || rhs._t == null ||
                    lhs._eh == null || rhs._eh == null)
                {
                    return false;
                }
                return lhs._t == rhs._t && lhs._eh == rhs._eh;
            }

            public static bool operator !=(TimeTriggerHandler lhs, TimeTriggerHandler rhs)
            {
                return !(lhs == rhs);
            }

            public override bool Equals(object obj)
            {
                TimeTriggerHandler t = obj as TimeTriggerHandler;

                if (ReferenceEquals(t, null))
                {
                    return false;
                }

                return base.Equals(obj) && (this == t);
            }

            public bool Equals(TimeTriggerHandler r)
            {
                return this == r;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        #endregion
    }
}
