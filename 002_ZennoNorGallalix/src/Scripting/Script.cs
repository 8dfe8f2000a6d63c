/*
 * Runs a user-defined script of triggers, conditions and actions, and saves and loads it from a
 * settings tree. Each trigger is wrapped in a TriggerTracker that subscribes to the trigger's
 * source node. A notification calls OnTriggerFired, which cancels any running session and starts a
 * new thread running RunScript. RunScript, holding _lockObject, evaluates the conditions in order
 * through ScriptManager nodes, then performs the actions with one retry each and records a summary
 * result. The flags _cancel, _running and _currentAction are shared between the worker thread and
 * callers of Cancel, Test and Dispose, and StatusChanged reports each change of result.
 */
namespace ZennoNor.Gallalix.Scripting {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading;
    using ZennoNor.Logging;
    using ZennoNor.Settings;
    using ZennoNor.Utilities;

    /// <summary>
    /// Holds three parallel lists: trigger trackers, conditions and actions. Most methods lock the
    /// list object itself, and runs are serialized by _lockObject.
    /// </summary>
    public class Script: IDisposable {
        protected static readonly ILog log = LogManager.GetLogger("AppLog");

        private uint _id;
        private string _name = string.Empty;
        private bool _enabled = true;
        private DateTime _lastExecuted = DateTime.MinValue;
        private string _lastExecutedResult = string.Empty;
        /// <summary>
        /// Each tracker subscribes to its node when it is constructed, so replacing or dropping
        /// trackers must dispose the old ones to stop their notifications.
        /// </summary>
        private List<TriggerTracker> _triggers = new List<TriggerTracker>();
        private List<Condition> _conditions = new List<Condition>();
        private List<Action> _actions = new List<Action>();
        /// <summary>
        /// True only while a run or test holds _lockObject. It is read without the lock by
        /// CancelCurrentSession, but only for logging there.
        /// </summary>
        private bool _running;
        private bool _system;
        /// <summary>
        /// Set by CancelCurrentSession and cleared at the start of every run, so a cancel only
        /// affects the session that is running at that moment.
        /// </summary>
        private bool _cancel;
        /// <summary>
        /// The action being performed, kept so a cancel can call its Cancel while PerformAction is
        /// still working; it is null between runs.
        /// </summary>
        private Action _currentAction;
        private Thread _currentThread;
        /// <summary>
        /// Serializes runs. A thread started while another run holds this lock blocks until that
        /// run finishes, so two sessions never execute their actions at once.
        /// </summary>
        private object _lockObject = new object();
        /// <summary>
        /// Raised from SetLastResult and at the end of each run, on the worker thread, so handlers
        /// must marshal to any UI themselves.
        /// </summary>
        public event EventHandler StatusChanged;
        /// <summary>
        /// Initializes a new instance of the <see cref="Script"/> class.
        /// </summary>
        public Script() {
            _name = "New Event";
        }

