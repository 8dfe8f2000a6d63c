namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;

    using Gallalix = ZennoNor.Gallalix;
    using Settings = ZennoNor.Settings;

    #endregion using

    /// <summary>
    /// This action is used to set the status of the linked gallalix device when 
    /// a scene is activated by this device. It is effectively a Controller On 
    /// level that is sent out via the scene command.
    /// </summary>
    public class SetOnLevelAction : Action
    {
        #region fields

        /// <summary>
        /// Starts at the maximum on level.
        /// </summary>
        private GallalixOnLevel _onLevel = GallalixOnLevel.MaximumOnLevel;

        #endregion

        #region ISerializable members

        public SetOnLevelAction()
		{
		}

        public SetOnLevelAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }
        /// <summary>
        /// This is the CONTROLLER / SELF OnLevel.
        /// </summary>
        public GallalixOnLevel Level
        {
            get
            { return _onLevel; }
            set
            {
                // A null value is ignored, so the level keeps its last value.
                if (value != null)
                {
                    _onLevel = value;
                }
            }
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // A missing "onLevel" falls back to the text of the maximum level before it is
            // converted.
            _onLevel = (GallalixOnLevel)node.GetStringValue("onLevel", GallalixOnLevel.MaximumOnLevel.StringOnLevel());
            
            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            node.SetStringValue("onLevel", _onLevel.StringOnLevel());
            
            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                return string.Format( "Set level to: {0}", _onLevel.DisplayName);
            }
        }

        #endregion

        #region public members

        public override Action Clone()
        {
            SetOnLevelAction clone = new SetOnLevelAction(Descriptor, SourceID);
            // The clone gets a new GallalixOnLevel object, made from the current one.
            clone._onLevel = new GallalixOnLevel(_onLevel);

            return clone;
        }

        #endregion  public members
    }
}
