using System;


namespace ZennoNor.Gallalix
{
    using ZennoNor.Gallalix.Scripting;

    /// <summary>
    /// A script source that the editor can list, whose triggers, conditions and actions must all
    /// appear in GetSupportedScriptingDescriptors; the subscribe, evaluate and perform methods are
    /// defined only for items taken from that list.
    /// </summary>
    public interface IScriptingNode
    {
        /// <summary>
        /// The name of the node, this will be listed in the script editor UI
        /// for users to select.
        /// </summary>
        string SourceName { get; }

        /// <summary>
        /// A 32-bit value that uniquely identifies this particular scriptable node.
        /// It is a combination of the High-Order word (consisting of the ScriptingSourceType)
        /// and the Low-Order Word (usually an ID).
        /// </summary>
        ScriptingSourceID SourceID { get; }

        /// <summary>
        /// This method must provide an array of ScriptingItemDescriptors that describes all
        /// triggers, conditions, and actions that this scriptable node offers.
        /// </summary>
        ScriptingItemDescriptor[] GetSupportedScriptingDescriptors();

        /// <summary>
        /// Subscribe the specified handler, so that it is called whenever the specified Trigger is fired.
        /// </summary>
        /// <param name="trigger">The trigger from GetSupportedScriptingDescriptors that the handler should respond to.</param>
        /// <param name="handler">The EventHandler that will be called when the Trigger occurs.  Like most event handlers, it will be called with a reference to the sender (the IScriptingNode) and EventArgs that will be null.</param>
        /// <returns>True if the handler was successfully subscribed, or false if the Trigger was no located in GetSupportedScriptingDescriptors().</returns>
        bool SubscribeTriggerNotification(Trigger trigger, EventHandler handler);

        /// <summary>
        /// Unsubscribe the handler from the specified trigger.
        /// </summary>
        /// <param name="trigger">The Trigger to unsubscribe.  If the handler is not subscribed to this Trigger, then this method returns false.</param>
        /// <param name="handler">The EventHandler originally subscribed to this trigger via SubscribeTriggerNotification()</param>
        /// <returns>True if the handler was successfully unsubscribed.</returns>
        bool UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler);

        /// <summary>
        /// Evaluate the passed condition and return the result.
        /// </summary>
        /// <param name="condition">The condition to evaluate.  If the condition is not supported by this ScriptingNode (was not returned in GetSupportedScriptingDescriptors), then an exception will be thrown.</param>
        /// <returns>True for True, False for False.</returns>
        bool EvaluateCondition(Condition condition);

        /// <summary>
        /// Perform the specified action and return a handle to an IAsyncResult.
        /// </summary>
        /// <param name="action">The Action to perform.  If this action is not supported (is not listed in GetSupportedScriptingDescriptors), then an exception will be thrown.</param>
        /// <param name="callBack">The asynchronous callback function that will be called when the async operation is complete.</param>
        /// <returns>An IAsyncResult that can be used in the callback to close the asynchronous operation via a call to IScriptingNode.EndPerformAction</returns>
        IAsyncResult BeginPerformAction(Action action, AsyncCallback callBack);

        /// <summary>
        /// Used to close the asynchronous operation initiated by a previous call to BeginPerformAction()
        /// </summary>
        /// <param name="result">The IAsyncResult handle originally returned by BeginPerformAction().</param>
        /// <returns>True if the Action was successfully completed.</returns>
        bool EndPerformAction(IAsyncResult result);

        /// <summary>
        /// Perform the specified action, possibly blocking until complete.
        /// </summary>
        /// <param name="action">The Action to perform.  If this action is not supported (is not listed in GetSupportedScriptingDescriptors), then an exception will be thrown.</param>
        /// <returns>True if action was performed successfully.</returns>
        bool PerformAction(Action action);
    }
}
