/*
 * Checks the program's small value types against fixed examples: device addresses, message flags
 * and frames with their checksum, on-levels, ramp rates, temperatures, thermostat modes and
 * link-database records. Each test builds values from text, bytes or numbers, converts them back,
 * and checks that bad input is rejected by an exception or a null. The last test also round-trips
 * a record through an XML settings node. No test depends on another's state.
 */
using System;
using System.Linq;
using System.Xml;
using Xunit;
using ZennoNor.Gallalix;
using ZennoNor.Settings;
using MessageType = ZennoNor.Gallalix.GallalixMessageFlags.GallalixMessageType;

namespace ZennoNor.Tests
{
    public class GallalixValueTests
    {
        [Fact]
        public void AddressTextAndBytesConvertBothWays()
        {
            // The implicit conversion from text ignores case and the dots, so "1a.2b.3c" packs to
            // 0x1A2B3C and prints in upper case with any chosen separator.
            GallalixAddress address = "1a.2b.3c";
            Assert.Equal(0x1A2B3C, address.GetAddressAsInt32());
            Assert.Equal("1A-2B-3C", address.StringAddress('-'));
            Assert.True(address == GallalixAddress.FromString("1A2B3C"));
            Assert.True(address == GallalixAddress.SafeFromString("1A2B3C"));
            // The offset 1 skips the leading 0xFF, so the address is read from the three bytes
            // after it.
            Assert.True(address == GallalixAddress.FromBytes(new byte[] { 0xFF, 0x1A, 0x2B, 0x3C }, 1));
            Assert.Equal(new byte[] { 0x1A, 0x2B, 0x3C }, (byte[])address);
            // A parsed all-zero address is still built, but it reports itself as not valid.
            Assert.False(GallalixAddress.FromString("00.00.00").IsValid);
        }

        [Fact]
        public void BadAddressTextAndShortBytesAreRejected()
        {
            // Two groups are too few for an address; FromString throws where SafeFromString
            // returns null instead.
            Assert.Throws<ArgumentException>(() => GallalixAddress.FromString("1A.2B"));
            Assert.Null(GallalixAddress.SafeFromString("1A.2B"));
            Assert.Null(GallalixAddress.SafeFromString("1A.G0.3C"));
            // With offset 1 only two of the three bytes remain, one short of an address.
            Assert.Throws<ArgumentException>(() => GallalixAddress.FromBytes(new byte[] { 1, 2, 3 }, 1));
        }

        [Fact]
        public void StandardMessageFramesRoundTrip()
        {
            // Nine bytes make a standard frame: sender (3), receiver (3), flags (1) and two
            // command bytes.
            byte[] frame = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x2B, 0x19, 0x00 };
            var message = new GallalixMessage(frame);
            Assert.Equal("From:11.22.33, To:44.55.66, Flag:2B, C1:19, C2:00", message.ToString());
            Assert.Equal(frame, message.GetBytes());
            // GetBytesNoSenderAddress drops the first three bytes, the sender, and keeps the rest
            // in order.
            Assert.Equal(frame.Skip(3), message.GetBytesNoSenderAddress());
            // Starting at offset 1 leaves eight bytes, too few for a frame, so the constructor
            // throws.
            Assert.Throws<ArgumentException>(() => new GallalixMessage(frame, 1));
        }

        /// <summary>
        /// An extended write as the database connector builds it: the checksum goes into the last
        /// data byte, survives the trip through the frame, and a changed byte breaks it.
        /// </summary>
        [Fact]
        public void ExtendedMessageCarriesItsChecksum()
        {
            var checksum = new GallalixMessageChecksum();
            // DirectMessage with the extended flag set and both hop counts at 3 is written to the
            // frame below as 0x1F.
            var flags = new GallalixMessageFlags(MessageType.DirectMessage, true, 3, 3);
            var sent = new GallalixExtendedMessage("AA.BB.CC", "11.22.33", flags, 0x2F, 0x00);
            sent.Data[1] = 0x02;
            sent.Data[3] = 0xF8;
            sent.Data[4] = 0x08;
            // Data[13] is the last of the fourteen data bytes, so the checksum is computed after
            // every other data byte is set.
            sent.Data[13] = checksum.CalculateChecksum(sent);
            Assert.Equal(0xCF, sent.Data[13]);

            byte[] frame = sent.GetBytes();
            // 23 bytes are the nine of a standard frame plus the fourteen data bytes.
            Assert.Equal(23, frame.Length);
            // 0x1F is the extended bit 0x10 plus hops left 3 in bits 2-3 and max hops 3 in bits
            // 0-1.
            Assert.Equal(0x1F, frame[6]);
            var received = new GallalixExtendedMessage(frame);
            Assert.True(checksum.Checksum(received));
            Assert.Equal(frame.Skip(3), received.GetBytesNoSenderAddress());

            // Frame byte 10 is Data[1], because the data starts at byte 9; it changes from 0x02 to
            // 0x03, so the stored checksum no longer matches.
            frame[10] ^= 0x01;
            Assert.False(checksum.Checksum(new GallalixExtendedMessage(frame)));
            // A null message gives false rather than an exception.
            Assert.False(checksum.Checksum(null));
            // Dropping the last byte leaves 22, one short of an extended frame.
            Assert.Throws<ArgumentException>(() => new GallalixExtendedMessage(frame.Take(22).ToArray()));
        }

