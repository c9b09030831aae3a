/*
 * Drives TcController's packet queue and its framing against TinyPanel, an in-process TCP listener
 * on the loopback address whose responder picks each answer from the bytes it received. Each test
 * builds a controller aimed at the listener's port. It either queues packets and starts the queue
 * worker, or connects and calls SendQueuePacket and then ReadQueueData itself. Assertions then
 * check what the listener received and the panel's resulting communication and online states. The
 * encrypted test runs a second TcAesCryptography with the same key and IV on the listener side, to
 * decrypt what was sent and to encrypt the answers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Xunit;

namespace Synevio.Tests
{
    /// <summary>
    /// The packet queue's worker and the AES framing against a tiny TCP listener on 127.0.0.1.
    /// </summary>
    public class QueueTests
    {
        /// <summary>
        /// These hex strings go into the controller's panel settings, and through
        /// HexUtils.StringToByteArray into the listener-side cipher, so both ends share them.
        /// </summary>
        private const string Key = "000102030405060708090A0B0C0D0E0F";
        private const string Iv = "F0E0D0C0B0A090807060504030201000";

        /// <summary>
        /// A listener that hands every read to a responder and sends back what it returns (null: no answer).
        /// </summary>
        private sealed class TinyPanel : IDisposable
        {
            /// <summary>
            /// Port 0 lets the operating system pick a free port; Port reads the chosen one back
            /// from LocalEndpoint after Start.
            /// </summary>
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Func<byte[], byte[]> _responder;
            private readonly List<TcpClient> _clients = new List<TcpClient>();
            /// <summary>
            /// Each Read becomes one entry, in arrival order across all connections. TCP keeps no
            /// message boundaries, so an entry can hold more than one packet or part of one.
            /// </summary>
            public readonly ConcurrentQueue<byte[]> Received = new ConcurrentQueue<byte[]>();
            /// <summary>
            /// Kept as a public field so Interlocked.Increment can take it by ref; tests poll it to
            /// detect reconnects.
            /// </summary>
            public int Connections;

            public TinyPanel(Func<byte[], byte[]> responder)
            {
                _responder = responder;
                _listener.Start();
                // A background thread, so a blocked AcceptTcpClient does not keep the test process
                // alive.
                new Thread(Accept) { IsBackground = true }.Start();
            }

            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            private void Accept()
            {
                try
                {
                    while (true)
                    {
                        var client = _listener.AcceptTcpClient();
                        // Accepted clients are kept so Dispose can close them; stopping the
                        // listener does not close sockets it has already accepted.
                        lock (_clients) _clients.Add(client);
                        Interlocked.Increment(ref Connections);
                        // One thread per connection, so a controller that reconnects is served
                        // while an older connection's thread may still be blocked in Read.
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception) { /* listener stopped */ }
            }

            private void Serve(TcpClient client)
            {
                try
                {
                    var stream = client.GetStream();
                    var buffer = new byte[1024];
                    int count;
                    // Read returns 0 once the client closes its side, which ends the loop. The
                    // 1024-byte buffer caps each entry at that size.
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        var frame = buffer.Take(count).ToArray();
                        Received.Enqueue(frame);
                        // A null answer sends nothing back, which leaves the controller waiting on
                        // its read; the silent-panel case uses this.
                        var answer = _responder(frame);
                        if (answer != null) stream.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception) { /* connection closed */ }
            }

            public void Dispose()
            {
                // Stop makes the blocked AcceptTcpClient throw, so Accept ends through its catch.
                // Closing the clients makes each Serve's Read fail or return 0.
                _listener.Stop();
                lock (_clients) _clients.ForEach(c => c.Close());
            }
        }

        private static TcController NewController(int port, bool encrypted = false)
        {
            return new TcController(new SynevioPanel
            {
                Name = "QueueTest", Enabled = true, IpAddress = "127.0.0.1", PortNumber = port, KeepAlive = 300,
                UserPin = "1234", UseEncryption = encrypted, EncryptionKey = Key, Iv = Iv
            });
        }

        /// <summary>
        /// Returns the bytes of a response packet. The responders pass frame[3] of the request as
        /// sequence, so each answer carries the request's own sequence byte.
        /// </summary>
        private static byte[] Response(byte sequence, params byte[] payLoad)
        {
            return new TcPacket(PacketType.Response) { TcpSequenceNumber = sequence, PayLoad = payLoad }.GetPacketBytes();
        }

        /// <summary>
        /// Polls every 50 ms and returns quietly on timeout. Callers assert the state afterwards,
        /// so a timeout shows up as a failed assertion there.
        /// </summary>
        private static void WaitFor(Func<bool> condition, int milliseconds = 6000)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end) Thread.Sleep(50);
        }

        /// <summary>
        /// Ends a test's comms by calling Queue.Reset and then ResetSocket.
        /// </summary>
        private static void Stop(TcController controller)
        {
            controller.Queue.Reset();
            controller.ResetSocket();
        }

        /// <summary>
        /// Each request carries a start number (first zone or log entry) that the queue stores
        /// under the packet's sequence until RemoveStatePair. GetStatePairValue gives -1 for a
        /// sequence with nothing stored, which the text log case expects. For example,
        /// GetZoneState(505, 136, Pe640) is queued and its sequence maps to 505.
        /// </summary>
        [Theory]
        [InlineData("zonestate", 5, 5)]
        [InlineData("zonestate640", 505, 505)]
        [InlineData("zonedetails", 300, 300)]
        [InlineData("rawlog", 1000, 1000)]
        [InlineData("textlog", 1000, -1)] // its answer needs no start number
        public void AddPacket_KeepsStartNumberUnderSequence_UntilRemoved(string request, int number, int expected)
        {
            // Port 1 is never connected to, since the queue is not started here; AddQueuePacket
            // only stores the packets.
            var controller = NewController(1);
            controller.AddQueuePacket(TcSync.GetProtocolVersion());
            var packet = request == "zonestate" ? TcSync.GetZoneState(number, 8, PanelType.Pe48)
                : request == "zonestate640" ? TcSync.GetZoneState(number, 136, PanelType.Pe640)
                : request == "zonedetails" ? TcSync.GetZoneDetails(number, PanelType.Pe640)
                : request == "rawlog" ? TcLog.GetRawLogEvent(number, 10)
                : TcLog.GetTextLogEvent(number);

            // The sequence returned by AddQueuePacket must match the one on the packet itself.
            var sequence = controller.AddQueuePacket(packet);

            Assert.Equal(packet.TcpSequenceNumber, sequence);
            Assert.Equal(expected, controller.Queue.GetStatePairValue(sequence));
            controller.Queue.RemoveStatePair(sequence);
            // After removal the lookup falls back to -1, the same as a request that never stored a
            // start number.
            Assert.Equal(-1, controller.Queue.GetStatePairValue(sequence));
        }

        [Theory]
        [InlineData(false)] // nothing listens: the connect is refused
        [InlineData(true)] // the panel accepts but never answers
        public void UnreachablePanel_CountsRetries_GoesOffline_KeepsPacket(bool listening)
        {
            // This responder never answers. When listening is false the listener is disposed at
            // once, so connects to the port are refused.
            using (var panel = new TinyPanel(frame => null))
            {
                var port = panel.Port;
                if (!listening) panel.Dispose();
                var controller = NewController(port);
                controller.AddQueuePacket(TcSync.GetProtocolVersion());
                controller.Queue.Start();

                // In the refused case, one counted connect retry is enough. In the silent case it
                // also waits for a second connection, which shows the worker dropped the
                // unanswered connection and connected again.
                WaitFor(() => controller.CommConnectRetries >= 1 && (!listening || panel.Connections >= 2));
                // Read before Stop so it reflects the queue as the worker left it: the failed send
                // must not have dropped the packet.
                var packetKept = controller.Queue.HasCommand(Command.GetProtocolVersion);
                Stop(controller);

                Assert.True(packetKept);

                Assert.True(controller.CommConnectRetries >= 1);
                Assert.Equal(SynevioPanelCommunicationState.Offline, controller.SynevioPanel.CommunicationState);
                Assert.Equal(SynevioOnlineState.Offline, controller.SynevioPanel.OnlineState);
                if (listening) Assert.True(panel.Connections >= 2, "reconnected after the silent read");
            }
        }

        [Fact]
        public void LogonNeeded_SendsLogonThenPacketAgain_PanelGoesNormalOnline()
        {
            var logonAsked = false;
            using (var panel = new TinyPanel(frame =>
            {
                // For this responder, byte 4 of a frame is the command and byte 3 is the sequence
                // echoed into each response.
                var command = frame[4];
                // Every logon is answered with the logon command and 0x06. The first other command
                // gets a bare logon response once, and later commands get a normal answer.
                if (command == (byte)Command.Logon) return Response(frame[3], command, 0x06);
                // Once, as if its logon had timed out, the panel answers a command with a logon response.
                if (!logonAsked) { logonAsked = true; return Response(frame[3], (byte)Command.Logon); }
                // The payload 4, 2 is what the controller turns into the protocol version "4.2"
                // asserted below.
                return Response(frame[3], command, 4, 2);
            }))
            {
                var controller = NewController(panel.Port);
                controller.AddQueuePacket(TcSync.GetProtocolVersion());
                controller.Queue.Start();

                // Waits for both an empty queue and the Normal communication state before
                // stopping.
                WaitFor(() => controller.Queue.QueueCount == 0 && controller.SynevioPanel.CommunicationState == SynevioPanelCommunicationState.Normal);
                Stop(controller);

                // The connection starts with a logon; the logon asked again comes before the packet again.
                Assert.Equal(new byte[] { 0x01, 0x07, 0x01, 0x07 }, panel.Received.Select(f => f[4]).ToArray());
                Assert.Equal("4.2", controller.SynevioPanel.ProtocolVersion);
                Assert.Equal(SynevioPanelCommunicationState.Normal, controller.SynevioPanel.CommunicationState);
                Assert.Equal(SynevioOnlineState.Online, controller.SynevioPanel.OnlineState);
                // The logon asked for mid-session must not count as a failed connect retry.
                Assert.Equal(0, controller.CommConnectRetries);
            }
        }

        [Theory]
        [InlineData("74-52-06-01-07-00-74-52-06")] // a packet followed by a truncated one
        [InlineData("74-52-03-01-07")] // length below the five framing bytes
        [InlineData("74-52-0A-01-07-04-02")] // length beyond the bytes received
        [InlineData("41-52-06-01-07-00")] // no packet marker
        public void MalformedAnswer_IsConnectionError(string answer)
        {
            // The hex pairs are split on '-' and parsed in base 16 into the bytes returned for
            // every read.
            var bytes = answer.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
            using (var panel = new TinyPanel(frame => bytes))
            {
                var controller = NewController(panel.Port);
                // Connects and sends directly, without the queue worker, so ReadQueueData's return
                // value can be checked.
                controller.EliteComm.Connect();
                controller.SendQueuePacket(TcSync.GetProtocolVersion());

                // Each malformed answer must yield ConnectionError. The first case shows that a
                // valid leading packet does not rescue a truncated one following it in the same
                // read.
                Assert.Equal((int)TcControllerReturnType.ConnectionError, controller.ReadQueueData((byte)Command.GetProtocolVersion));
                controller.ResetSocket();
            }
        }

        /// <summary>
        /// Records each packet the controller hands to its message handlers, to compare with what
        /// the listener sent.
        /// </summary>
        private sealed class Capture : IMessageHandler
        {
            public readonly List<byte[]> Packets = new List<byte[]>();
            public void ReceivePacket(byte[] packetBytes) => Packets.Add(packetBytes);
        }

        /// <summary>
        /// With two frames, both encrypted packets are concatenated into one write, so the reading
        /// side must split them itself.
        /// </summary>
        [Theory]
        [InlineData(4, 1)] // plaintext of 15 bytes: one block
        [InlineData(5, 1)] // 16 bytes: a whole padding block more
        [InlineData(40, 2)] // several blocks, two frames in one read
        public void EncryptedPackets_RoundTrip(int payLoadLength, int frames)
        {
            var panelCrypto = new TcAesCryptography(HexUtils.StringToByteArray(Key), HexUtils.StringToByteArray(Iv));
            // Each answer's payload is the GetProtocolVersion command byte followed by
            // payLoadLength counting bytes starting at f. The two frames therefore differ: 0,1,2…
            // and 1,2,3….
            var answers = Enumerable.Range(0, frames).Select(f => new TcPacket(PacketType.Response)
            {
                TcpSequenceNumber = 1,
                PayLoad = new[] { (byte)Command.GetProtocolVersion }.Concat(Enumerable.Range(f, payLoadLength).Select(i => (byte)i)).ToArray()
            }).ToList();
            byte[] sentPlain = null;
            using (var panel = new TinyPanel(frame =>
            {
                // Listener side: reset the session IV, take the block count from the 16 bytes
                // after the leading byte, decrypt that many blocks, then rebuild the plain packet
                // from the leading 0x74 plus the decrypted bytes after the first six, dropping the
                // last one.
                panelCrypto.SetSessionIv();
                var blocks = panelCrypto.GetBlockLength(frame.Skip(1).Take(16).ToArray());
                var plain = panelCrypto.GetDecryptedData(frame.Skip(1).Take(blocks * 16).ToArray());
                sentPlain = new byte[] { 0x74 }.Concat(plain.Skip(6).Take(plain.Length - 7)).ToArray();
                // The listener's sequence is set before encrypting the answers. The controller
                // must end up with this same value, asserted below, so it takes it from the frames
                // it received.
                panelCrypto.AesSequenceNumber = 0x01020304;
                return answers.SelectMany(a => panelCrypto.GetEncryptedData(a)).ToArray();
            }))
            {
                var controller = NewController(panel.Port, encrypted: true);
                var capture = new Capture();
                controller.MessageHandlers.Add(capture);
                controller.EliteComm.Connect();
                var request = TcSync.GetProtocolVersion();
                controller.SendQueuePacket(request);

                Assert.Equal((int)TcControllerReturnType.Ok, controller.ReadQueueData((byte)Command.GetProtocolVersion));
                controller.ResetSocket();

                // The decrypted request must equal the request's plain packet bytes.
                Assert.Equal(request.GetPacketBytes(), sentPlain);
                // Every frame must reach the handler, in order, as plain packet bytes.
                Assert.Equal(answers.Select(a => a.GetPacketBytes()), capture.Packets);
                Assert.Equal(0x01020304u, controller.Crypto.AesSequenceNumber);
            }
        }
    }
}
