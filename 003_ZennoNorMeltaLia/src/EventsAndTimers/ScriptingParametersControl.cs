using System.Windows.Forms;

using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.MeltaLia.EventsAndTimers
{
    /// <summary>
    /// Base of the Events and Timers parameter controls: SetValues shows a trigger's, condition's
    /// or action's values, GetValues writes the user's choices back into it. Each subclass handles
    /// only its own item type and leaves any other item untouched, as the base does.
    /// </summary>
    public class ScriptingParametersControl : UserControl
    {
        public virtual void SetValues(ScriptingItem item)
        {
        }

        public virtual void GetValues(ScriptingItem item)
        {
        }
    }
}
