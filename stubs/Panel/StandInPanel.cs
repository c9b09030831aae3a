// Stand-in for the intrusion panel device: the panel's TCP side on 127.0.0.1 and its console commands.
// Not the real device; a small program the driver can talk to and a person can follow.
//
// Framing: 't', type, length (payload + 5), sequence, payload, CRC-8 over all previous bytes.
// With a key and IV every packet travels AES-framed as the driver's TcAesCryptography describes
// (the answer carries the AES sequence number of the frame it answers). Several packets may come
// in one read and are answered one by one. Event messages ('M') go to every logged-on connection
// whose event mask (SetEventMessages, bit 1 << message type) lets them through; those caused by a
// command follow its answer after a short pause, so the driver reads them separately.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace PanelStandIn
{
    public sealed class StandInPanel : IDisposable
    {
        private const int MessagePause = 150; // ms between an answer and the events it caused

        private readonly PanelModel _model = new PanelModel();
        private readonly PanelAnswers _answers;
        private readonly byte[] _key;
        private readonly byte[] _iv;
        private readonly TextWriter _out;
        private readonly List<Connection> _connections = new List<Connection>();
        private TcpListener _listener;
        private byte _messageSequence;

        /// <param name="port">Port on 127.0.0.1; 0 picks a free one (see Port).</param>
        /// <param name="pin">The PIN a logon must carry.</param>
        /// <param name="keyHex">AES key as hex, or null for plain packets.</param>
        /// <param name="ivHex">AES IV as hex (with a key).</param>
        /// <param name="output">Where the packet lines go (the console by default).</param>
        public StandInPanel(int port, string pin = "1234", string keyHex = null, string ivHex = null, TextWriter output = null)
        {
            Port = port;
            _answers = new PanelAnswers(_model, pin);
            if (!string.IsNullOrEmpty(keyHex))
            {
                _key = HexUtils.StringToByteArray(keyHex);
                _iv = HexUtils.StringToByteArray(ivHex);
            }
            _out = TextWriter.Synchronized(output ?? Console.Out);
        }

        public int Port { get; private set; }

        /// <summary>False after "silent": connections closed, new ones refused.</summary>
        public bool Answering { get; private set; }

        public void Start()
        {
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _listener = listener;
            Answering = true;
            new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "Panel accept" }.Start();
            Print("listening on 127.0.0.1:{0} ({1}, {2})", Port, PanelModel.Identification, _key == null ? "plain" : "AES");
        }

        public void Dispose()
        {
            Stop();
        }

        public void Stop()
        {
            Answering = false;
            _listener?.Stop();
            _listener = null;
            Connection[] open;
            lock (_connections)
            {
                open = _connections.ToArray();
            }
            foreach (var connection in open)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Runs one console command (see Help). Returns false for "quit".
        /// </summary>
        public bool Execute(string line)
        {
            var words = (line ?? string.Empty).Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            var messages = new List<byte[]>();
            try
            {
                int number;
                switch (words[0].ToLowerInvariant())
                {
                    case "zone":
                        if (words.Length < 3 || !int.TryParse(words[1], out number)) throw new ArgumentException("zone <n> active|secure|tamper");
                        lock (_model)
                        {
                            var zone = _model.Zone(number);
                            if (zone == null) throw new ArgumentException("no zone " + number);
                            _model.SetZone(zone, words[2].ToLowerInvariant(), messages);
                            Print("zone {0} is now {1}", number, zone.State);
                        }
                        break;
                    case "area":
                        if (words.Length < 3 || !int.TryParse(words[1], out number)) throw new ArgumentException("area <n> alarm|arm|disarm");
                        lock (_model)
                        {
                            var area = _model.Area(number);
                            if (area == null) throw new ArgumentException("no area " + number);
                            var areas = new List<PanelArea> { area };
                            switch (words[2].ToLowerInvariant())
                            {
                                case "alarm": _model.RaiseAreaAlarm(area, messages); break;
                                case "arm": if (!_model.Arm(areas, AreaArmType.FullArm, messages)) Print("arm refused: a zone is active"); break;
                                case "disarm": _model.Disarm(areas, messages); break;
                                default: throw new ArgumentException("area <n> alarm|arm|disarm");
                            }
                            Print("area {0} is now {1}", number, area.State);
                        }
                        break;
                    case "log":
                        if (words.Length < 2) throw new ArgumentException("log engineer-in|engineer-out|<free text>");
                        lock (_model)
                        {
                            var text = line.Trim().Substring(3).Trim();
                            messages.Add(_model.LogFromConsole(text.ToLowerInvariant() == "engineer-in" || text.ToLowerInvariant() == "engineer-out" ? text.ToLowerInvariant() : text));
                            Print("log entry {0}: {1}", (_model.LogPointer + SynevioDictionaries.LogMemorySize[PanelModel.Type] - 1) % SynevioDictionaries.LogMemorySize[PanelModel.Type],
                                _model.TextEntry(_model.LogPointer - 1).TrimEnd());
                        }
                        break;
                    case "silent":
                        if (Answering)
                        {
                            Stop();
                            Print("silent: connections closed, new connections refused");
                        }
                        break;
                    case "answer":
                        if (!Answering)
                        {
                            Start();
                        }
                        break;
                    case "state":
                        lock (_model)
                        {
                            Print("{0}", _model.Describe());
                        }
                        Print("{0} connection(s), {1}", ConnectionCount, Answering ? "answering" : "silent");
                        break;
                    case "quit":
                    case "exit":
                        Stop();
                        return false;
                    case "help":
                        Print(Help);
                        break;
                    default:
                        throw new ArgumentException("unknown command; " + Help);
                }
            }
            catch (ArgumentException e)
            {
                Print("? {0}", e.Message);
            }
            SendMessages(messages, 0);
            return true;
        }

        public const string Help = "commands: zone <n> active|secure|tamper, area <n> alarm|arm|disarm, " +
                                   "log engineer-in|engineer-out|<text>, silent, answer, state, quit";

        public int ConnectionCount
        {
            get
            {
                lock (_connections)
                {
                    return _connections.Count;
                }
            }
        }

        #region Connections

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // listener stopped
                }
                if (!Answering || _listener != listener)
                {
                    client.Close();
                    return;
                }
                var connection = new Connection(this, client);
                lock (_connections)
                {
                    _connections.Add(connection);
                }
                Print("connection from {0}", client.Client.RemoteEndPoint);
                new Thread(connection.Run) { IsBackground = true, Name = "Panel connection" }.Start();
            }
        }

        private void Closed(Connection connection)
        {
            bool removed;
            lock (_connections)
            {
                removed = _connections.Remove(connection);
            }
            if (removed) Print("connection closed");
        }

        /// <summary>Sends event messages to every logged-on connection, after a pause when asked.</summary>
        private void SendMessages(List<byte[]> messages, int pause)
        {
            if (messages.Count == 0) return;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                if (pause > 0) Thread.Sleep(pause);
                foreach (var payLoad in messages)
                {
                    var bit = 1 << payLoad[0];
                    if ((_model.EventMask & bit) == 0)
                    {
                        Print("   {0} not sent: off in the event mask 0x{1:X2}", (Message)payLoad[0], _model.EventMask);
                        continue;
                    }
                    Connection[] open;
                    lock (_connections)
                    {
                        open = _connections.Where(c => c.LoggedOn).ToArray();
                    }
                    if (open.Length == 0) Print("   {0} not sent: no logged-on connection", (Message)payLoad[0]);
                    foreach (var connection in open)
                    {
                        connection.Send(new TcPacket(PacketType.Unsolicited) { TcpSequenceNumber = ++_messageSequence, PayLoad = payLoad }, null);
                    }
                }
            });
        }

        private void Print(string format, params object[] args)
        {
            _out.WriteLine(args.Length == 0 ? format : string.Format(format, args));
        }

        private static string Name(byte[] packet)
        {
            var code = packet.Length > 4 ? packet[4] : 0;
            switch (packet[1])
            {
                case (byte)PacketType.Command:
                case (byte)PacketType.Response:
                    return ((Command)code).ToString();
                case (byte)PacketType.Unsolicited:
                    return ((Message)code).ToString();
                case (byte)PacketType.Control:
                    return ((ControlCommand)code).ToString();
                case PanelAnswers.Nak:
                    return "NAK " + (Command)code;
                default:
                    return "?";
            }
        }

        private static char TypeChar(byte[] packet)
        {
            return packet[1] == PanelAnswers.Nak ? 'N' : packet[1] == (byte)PacketType.Control ? 'c' : TcPacket.GetPacketType(packet[1]);
        }

        private static string Hex(byte[] packet)
        {
            if (packet.Length > 5 && packet[1] == (byte)PacketType.Command && packet[4] == (byte)Command.Logon)
            {
                // The PIN is not printed.
                return BitConverter.ToString(packet, 0, 5) + string.Concat(Enumerable.Repeat("-**", packet.Length - 6)) + "-" + packet[packet.Length - 1].ToString("X2");
            }
            return BitConverter.ToString(packet);
        }

        private sealed class Connection
        {
            private readonly StandInPanel _panel;
            private readonly TcpClient _client;
            private readonly TcAesCryptography _crypto;
            private readonly object _sendLock = new object();
            private bool _loggedOn;
            private uint _aesSequence;

            public Connection(StandInPanel panel, TcpClient client)
            {
                _panel = panel;
                _client = client;
                _client.NoDelay = true;
                if (panel._key != null)
                {
                    _crypto = new TcAesCryptography(panel._key, panel._iv);
                    _crypto.SetSessionIv();
                }
            }

            public bool LoggedOn
            {
                get { return _loggedOn; }
            }

            public void Close()
            {
                try
                {
                    _client.Close();
                }
                catch (Exception)
                {
                    // already closed
                }
                _panel.Closed(this);
            }

            public void Run()
            {
                var pending = new List<byte>();
                var buffer = new byte[4096];
                try
                {
                    var stream = _client.GetStream();
                    while (true)
                    {
                        var count = stream.Read(buffer, 0, buffer.Length);
                        if (count <= 0) break;
                        pending.AddRange(buffer.Take(count));
                        byte[] packet;
                        while ((packet = NextPacket(pending)) != null)
                        {
                            Handle(packet);
                        }
                    }
                }
                catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // connection gone
                }
                Close();
            }

            /// <summary>Takes the next whole plain packet off the received bytes, null when incomplete.</summary>
            private byte[] NextPacket(List<byte> pending)
            {
                while (pending.Count > 0 && pending[0] != 0x74)
                {
                    _panel.Print("<- dropped stray byte {0:X2}", pending[0]);
                    pending.RemoveAt(0);
                }
                if (_crypto == null)
                {
                    if (pending.Count < 3 || pending.Count < pending[2]) return null;
                    if (pending[2] < 5)
                    {
                        pending.RemoveAt(0);
                        return null;
                    }
                    var packet = pending.Take(pending[2]).ToArray();
                    pending.RemoveRange(0, packet.Length);
                    return packet;
                }

                if (pending.Count < 17) return null;
                try
                {
                    var blocks = _crypto.GetBlockLength(pending.Skip(1).Take(16).ToArray());
                    if (pending.Count < 1 + blocks * 16) return null;
                    var frame = pending.Skip(1).Take(blocks * 16).ToArray();
                    pending.RemoveRange(0, 1 + frame.Length);
                    var plain = _crypto.GetDecryptedData(frame);
                    _aesSequence = (uint)((plain[0] << 24) | (plain[1] << 16) | (plain[2] << 8) | plain[3]);
                    return PanelModel.Concat(new byte[] { 0x74 }, plain.Skip(6).Take(plain.Length - 7).ToArray());
                }
                catch (Exception e)
                {
                    _panel.Print("<- undecryptable frame dropped ({0})", e.Message);
                    pending.Clear();
                    return null;
                }
            }

            private void Handle(byte[] packet)
            {
                _panel.Print("<- {0} {1,-22} seq {2:X2}  {3}", TypeChar(packet), Name(packet), packet[3], Hex(packet));
                if (CheckSum.CalcCrc8(packet.Take(packet.Length - 1).ToArray()) != packet[packet.Length - 1])
                {
                    _panel.Print("   bad CRC: ignored");
                    return;
                }
                var reply = _panel._answers.Answer(packet, ref _loggedOn);
                if (reply == null)
                {
                    _panel.Print("   not a command: ignored");
                    return;
                }
                Send(new TcPacket(reply.Type) { TcpSequenceNumber = packet[3], PayLoad = reply.PayLoad }, reply.Note);
                _panel.SendMessages(reply.Messages, MessagePause);
            }

            public void Send(TcPacket packet, string note)
            {
                var plain = packet.GetPacketBytes();
                lock (_sendLock)
                {
                    byte[] data = plain;
                    if (_crypto != null)
                    {
                        _crypto.AesSequenceNumber = _aesSequence;
                        data = _crypto.GetEncryptedData(packet);
                    }
                    _panel.Print("-> {0} {1,-22} seq {2:X2}  {3}{4}{5}", TypeChar(plain), Name(plain), plain[3], Hex(plain),
                        _crypto == null ? "" : string.Format(" (AES frame {0} bytes)", data.Length), note == null ? "" : "  ; " + note);
                    try
                    {
                        _client.GetStream().Write(data, 0, data.Length);
                    }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                    {
                        _panel.Print("   send failed: {0}", e.Message);
                    }
                }
            }
        }

        #endregion
    }
}
