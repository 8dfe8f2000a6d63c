/*
 * Reads installation details of two companion applications from the machine-wide registry and
 * mails a collected zip file through a configured SMTP account. GetAppDataFolder and GetAppVersion
 * share one lookup: open the application's key under HKLM, fall back to the Wow6432Node copy used
 * by 32-bit installs on 64-bit Windows, read one value, and return an empty string on any miss or
 * error. SendMail takes recipients, subject and body from an AppSettings value and the sender and
 * server from the EmailAccountManager singleton, and reports success only when the message was
 * actually sent.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using Microsoft.Win32;
using ICSharpCode.SharpZipLib.Zip;
using ZennoNor.Gallalix.Scripting;

namespace HLogCollector
{
    static class Utilities
    {
        /// <summary>
        /// Convenience method to get the full path of the data directory
        /// registered for HouseLinc or SCC.
        /// </summary>
        /// <param name="scc">True to get the SCC folder, false for HouseLinc.</param>
        /// <returns>The full path to the data folder or an empty string if error condition.</returns>
        public static string GetAppDataFolder(bool scc)
        {
            // Stays empty when neither key exists, the DataDir value is absent, or any registry
            // call throws, so callers must test for an empty string.
            string dataDir = string.Empty;
            RegistryKey rkey = null;
            try
            {
                if (scc)
                    rkey = Registry.LocalMachine.OpenSubKey(@"Software\SMART\Central Controller");
                else
                    rkey = Registry.LocalMachine.OpenSubKey(@"Software\ZennoNor\HouseLinc");

                // Only reached when the first key is absent; the same scc choice is applied to the
                // Wow6432Node path.
                if (rkey == null) // test alternate wow6432Node
                {
                    if (scc)
                        rkey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SMART\Central Controller");
                    else
                        rkey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\ZennoNor\HouseLinc");
                }

                if (rkey != null)
                {
                    object tmp = rkey.GetValue("DataDir");
                    if (tmp != null)
                    { dataDir = tmp.ToString(); }
                }
            }

            catch (Exception) { }

            finally
            {
                // Runs after both success and a swallowed exception, so the key handle is released
                // either way.
                if (rkey != null)
                    rkey.Close();
            }

            return dataDir;
        } // GetAppDataFolder

        /// <summary>
        /// Same key lookup and fallback as GetAppDataFolder, but reads the Version value; returns
        /// an empty string on any miss or error.
        /// </summary>
        public static string GetAppVersion(bool scc)
        {
            string version = string.Empty;
            RegistryKey rkey = null;
            try
            {
                if (scc)
                    rkey = Registry.LocalMachine.OpenSubKey(@"Software\SMART\Central Controller");
                else
                    rkey = Registry.LocalMachine.OpenSubKey(@"Software\ZennoNor\HouseLinc");

                if (rkey == null) // test alternate wow6432Node
                {
                    if (scc)
                        rkey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\SMART\Central Controller");
                    else
                        rkey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\ZennoNor\HouseLinc");
                }

                if (rkey != null)
                {
                    object tmp = rkey.GetValue("Version");
                    if (tmp != null)
                    { version = tmp.ToString(); }
                }
            }
            catch (Exception) { }
            finally
            {
                if (rkey != null)
                    rkey.Close();
            }
            return version;
        } // GetAppVersion

        public static bool SendMail(AppSettings appState, string zipFile)
        {
            bool sent = false;
            EmailAccountManager db = EmailAccountManager.Instance;
            // Without a configured account or a decryptable password nothing is built and false is
            // returned.
            if (db.Configured)
            {
                if (db.CanDecrypt())
                {
                    MailAddress fromAddr = new MailAddress(db.Email, db.DisplayName);
                    MailMessage message = new MailMessage();
                    message.From = fromAddr;
                    char[] sep = new char[] { ' ', ',', ';' };
                    string[] tokens = appState.ToField.Split(sep);
                    foreach (string field in tokens)
                    {
                        string name = field.Trim();
                        // Tokens of six characters or fewer are skipped, which removes the empty
                        // pieces left by adjacent separators.
                        if (name.Length > 6) // eg. a@yc.co
                        {
                            message.To.Add(name);
                        }
                    }
                    if (appState.CcField.Length > 0)
                    {
                        tokens = appState.CcField.Split(sep);
                        foreach (string field in tokens)
                        {
                            string name = field.Trim();
                            if (name.Length > 6) // eg. a@yc.co
                            {
                                message.CC.Add(name);
                            }
                        }
                    }

                    message.Subject = appState.Subject;
                    message.Body = appState.Body;
                    // A missing zip file is not an error: the message is sent without an
                    // attachment.
                    if (File.Exists(zipFile))
                    {
                        Attachment attachment = new Attachment(zipFile);
                        message.Attachments.Add(attachment);
                    }
                    SmtpClient client = new SmtpClient(db.SmtpServer);
                    // SmtpClient already defaults to port 25, so the port is set only for other
                    // values.
                    if (db.ServerPort != 25)
                    { client.Port = db.ServerPort; }
                    if (db.Login.Length > 0)
                    { client.Credentials = new NetworkCredential(db.Login, db.DecryptPassword(db.Password)); }
                    if (db.SSLRequired)
                    { client.EnableSsl = true; }

                    // A send failure is swallowed and leaves sent false; the message is disposed
                    // either way.
                    try
                    {
                        client.Send(message);
                        sent = true;
                    }
                    catch (Exception)
                    {
                        // do nothing
                    }
                    message.Dispose();
                }
            }

            return sent;
        }


    } // class Utilities
} // namespace
