namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using ZennoNor.Gallalix;

    using Settings = ZennoNor.Settings;

    #endregion using

    /// <summary>
    /// This action is the on level the device will switch to when it is directly activated on the hardware.
    /// </summary>
    public class SetLocalOnLevelAction : Action
    {
        #region fields

        /// <summary>
        /// Starts at the maximum on level.
        /// </summary>
        private GallalixOnLevel _onLevel = GallalixOnLevel.MaximumOnLevel;

        #endregion

        #region ISerializable members

        public SetLocalOnLevelAction()
		{
		}

        public SetLocalOnLevelAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // A missing value falls back to the text of the maximum level and is then converted by
            // GallalixOnLevel's explicit operator from string.
            _onLevel = (GallalixOnLevel)node.GetStringValue("localOnLevel", GallalixOnLevel.MaximumOnLevel.StringOnLevel());

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetStringValue("localOnLevel", _onLevel.StringOnLevel());

            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                return string.Format("Set local On Level to: {0}", _onLevel.DisplayName);
            }
        }

        #endregion

        #region public members

        public GallalixOnLevel LocalOnLevel
        {
            get
            { return _onLevel; }
            set
            {
                // A null value is ignored, so the property never holds null after being set.
                if (value != null) 
                {
                    _onLevel = value;
                }
            }
        }

        public override Action Clone()
        {
            SetLocalOnLevelAction clone = new SetLocalOnLevelAction(Descriptor, SourceID);
            // The clone gets its own GallalixOnLevel object, made by that type's copy constructor.
            clone._onLevel = new GallalixOnLevel(_onLevel);

            return clone;
        }

        #endregion  public members
    }
}
