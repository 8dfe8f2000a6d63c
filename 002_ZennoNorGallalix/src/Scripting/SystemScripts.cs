using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.IO;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Gallalix.Reports;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
   /// <summary>
   /// The SystemScripts Implements the IScriptingNode interface for System Scripts
   /// </summary>
   class SystemScripts : IDisposable, IScriptingNode
   {
      /// <summary>
      /// Create valid ScriptingItemDescriptors for the Scripting SubSystem
      /// </summary>
      protected List<ScriptingItemDescriptor> _scripting;

      ScriptingSourceID _myId;

      /// <summary>
      /// Constructor for the Scripting source
      /// </summary>
      public SystemScripts()
      {
         // SourceID returns this ID, and the maintenance action built in
         // CreateSystemMaintenanceScript is created with it.
         _myId = ScriptingSourceID.CreateID(ScriptingSourceType.System);

         _scripting = new List<ScriptingItemDescriptor>();

         // This is the only descriptor this node offers. PeformAction matches on the same name, so
         // both must change together.
         _scripting.Add( ScriptingItemDescriptor.Get( "SystemMaintenance" ));
      }

      public void Initialize()
      {
         // A script is added only when none named "System Maintenance" exists yet. An existing one
         // is left as it is, along with its enabled state and time.
         CreateSystemMaintenanceScript();
      }

      /// <summary>
      /// Get the name of this node, something like "Scripting", "X10", ...
      /// </summary>
      public string SourceName
      {
         get
         {
            return "System";
         }
      }

      #region IScriptingNode Members
      ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
      {
         return _scripting.ToArray();
      }

      public ScriptingSourceID SourceID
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
         return PeformAction(action);
      }

      /// <summary>
      /// Executes a Action asynchronously
      /// </summary>
      /// <param name="action">the action to execute</param>
      /// <param name="callBack">the method to call when done executing</param>
      /// <returns>an IAsyncResult</returns>
      IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
      {
         // The delegate itself is passed as AsyncState so EndPerformAction can take it back and
         // call EndInvoke on the same instance.
         ActionHandler del = new ActionHandler(((IScriptingNode)this).PerformAction);
         if (del != null)
         {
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
         // Returns false without waiting if the state is not an ActionHandler, for example when
         // the result came from another node's BeginPerformAction.
         ActionHandler del = result.AsyncState as ActionHandler;
         if (del != null)
         {
            bRslt = del.EndInvoke(result);
         }
         return bRslt;
      }
      #endregion

      //------------------------
      public bool SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
      {
         // This node raises no triggers, so subscribing always reports false.
         return false;
      }

      //------------------------
      public bool UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
      {
         return false;
      }

      //------------------------
      private bool EvaluateCondition(Condition c)
      {
         return false;
      }

      //------------------------
      public bool PeformAction(Action action)
      {
         bool bRslt = false;

         // Only the SystemMaintenance action is handled. Every other action returns false and
         // queues nothing.
         if (action.Descriptor == ScriptingItemDescriptor.Get("SystemMaintenance"))
         {
            // A new house-sync report is started before the maintenance task is queued.
            ReportManager.Instance.StartNewHouseSync();

            // FullSync is read each time the action runs, so a settings change applies to the next
            // run without rebuilding the script.
            BackgroundMaintenanceTask task = new BackgroundMaintenanceTask(GlobalSettings.Instance.FullSync);
            GallalixCore.IGallalixCore.QueueBackgroundTask(task, TaskPriority.Normal);
            bRslt = true;
         }

         return bRslt;
      }

      //------------------------
      private void CreateSystemMaintenanceScript()
      {
         ReadOnlyCollection<Script> allScripts = ScriptManager.Instance.GetAllScripts();

         // The match is by display name only. Renaming the script makes the next Initialize add a
         // second one.
         foreach (Script script in allScripts)
         {
            if (script.Name == "System Maintenance")
            {
               try
               {
                  string filename = Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), "ace.bin");
                  File.Exists(filename);
               }
               catch
               {
               }

               return;
            }
         }

         Script s = new Script(true);
         s.Name = "System Maintenance";

         List<Trigger> triggers = new List<Trigger>();
         ScriptingItemDescriptor d = ScriptingItemDescriptor.Get("TimeOfDay");
         // If the trigger or action cannot be built, no partial script is added, and the next
         // Initialize tries again.
         if (d == null)
         {
            return;
         }
         TimeOfTheDayTrigger trigItem = d.CreateItem(ScriptManager.Instance.Clock.SourceID) as TimeOfTheDayTrigger;
         if (trigItem == null)
         {
            return;
         }
         trigItem.System = true;
         // 1:00 in the morning. The Time setter keeps only hours and minutes.
         trigItem.Time = new TimeSpan(1, 0, 0);
         triggers.Add(trigItem);

         List<Action> actions = new List<Action>();
         d = ScriptingItemDescriptor.Get("SystemMaintenance");
         if (d == null)
         {
            return;
         }
         Action actItem = d.CreateItem(SourceID) as Action;
         actItem.System = true;
         actions.Add(actItem);

         s.UpdateTriggers(triggers);
         s.UpdateActions(actions);
         // The script is added disabled and does not fire at 1:00 until it is enabled.
         s.Enabled = false;

         ScriptManager.Instance.AddScript(s);
      }



      /// <summary>
      /// standard IDisposable interface
      /// See MSDN IDisposable reference
      /// </summary>
      /// <param name="disposing"></param>
      protected virtual void Dispose(bool disposing)
      {
      }

      private void PrivateDispose(bool disposing)
      {
      }

      /// <summary>
      /// standard IDisposable interface
      /// See MSDN IDisposable reference
      /// </summary>
      public void Dispose()
      {
         // Both hooks run with disposing = true, then the finalizer is suppressed so they are not
         // run a second time with false.
         Dispose(true);
         PrivateDispose(true);

         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Class Destructore
      /// see MSDN IDisposable reference for example implementation : we implement it here
      /// but it is not used
      /// </summary>
      ~SystemScripts()
      {
         Dispose(false);
         PrivateDispose(false);
      }
   }
}
