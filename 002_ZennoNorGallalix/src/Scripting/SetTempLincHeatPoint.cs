/*
 * Holds one heat set point byte, stored as "heatPoint" and shown in the display text. 68 is both
 * the starting value and the fallback when the key is missing.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region using declarations

    using System;

    using Gallalix = ZennoNor.Gallalix;
    using Settings = ZennoNor.Settings;

    #endregion

    public class SetTempLincHeatPoint : Action
    {
        #region fields

        private byte setPoint = 68;
        #endregion

        #region ISerializable members

        public SetTempLincHeatPoint()
        {
        }

        public SetTempLincHeatPoint(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        public byte HeatSetPoint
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
            // The literal 68 is the default passed to GetValue<byte>, matching the field's
            // starting value.
            this.setPoint = node.GetValue<byte>("heatPoint", 68);

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetValue<byte>("heatPoint", this.setPoint);

            return base.OnSave(node);
        }
        #endregion

        #region IScriptingItem
        public override string DisplayName
        {
            get { return String.Format("Change heat set point to: {0}", this.setPoint); }
        }
        #endregion

        #region public members

        public override Action Clone()
        {
            SetTempLincHeatPoint clone = new SetTempLincHeatPoint(Descriptor, SourceID);
            // Only the set point is copied here; the descriptor and source come through the
            // constructor.
            clone.setPoint = this.setPoint;
            return clone;
        }

        #endregion  public members
    }
}
