using System;
using ZennoNor.Settings;
using ZennoNor.Utilities;

namespace ZennoNor.Gallalix.Scripting.Triggers
{
    /// <summary>
    /// Contains a pair of Trigger and its cooresponding event handler for a specific event
    /// </summary>
    public class TriggerHandlerPair
    {
        private Trigger _trigger;
        private EventHandler _handler;

        /// <summary>
        /// Constructor to setup the two required parameters contained with the 
        /// TriggerHandlerPair
        /// </summary>
        /// <param name="t"></param>
        /// <param name="h"></param>
        public TriggerHandlerPair(Trigger t, EventHandler h)
        {
            _trigger = t;
            _handler = h;
        }

        /// <summary>
        /// Contains the trigger
        /// </summary>
        public Trigger Trigger
        {
            get { return _trigger; }
        }

        /// <summary>
        /// Calls the event handler contained within the TriggerHandlerPair 
        /// asynchronously
        /// </summary>
        /// <param name="sender">contains the sender object assigned to the event, usually
        /// the trigger itself</param>
        public virtual void InvokeHandler(object sender)
        {
            // The handler runs in the background, so this call can return before the handler
            // finishes.
            AsyncHelper.FireAsync(_handler, sender, EventArgs.Empty);
        }

        /// <summary>
        /// Pairs are equal when both triggers compare equal under Trigger's == and both delegates
        /// compare equal. Two nulls are equal, and one null is not.
        /// </summary>
        public static bool operator ==(TriggerHandlerPair lhs, TriggerHandlerPair rhs)
        {
            if (ReferenceEquals(lhs, rhs))
                return (true);
            // The object casts keep these null checks from calling this operator again.
            if ((object)lhs == null || (object)rhs == null)
                return (false);

            return (lhs._trigger == rhs._trigger) &&
                (lhs._handler == rhs._handler);
        }

        public static bool operator !=(TriggerHandlerPair lhs, TriggerHandlerPair rhs)
        {
            return (!(lhs == rhs));
        }

        public override bool Equals(object obj)
        {
            TriggerHandlerPair p = obj as TriggerHandlerPair;
            if ((object)p == null)
                return (false);

            return (base.Equals(obj) || this == p);
        }

        public bool Equals(TriggerHandlerPair r)
        {
            return this == r;
        }

        /// <summary>
        /// The hash uses only the trigger, which stays consistent with ==. It throws if the trigger
        /// is null.
        /// </summary>
        public override int GetHashCode()
        {
            return _trigger.GetHashCode();
        }
    }
}
