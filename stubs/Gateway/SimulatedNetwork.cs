// Stand-in for the gateway modem and the devices behind it: the simulated network read from
// network.xml. Each device answers the messages the core sends from its own state (load level,
// operating flags, property slots, link-table memory, X10 status); nothing is canned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using ZennoNor.Gallalix;
using ZennoNor.Settings;
using ZennoNor.X10;

namespace ZennoNor.Stubs.Gateway
{
    /// <summary>
    /// The devices of one network file. A file is read once per process, so the devices keep their
    /// state while the program stops and starts again, as real devices stay powered; when the
    /// gateway closes, their state goes to a file of that name in the program's data folder, which
    /// the next process reads in place of the network file.
    /// </summary>
    internal class SimulatedNetwork
    {
        private static readonly Dictionary<string, SimulatedNetwork> _opened = new Dictionary<string, SimulatedNetwork>();
        private readonly Dictionary<GallalixAddress, SimulatedDevice> _devices = new Dictionary<GallalixAddress, SimulatedDevice>();

        public SimulatedDevice Modem { get; private set; }
        public string FileName { get; private set; }

        public static SimulatedNetwork Open(string fileName)
        {
            string path = Path.GetFullPath(fileName);
            lock (_opened)
            {
                if (!_opened.ContainsKey(path))
                    _opened[path] = new SimulatedNetwork(path);
                return _opened[path];
            }
        }

        private SimulatedNetwork(string fileName)
        {
            FileName = fileName;
            XmlDocument doc = new XmlDocument();
            doc.Load(File.Exists(StateFile) ? StateFile : fileName);
            Modem = new SimulatedDevice(doc.SelectSingleNode("network/modem"));
            _devices[Modem.Address] = Modem;
            foreach (XmlNode node in doc.SelectNodes("network/device"))
            {
                SimulatedDevice device = new SimulatedDevice(node);
                _devices[device.Address] = device;
            }
        }

        public IEnumerable<SimulatedDevice> Devices
        {
            get { return _devices.Values; }
        }

        private string StateFile
        {
            get { return Path.Combine(GlobalSettings.Instance.GetAppDataFolder(), Path.GetFileName(FileName)); }
        }

        /// <summary>
        /// Writes the devices as they are now, in the network file's format.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement network = (XmlElement)doc.AppendChild(doc.CreateElement("network"));
            foreach (SimulatedDevice device in _devices.Values)
                lock (device)
                    device.Save((XmlElement)network.AppendChild(doc.CreateElement(device == Modem ? "modem" : "device")));
            doc.Save(StateFile);
        }

        /// <summary>
        /// The messages that come back for a message the modem sends: nothing when no device has
        /// the address or the message has too few hops to reach it, else the device's answer.
        /// </summary>
        public List<GallalixMessage> Answer(GallalixMessage message)
        {
            SimulatedDevice device;
            if (message.Flags.IsBroadcast || !_devices.TryGetValue(message.ToAddress, out device) || device.Hops > message.Flags.MaxHops || device.X10 != null)
                return new List<GallalixMessage>();
            lock (device)
                return device.Answer(message, Modem.Address);
        }

