using System;
using ZennoNor.Settings;
using ZennoNor.Gallalix.Scripting.Triggers;

namespace ZennoNor.Gallalix.Scripting
{
    /// <summary>
    /// Represents a trigger that will be fired at Sunset
    /// </summary>
    public class SunsetTrigger : Trigger
    {
        /// <summary>
        /// Contains the amount of minutes to randomly allow this trigger to be varied by
        /// </summary>
        private int _varyByMinutes;
        
        /// <summary>
        /// Contains the offset in minutes to trigger the event
        /// </summary>
        private int _offset;

        /// <summary>
        /// Empty constructor so that we can later load this Trigger from a config file
        /// </summary>
        public SunsetTrigger() { }

        /// <summary>
        /// Constructor to setup this SunsetTrigger
        /// </summary>
        /// <param name="descriptor"></param>
        /// <param name="source"></param>
        public SunsetTrigger(ScriptingItemDescriptor descriptor, ScriptingSourceID source) : base(descriptor, source) { }

        /// <summary>
        /// Contains the amount of minutes to randomly allow this trigger to be varied by
        /// </summary>
        public int VaryByMinutes
        {
            get { return _varyByMinutes; }
            set { _varyByMinutes = value; }
        }

        /// <summary>
        /// Contains the offset to trigger the event
        /// </summary>
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        /// <summary>
        /// Called back to allow the derived class to load additional configuration
        /// information
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override bool OnLoad(ISettingNode node)
        {
            // A missing "vary" or "offset" key loads as 0, which means no variation and firing
            // exactly at sunset.
            _varyByMinutes = node.GetValue<int>("vary", 0);
            _offset = node.GetValue<int>("offset", 0);
                
            // The base result is returned as is, so a failure there fails the whole load even
            // after these fields are set.
            return base.OnLoad(node);
        }

        /// <summary>
        /// Called back to allow the derived class to save additional configuration
        /// information to the node.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        protected override bool OnSave(ISettingNode node)
        {
            // These keys must match the ones read in OnLoad, or saved values come back as 0.
            node.SetValue<int>("vary", _varyByMinutes);
            node.SetValue<int>("offset", _offset);

            return base.OnSave(node);
        }

        /// <summary>
        /// The label is built from Offset alone. VaryByMinutes never appears in it.
        /// </summary>
        public override string DisplayName
        {
            
            get 
            {
                string text = string.Empty;

                // A negative offset means before sunset and a positive one after. For example, -90
                // and 90 both format 90 minutes and differ only in "before" or "after".
                if (_offset == 0)
                    text = string.Format("At Sunset");
                else
                {
                    // The sign is dropped because the wording carries it. Math.Abs throws
                    // OverflowException for int.MinValue.
                    string formatted = FormatMinutes(Math.Abs(_offset));
                    if (_offset < 0)
                        text = string.Format("At {0} before Sunset", formatted);
                    else
                        text = string.Format("At {0} after Sunset", formatted);
                }

                return text;
            }

        }
    }
}
