/*
 * Exercises mail alerts, the background task queue and the "System Maintenance" script with its
 * change and sync reports, against the shared core fixture and a per-class SMTP server. The steps
 * share singletons such as the mail account, global settings, the script manager and the core's
 * task queue. Step 1 sets up the account and checks that an alert is delivered. Step 2 drives the
 * queue with notification hooks. Step 3 runs maintenance and reads the report files and mail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Reports;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    /// <summary>
    /// Mail alerts, the background tasks and the nightly System Maintenance with its reports, on
    /// the running core and a real SMTP server. The steps run in name order.
    /// </summary>
    [Collection("Core")]
    [TestCaseOrderer("ZennoNor.Tests.ByNameOrderer", "ZennoNor.Tests")]
    public class TaskMailReportTests : IClassFixture<MailServer>
    {
        readonly CoreFixture f;
        readonly MailServer server;

        public TaskMailReportTests(CoreFixture fixture, MailServer mailServer)
        {
            f = fixture;
            server = mailServer;
        }

        /// <summary>
        /// Records start, done and queue in/out events as "event title" strings; the lock guards
        /// Seen because notifications may be raised from task threads.
        /// </summary>
        class Notes : IBackgroundTaskNotify
        {
            public readonly List<string> Seen = new List<string>();
            void Note(string what, BackgroundTask task) { lock (Seen) Seen.Add(what + " " + task.Title); }
            public void OnTaskStarting(BackgroundTask task) { Note("start", task); }
            public void OnTaskCompleted(BackgroundTask task) { Note("done", task); }
            /// <summary>
            /// Progress and error callbacks are ignored, so they never appear in Seen.
            /// </summary>
            public void OnReportProgress(BackgroundTask task, int percentCompleted, string statusText) { }
            public void OnErrorOccured(string errormsg) { }
            public void OnTaskQueueIn(BackgroundTask task, TaskPriority priority) { Note("in " + priority, task); }
            public void OnTaskQueueOut(BackgroundTask task, TaskPriority priority) { Note("out " + priority, task); }
        }

        [Fact]
        public void Step1_AccountFromSettingsOrFileEncryptsItsPasswordAndAlertsAreMailed()
        {
            EmailAccountManager account = EmailAccountManager.Instance;
            // The encrypted form must differ from the plain text and decrypt back to it.
            string secret = account.EncryptPassword("secret");
            Assert.NotEqual("secret", secret);
            Assert.Equal("secret", account.DecryptPassword(secret));
            // The server gets the encrypted string, and the account file read below must yield
            // that same string as Password.
            server.SetAccount("house", secret);
            Assert.True(account.CanDecrypt());

            // without the account in the global settings it comes from the account file
            GlobalSettings.Instance.EmailName = string.Empty;
            // Clearing Email and Login makes the asserted values come from ReadFromFile rather
            // than from earlier state.
            account.Email = account.Login = string.Empty;
            account.ReadFromFile();
            Assert.Equal(new object[] { "House", "house@home.test", "127.0.0.1", server.Port, "house", secret },
                new object[] { account.DisplayName, account.Email, account.SmtpServer, account.ServerPort, account.Login, account.Password });

            IScriptingNode alerts = ScriptManager.Instance.EmailAlert;
            var alert = (EmailAlertAction)ScriptManager.Instance.CreateDefaultScriptingItem(ScriptingItemDescriptor.Get("Email"), alerts);
            alert.Recipient = "owner@home.test, x";
            alert.CarbonCopy = "neighbour@home.test";
            // A random subject lets server.Mail pick out this message alone.
            alert.Subject = "Alert " + Guid.NewGuid().ToString("N");
            alert.Body = "The garage door is open.";
            Assert.True(alerts.PerformAction(alert));
            string mail = server.Mail(alert.Subject);
            Assert.Matches(@"(?m)^To: .*owner@home\.test\s*$", mail);
            Assert.Matches(@"(?m)^Cc: .*neighbour@home\.test", mail);
            Assert.Contains("The garage door is open.", mail);
        }

        [Fact]
        public void Step2_TasksQueuePauseCancelNotifyAndSaveForTheNextStart()
        {
            var notes = new Notes();
            var ran = new List<string>();
            // Each task adds its own title to ran, so ran records the order in which tasks
            // actually executed.
            Func<string, GenericTask> task = title => new GenericTask(title, new Action<string>(ran.Add), new object[] { title });
            // Both registrations must succeed: Notes receives task start/done events and queue
            // in/out events.
            Assert.True(f.Core.RegisterForBackgroundTaskNotification(notes) && f.Core.RegisterForBackgroundQueueTaskNotification(notes));
            IGallalixDevice lamp = f.Active("60.00.01");
            // Waits out the tasks queued by activation, so the counts below see only this step's
            // tasks.
            f.WaitForTasks();
            ISettingNode node = SLSettings.GetNodeAt("gallalix", true);
            GenericTask removed = task("removed"), canceled = task("canceled");
            using (f.Core.PauseLowPriorityBackgroundTasks())
            {
                f.Core.QueueBackgroundTask(task("low"), TaskPriority.Normal);
                f.Core.QueueBackgroundTask(removed, TaskPriority.Normal);
                f.Core.QueueBackgroundTask(canceled, TaskPriority.Normal);
                // Removing a queued task should produce the "out Normal removed" note checked at
                // the end.
                Assert.True(f.Core.RemoveBackgroundTask(removed));
                // The canceled task stays queued, so two Normal tasks remain below: "low" and
                // "canceled".
                canceled.Cancel();
                f.Core.QueueBackgroundTask(task("high"), TaskPriority.High);
                // Gives the High task time to run while Normal tasks are held by the pause.
                Thread.Sleep(500);
                Assert.Equal(new[] { "high" }, ran);
                Assert.Equal(2, f.Core.GetRemainingTaskCount(TaskPriority.Normal));

                // a waiting database sync is saved as the program saves when it stops, and asked for again on load
                lamp.SyncDatabase(false, true, TaskPriority.Normal, false, false);
                f.Core.SaveSettings(node, true);
                ISettingNode saved = node.GetFirstChild("tasks", false).GetChildren("task").Single();
                Assert.Equal(new object[] { "60.00.01", "DBS", 2 }, new object[] { saved.GetStringValue("iid", ""), saved.GetStringValue("name", ""), saved.GetValue<int>("priority", 0) });
                // LoadTasks must take the saved entries back into the queue and remove them from
                // the node.
                Assert.True(f.Core.LoadTasks(node));
                Assert.Empty(node.GetFirstChild("tasks", false).GetChildren("task"));
            }
            // After the pause is disposed, the held Normal tasks run; "canceled" never adds to
            // ran, so ran ends as high, low.
            f.WaitForTasks();
            Thread.Sleep(500);
            f.Core.UnRegisterForBackgroundTaskNotification(notes);
            f.Core.UnRegisterForBackgroundQueueTaskNotification(notes);
            Assert.Equal(new[] { "high", "low" }, ran);
            Assert.Equal(BackgroundTaskStatus.Canceled, canceled.Status);
            // Subset rather than equality, because other tasks such as the sync also produce
            // notes.
            Assert.Subset(new HashSet<string>(notes.Seen), new HashSet<string> { "in High high", "start high", "done high", "in Normal low", "done low", "out Normal removed" });
        }

        [Fact]
        public void Step3_NightlyMaintenanceSyncsEachDeviceReportsTheSyncAndMailsTheChanges()
        {
            IGallalixDevice lamp = f.Active("60.00.01");
            ISettingNode options = SLSettings.GetNodeAt("global", true);
            // Saves the global settings into a node, turns on the change report there and loads
            // the node back, so only those two options change.
            GlobalSettings.Instance.SaveSettings(options);
            options.GetFirstChild("houseSync", true).SetValue("createChangeReport", true);
            options.GetFirstChild("houseSync", true).SetStringValue("changeReportEmails", "owner@home.test");
            GlobalSettings.Instance.LoadSettings(options);
            // Empties the server's account so the step runs without SMTP login.
            server.SetAccount(string.Empty, string.Empty);
            // A first report sets the baseline, so the rename below is the change the maintenance
            // run reports.
            new ChangeReportManager().CreateReport();
            lamp.DisplayName = "Porch " + Guid.NewGuid().ToString("N").Substring(0, 6);

            Script maintenance = ScriptManager.Instance.GetAllScripts().Single(s => s.Name == "System Maintenance");
            // The maintenance script has a single trigger at 01:00.
            Assert.Equal(new TimeSpan(1, 0, 0), ((TimeOfTheDayTrigger)maintenance.GetTriggers().Single()).Time);
            // Test runs the script now; the sleep lets it queue its tasks before WaitForTasks
            // drains them.
            maintenance.Test();
            Thread.Sleep(1000);
            f.WaitForTasks();
            Assert.Equal("All Succeeded", maintenance.LastExecutedResult);

            // the next house sync writes the one before to reports.xml
            ReportManager.Instance.StartNewHouseSync();
            string reports = File.ReadAllText(Path.Combine(TestEnvironment.DataDir, "Logs", "reports.xml"));
            Assert.Contains("60.00.01", reports);
            Assert.Contains("Database Sync", reports);

            // File names sort so that the last Change.*.csv is taken as the newest report.
            string csv = Directory.GetFiles(Path.Combine(TestEnvironment.DataDir, "Logs"), "Change.*.csv").OrderBy(n => n).Last();
            Assert.Contains("60.00.01,\"" + lamp.DisplayName + "\",Display name", File.ReadAllText(csv));
            string mail = server.Mail("HL change report " + Path.GetFileNameWithoutExtension(csv));
            // The mail goes to the account's own address and to the configured change-report
            // recipient.
            Assert.Matches(@"(?m)^To: .*house@home\.test.*owner@home\.test", mail);
            Assert.Contains(Path.GetFileName(csv), mail);

            // a manager that reports again lists each change once
            var again = new ChangeReportManager();
            again.CreateReport();
            lamp.DisplayName = "Porch " + Guid.NewGuid().ToString("N").Substring(0, 6);
            again.CreateReport();
            again.Close();
            // Even after two reports from one manager, the new name appears on exactly one line.
            Assert.Single(File.ReadAllLines(again.ReportFile), line => line.Contains(lamp.DisplayName));
        }
    }
}
