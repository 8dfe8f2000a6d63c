/*
 * Drives the UI controls of the MeltaLia assembly inside real WinForms forms and checks what they
 * show and write back. Create builds devices through the running core's catalogue. Show hosts
 * controls in a docked flow panel and pumps messages, and Find reaches named child controls.
 * RoundTrip loads one scripting item into a parameter control and writes the control into a second
 * item, so each assertion proves the value crossed the control. The tests share the core through
 * the Core collection fixture, and the camera test runs its settings changes inside a
 * TestEnvironment.KeepSettings scope.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.MeltaLia;
using ZennoNor.MeltaLia.EventsAndTimers;
using ZennoNor.MeltaLia.EventsAndTimers.ActionsUI;
using ZennoNor.MeltaLia.EventsAndTimers.ConditionsUI;
using ZennoNor.MeltaLia.EventsAndTimers.TriggersUI;
using ZennoNor.MeltaLia.DeviceUIElements.TouchLinc;
using ZennoNor.MeltaLia.LinksUI;
using ZennoNor.MeltaLia.UIElements;
using ZennoNor.Settings;
using ZennoNor.TouchLinc;
using ZennoNor.X10;
using Telerik.WinControls.UI;

namespace ZennoNor.Tests
{
    /// <summary>
    /// 003's controls as a host uses them, shown in a form under Xvfb: the device
    /// objects come from the core's catalogue, the scripting items and links are made directly.
    /// </summary>
    [Collection("Core")]
    public class MeltaLiaTests
    {
        /// <summary>
        /// The core as the main program starts it (CoreFixture), with its device catalogue.
        /// </summary>
        public MeltaLiaTests(CoreFixture fixture)
        {
        }

        /// <summary>
        /// Returns the static core instance instead of a field, so the static helpers below can
        /// reach it without a test instance.
        /// </summary>
        static IGallalixCore Core()
        {
            return GallalixCore.IGallalixCore;
        }

        /// <summary>
        /// Builds a device with the record's category and subcategory at the given address and a
        /// firmware built from zero. When the core refuses, the test fails with the record and the
        /// core's result text, so a bad catalogue entry names itself in the output.
        /// </summary>
        static IGallalixDevice Create(DeviceTypeRecord record, string address)
        {
            var info = new GallalixDeviceInfo(record.Category, record.Subcategory, new GallalixFirmware(0, ""));
            DeviceCreationResult result = Core().CreateDevice(new GallalixDeviceIdentity(address, info, null));
            Assert.True(result.Success, record + ": " + result.Result);
            return result.Device;
        }

        /// <summary>
        /// Picks the first catalogue record whose type name ends in a dot plus the given name, so
        /// the match is on the last segment of the full type name. First throws if no record
        /// matches, which fails the calling test.
        /// </summary>
        static IGallalixDevice Create(string typeName, string address)
        {
            return Create(Core().GetAllAvailableDevices().First(r => r.TypeName.EndsWith("." + typeName)), address);
        }

        /// <summary>
        /// Shows the form so the controls' handles, layout and load handlers exist before the test
        /// reads them. One DoEvents pass runs the pending messages. The caller gets the form to
        /// dispose, and disposing it also disposes the hosted controls.
        /// </summary>
        internal static Form Show(params Control[] controls)
        {
            var form = new Form();
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(controls);
            form.Controls.Add(panel);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Searches every descendant of parent by control name. Single fails the test when the name
        /// is missing or appears more than once, so a renamed designer field shows up here. The
        /// cast throws if the control has another type.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Every kind of the catalogue gets the UI factory of its family; the two-button
        /// remotes and the touch screen are told apart from their look-alikes by subcategory and
        /// class; the network devices and no device have factories of their own.
        /// </summary>
        [Fact]
        public void ManagerGivesEachCatalogueKindTheFactoryOfItsFamily()
        {
            // Pairs of device class name and expected family, read two words at a time. For
            // example, ControLinc01 maps to ControLinc, and the test then expects a
            // ControLincUIFactory. The names are kept exactly as the factory class names use them.
            var expected = ("ControLinc01 ControLinc RemoteLinc01 RemoteLinc GarageHawkRemote01 GarageHawkRemote IRLinc01 IRLinc "
                + "GenericGallalixDevice GenericDevice GatewayDevice PLM SmartLinc01 PLM SmartLincGateway01 PLM PLMGateway01 PLM TouchLinc01 TouchLinc AccessPoint01 AccessPoint "
                + "SwitchLinc01 SwitchLinc InlineLinc01 InlineLinc ToggleLinc01 ToggleLinc KeypadLinc01 KeypadLinc KeypadLinc04DCS KeypadLinc "
                + "DINRail01 DINRail LampLinc01 LampLinc SocketLinc01 SocketLinc MicroModule01 MicroModule OutletLinc01 OutletLinc "
                + "FanLinc01 FanLinc BulbLinc01 BulbLinc ApplianceLinc01 ApplicanceLinc TimerLinc01 TimerLinc PluginRelay Plug "
                + "PluginRelayAU AustraliaPlug PluginDimmerAU AustraliaPlug PluginRelayGER GermanyPlug PluginDimmerGER GermanyPlug "
                + "PluginRelayFR FrancePlug PluginDimmerFR FrancePlug PluginRelayUK UnitedKingdomPlug PluginDimmerUK UnitedKingdomPlug "
                + "Thermostat Thermostat ZoneLinc01 TempLincWireless TempLinc01 TempLinc IOLinc01 IOLinc GarageHawkGarageUnit01 GarageHawkUnit "
                + "IRLincT01 IRLincT SynchroLinc01 SynchroLinc iMeter01 iMeterSolo EnergyDisplay01 EneryDisplay LoadController01 LoadController "
                + "MorningLinc01 MorningLinc MotionDetector02 MotionDetector02 MotionDetector01 MotionDetector TriggerLinc TriggerLinc "
                + "DoorSensor DoorSensor LeakSensor LeakSensor SmokeBridge01 SmokeBridge X10Device X10").Split(' ');
            // A type name missing from this table makes the lookup below throw
            // KeyNotFoundException, so every class the catalogue can produce must be listed.
            var families = new Dictionary<string, string>();
            for (int i = 0; i < expected.Length; i += 2)
                families[expected[i]] = expected[i + 1];

            // n gives each device its own address and is formatted as two uppercase hex digits, so
            // the tenth record ends in 0A.
            int n = 0;
            foreach (DeviceTypeRecord record in Core().GetAllAvailableDevices())
            {
                IGallalixDevice device = Create(record, string.Format("20.00.{0:X2}", ++n));
                string type = device.GetType().Name;
                // RemoteLinc201 is the one class shared by two families, so the subcategory
                // decides. A byte of 0x10 or above expects RemoteLinc212, and lower values expect
                // RemoteLinc248.
                string family = type != "RemoteLinc201" ? families[type] : (byte)record.Subcategory >= 0x10 ? "RemoteLinc212" : "RemoteLinc248";
                // Families ending in 02 take the suffix after UIFactory instead of before it:
                // MotionDetector02 expects MotionDetectorUIFactory02, while LampLinc expects
                // LampLincUIFactory.
                string factory = family.EndsWith("02") ? "MotionDetectorUIFactory02" : family + "UIFactory";
                // Both sides carry the record as a prefix, so a failing comparison shows which
                // catalogue entry got the wrong factory.
                Assert.Equal(record + " " + factory, record + " " + MeltaLiaManager.Instance[device].GetType().Name);
            }
            // Camera and ITach are built directly rather than from the catalogue, and a null
            // device must still yield a factory rather than throw.
            Assert.Equal("CameraUIFactory", MeltaLiaManager.Instance[new Camera()].GetType().Name);
            Assert.Equal("ITachUIFactory", MeltaLiaManager.Instance[new ITach()].GetType().Name);
            Assert.Equal("UnknownDeviceUIFactory", MeltaLiaManager.Instance[null].GetType().Name);
            // a remote's channels asked before they have a device give none
            Assert.Null(new ZennoNor.MeltaLia.DeviceUIElements.RemoteLincDeviceChannels().GetCurrentChannel());
        }

        /// <summary>
        /// The device grid bound to device rows shows them, with a child row
        /// per channel, selects the first and reports it, and reports a device the host selects.
        /// </summary>
        [Fact]
        public void DeviceGridShowsItsDevicesAndReportsTheSelection()
        {
            IGallalixDevice lamp = Create("LampLinc01", "30.00.01");
            IGallalixDevice keypad = Create("KeypadLinc01", "30.00.02");
            // Each row gets a child list with one group info per device channel, and the grid
            // builds its child rows from this list.
            var rows = new BindingList<DL_DeviceInfo>();
            foreach (IGallalixDevice device in new[] { lamp, keypad })
                rows.Add(new DL_DeviceInfo(null, device) { Groups = new BindingList<DL_DeviceGroupInfo>(
                    device.GetChannels().Select(c => new DL_DeviceGroupInfo(c)).ToList()) });

            var grid = new DeviceGrid();
            var reported = new List<IDevice>();
            // Each SelectedItemChanged records the grid's selected device at that moment,
            // including the one raised when binding selects the first row.
            grid.SelectedItemChanged += (s, e) => reported.Add(grid.SelectedDevice);
            using (Show(grid))
            {
                // Binding happens after the form is shown, so the grid has its handle, and the
                // DoEvents that follows lets the first-row selection run.
                grid.BindToDataSource(rows);
                Application.DoEvents();
                RadGridView view = Find<RadGridView>(grid, "rgvDeviceList2");
                Assert.Equal(new[] { "30.00.01", "30.00.02" }, view.Rows.Select(r => (string)r.Cells["DeviceID"].Value));
                // Only the keypad's row is checked for children: one per channel.
                Assert.Equal(keypad.GetChannels().Length, ((GridViewHierarchyRowInfo)view.Rows[1]).ChildRows.Count);

                // Selecting through the host API must report like a user selection. Distinct drops
                // repeats, so the check is on the order of distinct devices reported: the lamp
                // from the first-row selection, then the keypad. The selected channel must be the
                // keypad's first channel.
                grid.SetSelectedDevice(keypad);
                Application.DoEvents();
                Assert.Equal(new IDevice[] { lamp, keypad }, reported.Distinct());
                Assert.Same(keypad.GetChannels()[0], grid.SelectedChannel);
            }
        }
    
        /// <summary>
        /// What a parameter control shows of one item it writes into another, as the Events and
        /// Timers editor does when the user confirms.
        /// </summary>
        static T RoundTrip<T>(ScriptingParametersControl control, T shown, T edited) where T : ScriptingItem
        {
            // SetValues fills the control from shown, and DoEvents lets change handlers run before
            // GetValues copies the control into edited. Because shown and edited are separate
            // objects, a value reaches edited only through the control. Fields preset in edited
            // reveal whether the control overwrites them.
            control.SetValues(shown);
            Application.DoEvents();
            control.GetValues(edited);
            return edited;
        }

        /// <summary>
        /// A device source for channel 1 of one address. It is given to the thermostat conditions
        /// and set point actions whose constructors take a source.
        /// </summary>
        static readonly ScriptingSourceID Source = ScriptingSourceID.CreateID(ScriptingSourceType.GallalixDevice,
            new Dictionary<string, string> { { "address", "40.00.01" }, { "channelID", "1" } });

        /// <summary>
        /// Triggers: the time with its random margin, the signed sunrise and sunset offsets
        /// (no offset clears the choice), and the X10 message.
        /// </summary>
        [Fact]
        public void TriggerControlsWriteTheirValuesIntoTheTrigger()
        {
            var time = new TimeParameterControl();
            var sunrise = new SunriseAdjustParameterControl();
            var sunset = new SunsetAdjustParameterControl();
            var x10 = new X10TriggerParameterControl();
            using (Show(time, sunrise, sunset, x10))
            {
                // Both the time and the random margin of 20 must come through.
                var tod = RoundTrip(time, new TimeOfTheDayTrigger { Time = new TimeSpan(7, 30, 0), Vary = 20 }, new TimeOfTheDayTrigger());
                Assert.Equal(new TimeSpan(7, 30, 0), tod.Time);
                Assert.Equal(20, tod.Vary);
                // A trigger shown with no Vary writes 0 over the 5 preset in the target, so the
                // control writes the margin even when it is unset.
                Assert.Equal(0, RoundTrip(time, new TimeOfTheDayTrigger { Time = new TimeSpan(22, 0, 0) }, new TimeOfTheDayTrigger { Vary = 5 }).Vary);
                // The offsets keep their sign: minus 90 for sunrise, 45 for sunset.
                Assert.Equal(-90, RoundTrip(sunrise, new SunriseTrigger { Offset = -90 }, new SunriseTrigger()).Offset);
                Assert.Equal(45, RoundTrip(sunset, new SunsetTrigger { Offset = 45 }, new SunsetTrigger()).Offset);
                Assert.Equal(0, RoundTrip(sunset, new SunsetTrigger(), new SunsetTrigger { Offset = 30 }).Offset);
                var message = new X10Message(X10HouseCodes.C, X10UnitCodes.Seven, X10Commands.Off);
                // The message is compared through ToString, where house code C with unit Seven and
                // Off renders as C7 Off.
                Assert.Equal("C7 Off", RoundTrip(x10, new OnX10Trigger { Message = message }, new OnX10Trigger()).Message.ToString());
            }
        }

        /// <summary>
        /// Conditions: operator and on-level (any level, or on/off for a relay), the fan,
        /// the humidity and temperature lists counted from their top, the mode list and the
        /// thermostat's mode, operator and temperature.
        /// </summary>
        [Fact]
        public void ConditionControlsWriteTheirValuesIntoTheCondition()
        {
            // Built with its constructor flag false. With that flag the control must carry a free
            // percentage such as 40% together with the chosen operator.
            var dimmer = new OnLevelParametersControl(false);
            var relay = new RelayParametersControl();
            var fan = new ThermostatFanConditionControl();
            var humidity = new ThermostatHumidityConditionControl();
            var mode = new ThermostatModeConditionControl();
            var temperature = new ThermostatTemperatureConditionControl();
            var thermostat = new ThermostatParametersControl();
            using (Show(dimmer, relay, fan, humidity, mode, temperature, thermostat))
            {
                var level = RoundTrip(dimmer, new DimmerCondition { Operator = RelationalOperator.GE, OnLevel = GallalixOnLevel.FromPercent(40) }, new DimmerCondition());
                Assert.Equal(RelationalOperator.GE, level.Operator);
                Assert.Equal("40%", level.OnLevel.DisplayName);
                // The relay target starts with NE, yet it comes back EQ with level 0. Showing an
                // off relay condition makes the control write EQ and an off level instead of
                // keeping the target's operator.
                var on = RoundTrip(relay, new RelayCondition { OnLevel = GallalixOnLevel.FromPercent(0) }, new RelayCondition { Operator = RelationalOperator.NE });
                Assert.Equal(RelationalOperator.EQ, on.Operator);
                Assert.Equal(0, (byte)on.OnLevel);
                // Thermostat conditions take their device source at construction. The targets use
                // the parameterless constructor, so only the control fills them.
                var fanOn = RoundTrip(fan, new ThermostatFanCondition(null, Source) { CompareOperator = RelationalOperator.NE, FanMode = TempLincFan.On }, new ThermostatFanCondition());
                Assert.Equal(RelationalOperator.NE, fanOn.CompareOperator);
                Assert.Equal(TempLincFan.On, fanOn.FanMode);
                Assert.Equal(45, RoundTrip(humidity, new ThermostatHumidityCondition(null, Source) { Humidity = 45 }, new ThermostatHumidityCondition()).Humidity);
                Assert.Equal(TempLincMode.Heat, RoundTrip(mode, new ThermostatModeCondition(null, Source) { Mode = TempLincMode.Heat }, new ThermostatModeCondition()).Mode);
                var warm = RoundTrip(temperature, new ThermostatTemperatureCondition(null, Source) { CompareOperator = RelationalOperator.LT, Temperature = 68 }, new ThermostatTemperatureCondition());
                Assert.Equal(68, warm.Temperature);
                Assert.Equal(RelationalOperator.LT, warm.CompareOperator);
                Assert.False(warm.DeviceInCelsius);
                // The second available mode is used both to show and to compare. The comparison
                // goes by display name because the written mode can be a different instance.
                ThermostatMode cool = ThermostatMode.GetAvailableConditions()[1];
                // The temperature is given and compared as its raw byte 144, so the check goes
                // through no unit conversion.
                var cold = RoundTrip(thermostat, new ThermostatCondition { Mode = cool, Operator = RelationalOperator.LE, Temperature = new GallalixTemperature((byte)144) }, new ThermostatCondition());
                Assert.Equal(cool.DisplayName, cold.Mode.DisplayName);
                Assert.Equal(RelationalOperator.LE, cold.Operator);
                Assert.Equal(144, (byte)cold.Temperature);
            }
        }

        /// <summary>
        /// Actions: the set points and humidity limits picked from their lists.
        /// </summary>
        [Fact]
        public void ActionControlsWriteTheirValuesIntoTheAction()
        {
            var cool = new TempLincCoolPointControl();
            var heat = new TempLincHeatPointControl();
            var high = new TempLincHumidHighControl();
            var low = new TempLincHumidLowControl();
            using (Show(cool, heat, high, low))
            {
                // Each target starts at its default, so the asserted number can only come from the
                // control's list selection.
                Assert.Equal(78, RoundTrip(cool, new SetTempLincCoolPoint(null, Source) { CoolSetPoint = 78 }, new SetTempLincCoolPoint()).CoolSetPoint);
                Assert.Equal(64, RoundTrip(heat, new SetTempLincHeatPoint(null, Source) { HeatSetPoint = 64 }, new SetTempLincHeatPoint()).HeatSetPoint);
                Assert.Equal(60, RoundTrip(high, new SetTempLincHumidHighPoint { HighHumiditySetPoint = 60 }, new SetTempLincHumidHighPoint()).HighHumiditySetPoint);
                Assert.Equal(30, RoundTrip(low, new SetTempLincHumidLowPoint { LowHumiditySetPoint = 30 }, new SetTempLincHumidLowPoint()).LowHumiditySetPoint);
            }
        }

        /// <summary>
        /// Each selector gives back the value chosen, picked or typed, and the fallbacks
        /// its code names (ramp rate 0, an LED level off the list).
        /// </summary>
        [Fact]
        public void SelectorsGiveBackWhatIsChosen()
        {
            var onLevel = new OnLevelSelector();
            var rampRate = new RampRateSelector();
            var led = new LEDLevelSelector();
            var fan = new FanSpeedSelector();
            var temperature = new TemeratureSelector();
            var mode = new ThermostatModeSelector();
            var relation = new RelationalOperatorSelector();
            using (Show(onLevel, rampRate, led, fan, temperature, mode, relation))
            {
                // Both ways of choosing must drive SelectedLevel: 60% is set directly, then 35% is
                // entered as text and parsed.
                onLevel.SelectedLevel = GallalixOnLevel.FromPercent(60);
                Assert.Equal("60%", onLevel.SelectedLevel.DisplayName);
                onLevel.Text = "35%";
                Assert.Equal("35%", onLevel.SelectedLevel.DisplayName);

                // The fourth list item is set and must come back as the same instance.
                GallalixRampRate rate = (GallalixRampRate)rampRate.Items[3];
                rampRate.SelectedRate = rate;
                Assert.Same(rate, rampRate.SelectedRate);
                // A raw rate of 0 is not kept: the selector reports 0x1B instead.
                rampRate.SelectedRate = (GallalixRampRate)(byte)0;
                Assert.Equal(0x1B, (byte)rampRate.SelectedRate);

                // The selector keeps 0, 1 and 50 unchanged. A 7 reads back as 1.
                foreach (byte level in new byte[] { 0, 1, 50 })
                {
                    led.LEDLevel = level;
                    Assert.Equal(level, led.LEDLevel);
                }
                led.LEDLevel = 7;
                Assert.Equal(1, led.LEDLevel);

                fan.SelectedSpeed = FanSpeed.Low;
                Assert.Equal(FanSpeed.Low, fan.SelectedSpeed);
                temperature.SelectedTemperature = new GallalixTemperature((byte)150);
                Assert.Equal(150, (byte)temperature.SelectedTemperature);
                // The mode is compared by display name, since the selector can hand back another
                // instance for raw value 1.
                mode.SelectedMode = (ThermostatMode)(byte)1;
                Assert.Equal(((ThermostatMode)(byte)1).DisplayName, mode.SelectedMode.DisplayName);
                // Populate fills the operator list before GT is chosen, so the value has an item
                // to match.
                relation.Populate();
                relation.SelectedOperator = RelationalOperator.GT;
                Assert.Equal(RelationalOperator.GT, relation.SelectedOperator);
            }
        }

        /// <summary>
        /// The dimmable link editor shows a link's on-level and ramp rate and writes the
        /// edited ones into it when the user leaves it; MultiLinkEdit writes one on-level and ramp
        /// rate into every dimmable link on OK and leaves the other links alone.
        /// </summary>
        [Fact]
        public void LinkEditorsWriteOnLevelAndRampRateIntoTheLinks()
        {
            // The user-friendly rates are used only by position, so the test needs distinct
            // entries: 2 and 4 for the single editor, and 0, 1 and 3 for the multi editor.
            GallalixRampRate[] rates = GallalixRampRate.GetUserFriendlyValues();
            var link = new DimmableLightingLink(null, "50.00.01", LinkStatus.Unknown, (GallalixGroup)1, GallalixOnLevel.FromPercent(30), rates[2]);
            var editor = new LinkDimmableLightingEdit();
            var next = new TextBox();
            using (Form form = Show(editor, next))
            {
                editor.SetLink(link);
                Assert.Equal("30%", editor.OnLevel.DisplayName);
                Assert.Equal((byte)rates[2], (byte)editor.RampRate);
                // The inner selectors are reached by their designer names and set as a user would
                // set them.
                Find<OnLevelSelector>(editor, "_olSelector").SelectedLevel = GallalixOnLevel.FromPercent(80);
                Find<RampRateSelector>(editor, "_rrSelector").SelectedRate = rates[4];
                // Giving the editor focus and then moving it to the text box makes the editor lose
                // focus, which is when it writes back. DoEvents delivers the focus messages before
                // the link is checked.
                form.ActiveControl = editor;
                form.ActiveControl = next;
                Application.DoEvents();
                Assert.Equal("80%", link.OnLevel.DisplayName);
                Assert.Equal((byte)rates[4], (byte)link.RampRate);
            }

            // Two dimmable links with different levels and rates, plus one switched link set on.
            // After OK, every dimmable link must hold the same new values.
            var links = new List<ResponderLink> {
                new DimmableLightingLink(null, "50.00.02", LinkStatus.Unknown, (GallalixGroup)1, GallalixOnLevel.FromPercent(10), rates[0]),
                new DimmableLightingLink(null, "50.00.03", LinkStatus.Unknown, (GallalixGroup)2, GallalixOnLevel.FromPercent(90), rates[1]),
                new SwitchedLightingLink(null, "50.00.04", LinkStatus.Unknown, (GallalixGroup)3, true) };
            // The dialog is shown modelessly so the test can set its selectors and click OK
            // without blocking, and clicking OK must set DialogResult.
            using (var multi = new MultiLinkEdit())
            {
                multi.SetLinks(links);
                multi.Show();
                Application.DoEvents();
                Find<OnLevelSelector>(multi, "_olSelector").SelectedLevel = GallalixOnLevel.FromPercent(70);
                Find<RampRateSelector>(multi, "_rrSelector").SelectedRate = rates[3];
                Find<Button>(multi, "_btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, multi.DialogResult);
            }
            // The links are checked after the dialog is disposed, so the values must have been
            // written into the link objects themselves.
            foreach (DimmableLightingLink dimmable in links.OfType<DimmableLightingLink>())
            {
                Assert.Equal("70%", dimmable.OnLevel.DisplayName);
                Assert.Equal((byte)rates[3], (byte)dimmable.RampRate);
            }
            // The switched link still reads On, untouched by the on-level and ramp rate.
            Assert.True(((SwitchedLightingLink)links[2]).On);
        }

        /// <summary>
        /// The TouchLinc configuration saves a camera the settings' helper created, found through
        /// the generic devices, with its settings and the icon chosen; an unknown camera keeps only its id.
        /// </summary>
        [Fact]
        public void TouchLincConfigSavesACameraOfTheSettings()
        {
            // The settings file is replaced inside a TestEnvironment.KeepSettings scope, which is
            // disposed when the test ends.
            using (TestEnvironment.KeepSettings())
                SaveACameraOfTheSettings();
        }

        private static void SaveACameraOfTheSettings()
        {
            // Deleting the settings file before opening and saving it starts from empty settings,
            // so the camera created next is the one the test saves under id 1.
            string settings = Path.Combine(TestEnvironment.DataDir, "Settings", "cameras.settings.xml");
            File.Delete(settings);
            SLSettings.Open(settings);
            SLSettings.Save(true);
            // The name and the value 5 given here are expected back as the name and freq
            // attributes.
            SettingsHelper.INSTANCE.CreateCamera("http://127.0.0.1/image.jpg", "Porch", 5);
            string path = Path.Combine(TestEnvironment.DataDir, "touchlinc.xml");
            // The TouchLinc file starts with an empty cameras element, so it holds only the
            // cameras saved below.
            File.WriteAllText(path, "<config><cameras/></config>");

            var config = new TouchLincConfig(path, null, null);
            // Id 1 matches the camera the helper created and gets all its attributes copied. Id 9
            // matches none and is written with only its id.
            config.SaveCamera(1, "icn-dvc-ipcam");
            config.SaveCamera(9, "icn-dvc-ipcam");
            XmlElement camera = config.GetCamera("1", false);
            Assert.Equal(new[] { "1", "Porch", "http://127.0.0.1/image.jpg", "5", "icn-dvc-ipcam" },
                new[] { "id", "name", "url", "freq", "icon" }.Select(camera.GetAttribute));
            Assert.Equal("<camera id=\"9\" />", config.GetCamera("9", false).OuterXml);
            // Icon files are chosen from device names: a plain keypad name gives keypad6, and one
            // ending in 8 gives keypad8.
            Assert.Equal(new[] { "icn-dvc-keypad6", "icn-dvc-keypad8" }, new[] { "Hall keypad", "Hall keypad 8" }.Select(TouchLincIcons.DeviceIcon.GetIconFileFromName));
        }
}
}
