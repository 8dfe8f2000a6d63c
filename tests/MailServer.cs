using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ZennoNor.Gallalix.Scripting;

namespace ZennoNor.Tests
{
    /// <summary>
    /// A real SMTP server for the mail tests: Debian's aiosmtpd on a free loopback port, writing
    /// what arrives to a maildir, and the program's mail account pointed at it.
    /// </summary>
    public class MailServer : IDisposable
    {
        public readonly string MailDir;
        public readonly int Port;
        private readonly Process _smtp;

        public MailServer()
        {
            MailDir = Path.Combine(Path.GetTempPath(), "zennonor-mail-" + Guid.NewGuid().ToString("N"));
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + MailDir) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) { break; } }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        /// <summary>
        /// Sets the mail account to this server and saves it as the main program saves it (the
        /// global settings and hled.bin in the data folder).
        /// </summary>
        public void SetAccount(string login, string password)
        {
            EmailAccountManager account = EmailAccountManager.Instance;
            account.DisplayName = "House";
            account.Email = "house@home.test";
            account.SmtpServer = "127.0.0.1";
            account.ServerPort = Port;
            account.Login = login;
            account.Password = password;
            account.SaveToFile();
        }

        /// <summary>
        /// The text of the mail with the subject, waiting up to 30 s for it to arrive.
        /// </summary>
        public string Mail(string subject)
        {
            string folder = Path.Combine(MailDir, "new");
            for (int i = 0; i < 300; i++, Thread.Sleep(100))
            {
                string mail = Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).FirstOrDefault(m => m.Contains(subject)) : null;
                if (mail != null)
                    return mail;
            }
            return null;
        }

        public void Dispose()
        {
            _smtp.Kill();
            _smtp.WaitForExit();
            if (Directory.Exists(MailDir))
                Directory.Delete(MailDir, true);
        }
    }
}
