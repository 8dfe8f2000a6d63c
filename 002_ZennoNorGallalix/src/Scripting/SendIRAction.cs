/*
 * Holds the address, port, code name, IR code and display name of an IR send action, kept in
 * public fields and stored as strings in an "ircode" child of the settings node. OnLoad reads the
 * child only when it exists. OnSave asks for it with true, and Clone copies every field.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;
    using X10 = ZennoNor.X10;
    using Settings = ZennoNor.Settings;

    #endregion using

    public class SendIRAction : Action
    {
        #region ISerializable members

        /// <summary>
        /// The fields are public and start as empty strings, so code outside the class can change
        /// them directly, and a never-loaded action saves empty values.
        /// </summary>
        public string _ipAddress = string.Empty;
        public string _selectedPort = string.Empty;
        public string _selectedCode = string.Empty;
        public string _irCode = string.Empty;
        public string _displayName = string.Empty;

		public SendIRAction()
		{
		}

        public SendIRAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            Settings.ISettingNode irNode = node.GetFirstChild("ircode", false);

            // With no "ircode" child, the fields keep their current values, but the base OnLoad
            // still runs.
            if (irNode != null)
            {
                _ipAddress = irNode.GetStringValue("ipaddress");
                _selectedPort = irNode.GetStringValue("port");
                _selectedCode = irNode.GetStringValue("codename");
                _irCode = irNode.GetStringValue("ircode");
                _displayName = irNode.GetStringValue("displayname");
            }

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            // Unlike in OnLoad, the result is written to with no null check.
            Settings.ISettingNode irNode = node.GetFirstChild("ircode", true);

            irNode.SetStringValue("ipaddress", _ipAddress);
            irNode.SetStringValue("port", _selectedPort);
            irNode.SetStringValue("codename", _selectedCode);
            irNode.SetStringValue("ircode", _irCode);
            irNode.SetStringValue("displayname", _displayName);

            return base.OnSave(node);
        }

        #endregion

        #region public members

        public override Action Clone()
        {
            // The display name is copied along with the other values.
            SendIRAction clone = new SendIRAction(Descriptor, SourceID);

            clone._ipAddress = _ipAddress;
            clone._selectedPort = _selectedPort;
            clone._selectedCode = _selectedCode;
            clone._irCode = _irCode;
            clone._displayName = _displayName;

            return clone;
        }

        #endregion
    }
}
