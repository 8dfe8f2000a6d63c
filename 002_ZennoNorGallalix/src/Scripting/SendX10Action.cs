/*
 * Wraps one X10Message made of a house code, a unit code and a command, saved as three enum names
 * on the settings node. A new action starts with house A, unit One and command On. OnLoad rebuilds
 * the message from the stored names, and Clone builds a fresh message from the same three parts.
 */
namespace ZennoNor.Gallalix.Scripting
{
    #region Using Directives

    using System;
    using X10 = ZennoNor.X10;

    using Settings = ZennoNor.Settings;

    #endregion using

    public class SendX10Action : Action
    {
        #region fields

        #endregion fields

        #region ISerializable members

        X10.X10Message _message = new ZennoNor.X10.X10Message(X10.X10HouseCodes.A,
            X10.X10UnitCodes.One, X10.X10Commands.On);
        public SendX10Action()
		{
		}

        public SendX10Action(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {

        }

        public X10.X10Message Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            // Each missing key falls back to the name of the matching Invalid value, so loading a
            // node with none of the keys gives a message of invalid codes rather than the A, One,
            // On default.
            X10.X10HouseCodes houseCode = SimpleSettingsConverter.StringToEnum<X10.X10HouseCodes>(node.GetStringValue("houseCode", X10.X10HouseCodes.InvalidHouseCode.ToString()));
            X10.X10UnitCodes unitCode = SimpleSettingsConverter.StringToEnum<X10.X10UnitCodes>(node.GetStringValue("unitCode", X10.X10UnitCodes.InvalidUnitCode.ToString()));
            X10.X10Commands command = SimpleSettingsConverter.StringToEnum<X10.X10Commands>(node.GetStringValue("command", X10.X10Commands.InvalidCommand.ToString()));
            _message = new ZennoNor.X10.X10Message(houseCode, unitCode, command);
 
            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            // The enum names written here are the same text that StringToEnum parses in OnLoad.
            node.SetStringValue("houseCode", _message.X10HouseCode.ToString());
            node.SetStringValue("unitCode", _message.X10UnitCode.ToString());
            node.SetStringValue("command", _message.X10Command.ToString());
            
            return base.OnSave(node);
        }

        #endregion ISerializable members

        #region IScriptingItem

        public override string DisplayName
        {
            get
            {
                // The text after the prefix is whatever X10Message.ToString returns.
                return String.Format("Send X10: {0}", _message.ToString());
            }
        }

        #endregion

        #region public members

        public override Action Clone()
        {
            SendX10Action clone = new SendX10Action(Descriptor, SourceID);

            // A new X10Message is built, so the clone and the original hold separate message
            // objects.
            clone._message = new X10.X10Message(_message.X10HouseCode, _message.X10UnitCode,
                _message.X10Command);

            return clone;
        }

        #endregion  public members
    }
}
