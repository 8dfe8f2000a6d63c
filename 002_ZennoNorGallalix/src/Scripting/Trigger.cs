using ZennoNor.Settings;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Represents the base trigger class to detect when an event should occur and 
    /// call into the event code to execute a series of scripting steps.
    /// </summary>
    public class Trigger : global::ZennoNor.Gallalix.Scripting.ScriptingItem
    {
        /// <summary>
        /// Contains whether or not the trigger has been triggered.
        /// </summary>
        protected bool _triggered;
        
        /// <summary>
        /// Constructor to construct a trigger that will eventually be loaded from a config file
        /// </summary>
        public Trigger ()
        {
        }

        /// <summary>
        /// Constructor to setup this instance with required info
        /// </summary>
        /// <param name="descriptor"></param>
        /// <param name="source"></param>
        public Trigger(ScriptingItemDescriptor descriptor, ScriptingSourceID source) : base(descriptor, source) { }

        /// <summary>
        /// Contains whether or not the trigger has been triggered.
        /// </summary>
        public bool Triggered
        {
            // These accessors only read and store the flag. Nothing here clears it, so a trigger
            // stays marked as fired until some caller sets it back to false.
            get { return _triggered; }
            set { _triggered = value; }
        }
    }
}
