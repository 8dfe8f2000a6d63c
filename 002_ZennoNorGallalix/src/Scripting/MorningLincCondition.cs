using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Condition on the last lock command that was sent
    /// </summary>
    public class MorningLincCondition : LockCondition
    {        
        #region Constructor & Properties
        /// <summary>
        /// Default Constructor
        /// </summary>
        public MorningLincCondition() { }

        /// <summary>
        /// ScriptingItem Constructor
        /// </summary>
        /// <param name="descriptor">The descriptor that refers to this item</param>
        /// <param name="sourceID">The Source that owns this action</param>
        public MorningLincCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
            : base(descriptor, sourceID) { }

        /// <summary>
        /// This uses the same byte and "state" key as LockCondition and the same rule of 0 meaning
        /// unlocked. Only the wording changes, describing the last command sent instead of the
        /// lock's state.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (_state == (byte)0x00)
                    return string.Format("Last Sent Command is Unlocked");
                else
                    return string.Format("Last Sent Command is Locked");
            }
        }
        #endregion
    }
}
