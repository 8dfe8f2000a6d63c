using System;

using ZennoNor.Settings;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Contains all the elements needed for an execution of a Scripting element
    /// </summary>
    public class Action : ScriptingItem
    {
        /// <summary>
        /// Empty constructor for internal use
        /// </summary>
        public Action()
        {
        }

        /// <summary>
        /// Constructor that initalizes the object.  Is used in *derived classes.
        /// </summary>
        /// <param name="descriptor">The descriptor</param>
        /// <param name="source">The source object ID</param>
        public Action(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        /// <summary>
        /// Handle cancellation of an action, eg. the Delay
        /// </summary>
        public virtual void Cancel()
        {
            // Goes through the internal setter, so StatusChanged fires.
            base.LastStatus = "Canceled";
        }

        /// <summary>
        /// Clones the action.
        /// </summary>
        /// <returns>A new action with the same descriptor and source.</returns>
        public virtual Action Clone()
        {
            // Only the descriptor and source are copied. Last run, status and the system flag
            // start fresh. Subclasses override this to copy their own fields.
            return new Action(Descriptor, SourceID);
        }
    }
}
