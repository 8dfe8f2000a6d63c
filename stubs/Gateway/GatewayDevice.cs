// Stand-in for the gateway modem and the devices behind it: the modem itself, as the device the
// core lists and as the gateway it sends through. It hands each message to the simulated network
// and raises the network's answers as received messages on its own thread, one after another, as
// a modem does with what it hears on the wire.
using System;
using System.Collections.Generic;
using System.Threading;
using ZennoNor.Gallalix;
using ZennoNor.Gallalix.Channels;
using ZennoNor.Gallalix.Devices;
using ZennoNor.Gallalix.Devices.GenericDevice;
using ZennoNor.Settings;
using ZennoNor.X10;

namespace ZennoNor.Stubs.Gateway
{
    public class GatewayDevice : PLM03, IGallalixGatewayDevice, IGallalixGateway
    {
        /// <summary>
        /// The time one message takes on the wire, per hop it travels.
        /// </summary>
        private const int WireTime = 10;
        private readonly Queue<object> _wire = new Queue<object>();
        private SimulatedNetwork _network;
        private Thread _receiver;
        private bool _registered;
        private GatewayStatus _status = GatewayStatus.NoGatewayAvailable;

        public GatewayDevice(GallalixAddress address, IGallalix gallalix, DeviceTypeRecord devRecord)
            : base(address, gallalix, devRecord)
        {
            _deviceStatus = DeviceStatus.Good;
        }

        public string NetworkFile { get; set; }

        /// <summary>
        /// One controller channel on group 1 through which every device is linked to the modem.
        /// </summary>
        protected override void CreateChannels(byte subCat)
        {
            _channelsArray = new IGallalixChannel[] { new ControllerChannel(this, 1, GallalixGroup.GallalixGroup1, "All devices") };
        }

        /// <summary>
        /// The core activates the modem once as a device and once as the gateway; it listens once.
        /// </summary>
        protected override bool OnActivate()
        {
            if (!_registered)
                _registered = base.OnActivate();
            return _registered;
        }

        protected override void OnDeactivate()
        {
            _registered = false;
            base.OnDeactivate();
        }

        public bool SaveGatewaySettings(ISettingNode gatewaySettings)
        {
            gatewaySettings.SetStringValue("network", NetworkFile);
            return true;
        }

        #region IGallalixGateway

        public event GallalixMessageEventHandler OnGallalixMessageReceived;
        public event GallalixExtendedMessageEventHandler OnGallalixExtendedMessageReceived;
        public event GallalixAllLinkCompletedEventHandler OnAllLinkCompleted;
        public event GatewayStatusChangedEventHandler OnGatewayStatusChanged;
        public event X10AddressEventHandler OnX10AddressReceived;
        public event X10CommandEventHandler OnX10CommandReceived;
        public event PLMSendGroupCommandEventHandler PLMSendingGroupCommand;
        public event GallalixAllLinkCleanUpReportHandler GallalixAllLinkCleanUpReport;
        public event GallalixAllLinkCleanUpStatusEventHandler GallalixAllLinkCleanUpStatusReport;
        public event GallalixDatabaseRecordEventHandler InstonDatabaseRecordReceived;
        public event GallalixDatabaseRecordReadEventHandler GallalixDatabaseRecordReadResultRecieved;

        public GatewayStatus Status
        {
            get { return _status; }
        }

        public bool IsOpen
        {
            get { return _network != null; }
        }

        public bool Open(string searchKey)
        {
            NetworkFile = searchKey;
            return Open();
        }

        public bool Open()
        {
            if (_network == null)
            {
                _network = SimulatedNetwork.Open(NetworkFile);
                _receiver = new Thread(Receive) { IsBackground = true, Name = "Gateway stand-in" };
                _receiver.Start();
                SetStatus(GatewayStatus.GatewayReady);
            }
            return true;
        }

