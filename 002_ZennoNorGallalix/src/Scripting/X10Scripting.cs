/*
 * Connects X10 messaging to the scripting system, offering the "SendX10" action and "OnX10"
 * trigger descriptors. The constructor registers the instance as an X10 notification sink, and
 * subscribed trigger/handler pairs are kept in a shared list. When a message arrives, OnX10Message
 * fires every handler whose OnX10Trigger matches it. Actions send the SendX10Action's message
 * through the core and report its success, while conditions are always false.
 */
using System;
using System.Collections.Generic;
using ZennoNor.X10;
using ZennoNor.Gallalix.Scripting.Triggers;

namespace ZennoNor.Gallalix.Scripting
{
   internal class X10Scripting : IScriptingNode, IX10Notify
   {
      /// <summary>
      /// Create valid ScriptingItemDescriptors for the Scripting SubSystem
      /// </summary>
      protected List<ScriptingItemDescriptor> _scripting;

      ScriptingSourceID _myId;
      /// <summary>
      /// Shared by subscribe, unsubscribe and message dispatch; each locks the list itself so it is
      /// not changed while being walked.
      /// </summary>
      List<TriggerHandlerPair> _triggers = new List<TriggerHandlerPair>();

      /// <summary>
      /// Constructor for the Scripting source
      /// </summary>
      public X10Scripting()
      {
         _myId = ScriptingSourceID.CreateID(ScriptingSourceType.X10Scripting);

         _scripting = new List<ScriptingItemDescriptor>();

         _scripting.Add(ScriptingItemDescriptor.Get("SendX10"));
         _scripting.Add(ScriptingItemDescriptor.Get("OnX10"));

         // From this point OnX10Message can be called with incoming messages, even before any
         // trigger has subscribed.
         GallalixCore.IX10.RegisterNotificationSink(this);
      }

      #region IScriptingNode Members
      string IScriptingNode.SourceName
      {
         get
         {
            return "X10";
         }
      }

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
         lock (_triggers)
         {
            TriggerHandlerPair p = new TriggerHandlerPair(trigger, handler);
            // Duplicate pairs are not added; whether two pairs count as equal depends on
            // TriggerHandlerPair's equality.
            if (!_triggers.Contains(p))
            {
               _triggers.Add(p);
            }
         }

         // Returns true even when the pair was already present.
         return true;
      }

      bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
      {
         lock (_triggers)
         {
            TriggerHandlerPair p = new TriggerHandlerPair(trigger, handler);
            if (_triggers.Contains(p))
            {
               _triggers.Remove(p);
            }
         }

         return true;
      }

      bool IScriptingNode.EvaluateCondition(Condition condition)
      {
         // No X10 conditions are offered, so every condition evaluates to false.
         return false;
      }

      bool IScriptingNode.PerformAction(Action action)
      {
         SendX10Action act = action as SendX10Action;
         if (act != null)
         {
            SendX10Result r = GallalixCore.IX10.SendX10(act.Message);
            return r.Success;
         }

         // Any action that is not a SendX10Action is not handled and fails.
         return false;
      }

      /// <summary>
      /// Executes a Action asynchronously
      /// </summary>
      /// <param name="action">the action to execute</param>
      /// <param name="callBack">the method to call when done executing</param>
      /// <returns>an IAsyncResult</returns>
      IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
      {
         ActionHandler del = new ActionHandler(((IScriptingNode)this).PerformAction);
         if (del != null)
         {
            // The delegate is passed as the async state so EndPerformAction can recover it and
            // call EndInvoke.
            return del.BeginInvoke(action, callBack, del);
         }
         return null;
      }

      /// <summary>
      /// returns the result of executing an Action asynchronously
      /// </summary>
      /// <param name="result">the resut of the async call (ie, WaitHandle...)</param>
      /// <returns>true if successful</returns>
      bool IScriptingNode.EndPerformAction(IAsyncResult result)
      {
         bool bRslt = false;
         // If the state is not an ActionHandler, EndInvoke is never called and false is returned.
         ActionHandler del = result.AsyncState as ActionHandler;
         if (del != null)
         {
            bRslt = del.EndInvoke(result);
         }
         return bRslt;
      }
      #endregion

      #region IX10Notify Members
      public void OnX10Message(X10Message message)
      {
         lock (_triggers)
         {
            // Handlers run while the lock is held, so subscribe and unsubscribe calls from other
            // threads wait until dispatch ends.
            foreach (TriggerHandlerPair pair in _triggers)
            {
               // Pairs whose trigger is not an OnX10Trigger are skipped.
               OnX10Trigger x10Trig = pair.Trigger as OnX10Trigger;
               if (x10Trig != null)
               {
                  if (x10Trig.Message.IsMatch(message))
                  {
                     pair.InvokeHandler(this);
                  }
               }                
            }
         }
      }
      #endregion
   }

}
