/*
 * Gives a device a scripting source ID built from its type name and ID, plus a table mapping
 * scripting descriptors to action handlers that subclasses fill in. Scripts can list the
 * descriptors and run an action synchronously. Trigger subscription, condition evaluation and
 * asynchronous actions all report failure.
 */
namespace ZennoNor.Gallalix.Devices
{
    using System;
    using System.Collections.Generic;

    using ZennoNor.Gallalix.Scripting;


    public abstract class ScriptingDevice : Device, IScriptingNode
    {
        private readonly ScriptingSourceID sourceID;
        private readonly Dictionary<ScriptingItemDescriptor, ActionHandler> descriptors
            = new Dictionary<ScriptingItemDescriptor, ActionHandler>();

        protected ScriptingDevice(string name, string description)
            : base(name, description)
        {
            sourceID = ScriptingSourceID.CreateGenericDeviceID(this.GetType().Name, this.ID.ToString());
        }

        protected override void OnIdChanged()
        {
            // Keeps the source ID's genericID attribute in step with the device ID, because the ID
            // was copied into it only at construction.
            sourceID.Attributes["genericID"] = this.ID.ToString();
        }


        protected void AddActionDescriptor(ScriptingItemDescriptor descriptor, ActionHandler handler)
        {
            // Dictionary.Add throws ArgumentException if the same descriptor is registered twice.
            this.descriptors.Add(descriptor, handler);
        }


        #region IScriptingNode Members

        string IScriptingNode.SourceName
        {
            get { return this.UserDefinedName; }
        }


        ScriptingSourceID IScriptingNode.SourceID
        {
            get { return this.sourceID; }
        }
        
        ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
        {
            // Returns a new array on each call, so callers cannot alter the registered set.
            List<ScriptingItemDescriptor> list = new List<ScriptingItemDescriptor>(
                (IEnumerable<ScriptingItemDescriptor>)this.descriptors.Keys);
            return list.ToArray();
        }

        /// <summary>
        /// Triggers are not supported here: subscribing and unsubscribing both return false.
        /// </summary>
        bool IScriptingNode.SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        bool IScriptingNode.EvaluateCondition(Condition condition)
        {
            return false;
        }

        IAsyncResult IScriptingNode.BeginPerformAction(Scripting.Action action, AsyncCallback callBack)
        {
            return null;
        }

        bool IScriptingNode.EndPerformAction(IAsyncResult result)
        {
            return false;
        }

        bool IScriptingNode.PerformAction(Scripting.Action action)
        {
            // An unregistered descriptor or a null handler gives false; otherwise the handler's
            // own result is returned.
            if ( ! this.descriptors.ContainsKey(action.Descriptor) ) return false;

            ActionHandler handler = this.descriptors[action.Descriptor];

            if (handler == null) return false;

            return handler(action);
        }
        #endregion
    }
}
