// Rules of the objects library: packet framing and CRC, bit and word conversions, LCD text,
// log packet ranges and date bits, the log parsers and the system power values.
using System;
using System.Linq;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Server;
using Xunit;

public class ObjectsRulesTests
{
    /// <summary>
    /// Dash-separated uppercase hex, for example "74-43-0A".
    /// </summary>
    private static string Hex(byte[] bytes) => BitConverter.ToString(bytes);

    /// <summary>
    /// Builds the bytes of a packet as the panel would send it, from its type, sequence number and
    /// payload.
    /// </summary>
    private static byte[] Frame(PacketType type, byte sequence, params byte[] payLoad) =>
        new TcPacket(type) { TcpSequenceNumber = sequence, PayLoad = payLoad }.GetPacketBytes();

    [Fact]
    public void PanelPacketsReachTheirProcessorsAndSetZoneAndEngineerStates()
    {
        // A Pe24 panel with a stored zone 3 lets the processors find the zone by number and panel
        // ID.
        var store = ClientServerConnection.Instance;
        var panel = (SynevioPanel)store.CreateObject(typeof(SynevioPanel));
        panel.Name = "Rules " + Guid.NewGuid();
        panel.PanelType = PanelType.Pe24;
        store.PersistObject(panel);
        var zone = (SynevioZone)store.CreateObject(typeof(SynevioZone));
        zone.PanelID = panel.ObjectID;
        zone.ZoneNumber = 3;
        zone.Name = panel.Name + " zone 3";
        store.PersistObject(zone);
        // The controller needs a log parser for the panel type before log events can be handled,
        // and the handler hands each received packet on to it.
        var controller = new TcController(panel) { LogParser = LogParserFactory.GetLogParser(PanelType.Pe24) };
        var handler = new TcPacketHandler(controller);
        // Each call reads the zone from the store again, so the assertions see what the processors
        // saved and not the local zone object.
        Func<SynevioZone> stored = () => SynevioPePersistence.FindZoneByZoneNumberAndPanelId(3, panel.ObjectID);

        // An unsolicited zone event for zone 3. The byte after the zone number is its state byte,
        // and this value is expected to give Alarm and Active.
        handler.ReceivePacket(Frame(PacketType.Unsolicited, 0, (byte)Message.ZoneEvent, 3, 0x11));
        Assert.Equal(SynevioZoneAlarmState.Alarm, stored().AlarmState);
        Assert.Equal(SynevioZoneActiveState.Active, stored().ActiveState);

        // The response is sent with the sequence number that AddQueuePacket returned, which ties
        // it to the queued GetZoneState request.
        var sequence = controller.AddQueuePacket(TcSync.GetZoneState(1, 4, PanelType.Pe24));
        handler.ReceivePacket(Frame(PacketType.Response, sequence, (byte)Command.GetZoneState, 0, 0, 0x02, 0));
        Assert.Equal(SynevioZoneAlarmState.Normal, stored().AlarmState);
        Assert.Equal(SynevioZoneActiveState.Tampered, stored().ActiveState);

        // An unsolicited log event of type EngineerEntered, followed by three more bytes and the
        // four time bytes built by LogTime.
        handler.ReceivePacket(Frame(PacketType.Unsolicited, 0, new byte[] { (byte)Message.LogEvent, (byte)PanelLogEventType.EngineerEntered, 3, 1, 0 }
            .Concat(LogTime(2024, 5, 17, 13, 45, 30)).ToArray()));
        // The panel is read back from the store, because the handler saves the engineer mode
        // there.
        Assert.Equal(SynevioPanelEngineerMode.Active, ((SynevioPanel)store.FindObject(typeof(SynevioPanel), panel.ObjectID)).EngineerMode);
    }