        [Fact]
        public void FlagsTellTypeAndHops()
        {
            // 0x26 holds hops left 1 in bits 2-3 (01) and max hops 2 in bits 0-1 (10), matching
            // the asserts below.
            GallalixMessageFlags flags = "0x26";
            Assert.Equal(MessageType.DirectMessage_ACK, flags.MessageType);
            Assert.True(flags.IsDirectACK);
            Assert.Equal(1, flags.HopsLeft);
            Assert.Equal(2, flags.MaxHops);
            // After UseMaxHops both hop fields read 3, so the text becomes 2F.
            flags.UseMaxHops();
            Assert.Equal("2F", (string)flags);

            Assert.True(new GallalixMessageFlags(MessageType.DirectMessage_NAK).IsDirectNAK);
            Assert.True(new GallalixMessageFlags(0xCB).IsAllLinkBroadcast);
            Assert.True(new GallalixMessageFlags(0x41).IsCleanup);
            Assert.True(new GallalixMessageFlags(0x6F).IsCleanupACK);
            Assert.True(new GallalixMessageFlags(0xEF).IsCleanupNAK);
            // The cast to byte makes this call the numeric constructor, and a zero flag byte is
            // not valid.
            Assert.False(new GallalixMessageFlags((byte)0x00).IsValid);
            Assert.Throws<ArgumentException>(() => GallalixMessageFlags.FromString("2G"));
        }

        [Fact]
        public void OnLevelConvertsPercentAndHex()
        {
            GallalixOnLevel half = GallalixOnLevel.FromPercent(50);
            // The expected bytes match percent times 255 over 100, rounded down: 50 gives 127.5,
            // so 127; 55 gives 140.25, so 140.
            Assert.Equal(127, (byte)half);
            Assert.Equal("50%", half.DisplayName);
            Assert.Equal(140, (byte)GallalixOnLevel.FromPercentString("55%"));
            // "on" parses without a percent sign and in lower case, and its display name is "On".
            Assert.Equal("On", GallalixOnLevel.FromPercentString("on").DisplayName);
            Assert.Equal("Off", GallalixOnLevel.FromString("00").DisplayName);
            Assert.True(GallalixOnLevel.FromString("7F") == half);
            // On-levels compare by their byte, so 0x80 is above 0x7F.
            Assert.True(GallalixOnLevel.FromString("80") > half);
        }

        [Fact]
        public void OutOfRangeOrBadOnLevelsAreClampedOrRejected()
        {
            // Percentages outside 0-100 are clamped to 0 or 255 instead of throwing.
            Assert.Equal(255, (byte)GallalixOnLevel.FromPercent(150));
            Assert.Equal(0, (byte)GallalixOnLevel.FromPercent(-5));
            Assert.Null(GallalixOnLevel.FromPercentString("half"));
            // "100" is three hex digits, too many for a single byte.
            Assert.Throws<ArgumentException>(() => GallalixOnLevel.FromString("100"));
        }

        [Fact]
        public void RampRateNamesFollowTheirTable()
        {
            GallalixRampRate rate = "1C";
            Assert.Equal("0.5 Seconds", rate.FriendlyName);
            Assert.Equal("47 Seconds", ((GallalixRampRate)0x0D).AbsoluteName);
            // The same rate byte is named from whichever table the constructor is given.
            Assert.Equal("50 Seconds", new GallalixRampRate((byte)0x0F, GallalixRampRate.BulbLincRampRates).FriendlyName);
            Assert.Equal("5 Seconds", GallalixRampRate.GetFriendlyName(0x19));
            Assert.Equal("2 Seconds", new GallalixRampRate((byte)0x1B, GallalixRampRate.RampRatesVi2).FriendlyName);

            GallalixRampRate[] offered = GallalixRampRate.GetUserFriendlyValues();
            Assert.Equal(23, offered.Length);
            // The list offered to users runs from 0x1F down to 0x01.
            Assert.Equal(new byte[] { 0x1F, 0x01 }, new byte[] { offered.First(), offered.Last() });

            Assert.Equal("Invalid Ramp Rate", GallalixRampRate.InvalidRampRate.FriendlyName);
            // A byte with no name in the table gives null, not the invalid-rate text.
            Assert.Null(GallalixRampRate.GetFriendlyName(0xFF));
            Assert.Throws<ArgumentException>(() => GallalixRampRate.FromString("fast"));
        }

