using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading;
using ZennoNor.Settings;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Channels
{
  /// <summary>
  /// Abstract base for a device channel. The interface members are implemented explicitly, so they
  /// are reachable only through interface references; subclasses customise behaviour through the
  /// protected virtual members.
  /// </summary>
  public abstract class Channel : IGallalixChannel, IScriptingNode, INotifyPropertyChanged
  {
    #region Static Members
    protected static readonly ILog log = LogManager.GetLogger("AppLog");
    #endregion

    #region Instance Members
    protected EventHandlerList _handlersList = null;
    protected string _name = String.Empty;
    protected string _userName = String.Empty;
    /// <summary>
    /// The Device the Channel belongs to
    /// </summary>
    protected IGallalixDevice _device;
    /// <summary>
    /// The ID of the channel. For a dimmable light for example, the value is in the
    /// Data3 field.
    /// </summary>
    protected Int32 _channelID = -1;
    /// <summary>
    /// If true the channel is considered private and should only be shown
    /// to the user if the user explicitly asks for it (by expanding the device
    /// node for example).
    /// </summary>
    protected bool _private = false;
    /// <summary>
    /// If true the channel will be displayed. Internal channels can be marked as
    /// invisible to prevent them being displayed. If the channel is private then the
    /// user will be prompted before the channel is shown.
    /// </summary>
    protected bool _visible = true;
    /// <summary>
    /// Scripting descriptors supported by the channel. The keys in the 
    /// dictionary are the descriptors. The value is the method in the channel 
    /// used to evaluate or perform translate into a device sepecific operation.
    /// </summary>
    protected Dictionary<ScriptingItemDescriptor, object> _scripting = null;
    #endregion

    public Channel(IGallalixDevice parent, 
                   Int32 ID, string name)
    {
      if (parent == null)
      {
        throw new ArgumentNullException("Parent can not be null;");
      }
      _device = parent;
      _name = name;
      _channelID = ID;
    }

    public Channel(IGallalixDevice parent,
                   Int32 ID)
    {
      if (parent == null)
      {
        throw new ArgumentException("Parent can not be null");
      }
      _device = parent;
      _channelID = ID;
    }

    #region IGallalixChannel Members
    string IGallalixChannel.Name
    {
      get 
      {
        //If no channel name is given the return the parents name
        if (String.IsNullOrEmpty(_name))
        {
          return _device.DefaultName;
        }
        return _name; 
      }
    }

    /// <summary>
    /// The test is on _name, not _userName. A channel without its own name shares the device's user
    /// name, so setting it writes through to the device.
    /// </summary>
    string IGallalixChannel.UserName
    {
      get 
      {
        //If no channel name is given then return the device user name
        if (String.IsNullOrEmpty(_name))
        {
          return _device.UserDefinedName;
        }
        return _userName;
      }
      set 
      {
        //If no channel name is given then we are using the device user name
        if(String.IsNullOrEmpty(_name))
        {
          _device.UserDefinedName = value;
          return;
        }
        //Only set the new value if it is different from the old one
        if (_userName != value)
        {
          _userName = value;
          // This event fires only for a named channel whose user name actually changes. The
          // write-through above returns first and never raises it.
          _device.RaiseGroupNameChangedEvent(this);
        }
      }
    }

    /// <summary>
    /// Get the name. Without a channel name the parents display name is returned,
    /// else the user defined name if one has been set, otherwise the channel name.
    /// </summary>
    string IGallalixChannel.DisplayName
    {
      get
      {
        //If no channel name is given then return the parents display name
        if (String.IsNullOrEmpty(_name))
        {
          return _device.DisplayName;
        }

        //We have both the channel and device name now check to see if a
        //user entered name has also been specified. If so return that name.
        if (String.IsNullOrEmpty(_userName))
        {
          return _name;
        }

        //Return the user name
        return _userName;
      }
    }

    Int32 IGallalixChannel.ChannelID
    {
      get { return _channelID; }
    }

    bool IGallalixChannel.Private
    {
      get { return _private; }
    }

    bool IGallalixChannel.Visible
    {
      get { return _visible; }
    }

    IGallalixDevice IGallalixChannel.Device
    {
      get { return _device; }
    }

    bool IGallalixChannel.SaveSettings(ISettingNode channelSettings)
    {
      //If we don't have a channel name then nothing to save
      if (String.IsNullOrEmpty(_name))
      {
        return true;
      }

      // Only a non-empty user name is written under "name". An empty one writes nothing, and the
      // method always returns true.
      if (!String.IsNullOrEmpty(_userName))
      {
        channelSettings.SetStringValue("name", _userName);
      }
      return true;
    }

    bool IGallalixChannel.LoadSettings(ISettingNode channelSettings)
    {
      //If we don't have a channel name then nothing to load
      if (String.IsNullOrEmpty(_name))
      {
        return true;
      }
      // Assigns the field directly rather than using the UserName setter, so loading never raises
      // the group-name-changed event.
      _userName = channelSettings.GetStringValue("name");
      return true;
    }

    /// <summary>
    /// Device that manages the HandlerList will call this method to pass the
    /// EventHandlerList that will be used to fire events for the device and all
    /// as well as all channels.
    /// </summary>
    /// <param name="list"></param>
    public void SetEventHandlerList(EventHandlerList list)
    {
      _handlersList = list;
    }


    /// <summary>
    /// Adds a new ScriptingItemDescriptor to the channel. 
    /// </summary>
    /// <param name="desc"></param>
    public void AddTriggerDescriptor(ScriptingItemDescriptor desc, object o)
    {
      if (_scripting == null)
      {
        _scripting = new Dictionary<ScriptingItemDescriptor, object>();
      }
      _scripting.Add(desc, o);
    }

    /// <summary>
    /// Adds a new ScriptingItemDescriptor to the channel
    /// </summary>
    /// <param name="desc"></param>
    public void AddActionDescriptor(ScriptingItemDescriptor desc, ActionHandler handler)
    {
      if (_scripting == null)
      {
        _scripting = new Dictionary<ScriptingItemDescriptor, object>();
      }
      _scripting.Add(desc, handler);
    }

    /// <summary>
    /// Adds a new ScriptingItemDescriptor to the channel
    /// </summary>
    /// <param name="desc"></param>
    public void AddConditionDescriptor(ScriptingItemDescriptor desc, ConditionEvaluator handler)
    {
      if (_scripting == null)
      {
        _scripting = new Dictionary<ScriptingItemDescriptor, object>();
      }
      _scripting.Add(desc, handler);
    }
    #endregion

    #region IScriptingNode Members
    string IScriptingNode.SourceName
    {
      get { return GetSourceName(); }
    }

    /// <summary>
    /// Example: a device shown as "Kitchen Fan" with a channel shown as "Light" gives "Kitchen
    /// Fan\r\n     Light". An unnamed channel reuses the device's display name, so only the device
    /// name appears.
    /// </summary>
    protected virtual string GetSourceName()
    {
      StringBuilder builder = new StringBuilder();
      IGallalixChannel ch = (IGallalixChannel)this;
      #region MGP IO Controller
      //If the channel name is different then we have a MGP IO Controller
      //that has multiple channels. We want to display the device name and
      //the channel name
      builder.Append(_device.DisplayName);
      if (ch.DisplayName != _device.DisplayName)
      {
        builder.Append("\r\n     ");
        builder.Append(ch.DisplayName);
      }
      #endregion
      return builder.ToString();
    }

    ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
    {      
      return GetSupportedScriptingDescriptors();
    }

    /// <summary>
    /// Returns null rather than an empty array when nothing has been registered.
    /// </summary>
    protected virtual ScriptingItemDescriptor[] GetSupportedScriptingDescriptors()
    {
      if(_scripting != null)
      {
        List<ScriptingItemDescriptor> list = new List<ScriptingItemDescriptor>();
        foreach(ScriptingItemDescriptor sid in _scripting.Keys)
        {
          list.Add(sid);
        }
        return list.ToArray();
      }
      return null;
    }

    ScriptingSourceID IScriptingNode.SourceID
    {
      get { return SourceID; }
    }
    protected virtual ScriptingSourceID SourceID
    {
      get 
      {
        return ScriptingSourceID.GetID((IGallalixChannel)this);
      }
    }

    /// <summary>
    /// The trigger must be registered on this channel and also carry this channel's SourceID. The
    /// handler is stored under the object registered for the descriptor.
    /// </summary>
    bool IScriptingNode.SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
    {
      if (!_scripting.ContainsKey(trigger.Descriptor))
        return false;

      if (trigger.SourceID != SourceID)
          return false;

      _handlersList.AddHandler(_scripting[trigger.Descriptor], handler);

      return true;
    }

    bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
    {
      if (!_scripting.ContainsKey(trigger.Descriptor))
        return false;

      if (trigger.SourceID != SourceID)
        return false;

      _handlersList.RemoveHandler(_scripting[trigger.Descriptor], handler);

      return true;
    }

    bool IScriptingNode.EvaluateCondition(Condition condition)
    {
      if (!_scripting.ContainsKey(condition.Descriptor))
        return false;

      if (condition.SourceID != SourceID)
        return false;

      // A descriptor registered as a trigger or an action gives null here, so the condition
      // evaluates false.
      ConditionEvaluator handler = _scripting[condition.Descriptor] as ConditionEvaluator;

      return (handler == null ? false : handler(condition));
    }

    /// <summary>
    /// Makes at most two attempts. Each failure sleeps 250 ms, including after the last, so two
    /// failures block the calling thread about 500 ms plus handler time. The result is logged once.
    /// </summary>
    bool IScriptingNode.PerformAction(Scripting.Action action)
    {
      bool rc = false;

      if (_scripting == null || !_scripting.ContainsKey(action.Descriptor))
      {
        log.WarnFormat("{0} takes no {1} command.", ((IGallalixChannel)this).DisplayName, action.DisplayName);
        return false;
      }

      if (action.SourceID != SourceID)
          return false;

      ActionHandler handler = _scripting[action.Descriptor] as ActionHandler;
      if (handler != null)
      {
        int loop = 0;
        while ((!rc) && (loop < 2))
        {
          rc = handler(action);
          if (!rc)
          {
            loop++;
            log.Debug("channel.IScriptingNode.PerformAction sleep 250ms");
            Thread.Sleep(250);
          }
        }
        if (rc)
        {
          log.InfoFormat("Successfully sent {0} command to {1}.", action.DisplayName, ((IGallalixChannel)this).DisplayName);
        }
        else
        {
          log.WarnFormat("Failed to send {0} command to {1}.", action.DisplayName, ((IGallalixChannel)this).DisplayName);
        }
      }
      return rc;
    }

    /// <summary>
    /// Runs PerformAction, retries included, on a thread-pool thread. The delegate itself is passed
    /// as the async state so EndPerformAction can recover it.
    /// </summary>
    IAsyncResult IScriptingNode.BeginPerformAction(Scripting.Action action, AsyncCallback callBack)
    {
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
      // Expects the IAsyncResult from BeginPerformAction. Any other async state yields false.
      ActionHandler handler = result.AsyncState as ActionHandler;
      if (handler != null)
      {
        rc = handler.EndInvoke(result);
      }
      return rc;
    }
    #endregion

    #region INotifyPropertyChanged Members

    private event PropertyChangedEventHandler _propertyChanged;

    /// <summary>
    /// The explicit add/remove over a private event lets FirePropertyChanged invoke the delegate
    /// directly.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
      add { _propertyChanged += value; }
      remove { _propertyChanged -= value; }
    }

    /// <summary>
    /// Checks to see if any property changed event handlers have been added
    /// then fires the event
    /// </summary>
    /// <param name="name"></param>
    protected virtual void FirePropertyChanged(string name)
    {
      // With no subscribers the delegate is null.
      if(_propertyChanged != null)
      {
        _propertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }

    #endregion
  }
}
