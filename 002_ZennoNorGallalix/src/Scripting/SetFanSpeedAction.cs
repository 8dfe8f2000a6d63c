/*
 * Holds one FanSpeed value, stored as "speed" on the settings node and shown in the display text.
 * Medium is both the starting value and the fallback when the key is missing.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;

    using Settings = ZennoNor.Settings;

    #endregion using

    public class SetFanSpeedAction : Action
    {
        #region fields

        private FanSpeed _speed = FanSpeed.Medium;

        #endregion

        #region ISerializable members

        public SetFanSpeedAction()
        {
        }

        public SetFanSpeedAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        public FanSpeed Speed
        {
            get
            {
                return _speed;
            }
            set
            {
                // The setter accepts any value with no check.
                _speed = value;
            }
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // A missing value gives Medium, the same as a new instance, so loading an empty node
            // leaves a fresh action unchanged.
            _speed = node.GetValue<FanSpeed>("speed", FanSpeed.Medium);

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetValue<FanSpeed>("speed", _speed);

            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                // The speed is formatted by name, so Medium gives "Set Fan to: Medium".
                return string.Format( "Set Fan to: {0}", _speed);
            }
        }

        #endregion
        #region public members

        public override Action Clone()
        {
            SetFanSpeedAction clone = new SetFanSpeedAction(Descriptor, SourceID);
            clone._speed = _speed;
            return clone;
        }

        #endregion  public members
    }
}