        /// <summary>
        /// Busy while the answers to the previous message are still on the wire.
        /// </summary>
        public GatewayCommandResult SendGallalixMessage(GallalixMessage message)
        {
            if (_network == null)
                return GatewayCommandResult.NoGatewayAvailable;
            lock (_wire)
            {
                if (_wire.Count > 0)
                    return GatewayCommandResult.GatewayBusy;
                foreach (GallalixMessage answer in _network.Answer(message))
                    _wire.Enqueue(answer);
                Monitor.Pulse(_wire);
            }
            return GatewayCommandResult.Sent;
        }

        public GatewayCommandResult SendGallalixMessageAsync(GallalixMessage message)
        {
            return SendGallalixMessage(message);
        }

        /// <summary>
        /// Every device with a responder record for the modem and group carries out the command;
        /// each confirms with a cleanup ACK, and the modem reports the cleanup completed.
        /// </summary>
        public GatewayCommandResult SendAllLinkCommand(GallalixGroup group, GallalixCommand command, GallalixCommand command2)
        {
            if (_network == null)
                return GatewayCommandResult.NoGatewayAvailable;
            if (PLMSendingGroupCommand != null)
                PLMSendingGroupCommand(this, new PLMGroupCommandEventArgs(group.GroupByte, command, command2));
            lock (_wire)
            {
                if (_wire.Count > 0)
                    return GatewayCommandResult.GatewayBusy;
                foreach (SimulatedDevice device in CarryOut(_address, group.GroupByte, command))
                    _wire.Enqueue(new GallalixMessage(device.Address, _address,
                        new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.AllLinkCleanup_ACK, false, 3 - device.Hops, 3), command, group.GroupByte));
                _wire.Enqueue(null);
                Monitor.Pulse(_wire);
            }
            return GatewayCommandResult.Sent;
        }

        /// <summary>
        /// The modem reports whether it could put the command on the wire; a module's answer to a
        /// status request comes back as received X10 traffic.
        /// </summary>
        public GatewayCommandResult SendX10(X10Address address, X10Command command)
        {
            if (_network == null)
                return GatewayCommandResult.NoGatewayAvailable;
            lock (_wire)
            {
                if (_wire.Count > 0)
                    return GatewayCommandResult.GatewayBusy;
                foreach (object answer in _network.AnswerX10(address, command))
                    _wire.Enqueue(answer);
                Monitor.Pulse(_wire);
            }
            return GatewayCommandResult.Sent;
        }

        public GatewayCommandResult AddAddressForMonitoring(GallalixAddress address)
        {
            return GatewayCommandResult.Completed;
        }

        public GatewayCommandResult RemoveAddressForMonitoring(GallalixAddress address)
        {
            return GatewayCommandResult.Completed;
        }

        public IGallalixChannel GatewayGetAllDevicesChannel()
        {
            return _channelsArray == null ? null : _channelsArray[0];
        }

        public IGallalixChannel[] GatewayGetPrivateChannels()
        {
            return new IGallalixChannel[0];
        }

        public IGallalixDevice GetGatewayDevice()
        {
            return this;
        }

        public string GetGatewayStatus(bool shortVersion)
        {
            return shortVersion ? _status.ToString() : string.Format("{0}, network {1}", _status, NetworkFile);
        }

        public void StopRecovery()
        {
        }

        public void ForceRecovery()
        {
        }

