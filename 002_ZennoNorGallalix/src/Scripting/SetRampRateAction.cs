/*
 * Holds one GallalixRampRate, stored as its text form under "rampRate" and shown by its
 * FriendlyName. A new action and a missing key both give MinimumRampRate. The setter ignores null,
 * and Clone gives the copy its own rate object.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;

    using Gallalix = ZennoNor.Gallalix;
    using Settings = ZennoNor.Settings;

    #endregion using

    public class SetRampRateAction : Action
    {
        #region fields

        private GallalixRampRate _rampRate = GallalixRampRate.MinimumRampRate;
        #endregion

        #region ISerializable members
        public SetRampRateAction()
		{
		}

        public SetRampRateAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {

        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // The fallback is the minimum rate's own text, so a missing key is parsed by
            // FromString just like a stored value.
            _rampRate = GallalixRampRate.FromString(node.GetStringValue("rampRate", GallalixRampRate.MinimumRampRate.StringRampRate()));

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetStringValue("rampRate", _rampRate.StringRampRate());

            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                // The text shown comes from FriendlyName, not from the StringRampRate form that is
                // saved.
                return String.Format("Set ramp time to full on: {0}", _rampRate.FriendlyName);
            }
        }

        #endregion

        #region public members

        public GallalixRampRate RampRate
        {
            get { return this._rampRate; }
            set
            {
                // A null value is ignored and the previous rate is kept, so this property never
                // stores null.
                if (value != null) 
                {
                    _rampRate = value;
                }
            }
        }

        public override Action Clone()
        {
            SetRampRateAction clone = new SetRampRateAction(Descriptor, SourceID);
            // The clone gets its own GallalixRampRate, made by that type's copy constructor.
            clone._rampRate = new GallalixRampRate(_rampRate);
            return clone;
        }

        #endregion  public members
    }
}
