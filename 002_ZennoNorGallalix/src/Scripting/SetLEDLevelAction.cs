/*
 * Holds a brightness byte, stored as "ledLevel", which defaults to 50 both for a new instance and
 * for a missing key. The field is protected so a subclass can set its own starting value.
 * DisplayName treats 0 and 1 as off and on.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;
    using Settings = ZennoNor.Settings;

    #endregion using

    public class SetLEDLevelAction : Action
    {
        #region fields

        protected byte _ledLevel = 50;

        #endregion

        #region ISerializable members

        public SetLEDLevelAction()
        {
        }

        public SetLEDLevelAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            _ledLevel = node.GetValue<byte>("ledLevel", (byte)50);

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetValue<byte>("ledLevel", _ledLevel);

            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                // Because 0 and 1 are read as off and on, a level of 1 never shows as 1%. Any
                // other value, such as 50, gives "Set LED brightness to 50%", with no upper check
                // on the byte.
                if (_ledLevel == 0)
                {
                    return "Turn LED off";
                }
                else if (_ledLevel == 1)
                {
                    return "Turn LED on";
                }
                else
                {
                    return string.Format("Set LED brightness to {0}%", _ledLevel);
                }
            }
        }

        public byte LEDLevel
        {
            get { return _ledLevel; }
            set {_ledLevel = value; }
        }

        #endregion

        #region public members

        public override Action Clone()
        {
            // The new object is always a SetLEDLevelAction, whatever the runtime type of the
            // instance being cloned.
            SetLEDLevelAction clone = new SetLEDLevelAction(Descriptor, SourceID);
            clone._ledLevel = _ledLevel;

            return clone;
        }

        #endregion  public members
    }
}
