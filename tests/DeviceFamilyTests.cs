/*
 * Runs each device family through the shared core and its simulated network. Each device is
 * identified from its address, created and activated, and is then changed through its properties
 * or setter methods. It is then either synced or status-polled, and the values read back are
 * compared with what was written or with the simulated device's own values. Every helper waits on
 * the fixture's task queue before it asserts, so each test always sets, then syncs or polls, then
 * waits, then checks. The X10 test instead creates its device from a record picked by subcategory
 * and listens for the module's answers through a notification sink.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Devices;
using ZennoNor.X10;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The device families of the catalogue, each made by the core from the record of its
    /// category and subcategory, against the simulated devices 40.00.01 to 40.00.0A of
    /// stubs/Gateway/network.xml: a setting written to the device is read back from it.
    /// </summary>
    [Collection("Core")]
    public class DeviceFamilyTests
    {
        /// <summary>
        /// Given by xUnit to every test in the Core collection, so all the tests here use the same
        /// core and simulated network.
        /// </summary>
        readonly CoreFixture f;

        public DeviceFamilyTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// As AutoCreateDeviceTask does: the identity the device reports, the class of its record.
        /// </summary>
        T Create<T>(string address) where T : IGallalixDevice
        {
            var identity = f.Core.GetDeviceIdentity(GallalixAddress.FromString(address));
            var created = f.Core.CreateDevice(identity);
            // A device that fails to activate stops the test here, before any setting is written
            // to it.
            Assert.True(f.Core.ActivateDevice(created.Device).Success);
            // Fails the test if the record gave a different class than T, instead of returning a
            // device of the wrong type.
            return Assert.IsType<T>(created.Device);
        }

        /// <summary>
        /// Writes the pending settings and reads them all back, as the settings pages' sync does.
        /// </summary>
        void Sync(ConfigurableDevice device)
        {
            // The dirty flag is checked only after the wait, so a pending change that was not
            // written fails here rather than in the later value comparison.
            device.SyncProperties(true, true, TaskPriority.High, false, false);
            f.WaitForTasks();
            Assert.False(device.IsPropertyDirty);
        }

        void UpdateStatus(IGallalixDevice device)
        {
            // Like Sync, this polls and waits, then requires a Good status before any reading is
            // compared.
            device.UpdateDeviceStatus(TaskPriority.High);
            f.WaitForTasks();
            Assert.Equal(DeviceStatus.Good, device.DeviceStatus);
        }

        [Fact]
        public void FlagsAndSlotsOfEachFamilyReachTheDeviceAndReadBack()
        {
            var dimmer = Create<SwitchLinc01>("40.00.01");
            // Only the on level and the LED flag are written; the ramp rate of 0x1F expected back
            // was never set, so it comes from the simulated device.
            dimmer.LocalOnLevel = 0x80;
            dimmer.LEDEnabled = false;
            Sync(dimmer);
            Assert.Equal(new object[] { (byte)0x80, (byte)0x1F, false }, new object[] { (byte)dimmer.LocalOnLevel, (byte)dimmer.RampRate, dimmer.LEDEnabled });

            var io = Create<IOLinc01>("40.00.03");
            io.Mode = IOLincModes.MomentaryA;
            // The test expects a delay of 30 to be shown as "3 seconds" once it has been read
            // back.
            io.MomentaryDelay = 30;
            io.RelayFollowsSense = true;
            Sync(io);
            Assert.Equal(new object[] { IOLincModes.MomentaryA, "3 seconds", true }, new object[] { io.Mode, io.GetMomentaryDelayString(), io.RelayFollowsSense });

            var fan = Create<FanLinc01>("40.00.04");
            fan.BlinkOnTraffic = true;
            fan.RampRate = 0x1C;
            Sync(fan);
            Assert.Equal(new object[] { true, (byte)0x1C }, new object[] { fan.BlinkOnTraffic, (byte)fan.RampRate });

            var motion = Create<MotionDetector02>("40.00.07");
            // Only the timeout is written; the LED brightness of 50 expected back is the simulated
            // device's own value.
            motion.Timeout = 120;
            Sync(motion);
            Assert.Equal(new[] { 120, 50 }, new[] { motion.Timeout, motion.LEDBrightness });

            // The array initializer creates and activates both sensors before the loop syncs
            // either one.
            foreach (ConfigurableDevice sensor in new ConfigurableDevice[] { Create<DoorSensor>("40.00.08"), Create<LeakSensor>("40.00.09") })
            {
                sensor.ProgrammingLock = true;
                Sync(sensor);
                Assert.True(sensor.ProgrammingLock);
            }
        }

        [Fact]
        public void KeypadButtonModeSetsItsChannelsAndButtonSettingsGoToTheButtonsGroup()
        {
            var keypad = Create<KeypadLinc01>("40.00.02");
            // Six channels before the mode change and eight once Eight has been synced, so the
            // channel list follows the button mode.
            Assert.Equal(6, keypad.GetChannels().Length);
            keypad.ButtonMode = ButtonMode.Eight;
            // Neither setter reaches the device until Sync. The asserts below find button 2's
            // settings on channel 3 and leave channel 2 at zero.
            Assert.True(keypad.SetButtonOnLevel(2, 0x40, false));
            Assert.True(keypad.SetButtonRelation(2, 3, KeypadButtonRelation.Off, false));
            Sync(keypad);

            Assert.Equal(8, keypad.GetChannels().Length);
            var button = (KeypadChannel)((IGallalixDevice)keypad).GetChannel(3);
            Assert.Equal((byte)0x40, button.LocalOnLevel.DeviceValue);
            // An Off relation to button 3 is expected to set index 3 in both the on mask and the
            // off mask.
            Assert.Equal(new[] { true, true }, new[] { button.OnMask[3], button.OffMask[3] });
            Assert.Equal((byte)0, ((KeypadChannel)((IGallalixDevice)keypad).GetChannel(2)).LocalOnLevel.DeviceValue);
        }

        [Fact]
        public void ThermostatReadingsAreItsStatusAndSetPointsAreWrittenAtOnce()
        {
            var thermostat = Create<Thermostat>("40.00.05");
            // The first poll reads the simulated thermostat's own values: 71 degrees, mode Auto
            // and humidity 45.
            UpdateStatus(thermostat);
            Assert.Equal(new[] { "71", "Auto", "45" }, new[] { ((IGallalixDevice)thermostat).CurrentStatus, thermostat.CurrentMode.DisplayName, thermostat.Humidity.ToString() });

            // These setters are not followed by Sync; the next status poll is what shows their
            // effect. Mode code 4 is the command that the value tests expect for Heat.
            Assert.True(thermostat.SetCoolPoint(78));
            Assert.True(thermostat.SetThermoMode(4));
            UpdateStatus(thermostat);
            Assert.Equal(new[] { "78", "Heat" }, new[] { thermostat.CoolSetPoint.DisplayName, thermostat.CurrentMode.DisplayName });
        }

        [Fact]
        public void TempLincSettingsSyncAndItsModeIsWrittenAtOnce()
        {
            ITempLinc templinc = Create<TempLinc01>("40.00.06");
            var device = (IGallalixDevice)templinc;
            UpdateStatus(device);
            // All four values come from the simulated device, because nothing has been written
            // yet.
            Assert.Equal(new[] { 22, 95, 76, 90 }, new[] { templinc.Temperature, templinc.MaxCoolPoint, templinc.CoolSetPoint, templinc.HumidityHigh });
            Assert.Equal("Auto", device.CurrentStatusDescription);

            // Only WaitForTasks separates these three setters from SetMode, so their work has
            // finished before the mode is written.
            templinc.SetTemperatureFormat(false, true);
            templinc.SetCoolSetPoint(26, true);
            templinc.SetHumidityLow(35, true);
            f.WaitForTasks();
            Assert.True(templinc.SetMode(4));
            UpdateStatus(device);
            Assert.Equal(new[] { 35, 26, 35 }, new[] { templinc.MaxCoolPoint, templinc.CoolSetPoint, templinc.HumidityLow });
            Assert.Equal("Heat", device.CurrentStatusDescription);
        }

        /// <summary>
        /// Collects the X10 commands heard for one address; each add takes the list's lock, so
        /// callbacks from another thread cannot add at the same time.
        /// </summary>
        internal class Sink : IX10Notify
        {
            public readonly List<X10Commands> Heard = new List<X10Commands>();
            public void OnX10Message(X10Message message) { lock (Heard) Heard.Add(message.X10Command); }
        }

        [Fact]
        public void X10DeviceSendsToItsCodeAndTheModuleAnswersItsStatus()
        {
            // X10 modules don't answer an ID request: the record is the user's pick.
            var record = f.Core.GetDevicesBySubcategory((byte)0xFF, (byte)0x02)[0];
            // With no identity to read, CreateDevice is given the address and the chosen record
            // directly.
            var x10 = Assert.IsType<X10Device>(f.Core.CreateDevice(GallalixAddress.FromString("40.00.0A"), record).Device);
            Assert.True(f.Core.ActivateDevice(x10).Success);
            x10.HouseCode = 'C';
            x10.UnitCode = 5;
            var sink = new Sink();
            // Registered on the house code and unit code set just above, so the sink hears what
            // the module at C5 sends.
            GallalixCore.IX10.RegisterNotificationSink(new X10Address(x10.X10HouseCode, x10.X10UnitCode), sink);

            Assert.True(x10.SendMessage(X10Commands.On));
            Assert.True(x10.SendMessage(X10Commands.StatusRequest));
            // Each sleep gives the status answer time to arrive before the next command is sent,
            // so the answers are heard in order.
            Thread.Sleep(200);
            Assert.True(x10.SendMessage(X10Commands.Off));
            Assert.True(x10.SendMessage(X10Commands.StatusRequest));
            Thread.Sleep(200);
            // Unregistered before the check, so a late message cannot change the list while it is
            // compared.
            GallalixCore.IX10.UnregisterNotificationSink(sink);
            // Only the two status answers are heard, one for each StatusRequest; On and Off
            // themselves do not reach the sink.
            Assert.Equal(new[] { X10Commands.StatusIsOn, X10Commands.StatusIsOFF }, sink.Heard);
        }
    }
}
