/*
 * Exposes the current local day of the week to the scripting system as a node that offers a single
 * DayOfWeek descriptor and evaluates DayOfWeekCondition against today. It registers no triggers
 * and runs no actions. Subscription and action calls return false, and the asynchronous action
 * path only wraps that synchronous false result.
 */
using System;
using System.Collections.Generic;

namespace ZennoNor.Gallalix.Scripting
{
    internal class Calendar : IScriptingNode
    {
        /// <summary>
        /// Built once in the constructor; GetSupportedScriptingDescriptors hands out a new array on
        /// each call.
        /// </summary>
        protected List<ScriptingItemDescriptor> _scripting;

        private ScriptingSourceID _myId;

        public Calendar()
        {
            // CreateID interns IDs by type and attributes, so every Calendar gets the same ID
            // object for the Calendar source type.
            _myId = ScriptingSourceID.CreateID(ScriptingSourceType.Calendar);

            // add scripting options
            _scripting = new List<ScriptingItemDescriptor>();
            _scripting.Add(ScriptingItemDescriptor.Get("DayOfWeek"));
        }

        string IScriptingNode.SourceName { get { return "Calendar"; } }

        ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        ScriptingSourceID IScriptingNode.SourceID
        {
            get { return _myId; }
        }

        /// <summary>
        /// The public and the explicit interface forms both return false, telling the caller that
        /// nothing was registered or removed.
        /// </summary>
        public bool SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // the calendar class has no good triggers defined at this time.
            return false;
        }

        public bool UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // the calendar class has no good triggers defined at this time.
            return false;
        }

        bool IScriptingNode.SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // the calendar class has no good triggers defined at this time.
            return false;
        }

        bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            // the calendar class has no good triggers defined at this time.
            return false;
        }

        bool IScriptingNode.EvaluateCondition(Condition condition)
        {
            return EvaluateCondition(condition);
        }

        bool IScriptingNode.PerformAction(Action action)
        {
            // the calendar has no actions
            return false;
        }

        IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
        {
            // The delegate is passed as the async state so EndPerformAction can recover it from
            // AsyncState and call EndInvoke; the result is false because PerformAction has no
            // actions.
            ActionHandler handler = new ActionHandler(((IScriptingNode)this).PerformAction);
            if (handler != null)
            {
                return handler.BeginInvoke(action, callBack, handler);
            }

            return null;
        }

        bool IScriptingNode.EndPerformAction(IAsyncResult result)
        {
            bool rc = false;
            // A result that carries no ActionHandler as its state yields false without calling
            // EndInvoke.
            ActionHandler handler = result.AsyncState as ActionHandler;

            if (handler != null)
            {
                rc = handler.EndInvoke(result);
            }

            return rc;
        }

        private bool EvaluateCondition(Condition c)
        {
            Type type = c.GetType();

            // Exact type match, so a subclass of DayOfWeekCondition falls through to false.
            if (typeof(DayOfWeekCondition) == type)
            {
                DayOfWeekCondition dow = c as DayOfWeekCondition;
                // DateTime.Today is the local date, so the answer changes at local midnight.
                DayOfWeek day = DateTime.Today.DayOfWeek;
                return dow.IsSelected(day);
            }

            return false;
        }
    }
}
