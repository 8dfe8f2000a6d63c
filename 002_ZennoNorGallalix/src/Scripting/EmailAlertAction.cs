/*
 * Holds the recipient, copy address, subject and body of an e-mail alert action, plus an optional
 * attachment. OnLoad and OnSave move the four text values through a "message" child of the
 * settings node and then hand the node to the base class. The attachment lives only in memory and
 * is never written to settings. Clone copies the text values and wraps the attachment's stream,
 * file name and content type in a new EmailAttachment.
 */
namespace ZennoNor.Gallalix.Scripting
{
    # region using declarations

    using System;
    using System.IO;
    using Settings = ZennoNor.Settings;

    #endregion

    public class EmailAlertAction : Action
    {
        #region data members

        /// <summary>
        /// The four text fields start empty, so a new action, or one loaded from a node with no
        /// "message" child, has empty strings rather than null.
        /// </summary>
        private string _toAddress = string.Empty;
        private string _ccAddress = string.Empty;
        private string _subject = string.Empty;
        private string _body = string.Empty;

        #endregion

        #region IScriptingItem members

        public EmailAlertAction()
        {
        }

        public EmailAlertAction(ScriptingItemDescriptor descriptor, ScriptingSourceID source)
            : base(descriptor, source)
        {
        }

        protected override bool OnLoad(Settings.ISettingNode node)
        {
            Settings.ISettingNode msgNode = node.GetFirstChild("message", false);

            // When the child is missing, the fields keep their current values, but the base OnLoad
            // still runs.
            if (msgNode != null)
            {
                _toAddress = msgNode.GetStringValue("to");
                _ccAddress = msgNode.GetStringValue("cc");
                _subject = msgNode.GetStringValue("subject");
                _body = msgNode.GetStringValue("body");
            }
            
            return base.OnLoad(node);
        }

        protected override bool OnSave(Settings.ISettingNode node)
        {
            // Asks for the child with true rather than the false used in OnLoad, and writes to the
            // result without a null check.
            Settings.ISettingNode msgNode = node.GetFirstChild("message", true);

            msgNode.SetStringValue("to", _toAddress);
            msgNode.SetStringValue("cc", _ccAddress);
            msgNode.SetStringValue("subject", _subject);
            msgNode.SetStringValue("body", _body);
            
            return base.OnSave(node);
        }
        #endregion

        #region public properties

        public string Recipient
        {
            get { return _toAddress; }
            set { _toAddress = value; }
        }
        public string CarbonCopy
        {
            get { return _ccAddress; }
            set { _ccAddress = value; }
        }
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
        public EmailAttachment Attachment
        {
            get;
            set;
        }
        public override Action Clone()
        {
            EmailAlertAction clone = new EmailAlertAction(Descriptor, SourceID);
            
            clone._toAddress = _toAddress;
            clone._ccAddress = _ccAddress;
            clone._subject = _subject;
            clone._body = _body;
            
            if (Attachment != null)
            {
                // The new attachment holds the same Stream object, so reading or seeking through
                // one action's attachment moves the position the other one sees.
                clone.Attachment = new EmailAttachment(Attachment.Stream, Attachment.FileName, Attachment.ContentType);
            }
            
            return clone;
        }

        #endregion
    }
    /// <summary>
    /// Holds a stream, a file name and a content type; the constructor stores each argument
    /// unchanged.
    /// </summary>
    public class EmailAttachment
    {
        public EmailAttachment(Stream stream, string fileName, string contentType)
        {
            Stream = stream;
            FileName = fileName;
            ContentType = contentType;
        }
        public Stream Stream
        {
            get;
            set;
        }
        public string FileName
        {
            get;
            set;
        }
        public string ContentType
        {
            get;
            set;
        }
    }
}
