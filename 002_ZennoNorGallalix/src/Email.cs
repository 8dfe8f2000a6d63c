using System;

using ZennoNor.Utilities;
using ZennoNor.Logging;

namespace ZennoNor.Gallalix
{
    /// <summary>
    /// Class used to pass email composition data through the application
    /// </summary>
    public class Email
    {

        public String Receipients;				//	Comma separated list of email receipient addresses
        public String Cc;						//	Comma separated list of email receipient addresses
        public String Bcc;						//	Comma separated list of email receipient addresses
        public String Subject;					//	The email subject line
        public String Body;						//	The email text body

        public Email()
        {
            // Empty strings rather than null, so the fields can be joined or tested without null
            // checks.
            this.Receipients = String.Empty;
            this.Cc = String.Empty;
            this.Bcc = String.Empty;
            this.Subject = String.Empty;
            this.Body = String.Empty;
        }

        /// <summary>
        /// Arguments are stored as given, and null is allowed.
        /// </summary>
        public Email(String rcpt, String cc, String bcc, String subject, String body)
        {
            this.Receipients = rcpt;
            this.Cc = cc;
            this.Bcc = bcc;
            this.Subject = subject;
            this.Body = body;
        }

        /// <summary>
        /// Test if this Email object is valid.  At a minimum it needs someone to go to.
        /// </summary>
        public Boolean IsValid
        {
            get
            {
                // A null or empty recipient list makes the email invalid; Cc, Bcc, Subject and
                // Body are not checked.
                return !(String.IsNullOrEmpty(this.Receipients));
            }
        }
    }
}
