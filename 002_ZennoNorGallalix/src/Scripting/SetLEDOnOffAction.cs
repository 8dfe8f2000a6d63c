/*
 * A SetLEDLevelAction whose constructors start the level at 1, so its display text reads "Turn LED
 * on" until the level is changed or loaded.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives


    using Settings = ZennoNor.Settings;

    #endregion using

    public class SetLEDOnOffAction : SetLEDLevelAction
    {
        #region ISerializable members

        public SetLEDOnOffAction()
        {
            _ledLevel = 1;
        }

        public SetLEDOnOffAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
            _ledLevel = 1;
        }
        #endregion
    }
}