        /// <summary>
        /// Someone presses a button of a device in the network: the device sends the group
        /// broadcast (command1 0x11 on, 0x13 off), its responders carry it out, and the modem
        /// reports the broadcast it heard.
        /// </summary>
        public void Press(GallalixAddress controller, byte group, byte command1)
        {
            lock (_wire)
            {
                CarryOut(controller, group, command1);
                _wire.Enqueue(new GallalixMessage(controller, new GallalixAddress(0x00, 0x00, group),
                    new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.AllLinkBroadcast, false, 3, 3), command1, 0x00));
                Monitor.Pulse(_wire);
            }
        }

        /// <summary>
        /// An X10 transmitter on the powerline sends a message: the modem reports its address,
        /// then its command, as it hears each.
        /// </summary>
        public void HearX10(X10Message message)
        {
            if (OnX10AddressReceived != null)
                OnX10AddressReceived(this, new X10AddressEventArgs(message.Address));
            if (OnX10CommandReceived != null)
                OnX10CommandReceived(this, new X10CommandEventArgs(message.Command));
        }

        /// <summary>
        /// Every device but the controller and the modem with a responder record for the
        /// controller and group carries out the group command; returns those devices.
        /// </summary>
        private List<SimulatedDevice> CarryOut(GallalixAddress controller, byte group, byte command1)
        {
            List<SimulatedDevice> responders = new List<SimulatedDevice>();
            foreach (SimulatedDevice device in _network.Devices)
            {
                byte[] record = device == _network.Modem || device.Address == controller ? null : device.FindResponderRecord(controller, group);
                if (record != null)
                {
                    lock (device)
                        device.ApplyGroupCommand(command1, record[5]);
                    responders.Add(device);
                }
            }
            return responders;
        }

        public GatewayCommandResult FactoryReset()
        {
            throw new NotSupportedException();
        }

        public GatewayCommandResult StartAllLinking(GallalixLinkTypes linkType, GallalixGroup group)
        {
            throw new NotSupportedException();
        }

        public GatewayCommandResult CancelAllLinking()
        {
            throw new NotSupportedException();
        }

        public bool LinkResponderDevice(GallalixAddress deviceID, byte group, bool checksum)
        {
            return false;
        }

        public GatewayCommandResult GatewayPerformDBCleanup()
        {
            return GatewayCommandResult.Completed;
        }

        public byte GetFirstFreeGroup(byte[] excludeGroups)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Raises what comes off the wire, in order, each once it has crossed it; a null entry ends a
        /// group command, X10 addresses and commands are X10 traffic.
        /// </summary>
        private void Receive()
        {
            while (_network != null)
            {
                object item;
                lock (_wire)
                {
                    while (_wire.Count == 0 && _network != null)
                        Monitor.Wait(_wire, 100);
                    if (_wire.Count == 0)
                        return;
                    item = _wire.Peek();
                }
                GallalixMessage message = item as GallalixMessage;
                Thread.Sleep(WireTime * (message == null ? 1 : 1 + message.Flags.MaxHops - message.Flags.HopsLeft));
                lock (_wire)
                    _wire.Dequeue();
                try
                {
                    GallalixExtendedMessage extended = message as GallalixExtendedMessage;
                    if (item is X10Address)
                    {
                        if (OnX10AddressReceived != null)
                            OnX10AddressReceived(this, new X10AddressEventArgs((X10Address)item));
                    }
                    else if (item is X10Command)
                    {
                        if (OnX10CommandReceived != null)
                            OnX10CommandReceived(this, new X10CommandEventArgs((X10Command)item));
                    }
                    else if (message == null)
                    {
                        if (GallalixAllLinkCleanUpStatusReport != null)
                            GallalixAllLinkCleanUpStatusReport(this, new GallalixAllLinkCleanUpStatusEventArgs(AllLinkCleanupStatus.Completed));
                    }
                    else if (extended != null)
                    {
                        if (OnGallalixExtendedMessageReceived != null)
                            OnGallalixExtendedMessageReceived(this, new GallalixExtendedMessageEventArgs(extended));
                    }
                    else if (OnGallalixMessageReceived != null)
                        OnGallalixMessageReceived(this, new GallalixMessageEventArgs(message));
                }
                catch (Exception e)
                {
                    log.Error("A receiver of the gateway stand-in failed", e);
                }
            }
        }

        private void SetStatus(GatewayStatus status)
        {
            _status = status;
            if (OnGatewayStatusChanged != null)
                OnGatewayStatusChanged(this, new GatewayStatusChangedEventArgs(status, GetGatewayStatus(false)));
        }

        /// <summary>
        /// The core disposes the gateway when it lets it go: the modem is closed, and the devices'
        /// state is kept for the next start.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && _network != null)
            {
                _network.Save();
                _network = null;
                _receiver.Join();
                SetStatus(GatewayStatus.NoGatewayAvailable);
            }
            base.Dispose(disposing);
        }
    }
}
