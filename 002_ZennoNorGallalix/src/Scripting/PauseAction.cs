/*
 * Represents a wait of whole seconds, saved as a "duration" value, with a wait handle that a
 * caller can block on and that Cancel signals. CancelEvent creates the handle lazily, so Cancel
 * only signals a handle that has already been handed out. Reset signals the handle and drops it,
 * so the next CancelEvent call hands out a fresh, unsignaled event. The display text is cached in
 * _displayName and rebuilt whenever that field is empty.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;
    using System.Threading;
    
    using Settings = ZennoNor.Settings;

    #endregion using

    public class PauseAction : Action
    {
        #region fields

        private TimeSpan _duration = new TimeSpan(0, 0, 0);
        private ManualResetEvent _wh = null; // used for user cancellation.

        private string _displayName=string.Empty;
        
        #endregion

        #region ISerializable members

        public PauseAction()
		{
		}

        public PauseAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        public TimeSpan PauseDuration
        {
            get
            {
                return _duration;
            }

            set
            {
                // Keeps only days, hours, minutes and seconds, so 1.75 seconds is stored as 1
                // second; clearing _displayName makes the next DisplayName call rebuild its text.
                _duration = new TimeSpan(value.Days, value.Hours, value.Minutes, value.Seconds);
                _displayName = string.Empty;
            }
        }

        public System.Threading.WaitHandle CancelEvent
        {
            get
            {
                if (_wh == null)
                {
                    _wh = new System.Threading.ManualResetEvent(false);
                }
                return _wh; 
            }
        }

        public override void Cancel()
        {
            if (_wh != null)
            {
                _wh.Set();
            }

            base.Cancel();
        }


        public void Reset()
        {
            _wh.Set();
            _wh = null;
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // A missing value gives zero, which DisplayName shows as no pause set.
            _duration = node.GetValue<TimeSpan>("duration", TimeSpan.Zero);
            
            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetValue<TimeSpan>("duration", _duration);

            return base.OnSave(node);
        }

        #endregion

        #region IScriptingItem

        public override string DisplayName
        {
            get { return GetDisplayName(); }
        }

        private string GetDisplayName()
        {
            if (_displayName != string.Empty)
            {
                return _displayName;
            }

            // A zero or negative duration gets the fixed text; any positive duration is formatted
            // with FormatTimeSpan.
            if (_duration.TotalSeconds <= 0)
            {
                _displayName = "No pause duration set.";
            }
            else
            {
               _displayName = String.Format("{0} {1}", "Pause for ", FormatTimeSpan(_duration));
            }

            return _displayName;
        }

        #endregion

        #region public members

        public override Action Clone()
        {
            PauseAction clone = new PauseAction(Descriptor, SourceID);


            // Only the duration is copied; the clone starts with no wait handle and an empty
            // cached name.
            clone._duration = new TimeSpan(_duration.Ticks);

            return clone;
        }

        #endregion  public members
    }
}
