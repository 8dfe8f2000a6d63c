/*
 * Sends email alerts over SMTP for scripting actions, using the sender account, server and
 * credentials kept by EmailAccountManager. It only serves as an action target: it offers one
 * "Email" descriptor, rejects triggers and conditions, and has no asynchronous path. Sends closer
 * than two seconds apart are skipped but still reported as successful.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix.Scripting
{
    public class EmailAlert : IScriptingNode
    {
        protected List<ScriptingItemDescriptor> _scripting;

        private ScriptingSourceID _myID;
        /// <summary>
        /// Time of the last successful send, used for the two-second gap. Starting at MinValue lets
        /// the first call through. A failed send leaves it unchanged.
        /// </summary>
        private DateTime _lastSent = DateTime.MinValue;
        private static readonly ILog log = LogManager.GetLogger("AppLog");

        public EmailAlert()
        {
            _myID = ScriptingSourceID.CreateID(ScriptingSourceType.Email);

            _scripting = new List<ScriptingItemDescriptor>();
            _scripting.Add(ScriptingItemDescriptor.Get("Email"));
        }

        #region IScriptingNode Members

        string IScriptingNode.SourceName
        {
            get { return "Email"; }
        }

        ScriptingSourceID IScriptingNode.SourceID
        {
            get { return _myID; }
        }

        ScriptingItemDescriptor[] IScriptingNode.GetSupportedScriptingDescriptors()
        {
            return _scripting.ToArray();
        }

        bool IScriptingNode.SubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        bool IScriptingNode.UnsubscribeTriggerNotification(Trigger trigger, EventHandler handler)
        {
            return false;
        }

        bool IScriptingNode.EvaluateCondition(Condition condition)
        {
            return false;
        }

        /// <summary>
        /// Begin returns null and End returns false, so callers must use PerformAction directly.
        /// </summary>
        IAsyncResult IScriptingNode.BeginPerformAction(Action action, AsyncCallback callBack)
        {
            return null;
        }

        bool IScriptingNode.EndPerformAction(IAsyncResult result)
        {
            return false;
        }

        bool IScriptingNode.PerformAction(Action action)
        {
            bool success = false;

            // Calls within two seconds of the last successful send return true without sending.
            // Example: a message sent at 10:00:00.0 and a call at 10:00:01.5 gives 10:00:02.0,
            // which is not earlier than 10:00:01.5, so nothing is sent.
            if (_lastSent.AddSeconds(2) < DateTime.Now)  // last sent was 2 seconds ago
            {
                // Any other action type leaves success false.
                EmailAlertAction ea = action as EmailAlertAction;
                if (ea != null)
                {
                    EmailAccountManager eam = EmailAccountManager.Instance;

                    // If the account is not configured or its password cannot be decrypted, an
                    // error is logged and false is returned.
                    if (eam.Configured && eam.CanDecrypt())
                    {
                        MailAddress fromAddress = new MailAddress(eam.Email, eam.DisplayName);

                        MailMessage msg = new MailMessage();
                        msg.From = fromAddress;

                        char[] delimeters = new char[] { ' ', ',', ';' };

                        string[] recipients = ea.Recipient.Split(delimeters);
                        foreach (string s in recipients)
                        {
                            string ss = s.Trim();
                            if (ss.Length > 6)
                                msg.To.Add(ss);
                        }

                        // An empty CC string adds nobody. Otherwise it is split and filtered the
                        // same way as the recipients.
                        if (ea.CarbonCopy.Length > 0)
                        {
                            string[] cc = ea.CarbonCopy.Split(delimeters);
                            foreach (string s in cc)
                            {
                                string ss = s.Trim();
                                if (ss.Length > 6)
                                    msg.CC.Add(ss);
                            }
                        }

                        msg.Subject = ea.Subject;
                        msg.Body = ea.Body;

                        if (ea.Attachment != null)
                        {
                            Attachment att = new Attachment(ea.Attachment.Stream, ea.Attachment.FileName, ea.Attachment.ContentType);
                            msg.Attachments.Add(att);
                        }

                        SmtpClient client = new SmtpClient(eam.SmtpServer);
                        // SmtpClient already uses port 25 by default, so only other ports are set.
                        if (eam.ServerPort != 25)
                            client.Port = eam.ServerPort;
                        // Credentials are attached only when a login name is stored. The password
                        // is decrypted just for this send.
                        if (eam.Login.Length > 0)
                            client.Credentials = new NetworkCredential(eam.Login, eam.DecryptPassword(eam.Password));
                        if (eam.SSLRequired)
                            client.EnableSsl = true;

                        // Makes up to three attempts. A success records the send time, sets
                        // success and stops the loop. Each failure is logged with its attempt
                        // number.
                        for (byte attempt = 1; attempt < 4; attempt++)
                        {
                            try
                            {
                                client.Send(msg);
                                _lastSent = DateTime.Now;
                                success = true;
                                break;
                            }
                            catch (Exception ex)
                            {
                                log.ErrorFormat("Sending email alert failed #{0}: {1}", attempt, ex.Message);
                                // Waits 500 ms between attempts but not after the third.
                                if (attempt < 3)
                                    System.Threading.Thread.Sleep(500);
                            }
                        }
                        // The message is disposed whether or not any attempt succeeded.
                        msg.Dispose();
                    }
                    else
                    {
                        log.Error("Unable to send email because the sending account has not been configured,\r\nor its information was lost.");
                    }
                }
            }
            else
            {
                success = true;
            }

            return success;
        }

        #endregion
    }
}