    [Fact]
    public void LogonPacketIsFramedWithLengthSequenceAndCrc8()
    {
        var packet = TcSync.Logon("1234");
        packet.TcpSequenceNumber = 7;
        // Ten bytes: two header bytes, the total length 0x0A, the sequence number 7, the payload
        // (a 01 byte and then the ASCII digits of "1234"), and the CRC-8 last.
        Assert.Equal("74-43-0A-07-01-31-32-33-34-B4", Hex(packet.GetPacketBytes()));

        var bytes = packet.GetPacketBytes();
        bytes[bytes.Length - 1] = 0x4B; // a wrong CRC is read back as it came
        var received = new TcPacket(PacketType.Command) { Bytes = bytes };
        // ParsePayLoad strips the header, the length, the sequence number and the CRC. ParseCrc
        // returns the last byte as it stands, with no check.
        Assert.Equal(("01-31-32-33-34", (byte)0x4B), (Hex(received.ParsePayLoad()), received.ParseCrc()));
    }

    [Theory]
    [InlineData("123456789", 0xF4)]
    [InlineData("\u0001", 0x07)]
    public void Crc8IsThePlainPolynomial07Crc(string text, int expected)
    {
        // Trace for the single byte 0x01 with a zero start: seven shifts move the bit to 0x80, and
        // the eighth shift drops it and XORs in 0x07. So the result is the polynomial itself, with
        // no reflection and no final XOR.
        Assert.Equal((byte)expected, CheckSum.CalcCrc8(Encoding.ASCII.GetBytes(text)));
    }

    [Theory]
    [InlineData(0x1234, "34-12")]
    [InlineData(65535, "FF-FF")]
    [InlineData(0, "00-00")]
    public void WordsGoLowByteFirstAndReadBack(int value, string hex)
    {
        // Words are two bytes with the low byte first: 0x1234 gives 34-12. The reverse conversion
        // returns the same int.
        var word = TcBitmap.GetWordFromInt(value);
        Assert.Equal(hex, Hex(word));
        Assert.Equal(value, TcBitmap.GetIntFromByteArray(word));
    }

    [Theory]
    [InlineData(12, "0C")]
    [InlineData(300, "2C-01")]
    public void ZoneNumbersTakeAByteUntilTheyNeedAWord(int zone, string hex)
    {
        // 12 fits in one byte, 0C. 300 is 0x012C and goes out as the word 2C-01, low byte first.
        Assert.Equal(hex, Hex(TcBitmap.GetZoneNumberFromInt(zone)));
    }

    [Theory]
    [InlineData(PanelType.Pe48, 8, "80")]
    [InlineData(PanelType.Pe168, 9, "00-01")]
    [InlineData(PanelType.Pe640, 64, "00-00-00-00-00-00-00-80")]
    public void AreaMapsHaveThePanelsWidthAndOneBitPerArea(PanelType type, int area, string hex)
    {
        // Area n sets bit (n-1) mod 8 of byte (n-1)/8, in a map as wide as the panel type. For
        // example, area 9 on a two-byte Pe168 map is bit 0 of the second byte, giving 00-01.
        var map = TcBitmap.GetAreaMapFromInt(area, type);
        Assert.Equal(hex, Hex(map));
        Assert.Equal(area.ToString(), TcBitmap.GetAreaMapReadable(map));
        // An all-0xFF map of the same width, passed through InvertBytes, reads as "-", the text
        // for a map with no area set.
        Assert.Equal("-", TcBitmap.GetAreaMapReadable(TcBitmap.InvertBytes(Enumerable.Repeat((byte)0xFF, map.Length).ToArray())));
    }

    [Theory]
    [InlineData(PanelType.Pe12, 3)]
    [InlineData(PanelType.Pe168, 0)]
    public void AreasAPanelDoesNotHaveAreRefused(PanelType type, int area)
    {
        // Both rows expect ArgumentOutOfRangeException: area 3 on a Pe12, and area 0, which lies
        // below the first area number, on a Pe168.
        Assert.Throws<ArgumentOutOfRangeException>(() => TcBitmap.GetAreaMapFromInt(area, type));
    }