        /// <summary>
        /// What comes back for an X10 command: the module at the address carries it out and
        /// answers a status request with its address and StatusIsOn or StatusIsOFF.
        /// </summary>
        public List<object> AnswerX10(X10Address address, X10Command command)
        {
            List<object> answers = new List<object>();
            foreach (SimulatedDevice device in _devices.Values)
            {
                if (device.X10 == null || !device.X10.Equals(address))
                    continue;
                lock (device)
                {
                    if (device.ApplyX10(command.Command))
                    {
                        answers.Add(address);
                        answers.Add(new X10Command(address.HouseCode, device.OnLevel == 0 ? X10Commands.StatusIsOFF : X10Commands.StatusIsOn));
                    }
                }
            }
            return answers;
        }
    }

    /// <summary>
    /// One device: identity, load level (and a fan controller's fan level), operating flags,
    /// property slots per group (slot s in byte s of the group's block) and 64 KB of memory holding
    /// its link table; an X10 module has only its X10 address and load level.
    /// </summary>
    internal class SimulatedDevice
    {
        private static readonly GallalixMessageChecksum _checksum = new GallalixMessageChecksum();
        private readonly byte[] _memory = new byte[0x10000];
        private int _memoryPointer;
        /// <summary>
        /// Counts the changes of the link table; the status reply carries it in Command1.
        /// </summary>
        private byte _databaseDelta;
        private byte _operatingFlags;
        private readonly Dictionary<byte, byte[]> _slots = new Dictionary<byte, byte[]>();
        private readonly byte[] _productKey;

        public SimulatedDevice(XmlNode node)
        {
            Address = GallalixAddress.FromString(Attribute(node, "address", null));
            Info = new GallalixDeviceInfo(Hex(node, "category", "00"), Hex(node, "subcategory", "00"), new GallalixFirmware(Hex(node, "firmware", "00"), string.Empty));
            string productKey = Attribute(node, "ipk", "000000");
            _productKey = new byte[3];
            for (int i = 0; i < 3; i++)
                _productKey[i] = Convert.ToByte(productKey.Substring(2 * i, 2), 16);
            OnLevel = Hex(node, "onLevel", "00");
            FanLevel = Hex(node, "fanLevel", "00");
            Hops = int.Parse(Attribute(node, "hops", "0"));
            FirstRecord = Convert.ToInt32(Attribute(node, "database", "0FF8"), 16);
            _operatingFlags = Hex(node, "flags", "00");
            foreach (XmlNode slots in node.SelectNodes("slots"))
            {
                string[] bytes = slots.InnerText.Trim().Split(' ');
                for (int i = 0; i < bytes.Length; i++)
                    Slots(byte.Parse(Attribute(slots, "group", "1")))[2 + i] = Convert.ToByte(bytes[i], 16);
            }
            string x10 = Attribute(node, "x10", null);
            if (x10 != null)
                X10 = new X10Address(X10HouseCodes.FromString(x10.Substring(0, 1)), X10UnitCodes.FromString(x10.Substring(1)));
            string ip = Attribute(node, "ip", null);
            if (ip != null)
                IpAddress = IPAddress.Parse(ip);
            int address = FirstRecord;
            foreach (XmlNode record in node.SelectNodes("record"))
            {
                string[] bytes = record.InnerText.Trim().Split(' ');
                for (int i = 0; i < 8; i++)
                    _memory[address + i] = Convert.ToByte(bytes[i], 16);
                address -= 8;
            }
        }

        /// <summary>
        /// The device's attributes, property slots and link records, as its constructor reads them.
        /// </summary>
        public void Save(XmlElement node)
        {
            node.SetAttribute("address", Address.ToString());
            node.SetAttribute("category", ((byte)Info.Category).ToString("X2"));
            node.SetAttribute("subcategory", ((byte)Info.SubCategory).ToString("X2"));
            node.SetAttribute("firmware", Info.FirmwareVersion.Firmware.ToString("X2"));
            node.SetAttribute("ipk", BitConverter.ToString(_productKey).Replace("-", string.Empty));
            node.SetAttribute("onLevel", OnLevel.ToString("X2"));
            node.SetAttribute("fanLevel", FanLevel.ToString("X2"));
            node.SetAttribute("hops", Hops.ToString());
            node.SetAttribute("database", FirstRecord.ToString("X4"));
            node.SetAttribute("flags", _operatingFlags.ToString("X2"));
            if (X10 != null)
                node.SetAttribute("x10", X10.ToString());
            if (IpAddress != null)
                node.SetAttribute("ip", IpAddress.ToString());
            foreach (KeyValuePair<byte, byte[]> slots in _slots)
            {
                XmlElement element = (XmlElement)node.AppendChild(node.OwnerDocument.CreateElement("slots"));
                element.SetAttribute("group", slots.Key.ToString());
                element.InnerText = BitConverter.ToString(slots.Value, 2, 11).Replace("-", " ");
            }
            for (int address = FirstRecord; address >= 0 && (_memory[address] & 0x02) != 0; address -= 8)
                node.AppendChild(node.OwnerDocument.CreateElement("record")).InnerText = BitConverter.ToString(_memory, address, 8).Replace("-", " ");
        }

        public GallalixAddress Address { get; private set; }
        public GallalixDeviceInfo Info { get; private set; }
        public GallalixProductKey ProductKey { get { return new GallalixProductKey(_productKey[0], _productKey[1], _productKey[2]); } }
        public byte OnLevel { get; private set; }
        public byte FanLevel { get; private set; }
        public int Hops { get; private set; }
        public int FirstRecord { get; private set; }
        public int Beeps { get; private set; }
        public X10Address X10 { get; private set; }

        /// <summary>
        /// The direct ACK (or NAK for a command the device doesn't know) and what the device sends
        /// after it. The ACK keeps the message's max hops and has the hops it used taken off.
        /// </summary>
        public List<GallalixMessage> Answer(GallalixMessage message, GallalixAddress modem)
        {
            if (IpAddress != null && message.Command1 == 0x2E && message.Command2 == 0x01)
                return AnswerIpRequest(message, modem);
            List<GallalixMessage> answers = new List<GallalixMessage>();
            GallalixExtendedMessage extended = message as GallalixExtendedMessage;
            byte command1 = message.Command1;
            byte command2 = message.Command2;
            byte ackCommand1 = command1;
            bool known = true;
            int maxHops = message.Flags.MaxHops;

            switch (command1)
            {
                case 0x0F:  // ping
                    break;
                case 0x0D:  // engine version
                    command2 = 0x02;
                    break;
                case 0x10:  // ID request: the answer is a broadcast carrying category, subcategory and firmware as to-address
                    answers.Add(new GallalixMessage(Address, new GallalixAddress((byte)Info.Category, (byte)Info.SubCategory, Info.FirmwareVersion.Firmware),
                        new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.BroadcastMessage, false, maxHops - Hops, maxHops), 0x01, 0x00));
                    break;
                case 0x03:  // product data: product key at data 1-3, category and subcategory at 4 and 5
                    byte[] product = new byte[14];
                    Array.Copy(_productKey, 0, product, 1, 3);
                    product[4] = (byte)Info.Category;
                    product[5] = (byte)Info.SubCategory;
                    answers.Add(Extended(modem, 0x03, product, maxHops));
                    break;
                case 0x11:  // on at the level in Command2; extended with data 0 = 02, a fan controller's fan
                case 0x12:
                    if (extended != null && extended.Data[0] == 0x02)
                        FanLevel = command2;
                    else
                        OnLevel = command2;
                    break;
                case 0x13:  // off
                case 0x14:
                    command2 = 0x00;
                    goto case 0x11;
                case 0x15:  // brighten and dim by one of 32 steps
                    OnLevel = (byte)Math.Min(0xFF, OnLevel + 8);
                    break;
                case 0x16:
                    OnLevel = (byte)Math.Max(0, OnLevel - 8);
                    break;
                case 0x19:  // status: link-table delta and load level; 19/01 a keypad's LED bits (slot 9 of group 1), 19/03 the fan level
                    ackCommand1 = _databaseDelta;
                    command2 = command2 == 0x01 ? Slots(1)[9] : command2 == 0x03 ? FanLevel : OnLevel;
                    break;
                case 0x1F:  // operating flags
                    command2 = _operatingFlags;
                    break;
                case 0x20:  // set an operating flag: 2n sets bit n and 2n+1 clears it (n = 0..5); 0x10-0x13 the engine flags
                    SetFlag(command2);
                    break;
                case 0x28:  // peek/poke: set the high byte of the memory pointer
                    _memoryPointer = (command2 << 8) | (_memoryPointer & 0xFF);
                    break;
                case 0x2B:  // peek: set the low byte and read the byte there
                    _memoryPointer = (_memoryPointer & 0xFF00) | command2;
                    command2 = _memory[_memoryPointer];
                    break;
                case 0x29:  // poke: write the byte at the pointer
                    _memory[_memoryPointer] = command2;
                    _databaseDelta++;
                    break;
                case 0x2E:  // property slots of the group in data 0: read (data 1 = 00) or write slot data 1 (02-0C) with data 2
                    known = extended != null && ReadOrWriteSlots(extended.Data, modem, maxHops, answers);
                    break;
                case 0x2F:  // extended link-table read (data 1 = 00) or write (data 1 = 02)
                    known = extended != null && ReadOrWriteLinkTable(extended.Data, modem, maxHops, answers);
                    break;
                case 0x30:  // beep
                    Beeps++;
                    break;
                default:
                    known = false;
                    break;
            }

            GallalixMessageFlags.GallalixMessageType type = known ? GallalixMessageFlags.GallalixMessageType.DirectMessage_ACK : GallalixMessageFlags.GallalixMessageType.DirectMessage_NAK;
            answers.Insert(0, new GallalixMessage(Address, modem, new GallalixMessageFlags(type, false, maxHops - Hops, maxHops), ackCommand1, known ? command2 : (byte)0xFD));
            return answers;
        }

        /// <summary>
        /// Applies a group command received through a responder record: on goes to the record's
        /// level (data 1), off to 0.
        /// </summary>
        public void ApplyGroupCommand(byte command1, byte level)
        {
            if (command1 == 0x11 || command1 == 0x12)
                OnLevel = level;
            else if (command1 == 0x13 || command1 == 0x14)
                OnLevel = 0x00;
        }

        /// <summary>
        /// Carries out an X10 command; true for a status request, which the module answers.
        /// </summary>
        public bool ApplyX10(X10Commands command)
        {
            if (command == X10Commands.On)
                OnLevel = 0xFF;
            else if (command == X10Commands.Off)
                OnLevel = 0x00;
            return command == X10Commands.StatusRequest;
        }

        /// <summary>
        /// The in-use responder record for the controller and group, or null.
        /// </summary>
        public byte[] FindResponderRecord(GallalixAddress controller, byte group)
        {
            byte[] controllerBytes = controller.GetAddressBytes();
            for (int address = FirstRecord; address >= 0 && (_memory[address] & 0x02) != 0; address -= 8)
            {
                if ((_memory[address] & 0xC0) == 0x80 && _memory[address + 1] == group
                    && _memory[address + 2] == controllerBytes[0] && _memory[address + 3] == controllerBytes[1] && _memory[address + 4] == controllerBytes[2])
                {
                    byte[] record = new byte[8];
                    Array.Copy(_memory, address, record, 0, 8);
                    return record;
                }
            }
            return null;
        }

        private bool ReadOrWriteLinkTable(byte[] data, GallalixAddress modem, int maxHops, List<GallalixMessage> answers)
        {
            int address = (data[2] << 8) | data[3];
            if (data[1] == 0x02)
            {
                Array.Copy(data, 5, _memory, address, Math.Min((int)data[4], 8));
                _databaseDelta++;
                return true;
            }
            if (data[1] != 0x00)
                return false;

            // Count 0 dumps every record down to and including the first never-used one.
            int count = data[4] == 0 ? int.MaxValue : data[4];
            for (; count > 0 && address >= 0; count--, address -= 8)
            {
                byte[] reply = new byte[14];
                reply[1] = 0x01;
                reply[2] = (byte)(address >> 8);
                reply[3] = (byte)address;
                Array.Copy(_memory, address, reply, 5, 8);
                answers.Add(Extended(modem, 0x2F, reply, maxHops));
                if ((_memory[address] & 0x02) == 0)
                    break;
            }
            return true;
        }

        /// <summary>
        /// A write stores data 2 in slot data 1; a read is answered by the group's slots, with data 0
        /// the group and data 1 = 01.
        /// </summary>
        private bool ReadOrWriteSlots(byte[] data, GallalixAddress modem, int maxHops, List<GallalixMessage> answers)
        {
            byte[] slots = Slots(data[0]);
            if (data[1] >= 2 && data[1] <= 12)
                slots[data[1]] = data[2];
            else if (data[1] != 0x00)
                return false;
            else
            {
                byte[] reply = (byte[])slots.Clone();
                reply[0] = data[0];
                reply[1] = 0x01;
                answers.Add(Extended(modem, 0x2E, reply, maxHops));
            }
            return true;
        }

        private byte[] Slots(byte group)
        {
            if (!_slots.ContainsKey(group))
                _slots[group] = new byte[14];
            return _slots[group];
        }

        private GallalixExtendedMessage Extended(GallalixAddress modem, byte command1, byte[] data, int maxHops)
        {
            GallalixExtendedMessage message = new GallalixExtendedMessage(Address, modem,
                new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true, maxHops - Hops, maxHops), command1, 0x00);
            message.Data = data;
            data[13] = _checksum.CalculateChecksum(message);
            return message;
        }

        #region A device on the IP network too (a TouchLinc)

        /// <summary>
        /// The address a TouchLinc has on the IP network (network.xml's ip), or null.
        /// </summary>
        public IPAddress IpAddress { get; private set; }

        /// <summary>
        /// The answer to the request for that address (extended 2E/01): the ACK, then an extended
        /// 2E/01 message carrying the address at data 2-5.
        /// </summary>
        private List<GallalixMessage> AnswerIpRequest(GallalixMessage message, GallalixAddress modem)
        {
            int maxHops = message.Flags.MaxHops;
            GallalixExtendedMessage reply = new GallalixExtendedMessage(Address, modem,
                new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage, true, maxHops - Hops, maxHops), 0x2E, 0x01);
            reply.Data = new byte[14];
            IpAddress.GetAddressBytes().CopyTo(reply.Data, 2);
            reply.Data[13] = _checksum.CalculateChecksum(reply);
            return new List<GallalixMessage> { new GallalixMessage(Address, modem,
                new GallalixMessageFlags(GallalixMessageFlags.GallalixMessageType.DirectMessage_ACK, false, maxHops - Hops, maxHops), 0x2E, 0x01), reply };
        }

        #endregion

        private void SetFlag(byte code)
        {
            if (code < 12)
            {
                int own = 1 << code / 2;
                _operatingFlags = (byte)((code & 0x01) == 0 ? _operatingFlags | own : _operatingFlags & ~own);
                return;
            }
            byte bit = 0;
            if (code == (byte)DeviceSetFlagCommand.SetPowerlineON || code == (byte)DeviceSetFlagCommand.SetPowerlineOFF)
                bit = 0x80;
            else if (code == (byte)DeviceSetFlagCommand.SetRadioON || code == (byte)DeviceSetFlagCommand.SetRadioOFF)
                bit = 0x40;
            if ((code & 0x01) != 0)
                _operatingFlags |= bit;
            else
                _operatingFlags &= (byte)~bit;
        }

        private static string Attribute(XmlNode node, string name, string defaultValue)
        {
            XmlAttribute attribute = node.Attributes[name];
            return attribute == null ? defaultValue : attribute.Value;
        }

        private static byte Hex(XmlNode node, string name, string defaultValue)
        {
            return Convert.ToByte(Attribute(node, name, defaultValue), 16);
        }
    }
}
