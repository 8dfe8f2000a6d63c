/*
 * Sends Gallalix messages from scripts. PerformAction turns a direct-message SendGallalixAction
 * into a message, hands it to GallalixCore and returns whether the send succeeded.
 * BeginPerformAction runs that same method asynchronously through a delegate, and EndPerformAction
 * gets the delegate back to read the result. Triggers and conditions are not supported.
 */
using System;
using System.Collections.Generic;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Summary description for GallalixScripting.
    /// </summary>
    public class GallalixScripting : IScriptingNode
    {
        protected List<ScriptingItemDescriptor> _scripting;

        private ScriptingSourceID _myID;

        public GallalixScripting()
        {
            _myID = ScriptingSourceID.CreateID(ScriptingSourceType.GallalixScripting);

            _scripting = new List<ScriptingItemDescriptor>();
            // This is the only descriptor offered. SourceName returns a different string,
            // "GALLALIXMessage".
            _scripting.Add(ScriptingItemDescriptor.Get("SendGallalixMessage"));
        }

        #region IScriptingNode Members

        string IScriptingNode.SourceName
        {
            get { return "GALLALIXMessage"; }
        }

        ScriptingSourceID IScriptingNode.SourceID
        {
            get { return _myID; }
        }

        ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        /// <summary>
        /// No triggers or conditions are supported, so these methods return false.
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

        IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
        {
            // The handler is passed as the async state so EndPerformAction can recover it and call
            // EndInvoke. callBack runs once PerformAction finishes.
            ActionHandler handler = new ActionHandler(((IScriptingNode)this).PerformAction);

            if (handler != null)
                return handler.BeginInvoke(action, callBack, handler);

            return null;
        }

        bool IScriptingNode.EndPerformAction(IAsyncResult result)
        {
            bool success = false;

            // If the result's AsyncState is not an ActionHandler, false is returned.
            ActionHandler handler = result.AsyncState as ActionHandler;
            if (handler != null)
                success = handler.EndInvoke(result);

            return success;
        }

        bool IScriptingNode.PerformAction(Action action)
        {
            // Get an instance of our action
            SendGallalixAction gallalixAction = action as SendGallalixAction;

            // Only direct-message SendGallalixAction actions are sent. Every other action returns
            // false without sending.
            if (gallalixAction != null && gallalixAction.IsDirectMessage)
            {
                // Create the gallalix message
                GallalixMessage gallalixMsg = gallalixAction.GetGallalixMessage();

                // Send the message
                SendMessageResult result = GallalixCore.IGallalix.SendGallalixMessage(gallalixMsg);

                // The outcome is the core's reported success, with no retry here.
                return result.Success;
            }

            return false;
        }


        #endregion
    }
}