    [Theory]
    [InlineData("xx  Elite 48  ", 2, 32, "Elite 48")]
    [InlineData("xxZone\0junk", 2, 16, "Zone")]
    [InlineData("xxA\u0007B", 2, 3, "A B")]
    [InlineData("xx", 5, 4, "")]
    public void LcdTextIsTrimmedStopsAtNulAndBlanksControlBytes(string raw, int start, int length, string expected)
    {
        // Code page 28591 maps every char below 256 to one byte, so control bytes and NUL reach
        // the method unchanged. Row 4 starts past the end of the data and gets an empty string.
        Assert.Equal(expected, LcdKeymapProvider.GetLcdText(Encoding.GetEncoding(28591).GetBytes(raw), start, length));
    }

    [Theory]
    [InlineData(10, 13, 100, 1, LogPacketType.Text, "10 11 12")]
    [InlineData(98, 2, 100, 1, LogPacketType.Text, "98 99 0 1")]
    [InlineData(0, 12, 100, 5, LogPacketType.Raw, "0x5 5x5 10x2")]
    [InlineData(97, 1, 100, 5, LogPacketType.Raw, "97x3 0x1")]
    [InlineData(40, 40, 100, 5, LogPacketType.Raw, "")]
    public void LogPacketsCoverTheRangeAndWrapAtTheLogSize(int index, int target, int size, int step, LogPacketType type, string expected)
    {
        // Index and target are log positions in a log of the given size, and the target itself is
        // never requested. Raw packets cover up to step entries each, so 0 to 12 in steps of 5
        // gives counts 5, 5 and 2.
        var packets = TcLogManager.GetLogPackets(index, target, size, (byte)step, type);
        var actual = packets.Select(p =>
        {
            // Payload bytes 1 and 2 hold the start position as a low-first word, and for raw
            // packets byte 3 holds the entry count. Wrapping at 100 makes 98 to 2 into 98, 99, 0,
            // 1.
            var start = TcBitmap.GetIntFromByteArray(new[] { p.PayLoad[1], p.PayLoad[2] });
            return type == LogPacketType.Raw ? start + "x" + p.PayLoad[3] : start.ToString();
        });
        Assert.Equal(expected, string.Join(" ", actual));
        // Text and raw requests use different commands, and every packet in a list must use the
        // one for its type.
        Assert.All(packets, p => Assert.Equal(type == LogPacketType.Raw ? Command.GetRawLogEvent : Command.GetTextLogEvent, p.Command));
    }

    // Time bits, most significant first: byte 0 = minute low 2 | second 6; byte 1 = month 4 |
    // minute high 4; byte 2 = day low 3 | hour 5; byte 3 = year 6 | day high 2.
    private static byte[] LogTime(int year, int month, int day, int hour, int minute, int second) => new[]
    {
        (byte)(((minute & 3) << 6) | second), (byte)((month << 4) | (minute >> 2)),
        (byte)(((day & 7) << 5) | hour), (byte)(((year - 2000) << 2) | (day >> 3))
    };

    /// <summary>
    /// Trace for 2024-05-17 13:45:30: LogTime gives 5E-5B-2D-62. Day 0 and month 13 both fit their
    /// bit fields but are not valid dates: day 0 comes back as 1899-01-02 with the time kept, and
    /// month 13 as 1899-01-02 23:59:59.
    /// </summary>
    [Theory]
    [InlineData(2024, 5, 17, 13, 45, 30, "2024-05-17 13:45:30")]
    [InlineData(2031, 12, 31, 23, 59, 59, "2031-12-31 23:59:59")]
    [InlineData(2024, 5, 0, 8, 1, 2, "1899-01-02 08:01:02")]
    [InlineData(2024, 13, 1, 8, 1, 2, "1899-01-02 23:59:59")]
    public void LogDatesAreReadFromTheirBits(int year, int month, int day, int hour, int minute, int second, string expected)
    {
        Assert.Equal(expected, TcLogManager.GetDateTime(LogTime(year, month, day, hour, minute, second)).ToString("yyyy-MM-dd HH:mm:ss"));
    }

