/*
 * Runs scenes and scripts end to end on the core the Core fixture starts, with the fixture's
 * devices answering through the current gateway. The three steps share state: Step1 creates, links
 * and saves the Evening scene, Step2 reuses it in a script loaded from the settings, and Step3
 * adds and removes X10-triggered scripts. Status reads a device's state back from the device,
 * Gateway injects inputs by reflection, and WaitFor polls for asynchronous results before the
 * assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Settings;
using ZennoNor.X10;
using Action = ZennoNor.Gallalix.Scripting.Action;

namespace ZennoNor.Tests
{
    /// <summary>
    /// Scenes and the scripts ("Events &amp; Timers") on the running core, against the stand-in's
    /// lamp 60.00.01 and switch 60.00.02 (network.xml), both with empty link tables at first. A
    /// button press and an X10 transmitter are what a person does: the stand-in's modem is told
    /// of them. The steps run in name order.
    /// </summary>
    [Collection("Core")]
    [TestCaseOrderer("ZennoNor.Tests.ByNameOrderer", "ZennoNor.Tests")]
    public class SceneScriptTests
    {
        /// <summary>
        /// The shared fixture; each step uses its core, its Active device lookup and its task
        /// waiting.
        /// </summary>
        readonly CoreFixture f;

        public SceneScriptTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Fetches a scripting item descriptor by its id for CreateDefaultScriptingItem.
        /// </summary>
        static ScriptingItemDescriptor D(string id)
        {
            return ScriptingItemDescriptor.Get(id);
        }

        /// <summary>
        /// Waits 300 ms for earlier commands to settle, asks the device for a fresh status at high
        /// priority, and waits for the core's queued tasks before reading CurrentStatus.
        /// </summary>
        string Status(IGallalixDevice device)
        {
            Thread.Sleep(300);
            device.UpdateDeviceStatus(TaskPriority.High);
            f.WaitForTasks();
            return device.CurrentStatus;
        }

        /// <summary>
        /// Calls a public gateway method by name through reflection, since the gateway is typed as
        /// object here. An unknown name makes GetMethod return null and Invoke throw
        /// NullReferenceException, and an overloaded name throws AmbiguousMatchException.
        /// </summary>
        void Gateway(string stimulus, params object[] args)
        {
            object gateway = f.Core.GetCurrentGateway();
            gateway.GetType().GetMethod(stimulus).Invoke(gateway, args);
        }

        /// <summary>
        /// Polls every 100 ms up to 300 times, about 30 seconds, and returns quietly on timeout, so
        /// the assertions after it report the failure.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
                Thread.Sleep(100);
        }

        [Fact]
        public void Step1_SceneIsWrittenToItsDevicesSavedTriggeredAndFollowsItsButton()
        {
            IGallalixDevice lamp = f.Active("60.00.01"), button = f.Active("60.00.02");
            var modem = (IGallalixDevice)f.Core.GetCurrentGateway();
            Scene scene = SceneManager.Instance.CreateNewScene("Evening");
            // The modem joins on its group 0x60, and the button and lamp each join on group 1.
            var members = new[] { new SceneMember(modem.Address, 0x60, true), new SceneMember(button.Address, 1, true), new SceneMember(lamp.Address, 1, true) };
            members[1].SetSettings(true, false, 0xFF, 0x00, 0x01);
            members[2].SetSettings(false, true, 0xFF, 0x1C, 0x01);
            foreach (SceneMember member in members)
                scene.AddMember(member);
            // SaveToDevices queues the link writes, and WaitForTasks lets them finish before the
            // tables are read back.
            Assert.True(scene.SaveToDevices());
            f.WaitForTasks();

            // the lamp's link table, read back from the device, answers the modem's and the button's groups
            Assert.True(lamp.DatabaseManager.ReadDatabaseFromDevice(true));
            // Only the Record of each in-use entry is kept. Both entries the lamp must hold are
            // responder entries, not controller entries.
            var records = lamp.DatabaseManager.GetAllInUseRecords().Select(r => r.Record).ToList();
            Assert.Contains(records, r => r.DeviceID == modem.Address && r.GroupInt == 0x60 && !r.RecordControl.Controller);
            Assert.Contains(records, r => r.DeviceID == button.Address && r.GroupInt == 1 && !r.RecordControl.Controller);
            Assert.True(button.DatabaseManager.ReadDatabaseFromDevice(true));
            // The button, in turn, must hold a controller entry pointing at the lamp.
            Assert.Contains(button.DatabaseManager.GetAllInUseRecords(), r => r.Record.DeviceID == lamp.Address && r.Record.RecordControl.Controller);
            // The modem's link database is mirrored to a settings file named after its address,
            // and that file must list the lamp.
            Assert.Contains("address=\"60.00.01\"", System.IO.File.ReadAllText(System.IO.Path.Combine(TestEnvironment.DataDir, "Settings", "touchlinc.db_11.22.33.xml")));

            // The scenes are saved to the settings node and read back, so the scene fetched by id
            // is a new object. Each member id is an address with its group appended as two hex
            // digits.
            ISettingNode node = SLSettings.GetNodeAt("gallalix/scenes", true);
            Assert.True(SceneManager.Instance.SaveToSettings(node));
            SceneManager.Instance.LoadFromSettings(node);
            Scene loaded = SceneManager.Instance.GetScene(scene.ID);
            Assert.NotSame(scene, loaded);
            Assert.Equal(new[] { "11.22.33.60", "60.00.01.01", "60.00.02.01" }, loaded.GetAllMembers().Select(m => m.MemberID).OrderBy(m => m));
            Assert.Equal(0x60, loaded.FindPlmMemberGroup());

            // the scene's action sends the modem's group command only when it names the current gateway
            var trigger = (TriggerSceneAction)ScriptManager.Instance.CreateDefaultScriptingItem(D("TriggerScene"), loaded);
            trigger.SceneID = loaded.ID;
            trigger.GatewayGroup = 0x60;
            trigger.GatewayID = GallalixAddress.FromString("77.77.77");
            IScriptingNode sceneNode = ScriptManager.Instance.GetNode(trigger.SourceID);
            // PerformAction must return false for a gateway id other than the current modem's, and
            // true once the id matches, after which the lamp reads On.
            Assert.False(sceneNode.PerformAction(trigger));
            trigger.GatewayID = modem.Address;
            Assert.True(sceneNode.PerformAction(trigger));
            Assert.Equal("On", Status(lamp));

            // The handler is subscribed only around the press and removed before the assertions,
            // so a failed wait does not leave it on the manager for later steps.
            var triggered = new List<uint>();
            SceneNameChangedEventHandler onTriggered = e => triggered.Add(e.SceneID);
            SceneManager.Instance.SceneTriggered += onTriggered;
            // The press of the button's group 1 is injected at the gateway. The scene follows that
            // button, so it must be reported as triggered and the lamp must end up Off.
            Gateway("Press", button.Address, (byte)1, (byte)0x13);
            WaitFor(() => triggered.Count > 0);
            SceneManager.Instance.SceneTriggered -= onTriggered;
            Assert.Equal(new[] { loaded.ID }, triggered);
            Assert.EndsWith(", Off", loaded.LastTriggerInfo);
            Assert.Equal("Off", Status(lamp));
        }

        [Fact]
        public void Step2_TimeOfDayScriptFromTheSettingsRunsWhenItsConditionsHold()
        {
            ScriptManager scripts = ScriptManager.Instance;
            // Step1 left the lamp off, which the DimmerCondition below requires.
            IGallalixChannel channel = f.Active("60.00.01").GetChannel(1);
            ScriptingSourceID lamp = ScriptingSourceID.GetID(channel);

            // light and dark outside follow the location: where it is noon now, and half a world away
            decimal noon = Math.Round((decimal)(12 - DateTime.UtcNow.TimeOfDay.TotalHours) * 15, 2);
            var light = (Condition)scripts.CreateDefaultScriptingItem(D("LightOutside"), scripts.Clock);
            var dark = (Condition)scripts.CreateDefaultScriptingItem(D("DarkOutside"), scripts.Clock);
            scripts.SetLocationInfo(0, noon > 0 ? noon - 180 : noon + 180);
            Assert.Equal(new[] { false, true }, new[] { scripts.Clock.EvaluateCondition(light), scripts.Clock.EvaluateCondition(dark) });
            scripts.SetLocationInfo(0, noon);
            Assert.Equal(new[] { true, false }, new[] { scripts.Clock.EvaluateCondition(light), scripts.Clock.EvaluateCondition(dark) });
            // above the polar circle midsummer's day is light from its start to its end, midwinter's sun rises and sets at noon
            Func<int, TimeSpan> daylight = month => NAA.GetSunsetTime(78, 15, new DateTime(2026, month, 21)) - NAA.GetSunriseTime(78, 15, new DateTime(2026, month, 21));
            // At latitude 78, the day on the 21st of month 6 must last over 23 hours and the day
            // on the 21st of month 12 under 5 minutes.
            Assert.True(daylight(6) > TimeSpan.FromHours(23) && daylight(12) < TimeSpan.FromMinutes(5));

            var today = (DayOfWeekCondition)scripts.CreateDefaultScriptingItem(D("DayOfWeek"), scripts.Calendar);
            // DayOfWeekCondition has one bool property per day name. Reflection sets only today's
            // to true, so the condition holds on whatever day the test runs.
            foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                typeof(DayOfWeekCondition).GetProperty(day.ToString()).SetValue(today, day == DateTime.Today.DayOfWeek);
            var hours = (TimeOfDayCondition)scripts.CreateDefaultScriptingItem(D("TimeOfDayCondition"), scripts.Clock);
            // The window runs from one hour before the current hour to two hours after it and
            // wraps at midnight: at 14:xx it is 13:00 to 16:00, and at 00:xx it is 23:00 to 02:00.
            hours.StartTime = TimeSpan.FromHours((DateTime.Now.Hour + 23) % 24);
            hours.EndTime = TimeSpan.FromHours((DateTime.Now.Hour + 2) % 24);
            var off = (DimmerCondition)scripts.CreateDefaultScriptingItem(D("DimmerCondition"), lamp);
            off.Operator = RelationalOperator.EQ;
            off.OnLevel = (GallalixOnLevel)(byte)0x00;
            // Single throws unless exactly one scene named Evening exists, so this step needs
            // Step1 to have run first.
            Scene evening = SceneManager.Instance.GetAllScenes().Single(s => s.Name == "Evening");
            var scene = (TriggerSceneAction)scripts.CreateDefaultScriptingItem(D("TriggerScene"), evening);
            scene.SceneID = evening.ID;
            scene.GatewayID = ((IGallalixDevice)f.Core.GetCurrentGateway()).Address;
            scene.GatewayGroup = 0x60;

            Script script = scripts.CreateNewScript();
            script.Name = "Evening lights";
            script.UpdateActions(new List<Action> { (Action)scripts.CreateDefaultScriptingItem(D("TurnOn"), lamp), scene });
            script.UpdateConditions(new List<Condition> { today, hours, light, off });
            script.UpdateTriggers(new List<Trigger> { scripts.CreateDefaultScriptingItem(D("TimeOfDay"), scripts.Clock) as TimeOfTheDayTrigger });
            Assert.True(scripts.AddScript(script));
            // Only the test's own object is disposed. The script is fetched again by id after the
            // manager reloads from the settings.
            script.Dispose();

            // in the settings the trigger's time keeps its seconds: it is due in three seconds
            ISettingNode node = SLSettings.GetNodeAt("scripts", true);
            Func<ISettingNode> saved = () => node.GetChildren("script").Single(s => s.GetStringValue("name", "") == "Evening lights");
            // Initialize rebuilds the scripts from the edited node, so the script fetched by id
            // carries the trigger time written here.
            saved().GetFirstChild("triggers/trigger", false).SetValue<TimeSpan>("time", DateTime.Now.TimeOfDay.Add(TimeSpan.FromSeconds(3)));
            Assert.True(scripts.Initialize(node, f.Core));
            Script loaded = scripts.GetScript(script.ID);
            WaitFor(() => loaded.LastExecutedResult == "All Succeeded");
            // The four conditions must each report True and both actions Success for the run.
            Assert.Equal(new[] { "True", "True", "True", "True" }, loaded.GetConditions().Select(c => c.LastStatus));
            Assert.Equal(new[] { "Success", "Success" }, loaded.GetActions().Select(a => a.LastStatus));
            Assert.Equal("On", Status(f.Active("60.00.01")));

            Assert.True(scripts.SaveSettings(node));
            // Saving after the run stores the result under lastRun in the script's node.
            Assert.Equal("All Succeeded", saved().GetFirstChild("lastRun", false).GetStringValue("result", ""));
            Assert.True(scripts.DeleteScript(loaded));

            // once the last script is deleted, the saved list holds none; the others come back from the node saved before
            Assert.True(scripts.SaveSettings(node));
            // A detached node on a fresh XML element, so the manager's emptied state can be saved
            // without writing over node.
            var emptied = new XmlSettingNode(new object(), new System.Xml.XmlDocument().CreateElement("scripts"));
            Assert.True(scripts.SaveSettings(emptied));
            foreach (Script each in scripts.GetAllScripts())
                Assert.True(scripts.DeleteScript(each));
            Assert.True(scripts.SaveSettings(emptied));
            Assert.Empty(emptied.GetChildren("script"));
            // Reinitializing from node brings back the scripts saved there before the deletes.
            Assert.True(scripts.Initialize(node, f.Core));
        }

        [Fact]
        public void Step3_X10MessageRunsTheEnabledScriptThatSendsGallalixAndX10()
        {
            ScriptManager scripts = ScriptManager.Instance;
            IGallalixDevice lamp = f.Active("60.00.01");
            // Builds a script that X10 A1 On triggers, which sends a raw message ending in the
            // given suffix and then X10 B2 Off. The enabled flag decides whether the script may
            // run.
            Func<bool, string, Script> add = (enabled, message) =>
            {
                var heard = (OnX10Trigger)scripts.CreateDefaultScriptingItem(D("OnX10"), scripts.X10Scripting);
                heard.Message = new X10Message(X10HouseCodes.A, X10UnitCodes.One, X10Commands.On);
                var gallalix = (SendGallalixAction)scripts.CreateDefaultScriptingItem(D("SendGallalixMessage"), scripts.GallalixScripting);
                gallalix.MessageHexString = "0262600001" + message;
                var x10 = (SendX10Action)scripts.CreateDefaultScriptingItem(D("SendX10"), scripts.X10Scripting);
                x10.Message = new X10Message(X10HouseCodes.B, X10UnitCodes.Two, X10Commands.Off);
                Script script = scripts.CreateNewScript();
                script.Name = "X10 " + message;
                script.Enabled = enabled;
                script.UpdateActions(new List<Action> { gallalix, x10 });
                script.UpdateTriggers(new List<Trigger> { heard });
                Assert.True(scripts.AddScript(script));
                return script;
            };
            // Both scripts listen for the same message; only the first is enabled.
            Script off = add(true, "0F1300"), on = add(false, "0F11FF");

            Gateway("HearX10", new X10Message(X10HouseCodes.A, X10UnitCodes.One, X10Commands.On));
            WaitFor(() => off.LastExecutedResult == "All Succeeded");
            // The pause after the wait leaves time for the disabled script to have run if it were
            // going to, before its LastExecuted is checked.
            Thread.Sleep(500);
            Assert.Equal(new[] { "Success", "Success" }, off.GetActions().Select(a => a.LastStatus));
            // A script that never ran keeps DateTime.MinValue as LastExecuted.
            Assert.Equal(DateTime.MinValue, on.LastExecuted);
            Assert.Equal("Off", Status(lamp));
            // Both scripts are deleted. The && skips the second delete when the first fails, and
            // the assertion then fails either way.
            Assert.True(scripts.DeleteScript(off) && scripts.DeleteScript(on));
        }
    }
}
