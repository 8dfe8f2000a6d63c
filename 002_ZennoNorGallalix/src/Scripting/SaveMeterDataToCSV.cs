using System;
using System.Collections.Generic;
using ZennoNor.Logging;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Action-only node. Its trigger, condition and async members return false or null, so scripts
    /// can only call PerformAction on it. ScriptManager.GetNode has no case for its source type and
    /// returns null for that ID.
    /// </summary>
    public class SaveMeterDataToCSV : IScriptingNode
    {
        /// <summary>
        /// The ID is built once per instance, so separate instances each create their own ID.
        /// </summary>
        private ScriptingSourceID _myID;
        protected List<ScriptingItemDescriptor> _scripting;


        private static readonly ILog _log = LogManager.GetLogger("AppLog");        

        public SaveMeterDataToCSV()
        {
            _myID = ScriptingSourceID.CreateID(ScriptingSourceType.SaveMeterData);

            _scripting = new List<ScriptingItemDescriptor>();
            _scripting.Add(ScriptingItemDescriptor.Get("SaveMeterDataToCSV"));
        }

        /// <summary>
        /// Gets the name for this source.
        /// </summary>
        public String SourceName
        {
            get
            {
                return "SaveMeterDataToCSV";
            }
        }

        /// <summary>
        /// Gets a unique id for this source.
        /// </summary>
        public ScriptingSourceID SourceID
        {
            get
            {
                return _myID;
            }
        }

        /// <summary>
        /// Returns the supported scripting descriptors.
        /// </summary>
        /// <returns> supported scripting descriptors </returns>
        public ScriptingItemDescriptor[] GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        /// <summary>
        /// Subscribes to trigger notification for the specified trigger.
        /// </summary>
        /// <param name="trigger"> the trigger to subscribe for notifications </param>
        /// <param name="handler"> the event handler to recieve notifications </param>
        /// <returns> true == successfully subscribed </returns>
        public bool SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        /// <summary>
        /// Unsubscribes from trigger notifications for the specifed trigger.
        /// </summary>
        /// <param name="trigger"> the trigger to unsubscribe for notifications </param>
        /// <param name="handler"> the event handler to unsubscribe for notifications </param>
        /// <returns> true == successfully unsubscribed </returns>
        public bool UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        /// <summary>
        /// Evaluates the condition specified and return the boolean evaluation
        /// of the condition.
        /// </summary>
        /// <param name="condition"> the condition to evaluate </param>
        /// <returns> true == if condition is concidered true </returns>
        public bool EvaluateCondition(Condition condition)
        {
            return false;
        }

        /// <summary>
        /// Begins an async call to perform the specified action.
        /// </summary>
        /// <param name="action">  the action to peform </param>
        /// <param name="callBack"> the method to call back on once the action is performed </param>
        /// <returns> IAsyncResult that can be used to retrieve the return value and determine when the
        ///     asynchronous operation has completed.
        /// </returns>
        public IAsyncResult BeginPerformAction(Action action, AsyncCallback callBack)
        {
            // No async path is offered, so callers get null here and must use PerformAction.
            return null;
        }

        /// <summary>
        /// Waits for the asynchronous operation to complete, and returns the results.
        /// </summary>
        /// <param name="result"> IAsyncResult created by the call to BeginPerformAction </param>
        /// <returns> the result of the action </returns>
        public bool EndPerformAction(IAsyncResult result)
        {
            // Always false, because BeginPerformAction never returns a result to complete.
            return false;
        }

        /// <summary>
        /// Performs the asynchronous portions of the begin method.
        /// </summary>
        /// <param name="action">  the action to peform </param>
        /// <returns> the result of the action </returns>
        public bool PerformAction(Action action)
        {
            bool success = false;

            try
            {
                success = true;
            }

            catch (Exception e)
            {
                // it failed!
                _log.Error("Failed to save iMeter Solo data", e);
            }
            return success;
        }
    }
}