    [Theory]
    [InlineData(PanelType.Pe48, "1F-07-21-05", 33, "1,3")]
    [InlineData(PanelType.Pe168, "01-01-A8-00-81", 168, "9,16")]
    [InlineData(PanelType.Pe640, "02-01-80-02-00-00-00-00-00-00-00-80", 640, "64")]
    public void LogParsersReadTheirPanelsEventLayout(PanelType type, string head, int parameter, string areas)
    {
        // The event's leading bytes followed by the four time bytes. Their total length must match
        // the size recorded for the panel type.
        var bytes = head.Split('-').Select(h => Convert.ToByte(h, 16)).Concat(LogTime(2024, 5, 17, 13, 45, 30)).ToArray();
        Assert.Equal(SynevioDictionaries.LogEventByteSize[type], bytes.Length);

        // Traces: on Pe48, 0x21 is parameter 33 and the map byte 0x05 sets areas 1 and 3. On
        // Pe168, 0xA8 is parameter 168 and the map 00-81 sets areas 9 and 16. On Pe640, the word
        // 80-02 is 640, and the top bit of the eighth map byte is area 64.
        var logEvent = new SynevioLogEvent(bytes, LogParserFactory.GetLogParser(type));

        Assert.Equal(bytes[0], logEvent.EventType);
        Assert.Equal(bytes[1], logEvent.GroupType);
        Assert.Equal(parameter, logEvent.ParameterId);
        Assert.Equal(new DateTime(2024, 5, 17, 13, 45, 30), logEvent.TimeStamp);
        // The readable text is the event type's name, the group name in brackets, the parameter
        // and the areas as a comma list.
        Assert.Equal(SynevioDictionaries.LogEventTypeDictionary[bytes[0]] + " [" + SynevioDictionaries.LogGroupTypeDictionary[bytes[1]]
            + "] params [" + parameter + "] areamap [" + areas + "]", LogFormatter.GetReadableMessageText(logEvent));
    }

    [Theory]
    [InlineData(-1, 0)]
    [InlineData(3, -1)]
    public void TextLogTimesTakeTheLatestYearNotAfterTomorrow(int daysFromNow, int expectedYearShift)
    {
        var when = DateTime.Now.AddDays(daysFromNow);
        // The text log carries whole seconds only, so the expected time is cut to the second.
        when = when.AddTicks(-(when.Ticks % TimeSpan.TicksPerSecond));
        // 29 February is moved back a day, because the year before may have no such day.
        if (when.Month == 2 && when.Day == 29) when = when.AddDays(-1);

        // A text log line gives time and day but no year. Yesterday keeps the current year, while
        // three days ahead lies past tomorrow and so is taken as last year.
        var parsed = LogFormatter.GetMessageDateTimeFromTextLog(when.ToString("HH:mm.ss dd/MM") + "  Starting Communications");

        Assert.Equal(when.AddYears(expectedYearShift), parsed);
    }

    [Theory]
    [InlineData("0A0C0B0203", 13.84f, 13.77f, 18f, 27f)]
    [InlineData("100A0CFF01", 13.28f, 13.42f, 2295f, 9f)]
    public void SystemPowerValuesComeFromTheHexBytes(string power, float sysV, float batV, float sysI, float batI)
    {
        // The voltages are compared to 3 decimal places, and the currents exactly. In both rows
        // the currents are 9 times the fourth and fifth bytes: 0x02 gives 18, 0x03 gives 27, 0xFF
        // gives 2295, and 0x01 gives 9.
        Assert.Equal(sysV, PeSystemPower.GetSystemVoltage(power), 3);
        Assert.Equal(batV, PeSystemPower.GetBatteryVoltage(power), 3);
        Assert.Equal(sysI, PeSystemPower.GetSystemCurrent(power));
        Assert.Equal(batI, PeSystemPower.GetBatteryChargingCurrent(power));
    }
}
