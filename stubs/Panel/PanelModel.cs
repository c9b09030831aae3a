// Stand-in for the intrusion panel device: its areas, zones, event log and clock, kept in memory.
// Not the real device; it holds just enough state to answer the driver and raise events.
//
// A 24-zone, 4-area panel: 4 areas and 4 zones are configured, the other zones are "not used"
// (zone type 0). State changes return the event messages they cause (payload of a 'M' packet:
// message type, then its bytes); the caller sends them. Every change is also written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace PanelStandIn
{
    internal sealed class PanelArea
    {
        public int Number;
        public string Name;
        public short ExitDelay, EntryDelay1, EntryDelay2, SecondEntry;
        public bool Armed;
        public AreaArmType ArmType;
        public bool Alarm;

        public SynevioAreaMonitorState State
        {
            get
            {
                if (Alarm) return SynevioAreaMonitorState.InAlarm;
                if (!Armed) return SynevioAreaMonitorState.Disarmed;
                return ArmType == AreaArmType.FullArm ? SynevioAreaMonitorState.Armed : SynevioAreaMonitorState.PartArmed;
            }
        }
    }

    internal sealed class PanelZone
    {
        public int Number;
        public string Name;
        public byte ZoneType;
        public int[] Areas;
        public SynevioZoneHardwareState State;

        // 24-hour, panic, fire, medical and gas zones alarm whether or not their areas are armed.
        public bool AlwaysArmed
        {
            get { return ZoneType >= 5 && ZoneType <= 11; }
        }

        public bool Bypassed
        {
            get { return (State & (SynevioZoneHardwareState.ManualBypassed | SynevioZoneHardwareState.AutoBypassed)) != 0; }
        }
    }

    internal sealed class LogEntry
    {
        public PanelLogEventType EventType;
        public byte Group;
        public byte Parameter;
        public byte Areas;
        public DateTime Time;
        public string Text;
    }

    internal sealed class PanelModel
    {
        public const PanelType Type = PanelType.Pe24;
        public const string Identification = "Elite 24 Stand-in V1.0";

        private const byte GroupNone = 0x00, GroupZone = 0x01, GroupKeypad = 0x03, GroupArea = 0x06, GroupPanel = 0x07, GroupRemote = 0x09;

        public readonly List<PanelArea> Areas = new List<PanelArea>();
        public readonly List<PanelZone> Zones = new List<PanelZone>();
        private readonly LogEntry[] _log = new LogEntry[SynevioDictionaries.LogMemorySize[Type]];
        private TimeSpan _clockOffset = TimeSpan.Zero;

        /// <summary>Next log index to be written (the log pointer the panel reports).</summary>
        public int LogPointer { get; private set; }

        /// <summary>The event-message mask set by SetEventMessages: bit (1 &lt;&lt; message type).</summary>
        public byte EventMask { get; set; }

        public PanelModel()
        {
            EventMask = 0x3F;
            Areas.Add(new PanelArea { Number = 1, Name = "Office", ExitDelay = 30, EntryDelay1 = 20, EntryDelay2 = 40, SecondEntry = 10 });
            Areas.Add(new PanelArea { Number = 2, Name = "Warehouse", ExitDelay = 45, EntryDelay1 = 30, EntryDelay2 = 60, SecondEntry = 15 });
            Areas.Add(new PanelArea { Number = 3, Name = "Area 3", ExitDelay = 30, EntryDelay1 = 30, EntryDelay2 = 30, SecondEntry = 0 });
            Areas.Add(new PanelArea { Number = 4, Name = "Area 4", ExitDelay = 30, EntryDelay1 = 30, EntryDelay2 = 30, SecondEntry = 0 });
            Zones.Add(new PanelZone { Number = 1, Name = "Front Door", ZoneType = 1, Areas = new[] { 1 } });
            Zones.Add(new PanelZone { Number = 2, Name = "Office PIR", ZoneType = 3, Areas = new[] { 1 } });
            Zones.Add(new PanelZone { Number = 3, Name = "Loading Bay Door", ZoneType = 1, Areas = new[] { 2 } });
            Zones.Add(new PanelZone { Number = 4, Name = "Fire Detector", ZoneType = 9, Areas = new[] { 1, 2 } });
            AddLog(PanelLogEventType.PowerUp, GroupPanel, 0, 0, "Power Up");
        }

        public DateTime Now
        {
            get { return DateTime.Now + _clockOffset; }
        }

        public void SetClock(DateTime panelTime)
        {
            _clockOffset = panelTime - DateTime.Now;
            AddLog(PanelLogEventType.DateTimeChanged, GroupRemote, 0, 0, "Date/Time Set");
        }

        public PanelArea Area(int number)
        {
            return Areas.FirstOrDefault(a => a.Number == number);
        }

        public PanelZone Zone(int number)
        {
            return Zones.FirstOrDefault(z => z.Number == number);
        }

        /// <summary>The area bitmap (as the driver reads it) of the areas that match.</summary>
        public byte[] AreaMap(Func<PanelArea, bool> match)
        {
            var map = new byte[SynevioDictionaries.AreaByteSize[Type]];
            foreach (var area in Areas.Where(match))
            {
                var bits = TcBitmap.GetAreaMapFromInt(area.Number, Type);
                for (var i = 0; i < map.Length; i++) map[i] |= bits[i];
            }
            return map;
        }

        /// <summary>The areas named in an area bitmap of a command.</summary>
        public List<PanelArea> AreasInMap(byte[] map, int start)
        {
            var list = new List<PanelArea>();
            for (var i = 0; i < SynevioDictionaries.AreaByteSize[Type] * 8 && start + i / 8 < map.Length; i++)
            {
                if (TcBitmap.IsBitSet(map[start + i / 8], i % 8) && Area(i + 1) != null)
                    list.Add(Area(i + 1));
            }
            return list;
        }

        #region Commands and events (each returns the event messages to send)

        /// <summary>Arms the areas; fails (false) when a zone of them is active and not bypassed.</summary>
        public bool Arm(List<PanelArea> areas, AreaArmType armType, List<byte[]> messages)
        {
            var open = Zones.FirstOrDefault(z => !z.Bypassed && (z.State & SynevioZoneHardwareState.Active) != 0 &&
                                                 z.Areas.Any(n => areas.Any(a => a.Number == n)));
            if (open != null)
            {
                AddLog(PanelLogEventType.ArmFailed, GroupZone, (byte)open.Number, MapByte(areas), "Arm Fail Z" + open.Number);
                return false;
            }
            foreach (var area in areas)
            {
                area.Armed = true;
                area.ArmType = armType;
                AddLog(armType == AreaArmType.FullArm ? PanelLogEventType.AreaArmed : PanelLogEventType.AreaPartArmed, GroupArea,
                    (byte)area.Number, MapByte(area), (armType == AreaArmType.FullArm ? "Armed A" : "Part Armed A") + area.Number);
                messages.Add(AreaMessage(area));
            }
            return true;
        }

        public void Disarm(List<PanelArea> areas, List<byte[]> messages)
        {
            foreach (var area in areas)
            {
                area.Armed = false;
                AddLog(PanelLogEventType.AreaDisarmed, GroupArea, (byte)area.Number, MapByte(area), "Disarmed A" + area.Number);
                messages.Add(AreaMessage(area));
            }
        }

        /// <summary>Clears the latched alarms of the areas and of their zones.</summary>
        public void Reset(List<PanelArea> areas, List<byte[]> messages)
        {
            foreach (var zone in Zones.Where(z => (z.State & SynevioZoneHardwareState.Alarmed) != 0 && z.Areas.Any(n => areas.Any(a => a.Number == n))))
            {
                zone.State &= ~SynevioZoneHardwareState.Alarmed;
                messages.Add(ZoneMessage(zone));
            }
            foreach (var area in areas)
            {
                area.Alarm = false;
                AddLog(PanelLogEventType.AreaReset, GroupArea, (byte)area.Number, MapByte(area), "Reset A" + area.Number);
                messages.Add(AreaMessage(area));
            }
        }

        public void RaiseAreaAlarm(PanelArea area, List<byte[]> messages)
        {
            area.Alarm = true;
            AddLog(PanelLogEventType.AlarmActive, GroupArea, (byte)area.Number, MapByte(area), "Alarm A" + area.Number);
            messages.Add(AreaMessage(area));
        }

        public void Omit(PanelZone zone, bool omit, List<byte[]> messages)
        {
            var before = zone.State;
            if (omit) zone.State |= SynevioZoneHardwareState.ManualBypassed;
            else zone.State &= ~SynevioZoneHardwareState.ManualBypassed;
            if (before == zone.State) return;
            AddLog(omit ? PanelLogEventType.ZoneOmitted : PanelLogEventType.ZoneUnomitted, GroupZone, (byte)zone.Number,
                MapByte(zone), (omit ? "Omitted Z" : "Unomitted Z") + zone.Number);
            messages.Add(ZoneMessage(zone));
        }

        /// <summary>Sets a zone active, secure or tampered; an active zone alarms its armed areas.</summary>
        public void SetZone(PanelZone zone, string how, List<byte[]> messages)
        {
            var before = zone.State;
            var areaMessages = new List<byte[]>();
            switch (how)
            {
                case "active":
                    zone.State |= SynevioZoneHardwareState.Active;
                    var armed = Areas.Where(a => zone.Areas.Contains(a.Number) && (a.Armed || zone.AlwaysArmed)).ToList();
                    if (!zone.Bypassed && armed.Count > 0)
                    {
                        zone.State |= SynevioZoneHardwareState.Alarmed;
                        AddLog(PanelLogEventType.AlarmActive, GroupZone, (byte)zone.Number, MapByte(zone), "Alarm Z" + zone.Number);
                        foreach (var area in armed.Where(a => !a.Alarm))
                        {
                            area.Alarm = true;
                            areaMessages.Add(AreaMessage(area));
                        }
                    }
                    break;
                case "secure":
                    zone.State &= ~(SynevioZoneHardwareState.Active | SynevioZoneHardwareState.Tampered);
                    if ((before & SynevioZoneHardwareState.Tampered) != 0)
                        AddLog(PanelLogEventType.TamperRestore, GroupZone, (byte)zone.Number, MapByte(zone), "Tamper Rst Z" + zone.Number);
                    break;
                case "tamper":
                    zone.State |= SynevioZoneHardwareState.Tampered;
                    AddLog(PanelLogEventType.TamperActive, GroupZone, (byte)zone.Number, MapByte(zone), "Tamper Z" + zone.Number);
                    break;
                default:
                    throw new ArgumentException("zone state must be active, secure or tamper");
            }
            if (before != zone.State) messages.Add(ZoneMessage(zone));
            messages.AddRange(areaMessages);
        }

        /// <summary>Adds a log entry from the console and returns its log event message.</summary>
        public byte[] LogFromConsole(string what)
        {
            LogEntry entry;
            switch (what)
            {
                case "engineer-in":
                    entry = AddLog(PanelLogEventType.EngineerEntered, GroupKeypad, 1, 0, "Engineer In");
                    break;
                case "engineer-out":
                    entry = AddLog(PanelLogEventType.EngineerExited, GroupKeypad, 1, 0, "Engineer Out");
                    break;
                default:
                    entry = AddLog(0, GroupNone, 0, 0, what);
                    break;
            }
            return Concat(new[] { (byte)Message.LogEvent }, RawEntry(entry));
        }

        #endregion

        #region Log

        private LogEntry AddLog(PanelLogEventType type, byte group, byte parameter, byte areas, string text)
        {
            var entry = new LogEntry { EventType = type, Group = group, Parameter = parameter, Areas = areas, Time = Now, Text = text };
            _log[LogPointer] = entry;
            LogPointer = (LogPointer + 1) % _log.Length;
            return entry;
        }

        /// <summary>The text form of a log entry: "HH:mm.ss dd/MM", two spaces, the event text.</summary>
        public string TextEntry(int index)
        {
            var entry = _log[((index % _log.Length) + _log.Length) % _log.Length];
            if (entry == null) return new string(' ', 32);
            return entry.Time.ToString("HH:mm.ss dd/MM", CultureInfo.InvariantCulture) + "  " + entry.Text.PadRight(16);
        }

        /// <summary>
        /// The raw form (8 bytes): event type, group, parameter, area byte, then the time packed as
        /// the driver's TcLogManager.GetDateTime unpacks it. An unwritten index gives zeros.
        /// </summary>
        public byte[] RawEntry(int index)
        {
            var entry = _log[((index % _log.Length) + _log.Length) % _log.Length];
            return entry == null ? new byte[SynevioDictionaries.LogEventByteSize[Type]] : RawEntry(entry);
        }

        private static byte[] RawEntry(LogEntry e)
        {
            var t = e.Time;
            return new[]
            {
                (byte)e.EventType, e.Group, e.Parameter, e.Areas,
                (byte)(((t.Minute & 0x03) << 6) | t.Second),
                (byte)((t.Month << 4) | (t.Minute >> 2)),
                (byte)(((t.Day & 0x07) << 5) | t.Hour),
                (byte)(((t.Year - 2000) << 2) | (t.Day >> 3))
            };
        }

        #endregion

        #region Message payloads

        public byte[] AreaMessage(PanelArea area)
        {
            return new[] { (byte)Message.AreaEvent, (byte)area.Number, (byte)area.State };
        }

        public byte[] ZoneMessage(PanelZone zone)
        {
            return new[] { (byte)Message.ZoneEvent, (byte)zone.Number, (byte)zone.State };
        }

        #endregion

        private byte MapByte(PanelArea area)
        {
            return AreaMap(a => a == area)[0];
        }

        private byte MapByte(IEnumerable<PanelArea> areas)
        {
            return AreaMap(areas.Contains)[0];
        }

        private byte MapByte(PanelZone zone)
        {
            return AreaMap(a => zone.Areas.Contains(a.Number))[0];
        }

        /// <summary>Text in the panel's LCD character set, cut or space-padded to length.</summary>
        public static byte[] Lcd(string text, int length)
        {
            var bytes = new byte[length];
            for (var i = 0; i < length; i++)
            {
                var c = i < text.Length ? text[i] : ' ';
                bytes[i] = (c >= 0x20 && c < 0x7F) || (c >= 0xA0 && c <= 0xFF) ? (byte)c : (byte)'?';
            }
            return bytes;
        }

        public static byte[] Concat(params byte[][] parts)
        {
            var all = new List<byte>();
            foreach (var part in parts) all.AddRange(part);
            return all.ToArray();
        }

        public string Describe()
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Format("panel {0}, clock {1:yyyy-MM-dd HH:mm:ss}, log pointer {2}, event mask 0x{3:X2}",
                Identification, Now, LogPointer, EventMask));
            foreach (var a in Areas)
                sb.AppendLine(string.Format("area {0} '{1}': {2} (exit {3}s, entry {4}/{5}s, second entry {6}s)",
                    a.Number, a.Name, a.State, a.ExitDelay, a.EntryDelay1, a.EntryDelay2, a.SecondEntry));
            foreach (var z in Zones)
                sb.AppendLine(string.Format("zone {0} '{1}': type {2} ({3}), areas {4}, state {5}",
                    z.Number, z.Name, z.ZoneType, SynevioDictionaries.ZoneTypeDictionary[z.ZoneType], string.Join(",", z.Areas), z.State));
            return sb.ToString().TrimEnd();
        }
    }
}
