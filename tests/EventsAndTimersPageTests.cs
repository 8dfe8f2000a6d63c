using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Main;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The Events and Timers page of the main window on the running core, with the lamp 88.00.01 of
    /// stubs/Gateway/network.xml.
    /// </summary>
    [Collection("Core")]
    public class EventsAndTimersPageTests
    {
        readonly CoreFixture f;

        public EventsAndTimersPageTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Shows the window on its Events and Timers page: click presses a button of the page, combos
        /// are its source and kind lists.
        /// </summary>
        internal static TabPage ShowScriptsPage(MainForm window, out Action<string> click, out ComboBox[] combos)
        {
            window.Show();
            TabPage page = MeltaLiaGatewayTests.All<TabPage>(window).Single(p => p.Text == "Events and Timers");
            ((TabControl)page.Parent).SelectedTab = page;
            click = text => MeltaLiaGatewayTests.All<Button>(page).Single(b => b.Text == text).PerformClick();
            combos = MeltaLiaGatewayTests.All<ComboBox>(page).ToArray();
            return page;
        }

        internal static void Choose(ComboBox combo, string text)
        {
            combo.SelectedIndex = combo.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(text));
        }

        /// <summary>
        /// A script made with the page's calls: New, then a time trigger of the clock, a day-of-week
        /// condition of the calendar and Turn On of the lamp, each added from its source; Apply hands
        /// it to the clock, which runs it at the trigger's time. That time is given with its seconds,
        /// as a settings file holds it (the page's time control takes whole minutes). The lamp is
        /// activated while the page is open: it is a source once the page is shown again.
        /// </summary>
        [Fact]
        public void ScriptMadeOnThePageRunsAtItsTime()
        {
            var before = ScriptManager.Instance.GetAllScripts();
            using (var window = new MainForm(f.Core))
            {
                Action<string> click;
                ComboBox[] combos;
                TabPage page = ShowScriptsPage(window, out click, out combos);
                click("New");
                IGallalixDevice lamp = f.Active("88.00.01");
                ((TabControl)page.Parent).SelectedIndex = 0;
                ((TabControl)page.Parent).SelectedTab = page;
                foreach (string[] item in new[] { new[] { "Clock", "Trigger: Time of the Day" }, new[] { "Calendar", "Condition: Day of the week" }, new[] { "88.00.01", "Action: Turn On" } })
                {
                    Choose(combos[0], item[0]);
                    Choose(combos[1], item[1]);
                    click("Add");
                }
                Script script = ScriptManager.Instance.GetAllScripts().Except(before).Single();
                Assert.Equal(new[] { "Time of the Day", "Day of the week", "Turn On" }, script.GetTriggers().Cast<ScriptingItem>()
                    .Concat(script.GetConditions()).Concat(script.GetActions()).Select(i => i.Descriptor.DisplayName));

                var node = new XmlSettingNode(new object(), new XmlDocument().CreateElement("trigger"));
                script.GetTriggers()[0].Save(node);
                node.SetValue<TimeSpan>("time", DateTime.Now.TimeOfDay.Add(TimeSpan.FromSeconds(2)));
                Assert.True(script.GetTriggers()[0].Load(node));
                click("Apply");
                for (int i = 0; i < 100 && script.LastExecutedResult != "All Succeeded"; i++)
                    Thread.Sleep(100);
                lamp.UpdateDeviceStatus(TaskPriority.High);
                f.WaitForTasks();
                Assert.Equal("On", lamp.CurrentStatus);

                click("Delete");
                Assert.Null(ScriptManager.Instance.GetScript(script.ID));
                window.Close();
            }
        }

        /// <summary>
        /// On the page a script is renamed; the location is given to the settings and the clock,
        /// which was half a world away before, so it is light outside where it is noon now; the
        /// system maintenance's action takes its options, which are global settings.
        /// </summary>
        [Fact]
        public void ScriptNameLocationAndMaintenanceOptionsAreSetOnThePage()
        {
            ScriptManager scripts = ScriptManager.Instance;
            using (var window = new MainForm(f.Core))
            {
                Action<string> click;
                ComboBox[] combos;
                TabPage page = ShowScriptsPage(window, out click, out combos);
                // The scripts' list, then their items'.
                ListBox[] lists = MeltaLiaGatewayTests.All<ListBox>(page).OrderBy(l => l.Items.Count == 0).ToArray();
                click("New");
                MeltaLiaGatewayTests.All<TextBox>(page).Single(t => t.GetType() == typeof(TextBox)).Text = "Porch at dusk";
                click("Rename");
                Assert.Single(scripts.GetAllScripts(), s => s.Name == "Porch at dusk");
                Assert.Equal("Porch at dusk", lists[0].SelectedItem.ToString());
                click("Delete");

                decimal noon = Math.Round((decimal)(12 - DateTime.UtcNow.TimeOfDay.TotalHours) * 15, 2);
                var light = (Condition)scripts.CreateDefaultScriptingItem(ScriptingItemDescriptor.Get("LightOutside"), scripts.Clock);
                scripts.SetLocationInfo(0, noon > 0 ? noon - 180 : noon + 180);
                NumericUpDown[] location = MeltaLiaGatewayTests.All<NumericUpDown>(page).ToArray();
                location[0].Value = 0;
                location[1].Value = noon;
                click("Set location");
                Assert.True(scripts.Clock.EvaluateCondition(light));
                Assert.Equal(noon, SLSettings.GetNodeAt("location", true).GetValue<decimal>("longitude", 0m));

                lists[0].SelectedIndex = lists[0].FindStringExact("System Maintenance");
                lists[1].SelectedIndex = lists[1].FindStringExact("System Maintenance");
                MeltaLiaTests.Find<CheckBox>(page, "CreateChangeReport").Checked = true;
                MeltaLiaTests.Find<TextBox>(page, "ChangeReportEmails").Text = "owner@home.test";
                Assert.Equal(new object[] { true, "owner@home.test" }, new object[] { GlobalSettings.Instance.CreateChangeReport, GlobalSettings.Instance.ChangeReportEmails });
                MeltaLiaTests.Find<CheckBox>(page, "CreateChangeReport").Checked = false;
                window.Close();
            }
        }
    }
}
