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
        readonly CoreFixture f;

        public CoreTests(CoreFixture fixture)
        {
            f = fixture;
        }

        static GallalixAddress A(string address)
        {
            return GallalixAddress.FromString(address);
        }

        static GallalixMemoryAddress Record(int first, int index, int offset)
        {
            return new GallalixMemoryAddress(first - 8 * index + offset);
        }

        class Sink : IGallalixNotify
        {
            public readonly List<GallalixMessage> Messages = new List<GallalixMessage>();
            public void OnGallalixMessage(GallalixMessage message) { lock (Messages) Messages.Add(message); }
            public void OnGallalixExtendedMessage(GallalixExtendedMessage message) { }
        }

        [Fact]
        public void Step1_GatewaySetupMakesTheModemTheReadyGateway()
        {
            var loader = f.Core.CreateGatewayLoader(f.Core.GetAllAvailableGateways().Single()).Loader;
            var found = loader.SearchForGateway(loader.GetSearchParameters().Keys.Single());
            var gateway = (IGallalixGatewayDevice)found.CreateGateway().Gateway;

            Assert.True(f.Core.ActivateGateway(gateway, true).Success);
            Assert.Equal(GatewayStatus.GatewayReady, f.Core.GatewayStatus);
            Assert.Same(gateway, f.Device("11.22.33"));
        }

        [Fact]
        public void Step2_DiscoveryCreatesDevicesFromTheirRepliesAndLinks()
        {
            var added = new List<IDevice>();
            EventHandler<ActiveDeviceListChangedEventArgs> onChange = (sender, e) => added.Add(e.Device);
            f.Core.ActiveDeviceListChanged += onChange;

            var identity = f.Core.GetDeviceIdentity(A("22.33.44"));
            Assert.Equal("01 20 41", string.Format("{0:X2} {1:X2} {2:X2}", (byte)identity.DeviceInfo.Category, (byte)identity.DeviceInfo.SubCategory, identity.DeviceInfo.FirmwareVersion.Firmware));
            var created = f.Core.CreateDevice(A("22.33.44"));
            Assert.IsType<GenericGallalixDevice>(created.Device);
            Assert.True(f.Core.ActivateDevice(created.Device).Success);
            Assert.Same(created.Device, added.Single());
            f.Core.ActiveDeviceListChanged -= onChange;

            Assert.Null(f.Core.GetDeviceIdentity(A("77.77.77")));

            f.Core.QueueBackgroundTask(new AutoCreateDeviceTask(A("55.66.77")), TaskPriority.High);
            f.WaitForTasks();
            Assert.Equal(0x3A, (byte)f.Device("55.66.77").DeviceInfo.SubCategory);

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
            gallalix.RegisterNotificationSink(A("22.33.44"), sink);
            var flags = new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, false, 3, 3);

            f.Core.GetCurrentGateway().SendGallalixMessageAsync(new GallalixMessage(A("22.33.44"), A("22.33.44"), flags, 0x0F, 0x00));
            var reply = gallalix.SendGallalixMessage(new GallalixMessage(A("55.66.77"), A("55.66.77"), new GallalixMessageFlags(flags), 0x19, 0x00));
            Assert.Equal(GatewayCommandResult.Completed, reply.Result);
            Thread.Sleep(200);
            Assert.Contains(sink.Messages, m => m.Command1 == 0x0F && m.Flags.IsDirectACK);
            gallalix.UnregisterNotificationSink(sink);

            Assert.Equal(0xA2, gallalix.ReadByte(A("22.33.44"), Record(0x0FF8, 0, 0)).Value);
            GallalixMemoryAddress spare = Record(0x0FF8, 20, 5);
            Assert.True(gallalix.WriteByte(A("22.33.44"), spare, 0x5A, true).Success);
            Assert.Equal(0x5A, gallalix.ReadByte(A("22.33.44"), spare).Value);
        }
    }
}
