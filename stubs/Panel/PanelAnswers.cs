// Stand-in for the intrusion panel device: the answer to each packet the driver sends.
// Not the real device; the answers carry the bytes the driver's packet processors read.
//
// Answers are 'R' packets with the request's sequence number and the command at [4]:
//   data commands  -> command, then the data;
//   action commands and control packets -> command, ACK (0x06); refused -> command, NAK (0x15);
//   logon          -> good PIN: Logon, ACK. Wrong PIN: a NAK packet (type byte 0x15, payload
//                     Logon), so byte 1 of the reply is not the 'R' the Test Connection looks for.
//   any other command before a good logon -> Logon, NAK: the driver reads a Logon answer to
//                     another command as "logon needed", logs on and sends the command again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace PanelStandIn
{
    internal sealed class PanelReply
    {
        public PacketType Type = PacketType.Response;
        public byte[] PayLoad;
        public string Note;
        public readonly List<byte[]> Messages = new List<byte[]>();
    }

    internal sealed class PanelAnswers
    {
        public const byte Ack = 0x06;
        public const byte Nak = 0x15;

        private readonly PanelModel _model;
        private readonly string _pin;

        public PanelAnswers(PanelModel model, string pin)
        {
            _model = model;
            _pin = pin;
        }

        /// <summary>The reply to a plain packet ('t', type, length, sequence, payload, CRC), or null.</summary>
        public PanelReply Answer(byte[] packet, ref bool loggedOn)
        {
            var type = (PacketType)packet[1];
            var payLoad = packet.Skip(4).Take(packet.Length - 5).ToArray();
            if (payLoad.Length == 0 || (type != PacketType.Command && type != PacketType.Control))
                return null;

            var reply = new PanelReply();
            if (type == PacketType.Command && (Command)payLoad[0] == Command.Logon)
            {
                loggedOn = Encoding.ASCII.GetString(payLoad, 1, payLoad.Length - 1) == _pin;
                if (loggedOn)
                {
                    reply.PayLoad = new[] { (byte)Command.Logon, Ack };
                    reply.Note = "PIN accepted";
                }
                else
                {
                    reply.Type = (PacketType)Nak;
                    reply.PayLoad = new[] { (byte)Command.Logon };
                    reply.Note = "wrong PIN";
                }
                return reply;
            }
            if (!loggedOn)
            {
                reply.PayLoad = new[] { (byte)Command.Logon, Nak };
                reply.Note = "not logged on";
                return reply;
            }

            lock (_model)
            {
                if (type == PacketType.Control)
                {
                    reply.PayLoad = new[] { payLoad[0], Ack };
                    reply.Note = ((ControlCommand)payLoad[0]).ToString();
                    return reply;
                }
                try
                {
                    reply.PayLoad = PanelModel.Concat(new[] { payLoad[0] }, CommandAnswer((Command)payLoad[0], payLoad, reply));
                }
                catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException)
                {
                    reply.PayLoad = new[] { payLoad[0], Nak };
                    reply.Note = "bad request: " + e.Message;
                }
                return reply;
            }
        }

        private byte[] CommandAnswer(Command command, byte[] p, PanelReply reply)
        {
            var m = _model;
            var areaBytes = SynevioDictionaries.AreaByteSize[PanelModel.Type];
            switch (command)
            {
                case Command.GetPanelIdentification:
                    return PanelModel.Lcd(PanelModel.Identification, 32);

                // The protocol version is fixed at 1.0, whatever the driver sent.
                case Command.GetProtocolVersion:
                    return new byte[] { 1, 0 };

                case Command.GetSystemPower:
                    // Reference, system and battery voltage steps (0.07 V from 13.7 V), system and
                    // battery current in 9 mA steps: 13.7 V, 13.56 V, 180 mA, 45 mA.
                    return new byte[] { 0x80, 0x80, 0x7E, 20, 5 };

                case Command.GetLogPointer:
                    return TcBitmap.GetWordFromInt(m.LogPointer);

                case Command.GetTextLogEvent:
                    return PanelModel.Lcd(m.TextEntry(Word(p, 1)), 32);

                case Command.GetRawLogEvent:
                {
                    var start = Word(p, 1);
                    return PanelModel.Concat(Enumerable.Range(start, p[3]).Select(m.RawEntry).ToArray());
                }

                case Command.SetEventMessages:
                    m.EventMask = p[1];
                    reply.Note = string.Format("event mask 0x{0:X2}", p[1]);
                    return new[] { Ack };

                case Command.GetDateTime:
                {
                    var now = m.Now;
                    return new[] { (byte)now.Day, (byte)now.Month, (byte)(now.Year - 2000), (byte)now.Hour, (byte)now.Minute, (byte)now.Second };
                }

                case Command.SetDateTime:
                    m.SetClock(new DateTime(2000 + p[3], p[2], p[1], p[4], p[5], p[6]));
                    reply.Note = "clock set to " + m.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    return new[] { Ack };

                case Command.GetAreaDetails:
                {
                    var area = m.Area(p[1]);
                    if (area == null) return new[] { Nak };
                    return PanelModel.Concat(new[] { (byte)area.Number }, PanelModel.Lcd(area.Name, 16),
                        BitConverter.GetBytes(area.ExitDelay), BitConverter.GetBytes(area.EntryDelay1),
                        BitConverter.GetBytes(area.EntryDelay2), BitConverter.GetBytes(area.SecondEntry));
                }

                case Command.GetAreaFlags:
                    // One area bitmap per flag, from flag p[1] for p[2] flags.
                    return PanelModel.Concat(Enumerable.Range(p[1], p[2]).Select(f => m.AreaMap(a => HasFlag(a, (AreaFlags)f))).ToArray());

                case Command.GetAreaText:
                    return PanelModel.Concat(Enumerable.Range(p[1], p[2])
                        .Select(n => PanelModel.Lcd(m.Area(n) == null ? "" : m.Area(n).Name, 16)).ToArray());

                case Command.GetZoneState:
                {
                    var start = ZoneNumber(p, p.Length - 2);
                    return Enumerable.Range(start, p[p.Length - 1]).Select(n => m.Zone(n) == null ? (byte)0 : (byte)m.Zone(n).State).ToArray();
                }

                case Command.GetZoneDetails:
                {
                    var zone = m.Zone(ZoneNumber(p, p.Length - 1));
                    if (zone == null) return new byte[1 + areaBytes + 32];
                    return PanelModel.Concat(new[] { zone.ZoneType }, m.AreaMap(a => zone.Areas.Contains(a.Number)), PanelModel.Lcd(zone.Name, 32));
                }

                case Command.GetZoneText:
                    return PanelModel.Concat(Enumerable.Range(ZoneNumber(p, p.Length - 2), p[p.Length - 1])
                        .Select(n => PanelModel.Lcd(m.Zone(n) == null ? "" : m.Zone(n).Name, 32)).ToArray());

                case Command.ArmAreas:
                {
                    var areas = m.AreasInMap(p, 2);
                    var armed = areas.Count > 0 && m.Arm(areas, (AreaArmType)p[1], reply.Messages);
                    reply.Note = armed ? (AreaArmType)p[1] + " area(s) " + Numbers(areas) : "arm refused (active zone or no area)";
                    return new[] { armed ? Ack : Nak };
                }

                case Command.DisarmAreas:
                case Command.ResetAreas:
                {
                    var areas = m.AreasInMap(p, 1);
                    if (areas.Count == 0) return new[] { Nak };
                    if (command == Command.DisarmAreas) m.Disarm(areas, reply.Messages);
                    else m.Reset(areas, reply.Messages);
                    reply.Note = "area(s) " + Numbers(areas);
                    return new[] { Ack };
                }

                case Command.OmitZone:
                case Command.UnOmitZone:
                {
                    var zone = m.Zone(ZoneNumber(p, p.Length - 1));
                    if (zone == null) return new[] { Nak };
                    m.Omit(zone, command == Command.OmitZone, reply.Messages);
                    reply.Note = "zone " + zone.Number + " " + zone.State;
                    return new[] { Ack };
                }

                // The key is only written to the note; nothing in the model changes, so a key
                // press never arms, disarms or omits anything.
                case Command.SendKeyPress:
                    reply.Note = "key " + (SynevioKeypadKey)p[1];
                    return new[] { Ack };

                // System flags are four zero bytes whatever the model holds, so no system
                // condition is ever reported.
                case Command.GetSystemFlags:
                    return new byte[4];

                case Command.GetLcdDisplay:
                    return PanelModel.Concat(PanelModel.Lcd("Stand-in " + m.Now.ToString("HH:mm"), 16), PanelModel.Lcd(m.Now.ToString("dd/MM/yyyy"), 16));

                // PC/X10 outputs and output states read as all zero bytes.
                case Command.GetPcX10Outputs:
                    return new byte[2];

                case Command.GetOutputState:
                    return new byte[1];

                // Both set commands are acknowledged with their payload ignored, so the get
                // commands above still read zero afterwards.
                case Command.SetPcX10Outputs:
                case Command.SetOutputState:
                    return new[] { Ack };

                default:
                    reply.Note = "not supported";
                    return new[] { Nak };
            }
        }

        private static bool HasFlag(PanelArea area, AreaFlags flag)
        {
            switch (flag)
            {
                case AreaFlags.Alarm: return area.Alarm;
                case AreaFlags.Armed: return area.Armed;
                case AreaFlags.FullArmed: return area.Armed && area.ArmType == AreaArmType.FullArm;
                case AreaFlags.PartArmed: return area.Armed && area.ArmType != AreaArmType.FullArm;
                // Reset-required is read from the same Alarm flag, so it is set and cleared
                // exactly with the alarm; any flag not listed here reads as clear.
                case AreaFlags.ResetRequired: return area.Alarm;
                default: return false;
            }
        }

        /// <summary>A word (low byte first) at index.</summary>
        private static int Word(byte[] p, int index)
        {
            return TcBitmap.GetIntFromByteArray(new[] { p[index], p[index + 1] });
        }

        /// <summary>A zone number of length bytes (one, or a word for high zones) at index 1.</summary>
        private static int ZoneNumber(byte[] p, int length)
        {
            return length == 1 ? p[1] : Word(p, 1);
        }

        private static string Numbers(IEnumerable<PanelArea> areas)
        {
            return string.Join(",", areas.Select(a => a.Number));
        }
    }
}
