/*
 * Stores a message as a hex string, saved under "message", and turns it into a GallalixMessage on
 * demand. GetGallalixMessage accepts only 8 or 22 bytes, widens them by repeating three of them,
 * and picks the plain or extended message type by length.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region Using Directives

    using System;
    using System.Collections.Generic;

    using Gallalix = ZennoNor.Gallalix;
    using Settings = ZennoNor.Settings;
    using SmartConverter = ZennoNor.Utilities.SmartConverter;

    #endregion

    public class SendGallalixAction : Action
    {
        #region fields

        private string _messageHexString = string.Empty;

        #endregion

        #region ISerializable members

        public SendGallalixAction()
        {
        }

        public SendGallalixAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            if (node != null)
            {
                // Goes through the property setter rather than the field; a missing key yields an
                // empty string.
                MessageHexString = node.GetStringValue("message", string.Empty);
            }

            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            if (node != null)
            {
                node.SetStringValue("message", _messageHexString);
            }

            return base.OnSave(node);
        }

        #endregion

        #region properties

        public override string DisplayName
        {
            get { return "Send GALLALIX: " + _messageHexString; }
        }

        public bool IsDirectMessage
        {
            // A plain prefix test on the stored text, so the result depends on the exact
            // characters and case stored.
            get { return (_messageHexString.StartsWith("0262")); }
        }

        public Gallalix.GallalixMessage GetGallalixMessage()
        {
            byte[] bytes = SmartConverter.HexStringToByteArray(_messageHexString);

            // Any other length returns null instead of a message.
            if ((bytes.Length != 8) && (bytes.Length != 22))
            {
                return null;
            }

            List<byte> message = new List<byte>(bytes.Length + 3);
            message.AddRange(bytes);
            
            // Each insert lands just after the previous one, so bytes 2 to 4 appear twice. For
            // example, b0 b1 b2 b3 b4 b5 b6 b7 becomes b0 b1 b2 b3 b4 b2 b3 b4 b5 b6 b7. That
            // gives 11 bytes from 8, or 25 from 22, which matches the capacity of length plus
            // three.
            message.Insert(2, bytes[2]);
            message.Insert(3, bytes[3]);
            message.Insert(4, bytes[4]);

            Gallalix.GallalixMessage gallalixMessage;
            // Eight input bytes produce a GallalixMessage and 22 produce a
            // GallalixExtendedMessage; both constructors get the widened array and 2.
            if (bytes.Length == 8)
            {
                gallalixMessage = new Gallalix.GallalixMessage(message.ToArray(), 2);
            }
            else
            {
                gallalixMessage = new Gallalix.GallalixExtendedMessage(message.ToArray(), 2);
            }

            return gallalixMessage;
        }

        public string MessageHexString
        {
            get { return _messageHexString; }

            set
            {
                _messageHexString = value;
                
                if (!string.IsNullOrEmpty(value))
                {
                    byte[] bytes = SmartConverter.HexStringToByteArray(_messageHexString);
                }
            }
        }

        #endregion
    
        public override Action Clone()
        {
            SendGallalixAction clone = new SendGallalixAction(Descriptor, SourceID);

            clone._messageHexString = _messageHexString;

            return clone;
        }
    }
}
