using System;
using System.Threading;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Condition that determines whether or not the Lock is Locked or Unlocked
    /// Unlocked is the default
    /// </summary>
    public class LockCondition : Condition
    {
        #region Members
        /// <summary>
        /// This is a raw byte rather than an enum. DisplayName treats 0 as Unlocked and every
        /// nonzero value as Locked.
        /// </summary>
        protected byte _state;
        #endregion

        #region Constructor & Properties
        /// <summary>
        /// Default Constructor
        /// </summary>
        public LockCondition() { }

        /// <summary>
        /// ScriptingItem Constructor
        /// </summary>
        /// <param name="descriptor">The descriptor that refers to this item</param>
        /// <param name="sourceID">The Source that owns this action</param>
        public LockCondition(ScriptingItemDescriptor descriptor, ScriptingSourceID sourceID)
            : base(descriptor, sourceID) { }

        protected override bool OnLoad(ISettingNode node)
        {
            // The key here is "state", not IOCondition's "status". A missing key yields 0, the
            // Unlocked default.
            _state = node.GetValue<byte>("state", (byte)0x00);
            return base.OnLoad(node);
        }

        protected override bool OnSave(ISettingNode node)
        {
            node.SetValue<byte>("state", _state);
            return base.OnSave(node);
        }

        public override string DisplayName
        {
            get
            {
                // Only exactly zero reads as Unlocked; 1 or 255 both read as Locked.
                if (_state == (byte)0x00)
                    return string.Format("Lock is Unlocked");
                else
                    return string.Format("Lock is Locked");
            }
        }

        /// <summary>
        /// Status
        /// </summary>
        public Byte State
        {
            get { return _state; }
            set { _state = value; }
        }
        #endregion
    }
}
