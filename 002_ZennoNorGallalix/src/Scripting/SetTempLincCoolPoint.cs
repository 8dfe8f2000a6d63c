/*
 * Holds one cool set point byte, stored as "coolPoint" and shown in the display text. 78 is both
 * the starting value and the fallback when the key is missing.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region using declarations

    using System;

    using Gallalix = ZennoNor.Gallalix;
    using Settings = ZennoNor.Settings;

    #endregion

    public class SetTempLincCoolPoint : Action
    {
        #region fields

        private byte setPoint = 78;
        #endregion

        #region ISerializable members

        public SetTempLincCoolPoint()
        {
        }

        public SetTempLincCoolPoint(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        public byte CoolSetPoint
        {
            get
            {
                return this.setPoint;
            }
            set
            {
                // Any byte from 0 to 255 is accepted with no range check.
                this.setPoint = value;
            }
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // The literal 78 is the default passed to GetValue<byte>, matching the field's
            // starting value.
            this.setPoint = node.GetValue<byte>("coolPoint", 78);

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetValue<byte>("coolPoint", this.setPoint);

            return base.OnSave(node);
        }
        #endregion

        #region IScriptingItem
        public override string DisplayName
        {
            get { return String.Format("Change cool set point to: {0}", this.setPoint); }
        }
        #endregion

        #region public members

        public override Action Clone()
        {
            SetTempLincCoolPoint clone = new SetTempLincCoolPoint(Descriptor, SourceID);
            // Only the set point is copied here; the descriptor and source come through the
            // constructor.
            clone.setPoint = this.setPoint;
            return clone;
        }

        #endregion  public members
    }
}
