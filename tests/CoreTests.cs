/*
 * Drives the core end to end through shared fixture state: each step leaves devices, links and
 * gateway state that the next one reads, so the steps only pass in name order. The early steps
 * check first start and discovery, with devices found by identity query, by a queued auto-create
 * task and by spidering one device's link table. The middle steps send messages, read and write
 * device memory, sync link tables and control a lamp channel. Later steps make, delete, repair,
 * move and copy links, and the last stops and restarts the core. Device memory is checked through
 * Record, which maps a link-table index to a byte address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Database;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Links;
using ZennoNor.Gallalix.Scripting;
using ZennoNor.Gallalix.Tasks;
using ZennoNor.Main;
using ZennoNor.Settings;

namespace ZennoNor.Tests
{
    /// <summary>
    /// The jobs of the core, through GallalixCore against the stand-in gateway and its network
    /// (stubs/Gateway/network.xml): modem 11.22.33, lamp 22.33.44, switch 44.55.66 (known only from
    /// the lamp's links), lamp 55.66.77, and nothing at 77.77.77. The steps run in name order.
    /// </summary>
    [Collection("Core")]
    [TestCaseOrderer("ZennoNor.Tests.ByNameOrderer", "ZennoNor.Tests")]
    public class CoreTests
    {
        /// <summary>
        /// Shared across every step in the collection; the core it wraps keeps its devices, links
        /// and gateway from one step to the next.
        /// </summary>
        readonly CoreFixture f;

        public CoreTests(CoreFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Shorthand so addresses can be written as dotted strings.
        /// </summary>
        static GallalixAddress A(string address)
        {
            return GallalixAddress.FromString(address);
        }

        /// <summary>
        /// Records are eight bytes each, counting down from the table's first address, and offset
        /// picks a byte within one. For example, Record(0x0FF8, 20, 5) gives 0x0FF8 - 160 + 5 =
        /// 0x0F5D.
        /// </summary>
        static GallalixMemoryAddress Record(int first, int index, int offset)
        {
            return new GallalixMemoryAddress(first - 8 * index + offset);
        }

        /// <summary>
        /// Collects every message routed to the address it is registered for, so a step can check
        /// what reached it.
        /// </summary>
        class Sink : IGallalixNotify
        {
            public readonly List<GallalixMessage> Messages = new List<GallalixMessage>();
            /// <summary>
            /// Set for a sink that unregisters itself when it hears its first message.
            /// </summary>
            public IGallalix Leaves;
            public void OnGallalixMessage(GallalixMessage message)
            {
                // The lock guards the list in case deliveries arrive on another thread while the
                // test reads it.
                lock (Messages) Messages.Add(message);
                // Unregistering from inside the callback exercises removal of a sink while a
                // message to it is still being delivered.
                if (Leaves != null) Leaves.UnregisterNotificationSink(this);
            }
            public void OnGallalixExtendedMessage(GallalixExtendedMessage message) { }
        }

        [Fact]
        public void Step1_FirstStartSetsUpTheModemAsTheReadyGateway()
        {
            // Startup.Start found no saved gateway and set one up from the catalogue's loader, and
            // configured the log in the data folder's Logs.
            Assert.Equal(GatewayStatus.GatewayReady, f.Core.GatewayStatus);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(TestEnvironment.DataDir, "Logs", "HouseLinc.log")));
            // The gateway must also be a device, and the same instance the core lists under the
            // modem's address.
            IGallalixGateway gateway = f.Core.GetCurrentGateway();
            Assert.IsAssignableFrom<IGallalixGatewayDevice>(gateway);
            Assert.Same(gateway, f.Device("11.22.33"));
        }

        [Fact]
        public void Step2_DiscoveryCreatesDevicesFromTheirRepliesAndLinks()
        {
            var added = new List<IDevice>();
            // Collects each device that activation announces, so the step can check that exactly
            // one event fired.
            EventHandler<ActiveDeviceListChangedEventArgs> onChange = (sender, e) => added.Add(e.Device);
            f.Core.ActiveDeviceListChanged += onChange;

            var identity = f.Core.GetDeviceIdentity(A("22.33.44"));
            // The identity's category, subcategory and firmware bytes are formatted as two-digit
            // hex so all three can be compared in one string.
            Assert.Equal("01 20 41", string.Format("{0:X2} {1:X2} {2:X2}", (byte)identity.DeviceInfo.Category, (byte)identity.DeviceInfo.SubCategory, identity.DeviceInfo.FirmwareVersion.Firmware));
            var created = f.Core.CreateDevice(A("22.33.44"));
            Assert.IsType<GenericGallalixDevice>(created.Device);
            Assert.True(f.Core.ActivateDevice(created.Device).Success);
            // Single fails on zero or several events, so activation must raise the change exactly
            // once.
            Assert.Same(created.Device, added.Single());
            f.Core.ActiveDeviceListChanged -= onChange;

            // No device answers at this address, so the identity query returns null and does not
            // throw.
            Assert.Null(f.Core.GetDeviceIdentity(A("77.77.77")));

            f.Core.QueueBackgroundTask(new AutoCreateDeviceTask(A("55.66.77")), TaskPriority.High);
            f.WaitForTasks();
            // The queued task created and activated the device by itself, and WaitForTasks drains
            // the queue before the check.
            Assert.Equal(0x3A, (byte)f.Device("55.66.77").DeviceInfo.SubCategory);

            // The spider finds new devices through link tables, so the lamp's table has to be read
            // first for the switch to be reachable.
            Assert.True(f.Device("22.33.44").DatabaseManager.ReadDatabaseFromDevice(true));
            var spider = new SpiderTask();
            f.Core.QueueBackgroundTask(spider, TaskPriority.Normal);
            f.WaitForTasks();
            Assert.Null(spider.Error);
            Assert.Equal(0x2A, (byte)f.Device("44.55.66").DeviceInfo.SubCategory);
        }

        [Fact]
        public void Step3_DispatchWaitsForAcksRetriesABusyGatewayAndRoutesMessages()
        {
            IGallalix gallalix = GallalixCore.IGallalix;
            var sink = new Sink();
            // A sink at the same address that leaves while the message is delivered.
            gallalix.RegisterNotificationSink(A("22.33.44"), new Sink { Leaves = gallalix });
            gallalix.RegisterNotificationSink(A("22.33.44"), sink);
            var flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, 3, 3);

            // The async send and the blocking send overlap, so the blocking call must wait its
            // turn and still complete.
            f.Core.GetCurrentGateway().SendGallalixMessageAsync(new GallalixMessage(A("22.33.44"), A("22.33.44"), flags, 0x0F, 0x00));
            var reply = gallalix.SendGallalixMessage(new GallalixMessage(A("55.66.77"), A("55.66.77"), new GallalixMessageFlags(flags), 0x19, 0x00));
            Assert.Equal(GatewayCommandResult.Completed, reply.Result);
            // Delivery to sinks runs apart from the send, so the step waits before checking what
            // the sink saw.
            Thread.Sleep(200);
            Assert.Contains(sink.Messages, m => m.Command1 == 0x0F && m.Flags.IsDirectACK);
            gallalix.UnregisterNotificationSink(sink);

            // Record index 0, offset 0 is the table's first byte, 0x0FF8.
            Assert.Equal(0xA2, gallalix.ReadByte(A("22.33.44"), Record(0x0FF8, 0, 0)).Value);
            // 0x0FF8 - 8 * 20 + 5 = 0x0F5D.
            GallalixMemoryAddress spare = Record(0x0FF8, 20, 5);
            Assert.True(gallalix.WriteByte(A("22.33.44"), spare, 0x5A, true).Success);
            // Reading the byte back confirms that the write reached device memory.
            Assert.Equal(0x5A, gallalix.ReadByte(A("22.33.44"), spare).Value);
        }

        [Fact]
        public void Step4_LinkDatabasesSyncThroughEachConnector()
        {
            IGallalix gallalix = GallalixCore.IGallalix;
            IGallalixDatabaseManager lamp = f.Device("22.33.44").DatabaseManager;
            int changes = 0, deviceChanges = 0;
            lamp.DatabaseChanged += (sender, e) => changes++;
            // The device's own change event may come later than the manager's, so the step waits
            // for it below instead of asserting at once.
            f.Device("22.33.44").DatabaseChanged += (sender, e) => deviceChanges++;
            Assert.True(lamp.SyncDatabaseFromDevice(true, true, true));
            CameraITachTouchLincTests.WaitFor(() => deviceChanges > 0, "the device tells of its database's change");
            Assert.False(lamp.IsDatabaseDirty());
            // The lamp's table already holds a group-2 record pointing at the switch, the same
            // link the spider followed in step 2.
            Assert.Contains(lamp.GetAllRecords(), r => r.Record.DeviceID == A("44.55.66") && r.Record.GroupInt == 2);

            var record = new GallalixDatabaseRecord(new ZennoNorGallalixDatabaseRecordcontrol(false), new GallalixGroup((byte)3), A("44.55.66"), 0x80, 0x1F, 0x01);
            Assert.True(lamp.AddRecord(record));
            // Adding a record only changes the local copy; it stays dirty until saved to the
            // device.
            Assert.True(lamp.IsDatabaseDirty());
            Assert.True(lamp.SaveDatabaseToDevice(false));
            Assert.False(lamp.IsDatabaseDirty());
            int index = lamp.GetAllRecords().ToList().FindIndex(r => r.Record.GroupInt == 3);
            // Offset 1 of the saved record holds the group, 3 here. The index is looked up first
            // because the record's place in the table depends on earlier contents.
            Assert.Equal(0x03, gallalix.ReadByte(A("22.33.44"), Record(0x0FF8, index, 1)).Value);

            Assert.True(lamp.DeleteRecord(lamp.GetAllRecords()[index].Record));
            // The incremental save runs one step per call until PerformNextStep stops returning
            // true, and disposing the tracker ends it.
            using (DBIncrementTracking save = lamp.StartIncrementalSaveDatabaseToDevice(false))
                while (save.PerformNextStep() == true) { }
            // After the deletion is written, the high bit of the record's first byte at that index
            // is clear.
            Assert.Equal(0, gallalix.ReadByte(A("22.33.44"), Record(0x0FF8, index, 0)).Value & 0x80);
            // Only a lower bound, so extra change events from the sync, add, save and delete do
            // not fail the step.
            Assert.True(changes >= 4);

            // drivers whose devices keep the table elsewhere (55.66.77: at 1FFF) use extended messages
            var managers = new IGallalixDatabaseManager[] {
                new GallalixDatabaseManager02(new GallalixDatabase(100), A("55.66.77"), gallalix, new GallalixMemoryAddress(0x1FFF)),
                new GallalixDatabaseManagerCS(new GallalixDatabase(100), A("55.66.77"), gallalix, new GallalixMemoryAddress(0x1FFF)) };
            // Both driver kinds must read the same single record, which points at the modem, from
            // the table at 0x1FFF.
            foreach (var manager in managers)
            {
                Assert.True(manager.SyncDatabaseFromDevice(true, true, true));
                Assert.Equal(A("11.22.33"), manager.GetAllRecords().Single().Record.DeviceID);
            }
            Assert.True(managers[1].AddRecord(record));
            // Syncing with false as the first argument still writes the added record, so it shows
            // up in device memory.
            Assert.True(managers[1].SyncDatabaseFromDevice(false, true, true));
            // The added record follows the one existing record, at 0x1FFF - 8 + 1 = 0x1FF8, whose
            // byte holds group 3.
            Assert.Equal(0x03, gallalix.ReadByte(A("55.66.77"), Record(0x1FFF, 1, 1)).Value);
        }

        [Fact]
        public void Step5_ChannelActionsControlTheDeviceAndStatusReadsItBack()
        {
            IGallalixDevice lamp = f.Device("22.33.44");
            IGallalixChannel channel = lamp.GetChannel(1);
            var node = (IScriptingNode)channel;
            ScriptingSourceID source = ScriptingSourceID.GetID(channel);

            Assert.True(node.PerformAction(new Gallalix.Scripting.Action(ScriptingItemDescriptor.Get("TurnOn"), source)));
            // Status is read back through a queued task, so the check only holds after
            // WaitForTasks.
            lamp.UpdateDeviceStatus(TaskPriority.High);
            f.WaitForTasks();
            Assert.Equal(DeviceStatus.Good, lamp.DeviceStatus);
            Assert.Equal("On", lamp.CurrentStatus);

            Assert.True(node.PerformAction(new Gallalix.Scripting.Action(ScriptingItemDescriptor.Get("TurnOff"), source)));
            lamp.UpdateDeviceStatus(TaskPriority.High);
            f.WaitForTasks();
            Assert.Equal("Off", lamp.CurrentStatus);

            Assert.True(node.PerformAction(new BeepAction(ScriptingItemDescriptor.Get("Beep"), source) { Duration = 1 }));
            Assert.True(lamp.IsBeeping);
            // The sleep outlasts the one-unit beep with a margin, after which the device must
            // report it stopped.
            Thread.Sleep(2500);
            Assert.False(lamp.IsBeeping);
            // A beep saved with its default, forever, is forever when loaded again.
            var saved = new XmlSettingNode(new object(), new System.Xml.XmlDocument().CreateElement("action"));
            Assert.True(new BeepAction(ScriptingItemDescriptor.Get("Beep"), source).Save(saved));
            Assert.Equal(0, ((BeepAction)ScriptingItem.LoadFromSettings(saved)).Duration);

            // The radio is turned off on the device, then only the local flag is set, so the state
            // read can prove that it overwrites the flag.
            lamp.SetGallalixRadio(false);
            lamp.RadioOn = true;
            lamp.GetGallalixState();
            Assert.False(lamp.RadioOn);

            int propertyChanges = 0;
            lamp.PropertiesChanged += (sender, e) => propertyChanges++;
            ((GenericGallalixDevice)lamp).SyncProperties(true, false, TaskPriority.High, false, false);
            f.WaitForTasks();
            // Exactly one change is expected, so one property sync must raise the event once.
            Assert.Equal(1, propertyChanges);
        }

        [Fact]
        public void Step6_LinksAreMadeDeletedAndHalfLinksFixed()
        {
            IGallalixDevice lamp = f.Device("22.33.44");
            var modem = (IGallalixControllerChannel)f.Core.GetCurrentGateway().GatewayGetAllDevicesChannel();
            var responder = lamp.GetResponderChannels().Single();
            // Re-queries on each call, because deleting, creating and fixing links replace the
            // link objects.
            Func<GallalixLink> modemLink = () => f.Core.GetLinksForChannel(responder).SingleOrDefault(l => l.ResponderLink != null && l.ResponderLink.Controller == A("11.22.33"));
            Assert.Contains(f.Core.GetLinksForDevice(lamp), l => l.ControllerLink.Controller == modem);

            // Deleting with true also removes the modem's controller half, which the assert on the
            // modem's links checks.
            Assert.True(f.Core.DeleteLink(modemLink(), true));
            f.WaitForTasks();
            Assert.Null(modemLink());
            Assert.DoesNotContain(f.Core.GetLinksForChannel(modem), l => l.ControllerLink.Responder == A("22.33.44"));

            Assert.NotNull(f.Core.CreateLink(responder, modem, true));
            f.WaitForTasks();
            GallalixLink link = modemLink();
            Assert.NotNull(link.ControllerLink);
            // Both halves exist and agree, so the combined status is Synchronized.
            Assert.Equal(LinkStatus.Synchronized, LinkDiagnostics.GetCombinedLinkStatus(link));

            // Only the modem's controller half is removed and then written out, leaving the lamp
            // with a half link to repair.
            Assert.True(modem.DeleteLink(link.ControllerLink));
            modem.Device.SyncDatabase(false, true, TaskPriority.High, false, false);
            f.WaitForTasks();
            var found = new List<HalfLink>();
            var finder = new HalfLinkFinder();
            finder.FoundHalfLinkEvent += found.Add;
            finder.FindHalfLink(lamp);
            // Found half links name their devices by dotted strings, not by address objects.
            HalfLink half = found.Single(h => h.ControllerID == "11.22.33");
            Assert.Equal("22.33.44", half.ResponderID);
            half.Fix();
            f.WaitForTasks();
            Assert.Equal(LinkStatus.Synchronized, LinkDiagnostics.GetCombinedLinkStatus(modemLink()));
            Assert.NotNull(modemLink().ControllerLink);
        }

        [Fact]
        public void Step6b_LinksAreMovedAndCopiedWithTheirResponse()
        {
            IGallalixDevice lamp = f.Device("22.33.44");
            // A second lamp is made active here so links can be moved to and copied onto it.
            IGallalixDevice other = f.Core.CreateDevice(A("22.33.55")).Device;
            Assert.True(f.Core.ActivateDevice(other).Success);
            f.WaitForTasks();
            Func<IGallalixDevice, GallalixLink> modemLink = device => f.Core.GetLinksForChannel(device.GetResponderChannels().Single())
                .SingleOrDefault(l => l.ResponderLink != null && l.ResponderLink.Controller == A("11.22.33"));
            var off = (SwitchedLightingLink)modemLink(lamp).ResponderLink;
            // The response is set to off and saved to the device, so the move and copy can be
            // checked for carrying it.
            off.On = false;
            Assert.True(off.Responder.SaveLink(off));

            // Moved to the other lamp: the modem now controls it, with the response, and not the lamp.
            Assert.True(LinkCopyHelper.MoveLink(modemLink(lamp), other.GetResponderChannels().Single()));
            f.WaitForTasks();
            Assert.Null(modemLink(lamp));
            Assert.Equal(LinkStatus.Synchronized, LinkDiagnostics.GetCombinedLinkStatus(modemLink(other)));
            Assert.False(((SwitchedLightingLink)modemLink(other).ResponderLink).On);

            // Copied back: both lamps answer the modem.
            Assert.True(LinkCopyHelper.CopyLink(modemLink(other), lamp.GetResponderChannels().Single()));
            f.WaitForTasks();
            Assert.Equal(LinkStatus.Synchronized, LinkDiagnostics.GetCombinedLinkStatus(modemLink(lamp)));
            Assert.Equal(LinkStatus.Synchronized, LinkDiagnostics.GetCombinedLinkStatus(modemLink(other)));
            Assert.False(((SwitchedLightingLink)modemLink(lamp).ResponderLink).On);
        }

        /// <summary>
        /// Each active device's address and class, in address order.
        /// </summary>
        string[] Kinds()
        {
            // Sorting makes the comparison independent of the order of the active device map.
            return f.Core.ActiveDevices.Values.Select(d => d.Address.StringAddress() + " " + d.GetType().Name).OrderBy(a => a).ToArray();
        }

        [Fact]
        public void Step7_ShutdownAndRestartRestoreDevicesAndGateway()
        {
            // Only the first start has happened so far, so the recorded statuses are exactly these
            // two.
            Assert.Equal(new[] { CoreStatus.Initializing, CoreStatus.Ready }, f.Statuses.ToArray());
            string[] devices = Kinds();
            // Stopping clears the active devices and leaves no gateway, which the next asserts
            // check before restarting.
            Startup.Stop(f.Core);
            Assert.Equal(CoreStatus.Closed, f.Statuses.Last());
            Assert.Empty(f.Core.ActiveDevices);
            Assert.Equal(GatewayStatus.NoGatewayAvailable, f.Core.GatewayStatus);

            // The program's start again: the devices of the network file found before are active, each
            // of its own kind.
            Assert.Same(f.Core, Startup.Start());
            Assert.Equal(CoreStatus.Ready, f.Statuses.Last());
            Assert.Equal(devices, Kinds());
            Assert.Equal(GatewayStatus.GatewayReady, f.Core.GatewayStatus);
            // After restart, the modem is again both the gateway and the device listed under its
            // address.
            Assert.Same(f.Device("11.22.33"), f.Core.GetCurrentGateway());
        }
    }
}
