/*
 * Checks the mail account dialog and the log views of MainForm, against a mail server fixture that
 * receives what the program sends and against the shared core. The dialog test fills the account
 * fields by control name and accepts them. Mail then goes out through
 * EmailAccountManager.Instance, and server.Mail finds it by a unique subject. The alert test
 * builds an Email Alert with the Events and Timers page helpers, and the log test presses the
 * lamp's button at the gateway and reads two grids told apart by their data source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Logging;
using ZennoNor.Main;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The main window's mail account dialog and live log views, on the running core: the lamp
    /// 89.00.01 of stubs/Gateway/network.xml, activated here, is switched at its button.
    /// </summary>
    [Collection("Core")]
    public class MainWindowLogsMailTests : IClassFixture<MailServer>
    {
        readonly CoreFixture f;
        /// <summary>
        /// One server serves the whole class through IClassFixture, so all three tests send to the
        /// same port.
        /// </summary>
        readonly MailServer server;

        public MainWindowLogsMailTests(CoreFixture fixture, MailServer mailServer)
        {
            f = fixture;
            server = mailServer;
        }

        /// <summary>
        /// The account set in the dialog is the one the program sends with.
        /// </summary>
        [Fact]
        public void MailAccountDialogSetsTheAccountTheProgramSendsWith()
        {
            using (var dialog = new MailAccountDialog())
            {
                dialog.Show();
                // The dialog's boxes are found by their Name, which here reads like a label, e.g.
                // "SMTP server".
                MeltaLiaTests.Find<TextBox>(dialog, "SMTP server").Text = "127.0.0.1";
                // The port is the fixture server's, so the mail reaches it.
                MeltaLiaTests.Find<NumericUpDown>(dialog, "Port").Value = server.Port;
                MeltaLiaTests.Find<CheckBox>(dialog, "Use SSL").Checked = false;
                MeltaLiaTests.Find<TextBox>(dialog, "Login").Text = "house";
                MeltaLiaTests.Find<TextBox>(dialog, "Password").Text = "secret";
                MeltaLiaTests.Find<TextBox>(dialog, "Sender name").Text = "Home";
                MeltaLiaTests.Find<TextBox>(dialog, "Sender address").Text = "home@house.test";
                ((Button)dialog.AcceptButton).PerformClick();
            }
            // A new GUID in N format (32 hex digits, no dashes) makes the subject unique, so
            // server.Mail cannot pick up a mail from another test.
            string subject = "Alert " + Guid.NewGuid().ToString("N");
            // SendMail is given no account, so the From line checked below shows that the dialog's
            // values were stored.
            Assert.True(EmailAccountManager.Instance.SendMail("owner@home.test", string.Empty, subject, "The door is open.", null));
            string mail = server.Mail(subject);
            // (?m) makes ^ match at every line start, so a header line is found anywhere in the
            // raw message. The sender's display name appears in quotes.
            Assert.Matches(@"(?m)^From: ""Home"" <home@house\.test>", mail);
            Assert.Matches(@"(?m)^To: owner@home\.test", mail);
        }

        /// <summary>
        /// An Email Alert made on the Events and Timers page takes its recipient and subject in the
        /// page's boxes, and Test sends it.
        /// </summary>
        [Fact]
        public void MailAlertMadeOnThePageArrives()
        {
            server.SetAccount(string.Empty, string.Empty);
            string subject = "Alert " + Guid.NewGuid().ToString("N");
            using (var window = new MainForm(f.Core))
            {
                Action<string> click;
                ComboBox[] combos;
                // The helper opens the scripting page and returns an action that clicks a button
                // by caption, along with the page's combo boxes. combos[0] takes "Email" and
                // combos[1] takes the action within it.
                TabPage page = EventsAndTimersPageTests.ShowScriptsPage(window, out click, out combos);
                click("New");
                EventsAndTimersPageTests.Choose(combos[0], "Email");
                EventsAndTimersPageTests.Choose(combos[1], "Action: Email Alert");
                click("Add");
                MeltaLiaTests.Find<TextBox>(page, "Recipient").Text = "owner@home.test";
                MeltaLiaTests.Find<TextBox>(page, "Subject").Text = subject;
                // Test sends the alert at once, with the recipient and subject typed after Add.
                click("Test");
                Assert.Matches(@"(?m)^To: owner@home\.test", server.Mail(subject));
                // Delete removes the item made here, once its mail has been checked.
                click("Delete");
                window.Close();
            }
        }

        /// <summary>
        /// A lamp switched at its button shows in the device-activity view, and in the application
        /// log view.
        /// </summary>
        [Fact]
        public void LogViewsShowTheLampSwitchedAtItsButton()
        {
            IGallalixDevice lamp = f.Active("89.00.01");
            using (var window = new MainForm(f.Core))
            {
                window.Show();
                List<DataGridView> grids = MeltaLiaGatewayTests.All<DataGridView>(window).ToList();
                // The two grids are told apart by the type of their DataSource: BindableAppenderEx
                // feeds the activity view and BindableAppender the application log.
                DataGridView activity = grids.Single(g => g.DataSource is BindableAppenderEx);
                DataGridView appLog = grids.Single(g => g.DataSource is BindableAppender);
                object gateway = f.Core.GetCurrentGateway();
                // Press is looked up by reflection on the gateway object and is passed the lamp's
                // address and the two bytes 1 and 0x11.
                gateway.GetType().GetMethod("Press").Invoke(gateway, new object[] { lamp.Address, (byte)1, (byte)0x11 });
                // Polls at most 100 times, 50 ms apart (about 5 seconds), pumping messages so the
                // grid can add its row. The loop stops as soon as one row exists.
                for (int i = 0; i < 100 && activity.Rows.Count == 0; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                // Row 0 must show an empty room, the lamp's display name, its address and the
                // command On, read by column name.
                Assert.Equal(new object[] { "", lamp.DisplayName, "89.00.01", "On" },
                    new[] { "Room", "DeviceName", "DeviceID", "Command" }.Select(c => activity.Rows[0].Cells[c].Value));
                // Some rendered message must contain the address between commas, ",89.00.01,".
                Assert.Contains(appLog.Rows.Cast<DataGridViewRow>(), r => ((string)r.Cells["RenderedMessage"].Value).Contains(",89.00.01,"));
                window.Close();
            }
        }
    }
}