        [Fact]
        public void TemperatureConvertsDegreesAndCodes()
        {
            GallalixTemperature setPoint = GallalixTemperature.FromTempString("78");
            // 156 is twice 78 and is 0x9C, which the next line parses.
            Assert.Equal(156, (byte)setPoint);
            Assert.Equal("78", setPoint.DisplayName);
            Assert.True(GallalixTemperature.FromString("9C") == setPoint);
            Assert.Equal(23, new GallalixTemperature((byte)45).TrueValue);
            // A reading out of range still parses, but displays as "--"; a negative one clamps to
            // 0.
            Assert.Equal("--", GallalixTemperature.FromTempString("200").DisplayName);
            Assert.Equal(0, (byte)GallalixTemperature.FromTempString("-3"));
            Assert.Null(GallalixTemperature.FromTempString("warm"));
            Assert.Throws<ArgumentException>(() => GallalixTemperature.FromString("warm"));

            // A TempLincData built with false starts with these two set points.
            Assert.Equal(new[] { 27, 16 }, new[] { new TempLincData(false).CoolSetPoint, new TempLincData(false).HeatSetPoint });
        }

        /// <summary>
        /// The condition editor lists GetAvailableConditions and parses the chosen name back.
        /// </summary>
        [Fact]
        public void ThermostatModeParsesNamesAndCodes()
        {
            foreach (string name in ThermostatMode.GetAvailableConditions())
                Assert.Equal(name, ThermostatMode.FromString(name).DisplayName);

            ThermostatMode heat = ThermostatMode.FromString("heat");
            Assert.Equal(1, (byte)heat);
            // The mode's byte and its command byte differ: 1 and 4 for heat.
            Assert.Equal(4, (byte)heat.command);
            // 0x81 differs from 1 only in bit 0x80, which breaks equality but keeps the name Heat.
            Assert.True(ThermostatMode.FromString("81") != heat);
            Assert.Equal("Heat", ThermostatMode.FromString("81").DisplayName);
            Assert.True(((ThermostatMode)20).FanOn);
            Assert.Equal("Unknown Mode", ((ThermostatMode)9).DisplayName);
            Assert.Throws<ArgumentException>(() => ThermostatMode.FromString("warm"));
        }

        [Fact]
        public void DatabaseRecordBytesRoundTrip()
        {
            byte[] bytes = { 0x00, 0xE2, 0x01, 0x1A, 0x2B, 0x3C, 0xFF, 0x1C, 0x01 };
            // Offset 1 skips the leading 0x00; the eight bytes after it are control E2, group 01,
            // address 1A.2B.3C and data FF 1C 01.
            GallalixDatabaseRecord record = GallalixDatabaseRecord.FromBytes(bytes, 1);
            Assert.True(record.RecordControl.InUse && record.RecordControl.Controller);
            Assert.Equal(1, record.GroupInt);
            Assert.Equal("1A.2B.3C", record.DeviceID.ToString());
            Assert.Equal(bytes.Skip(1), record.GetBytes());

            GallalixDatabaseRecord deleted = record.ClonseAsDeleted();
            // 0x62 is 0xE2 with bit 0x80 cleared, and that bit is what InUse reports; the source
            // record keeps E2.
            Assert.Equal(0x62, deleted.RecordControl.ControlByte);
            Assert.False(deleted.RecordControl.InUse);
            Assert.True(deleted != record);
            Assert.True(record.Clone() == record);
            Assert.False(new GallalixDatabaseRecordControl(0x3D).IsValid);
            // Offset 2 leaves seven bytes, one too few for a record.
            Assert.Throws<ArgumentException>(() => GallalixDatabaseRecord.FromBytes(bytes, 2));
        }

        [Fact]
        public void DatabaseRecordSavesToSettingsAndBack()
        {
            var doc = new XmlDocument();
            // The node wraps a new root element of an empty document, so every value read back
            // must have come from the Save above.
            var node = new XmlSettingNode(new object(), (XmlElement)doc.AppendChild(doc.CreateElement("record")));
            var record = new GallalixDatabaseRecord(new GallalixDatabaseRecordControl(true), 3, "1A.2B.3C", 0xFF, 0x1F, 0x00, "then");
            record.Save(node);

            GallalixDatabaseRecord loaded = GallalixDatabaseRecord.FromSettings(node);
            Assert.Equal(record.GetBytes(), loaded.GetBytes());
            // LastModified is kept as text and is restored unchanged along with the record bytes.
            Assert.Equal("then", loaded.LastModified);
        }
    }
}
