/*
 * Drives the log-sending form directly: its fields are filled, its send handler is called, and the
 * message that reaches the fixture's mail server is looked up by its subject. Before any test
 * runs, the fixture prepares what the form reads: log files in the data folder, a version value in
 * the registry, and a mail account pointing at the local server. xUnit shares one fixture across
 * the class, so subjects and recipients carry a fresh GUID. That way one test's mail or saved
 * recipients cannot be mistaken for another's.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using HLogCollector;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using Xunit;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The test run's data folder with two log files and a version in HKLM (Mono's registry store), an
    /// aiosmtpd server on a free loopback port writing what arrives to a maildir, and the mail
    /// account pointing at it, saved as the main program saves it (hled.bin in the data folder).
    /// </summary>
    public class LogCollectorFixture : IDisposable
    {
        public readonly MailServer Server;

        public LogCollectorFixture()
        {
            string dataDir = TestEnvironment.DataDir;
            // Both files are expected by name inside the zip that is sent.
            File.WriteAllText(Path.Combine(dataDir, "Logs", "reports.xml"), "<reports />");
            File.WriteAllText(Path.Combine(dataDir, "Logs", "Change.2024.05.06.07.08.09.csv"), "device,change");

            // CreateSubKey opens the key or creates it, and the key is closed again at the end of
            // the using block.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\ZennoNor\HouseLinc"))
                key.SetValue("Version", "2.10");

            Server = new MailServer();
            Server.SetAccount(string.Empty, string.Empty);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    public class LogCollectorTests : IClassFixture<LogCollectorFixture>
    {
        private readonly LogCollectorFixture _fixture;

        public LogCollectorTests(LogCollectorFixture fixture)
        {
            _fixture = fixture;
        }

        private static TheLogCollector Send(string to, string cc, string subject)
        {
            // Fills the fields and calls the click handler with no sender, without showing the
            // form; the caller must dispose the form it gets back.
            TheLogCollector form = new TheLogCollector();
            form.txtTo.Text = to;
            form.txtCc.Text = cc;
            form.txtSubject.Text = subject;
            form.btnSend_Click(null, EventArgs.Empty);
            return form;
        }

        [Fact]
        public void SendsTheMainProgramsLogsAsZip()
        {
            string subject = "Logs " + Guid.NewGuid().ToString("N");
            using (TheLogCollector form = Send("support.desk@vendor.test", "owner@home.test", subject))
            { Assert.Equal("The logs were sent.", form.lblStatus.Text); }

            string mail = _fixture.Server.Mail(subject);
            Assert.Matches(@"(?m)^To: .*support\.desk@vendor\.test", mail);
            Assert.Matches(@"(?m)^Cc: .*owner@home\.test", mail);
            // Takes the base64 block that follows the blank line ending the attachment's headers,
            // stopping at the first character that cannot be base64.
            Match zip = Regex.Match(mail, @"HouseLincLogs\.zip.*?\r?\n\r?\n([A-Za-z0-9+/=\r\n]+)", RegexOptions.Singleline);
            using (ZipFile file = new ZipFile(new MemoryStream(Convert.FromBase64String(zip.Groups[1].Value))))
            {
                // Subset takes the zip's names as the larger set, so the zip may hold more files
                // but must hold both logs written by the fixture.
                Assert.Subset(file.Cast<ZipEntry>().Select(entry => entry.Name).ToHashSet(),
                    new[] { "Change.2024.05.06.07.08.09.csv", "reports.xml" }.ToHashSet());
            }
        }

        [Fact]
        public void RecipientsComeBackOnNextStart()
        {
            string to = Guid.NewGuid().ToString("N") + "@vendor.test";
            // The first form is disposed before the next is made; the recipients must come back
            // from what the send saved.
            Send(to, "owner@home.test", "Logs").Dispose();

            using (TheLogCollector next = new TheLogCollector())
            {
                Assert.Equal(to, next.txtTo.Text);
                Assert.Equal("owner@home.test", next.txtCc.Text);
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("support.desk@vendor.test;not-an-address")]
        public void EmptyOrUnusableToIsReported(string to)
        {
            // An empty To field and a list with a bad address are both reported on the status
            // label instead of throwing.
            using (TheLogCollector form = Send(to, string.Empty, "Logs"))
            { Assert.StartsWith("The logs could not be sent", form.lblStatus.Text); }
        }
    }
}