        /// <summary>
        /// The system flag is saved and loaded with the script, and is exposed through the virtual
        /// System property.
        /// </summary>
        public Script(bool system): this() {
            _system = system;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Script"/> class.
        /// </summary>
        /// <param name="id">The id of the Event.</param>
        /// <param name="name">The name of the Event.</param>
        /// <param name="triggers">The list of triggers.</param>
        /// <param name="conditions">Any conditions that should be met when executing the script.</param>
        /// <param name="actions">The list of actions to execute on the task.</param>
        /// <param name="system">Whether the Event is a system Event.</param>
        private Script(uint id, string name, List<Trigger> triggers, List<Condition> conditions, List<Action> actions, bool system) {
            // Used only by Load. Actions and conditions are stored before the triggers are
            // registered, so a trigger that fires as soon as it subscribes finds both lists
            // already in place.
            _id = id;
            _name = name;
            _system = system;
            this.UpdateActions(actions);
            this.UpdateConditions(conditions);
            this.UpdateTriggers(triggers);
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public uint ID {
            get { return _id; }
            set { _id = value; }
        }

        public bool Enabled {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets the triggers.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<Trigger> GetTriggers() {
            // Builds a new list of the bare Trigger objects, so the returned collection does not
            // change when UpdateTriggers later swaps the tracker list.
            List<Trigger> list = new List<Trigger>();
            lock (_triggers) {
                foreach (TriggerTracker t in _triggers) {
                    list.Add(t.Trigger);
                }
            }

            return list.AsReadOnly();
        }

        /// <summary>
        /// Gets the conditions.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<Condition> GetConditions() {
            ReadOnlyCollection<Condition> list;
            lock (_conditions) {
                // AsReadOnly wraps the live list without copying it, so later in-place edits such
                // as RemoveDevice show through. A later UpdateConditions swaps the reference, so
                // the returned wrapper keeps the old list.
                list = _conditions.AsReadOnly();
            }

            return list;
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <returns></returns>
        public ReadOnlyCollection<Action> GetActions() {
            ReadOnlyCollection<Action> list;
            lock (_actions) {
                // Same live-wrapper behavior as GetConditions: it reflects in-place edits but not
                // a later UpdateActions.
                list = _actions.AsReadOnly();
            }

            return list;
        }

        /// <summary>
        /// Update the Scripts triggers.
        /// </summary>
        /// <param name="triggers">The triggers.</param>
        public void UpdateTriggers(List<Trigger> triggers) {
            // Old trackers are unsubscribed before the new ones are built, because each
            // TriggerTracker constructor subscribes immediately. Passing a null list throws at the
            // foreach after the old trackers have already been disposed.
            if (this._triggers != null) {
                lock (this._triggers) {
                    TriggerTracker[] oldTriggers = this._triggers.ToArray();
                    foreach (TriggerTracker tt in oldTriggers) {
                        tt.Dispose();
                    }
                }
            }
            List<TriggerTracker> newTriggers = new List<TriggerTracker>();
            foreach (Trigger t in triggers) {
                newTriggers.Add(new TriggerTracker(t, this));
            }
            _triggers = newTriggers;
        }

        /// <summary>
        /// Update the Scripts Conditions.
        /// </summary>
        /// <param name="conditions">The conditions.</param>
        public void UpdateConditions(List<Condition> conditions) {
            // Keeps the caller's list by reference, so the caller's later edits change what
            // RunScript evaluates.
            _conditions = conditions;
        }

        /// <summary>
        /// Update the Scripts Actions.
        /// </summary>
        /// <param name="actions">The actions.</param>
        public void UpdateActions(List<Action> actions) {
            // Stored by reference as with conditions. RunActions snapshots it with ToArray at the
            // start of each run.
            _actions = actions;
        }

        public string LastExecutedResult {
            get { return _lastExecutedResult; }
        }

        public DateTime LastExecuted {
            get { return _lastExecuted; }
        }

        public bool Running {
            get { return _running; }
        }

        public virtual bool System {
            get { return _system; }
            set { _system = value; }
        }

        /// <summary>
        /// Called when a trigger fires.
        /// </summary>
        /// <param name="t">The trigger that fired.</param>
        private void OnTriggerFired(Trigger t) {
            // t is null when the run comes from ExecuteTouchLincTrigger; then nothing is logged
            // here and no trigger's LastRun is stamped.
            if (t != null) {
                log.InfoFormat("{0}: Trigger {1} fired", this.Name, t.DisplayName);
            }
            // Cancelling first makes the running session stop at its next action check. The new
            // thread then waits on _lockObject until that session releases it.
            this.CancelCurrentSession();
            lock (_lockObject) {
                if (t != null) {
                    t.LastRun = DateTime.Now;
                }
                // The new thread needs _lockObject to begin RunScript, so it cannot start its run
                // before this block exits.
                _currentThread = new Thread(new ThreadStart(this.RunScript));
                _currentThread.Start();
            }
        }

        /// <summary>
        /// Cancels the current run session of the script.
        /// </summary>
        private void CancelCurrentSession() {
            if (_running) {
                log.InfoFormat("{0} was already running, canceling current instance", this.Name);
            }
            // Set even when nothing is running. This is harmless because RunScript and TestScript
            // clear it once they get the lock.
            this._cancel = true;
            // Copied to a local because RunActions may set the field to null on another thread
            // between the check and the Cancel call.
            Action a = _currentAction;
            if (a != null) {
                log.InfoFormat("Was performing {0}, canceled.", a.DisplayName);
                a.Cancel();
            }
        }

        /// <summary>
        /// Cancels the current run session of the script.
        /// </summary>
        public void Cancel() {
            this.CancelCurrentSession();
        }

        /// <summary>
        /// Executes the script.
        /// </summary>
        private void TestScript() {
            // Unlike RunScript, this ignores Enabled, runs the actions even when a condition
            // fails, and leaves _lastExecuted unchanged. Example: a false condition first replaces
            // "Testing" with its message, then RunActions overwrites that with its own summary.
            lock (_lockObject) {
                _cancel = false;
                _running = true;
                SetLastResult("Testing");

                // check conditions
                this.CheckConditions();

                // perform the actions
                this.RunActions();

                _running = false;
            }
            // Raised after the lock is released, so handlers that read the state see _running as
            // false.
            if (StatusChanged != null) {
                StatusChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Executes the script.
        /// </summary>
        private void RunScript() {
            bool conditionsPassed;
            lock (_lockObject) {
                _cancel = false;
                _running = true;
                // A disabled script returns while still inside the lock. It raises no
                // StatusChanged and leaves LastExecutedResult untouched.
                if (!_enabled) {
                    log.InfoFormat("{0}: Is not currently enabled.", this.Name);
                    _running = false;
                    return;
                }
                // Stamped before the conditions are checked, so a run stopped by a false condition
                // still counts as executed.
                _lastExecuted = DateTime.Now;

                // check conditions
                conditionsPassed = this.CheckConditions();

                // perform the actions
                if (conditionsPassed) {
                    // Set only when the conditions pass. Otherwise the result stays as the
                    // "Condition ... was not true" message written by CheckConditions.
                    SetLastResult("Running");
                    this.RunActions();
                }

                _running = false;
            }
            if (StatusChanged != null) {
                StatusChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Checks the conditions.
        /// </summary>
        /// <returns></returns>
        private bool CheckConditions() {
            // Works as an AND with a short circuit: the first false condition returns false, and
            // later conditions keep their previous LastRun and LastStatus. A condition whose
            // source node is missing counts as passing. Example: [A true, B source missing, C
            // false] gives A "True", B "Source not found.", C "False", and the result "Condition C
            // was not true". An empty list returns true.
            Condition[] conditions = _conditions.ToArray();
            foreach (Condition c in conditions) {
                IScriptingNode node = ScriptManager.Instance.GetNode(c.SourceID);
                // Stamped before the node lookup, so it is set even when the source is missing.
                c.LastRun = DateTime.Now;
                if (node != null) {
                    Boolean pass = node.EvaluateCondition(c);
                    c.LastStatus = pass.ToString();
                    if (!pass) {
                        this.SetLastResult(string.Format("Condition {0} was not true", c.DisplayName));
                        log.InfoFormat("{0}: Condition {1} was not true.", this.Name, c.DisplayName);
                        return false;
                    }
                    log.DebugFormat("{0}: Condition {1} was evaluated to true.", this.Name, c.DisplayName);
                } else {
                    c.LastStatus = "Source not found.";
                }
            }

            log.InfoFormat("{0}: All conditions were evaluated and are true.", this.Name);
            return true;
        }

        /// <summary>
        /// Runs the actions.
        /// </summary>
        private void RunActions() {
            bool success = false;
            bool failure = false;
            // Works from a snapshot array. An action whose source node is missing counts as
            // neither success nor failure and does not stop the loop.
            Action[] actions = _actions.ToArray();
            foreach (Action a in actions) {
                a.LastRun = DateTime.Now;
                // Set before PerformAction so that a concurrent Cancel can reach the action while
                // it is working.
                this._currentAction = a;
                IScriptingNode node = ScriptManager.Instance.GetNode(a.SourceID);
                if (node != null) {
                    log.InfoFormat("{0}: {1} - {2}", this.Name, node.SourceName, a.DisplayName);
                    // Checked before each action starts. If a cancel arrives during action N, N
                    // keeps its own outcome, the next action is marked "Canceled", and any later
                    // actions keep their old status.
                    if (_cancel) {
                        log.InfoFormat("{0}: {1} - {2} was canceled.", this.Name, node.SourceName, a.DisplayName);
                        a.LastStatus = "Canceled";
                        break;
                    }

                    a.LastStatus = "Running";
                    if (node.PerformAction(a)) {
                        success = true;
                        a.LastStatus = "Success";
                    } else {
                        // A failed attempt that happened under a cancel is reported as canceled
                        // and is not retried.
                        if (_cancel) {
                            log.InfoFormat("{0}: {1} - {2} was canceled.", this.Name, node.SourceName, a.DisplayName);
                            a.LastStatus = "Canceled";
                            break;
                        }
                        // Exactly one retry. If the second attempt also fails, the action is
                        // marked "Failed" and the loop moves on to the next action.
                        if (node.PerformAction(a)) {
                            success = true;
                            a.LastStatus = "Success 2nd try.";
                        } else {
                            failure = true;
                            a.LastStatus = "Failed";
                        }
                    }
                    log.InfoFormat("{0}: {1} - {2}  {3}", this.Name, node.SourceName, a.DisplayName, a.LastStatus);
                } else {
                    a.LastStatus = "Source not found.";
                    log.InfoFormat("{0}: {1} - {2}", this.Name, a.DisplayName, a.LastStatus);
                }
            }
            // Cleared so that a later Cancel does not call Cancel on an action that has already
            // finished.
            _currentAction = null;
            // "No Actions" stands only when no cancel is pending. A pending cancel replaces it
            // with "Canceled" below.
            if (actions.Length == 0) {
                this.SetLastResult("No Actions");
            }
            // A cancel takes priority over any outcome. Example: two successes and one double
            // failure gives "Some Failed", and only failures gives "All Failed". If every action's
            // source was missing, no branch matches and the result stays "Running" or "Testing".
            if (_cancel) {
                this.SetLastResult("Canceled");
                return;
            } else if (success && failure) {
                this.SetLastResult("Some Failed");
                return;
            } else if (!success && failure) {
                this.SetLastResult("All Failed");
                return;
            } else if (success && !failure) {
                this.SetLastResult("All Succeeded");
                return;
            }

            // Reached only when nothing succeeded, nothing failed and no cancel is pending, such
            // as with no actions or only missing sources.
            _lastExecuted = DateTime.Now;
        }

        /// <summary>
        /// Saves the script to the specified settings node.
        /// </summary>
        /// <param name="node">The settings node.</param>
        /// <returns></returns>
        public bool Save(ISettingNode node) {
            bool wasSuccessful = false;

            // Writes the keys and child names "lastRun", "triggers", "conditions" and "actions"
            // that Load reads back, with one AddChild per item.
            node.SetValue<uint>("id", _id);
            node.SetStringValue("name", _name);
            node.SetValue<bool>("enabled", _enabled);

            ISettingNode execNode = node.GetFirstChild("lastRun", true);
            execNode.SetValue<DateTime>("lastRunTime", _lastExecuted);
            execNode.SetStringValue("result", _lastExecutedResult);

            ISettingNode triggerNode = node.GetFirstChild("triggers", true);
            // Trigger, condition and action nodes are each written in list order, and Load
            // rebuilds the lists in that same order.
            foreach (TriggerTracker tt in _triggers) {
                ISettingNode t = triggerNode.AddChild("trigger");
                tt.Trigger.Save(t);
            }

            ISettingNode conditionsNode = node.GetFirstChild("conditions", true);
            foreach (Condition c in _conditions) {
                ISettingNode node2 = conditionsNode.AddChild("condition");
                c.Save(node2);
            }

            ISettingNode actionsNode = node.GetFirstChild("actions", true);
            foreach (Action a in _actions) {
                ISettingNode node3 = actionsNode.AddChild("action");
                a.Save(node3);
            }

            // Load reads this with a default of false when the key is absent.
            node.SetValue<bool>("system", _system);

            return wasSuccessful;
        }

        /// <summary>
        /// Loads a script from the specified settings node.
        /// </summary>
        /// <param name="node">The settings node.</param>
        /// <param name="nextID">The id to use when none is stored.</param>
        /// <returns></returns>
        public static Script Load(ISettingNode node, uint nextID) {

            // A missing or empty name makes Load return null, even if the node has triggers or
            // actions, so callers must check the result for null.
            string name = node.GetStringValue("name", string.Empty);
            if (name == string.Empty) {
                return null;
            }
            // When no id is stored, the caller's nextID is used.
            uint id = node.GetValue<uint>("id", nextID);
            bool enabled = node.GetValue<bool>("enabled", true);

            // The lastRun child is optional. Without it, the script starts with DateTime.MinValue
            // and an empty result.
            ISettingNode execNode = node.GetFirstChild("lastRun", false);
            DateTime exec = DateTime.MinValue;
            string result = string.Empty;
            if (execNode != null) {
                exec = execNode.GetValue<DateTime>("lastRunTime", DateTime.MinValue);
                result = execNode.GetStringValue("result", string.Empty);
            }


            List<Trigger> triggers = new List<Trigger>();
            List<Condition> conditions = new List<Condition>();
            List<Action> actions = new List<Action>();

            ISettingNode triggerNode = node.GetFirstChild("triggers", false);
            if (triggerNode != null) {
                ISettingNode[] tNodes = triggerNode.GetChildren("trigger");
                foreach (ISettingNode child in tNodes) {
                    // Entries that fail to load, or that load as a different item type, are
                    // skipped without notice. For example, an action stored under "triggers" is
                    // dropped.
                    Trigger t = ScriptingItem.LoadFromSettings(child) as Trigger;
                    if (t != null) {
                        triggers.Add(t);
                    }
                }
            }

            ISettingNode conditionsNode = node.GetFirstChild("conditions", false);
            if (conditionsNode != null) {
                ISettingNode[] cNodes = conditionsNode.GetChildren("condition");
                foreach (ISettingNode child in cNodes) {
                    Condition c = ScriptingItem.LoadFromSettings(child) as Condition;
                    if (c != null) {
                        conditions.Add(c);
                    }
                }
            }

            ISettingNode actionsNode = node.GetFirstChild("actions", false);
            if (actionsNode != null) {
                ISettingNode[] aNodes = actionsNode.GetChildren("action");
                foreach (ISettingNode child in aNodes) {
                    Action a = ScriptingItem.LoadFromSettings(child) as Action;
                    if (a != null) {
                        actions.Add(a);
                    }
                }
            }

            bool system = node.GetValue<bool>("system", false);
            // Constructing the script subscribes its triggers at once. The last-run values and
            // Enabled are assigned afterward because the private constructor does not take them.
            Script script = new Script(id, name, triggers, conditions, actions, system);
            script._lastExecuted = exec;
            script._lastExecutedResult = result;
            script._enabled = enabled;

            return script;
        }

        public static Script Clone(Script source) {
            // The copy is non-system, disabled and named "Copy of " plus the source name, and it
            // keeps the default id.
            Script newScript = new Script(false);
            newScript._name = "Copy of " + source.Name;
            newScript._enabled = false;
            if (source._triggers.Count > 0) {
                TriggerTracker newtt;
                foreach (TriggerTracker tt in source._triggers) {
                    // The same Trigger object is wrapped in a new tracker that subscribes for the
                    // copy. Its firings reach the copy, but RunScript returns early while the copy
                    // stays disabled.
                    newtt = new TriggerTracker(tt.Trigger, newScript);
                    newScript._triggers.Add(newtt);
                }
            }
            if (source._conditions.Count > 0) {
                // Only the list is copied: the Condition objects are shared with the source, so
                // editing one changes both scripts. Actions, by contrast, are cloned one by one.
                Condition[] conditions = new Condition[source._conditions.Count];
                source._conditions.CopyTo(conditions);
                newScript._conditions.AddRange(conditions);
            }
            if (source._actions.Count > 0) {
                foreach (Action a in source._actions) {
                    newScript._actions.Add(a.Clone());
                }
            }

            return newScript;
        }

        public bool UsesSource(ScriptingSourceID id) {
            // Checks actions, then triggers, then conditions, and returns on the first match. No
            // list lock is taken here.
            foreach (ScriptingItem c in _actions) {
                if (c.SourceID == id) {
                    return true;
                }
            }

            foreach (TriggerTracker t in _triggers) {
                if (t.Trigger.SourceID == id) {
                    return true;
                }
            }

            foreach (ScriptingItem c in _conditions) {
                if (c.SourceID == id) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Fixes the SourceIDs in the trigger and actions on a script to reflect that the script was loaded first.
        /// </summary>
        public void RefreshSourceIDs() {
            // Trackers refresh and re-subscribe only if their earlier subscription did not
            // succeed. Conditions and actions are refreshed every time.
            lock (_triggers) {
                foreach (TriggerTracker t in _triggers) {
                    t.RefreshSourceID();
                }
            }

            lock (_conditions) {
                foreach (Condition c in _conditions) {
                    c.RefreshSourceID();
                }
            }

            lock (_actions) {
                foreach (Action a in _actions) {
                    a.RefreshSourceID();
                }
            }
        }

        public void RemoveDevice(GallalixAddress deviceID) {
            // The device address is turned into a string once and compared by string equality with
            // each item's "address" attribute.
            string StringAddress = deviceID.StringAddress();
            lock (_triggers) {
                // Walks backwards so that RemoveAt does not shift an unvisited item into the
                // current index. An item matches only when its source is an GallalixDevice whose
                // "address" attribute equals this address string.
                for (int i = _triggers.Count - 1; i >= 0; i--) {
                    if (_triggers[i].Trigger != null && _triggers[i].Trigger.SourceID != null) {
                        ScriptingSourceID scriptingSourceID = _triggers[i].Trigger.SourceID;
                        if (scriptingSourceID.SourceType == ScriptingSourceType.GallalixDevice && scriptingSourceID.Attributes.ContainsKey("address") && scriptingSourceID.Attributes["address"] == StringAddress) {
                            _triggers.RemoveAt(i);
                        }
                    }
                }
            }

            // Conditions and actions are filtered with the same rule as the triggers above. Null
            // entries and entries with a null SourceID are left in place.
            lock (_conditions) {
                for (int j = _conditions.Count - 1; j >= 0; j--) {
                    if (_conditions[j] != null && _conditions[j].SourceID != null) {
                        ScriptingSourceID scriptingSourceID = _conditions[j].SourceID;
                        if (scriptingSourceID.SourceType == ScriptingSourceType.GallalixDevice && scriptingSourceID.Attributes.ContainsKey("address") && scriptingSourceID.Attributes["address"] == StringAddress) {
                            _conditions.RemoveAt(j);
                        }
                    }
                }
            }

            lock (_actions) {
                for (int k = _actions.Count - 1; k >= 0; k--) {
                    if (_actions[k] != null && _actions[k].SourceID != null) {
                        ScriptingSourceID scriptingSourceID = _actions[k].SourceID;
                        if (scriptingSourceID.SourceType == ScriptingSourceType.GallalixDevice && scriptingSourceID.Attributes.ContainsKey("address") && scriptingSourceID.Attributes["address"] == StringAddress) {
                            _actions.RemoveAt(k);
                        }
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cancels any session, unsubscribes every trigger and then drops all three lists. Any
        /// later call that locks or enumerates those lists throws.
        /// </summary>
        public void Dispose() {
            this.CancelCurrentSession();
            if (_triggers != null) {
                TriggerTracker[] triggers = _triggers.ToArray();
                foreach (TriggerTracker tt in triggers) {
                    tt.Dispose();
                }
            }
            _triggers = null;
            _conditions = null;
            _actions = null;
        }

        #endregion

        /// <summary>
        /// Test this instance.
        /// </summary>
        public void Test() {
            // Follows the same cancel-then-start pattern as OnTriggerFired, but runs TestScript
            // and stamps no trigger.
            this.CancelCurrentSession();
            lock (_lockObject) {
                _currentThread = new Thread(new ThreadStart(this.TestScript));
                _currentThread.Start();
            }
        }

        public void ExecuteTouchLincTrigger() {
            log.Debug("Executing TouchLinc Trigger");
            // Runs as though a trigger had fired, with no Trigger object.
            this.OnTriggerFired(null);
        }

        /// <summary>
        /// Raises StatusChanged synchronously on the caller's thread. During a run, this happens
        /// while _lockObject is still held.
        /// </summary>
        private void SetLastResult(string result) {
            _lastExecutedResult = result;
            if (StatusChanged != null) {
                StatusChanged(this, EventArgs.Empty);
            }
        }

        #region TriggerTracker

        /// <summary>
        /// Links one Trigger to its owning Script. The node's notification calls
        /// NotificationHandler, which forwards to the script's OnTriggerFired.
        /// </summary>
        private class TriggerTracker: IDisposable {
            private Trigger _trigger;
            private Script _script;
            /// <summary>
            /// Holds the result of the last subscribe attempt. It stays false when the source node
            /// is not found or when the subscription is refused.
            /// </summary>
            private bool _registered;

            public TriggerTracker(Trigger t, Script s) {
                _trigger = t;
                _script = s;
                this.Register();
            }

            public Trigger Trigger {
                get { return _trigger; }
            }

            /// <summary>
            /// Retries the subscription only when it has not succeeded yet, so a registered tracker
            /// never subscribes twice.
            /// </summary>
            public void RefreshSourceID() {
                if (!_registered) {
                    _trigger.RefreshSourceID();
                    this.Register();
                }
            }

            private void Register() {
                IScriptingNode node = ScriptManager.Instance.GetNode(_trigger.SourceID);
                if (node != null) {
                    // The same instance method is passed to subscribe and unsubscribe. Delegates
                    // for the same method and target compare equal, so Unregister can match this
                    // subscription.
                    _registered = node.SubscribeTriggerNotification(_trigger, NotificationHandler);
                }
            }

            private void Unregister() {
                // Looks the node up again by the current SourceID. If no node is found, nothing is
                // unsubscribed.
                IScriptingNode node = ScriptManager.Instance.GetNode(_trigger.SourceID);
                if (node != null) {
                    node.UnsubscribeTriggerNotification(_trigger, NotificationHandler);
                }
            }

            private void NotificationHandler(object sender, EventArgs e) {
                // Runs on the node's notifying thread. OnTriggerFired only cancels and starts a
                // thread, so this call returns quickly.
                _script.OnTriggerFired(_trigger);
            }

            #region IDisposable Members

            public void Dispose() {
                this.Unregister();
            }

            #endregion
        }

        #endregion

    }
}
