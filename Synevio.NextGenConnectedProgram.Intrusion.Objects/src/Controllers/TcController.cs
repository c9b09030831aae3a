/*
 * Drives one intrusion panel connection: it builds request packets, places them on a shared Queue,
 * sends them (encrypted with AES when the panel uses encryption), and splits socket replies into
 * packets that go to the registered message handlers. StartCommunications queues logon,
 * identification, protocol version, power, log pointer and monitoring-mask requests, then starts
 * the Queue. A 15-second supervision timer watches for errors or stalled processing, resets the
 * socket and restarts everything after repeated failures. The panel's online and communication
 * states are updated through SetPanelCommunicationState as connections start, stop or fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Timers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ObjectStates;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Timer = System.Timers.Timer;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers
{
    /// <summary>
    /// Describes the controller
    /// </summary>
    public class TcController
    {

        /// <summary>
        /// Shared send queue, created last in the constructor with a reference back to this
        /// controller; every AddQueuePacket call goes through it, and its Started, Stopped, Working
        /// and Error flags drive the restart and supervision logic.
        /// </summary>
        public Queue Queue { get; set; }
        public SynevioPanel SynevioPanel { get; set; }
        public EliteComm EliteComm { get; set; }
        public List<IMessageHandler> MessageHandlers { get; set; }
        public List<IPacketListener> PacketListeners { get; set; }
        public ILogParser LogParser { get; set; }
        /// <summary>
        /// Null unless the panel has encryption enabled, so every Crypto use is guarded by
        /// SynevioPanel.UseEncryption.
        /// </summary>
        public TcAesCryptography Crypto { get; set; }
        /// <summary>
        /// Counts failed connects or supervision errors; it is only cleared by ResetConnectRetries,
        /// so it keeps growing across restarts until that is called.
        /// </summary>
        public int CommConnectRetries { get; set; }
        public List<IPanelStateListener> StateChangeListeners { get; set; }
        /// <summary>
        /// Second lock taken inside AddQueuePacket, on top of the Synchronized lock on this
        /// instance.
        /// </summary>
        private readonly object _queueLock = new object();
        private readonly Timer _supervisionTimer;
        /// <summary>
        /// Reset to zero at the start of each ReadQueueData call and incremented only by
        /// AddCommReadAttempts.
        /// </summary>
        private int _commReadAttempts;
        /// <summary>
        /// Set when StartCommunications fails and cleared only by RestartCommunications; while set,
        /// every supervision tick counts a retry and resets the socket.
        /// </summary>
        private bool _commError;

        private const int CommReconnectTimeout = 1000; // 1000 ms delay between connects
        private const int CommReadTimeout = 200; // 200 ms delay between reads
        /// <summary>
        /// Also used in KeepAliveTimerElapsed as the queue-size limit below which keep-alive logons
        /// and time syncs are queued.
        /// </summary>
        private const int CommReadRetries = 10;

        /*
         * Constructor to create a controller to control intrusion panels.
         * @param synevioPanel "SynevioPanel" to control
         */
        public TcController(SynevioPanel synevioPanel)
        {
            CommConnectRetries = 0;
            MessageHandlers = new List<IMessageHandler>();
            PacketListeners = new List<IPacketListener>();
            StateChangeListeners = new List<IPanelStateListener>();
            SynevioPanel = synevioPanel;
            // Gives the panel a back-reference to this controller before any other setup, so the
            // panel can reach it later.
            SynevioPanel.SetController(this);

            if (SynevioPanel.UseEncryption)
            {
                // Key and IV are stored on the panel as hex strings and converted to bytes here;
                // ResetSocket restores the IV from the same panel value.
                Crypto = new TcAesCryptography(HexUtils.StringToByteArray(SynevioPanel.EncryptionKey),
                    HexUtils.StringToByteArray(SynevioPanel.Iv));
            }

            // System.Timers.Timer fires every 15000 ms on a thread-pool thread; it is only started
            // by StartCommunications.
            _supervisionTimer = new Timer(15000);
            _supervisionTimer.Elapsed += SupervisionTimerElapsed;

            EliteComm = new EliteComm(SynevioPanel.IpAddress, SynevioPanel.PortNumber);

            Queue = new Queue(this);
        }

        /// <summary>
        /// Returns a monitoring config packet with the events that should be triggered.
        /// 1 = Activate that output
        /// 0 = Deactivate that output
        ///  
        /// For everything to activate:
        /// argsToCheck = "1111111"
        /// 
        /// To make Intrusion Panel behave like Access-Control (From RemServ manual)
        /// argsToCheck = "00111010"
        /// 
        /// args = NA | NA | Service Due = 1 | In Alarm | Power = 1 | Sia Reset = 0 | Tampered = 1 | Bypassed = 1
        /// </summary>
        public TcPacket GetMonitoringConfigPacket(string args)
        {
            // Null and empty both fall back to the built-in mask, so Convert.ToByte never sees an
            // empty string.
            if (string.IsNullOrEmpty(args))
            {
                // Fallback for old ACS configurations where the EventMessage was not set
                var defaultMask = new StringBuilder();
                defaultMask.Append("00"); // This byte is ignored
                defaultMask.Append("1");
                defaultMask.Append("1"); // Service Due on LCD screen (hardware panel)
                defaultMask.Append("0");
                defaultMask.Append("1"); // Power
                defaultMask.Append("0");
                defaultMask.Append("0"); // Alarm needs to be there, otherwise alarm sounds on hardware panel keypad gets triggered as well
                // The built-in mask is "00110100", which parses as binary 0x34 (52).
                args = defaultMask.ToString();
            }

            Logger.Instance.Log("Set Monitoring Mask to " + args, "SetEventMessages");

            // Convert.ToByte with base 2 reads args as a binary number, e.g. "00111010" becomes
            // 58; anything longer than eight digits or with characters other than 0 and 1 throws.
            return TcCommands.SetEventMessages(new[]
                            {
                                Convert.ToByte(args, 2), // Monitoring Mask
                                (byte)0x00 // reserved
                            });
        }

        /// <summary>
        /// Sets the capacities of the panel based on the hardware info retrieved from the panel, notifies the
        /// state listeners and requests the zone and area states.
        /// </summary>
        protected internal void SetPanelCapacities()
        {
            // Each branch calls ToLower on PanelIdentification, so a null identification throws
            // here; if no model text matches, PanelType keeps its previous value.
            if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 12"))
            {
                SynevioPanel.PanelType = PanelType.Pe12;
            }
            else if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 24"))
            {
                SynevioPanel.PanelType = PanelType.Pe24;
            }
            else if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 48"))
            {
                SynevioPanel.PanelType = PanelType.Pe48;
            }
            else if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 88"))
            {
                SynevioPanel.PanelType = PanelType.Pe88;
            }
            else if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 168"))
            {
                SynevioPanel.PanelType = PanelType.Pe168;
            }
            else if (SynevioPanel.PanelIdentification.ToLower().Contains("elite 640"))
            {
                SynevioPanel.PanelType = PanelType.Pe640;
            }

            // The log parser is chosen only after the panel type is known, so log decoding follows
            // the detected model.
            LogParser = LogParserFactory.GetLogParser(SynevioPanel.PanelType);

            foreach (var panelStateListener in StateChangeListeners)
            {
                panelStateListener.PanelDetailsChanged(SynevioPanel);
                
            }

            // Zone and area states are requested only after listeners have seen the new panel
            // details, because zone state requests depend on PanelType.
            GenerateZoneStatePackets();
            GenerateAreaStatePackets();
        }

        private void ResetEliteCommAndQueue()
        {
            // Only a started queue is reset; the loop then polls every 500 ms with no upper bound
            // until the queue reports Stopped, blocking the caller meanwhile.
            if (this.Queue?.Started ?? false)
            {
                this.Queue.Reset();
                while (!this.Queue.Stopped)
                {
                    Thread.Sleep(500);
                }
            }
            // The socket is closed only after the queue has stopped, so the queue thread is no
            // longer using it.
            ResetSocket();
        }

        /// <summary>
        /// Resets the socket off the connected panel.
        /// </summary>
        public void ResetSocket()
        {
            var comm = EliteComm == null ? "COMM WAS NULL" : "Comm will close socket";
            Logger.Instance.Log("ResetSocket() " + comm, "ResetSocket");
            
            EliteComm?.CloseSocket();
            
            // Clearing SessionIvSet and restoring the configured IV means the next encrypted read
            // in ReadQueueData calls SetSessionIv again, starting a fresh session.
            if (Crypto != null)
            {
                Crypto.SessionIvSet = false;
                Crypto.IV = HexUtils.StringToByteArray(SynevioPanel.Iv);
            }
        }
        /// <summary>
        /// Starts up the communications for the panel. During the starting process the user PIN is used for logon.
        /// The Panel Identification is gotten and the protocol version is retrieved. 
        /// The monitoring events are set.
        /// </summary>
        public void StartCommunications()
        {
            // Communications are not started for a disabled panel
            if (!SynevioPanel.Enabled)
            {
                Logger.Instance.Log("Panel DISABLED -> Not starting Comms", SynevioPanel.Name);
                return;
            }

            Logger.Instance.Log("Starting Panel Communications", SynevioPanel.Name);

            try
            {
                if (SynevioPanel.UseEncryption)
                {
                    // Each start picks a new random sequence number between 0 and int.MaxValue;
                    // SendQueuePacket increments it before every encrypted send.
                    Crypto.AesSequenceNumber = Convert.ToUInt32(RandomGenerator.GetRandomNumber(0, int.MaxValue));
                }

                // Logon is queued first so the following identification, version, power, log and
                // monitoring requests run on a logged-on session.
                AddQueuePacket(TcSync.Logon(SynevioPanel.UserPin));
                AddQueuePacket(TcSync.GetPanelIdentification());
                AddQueuePacket(TcSync.GetProtocolVersion());
                AddQueuePacket(TcSync.GetSystemPower());
                // Skipped if a log pointer request is already waiting in the queue.
                AddLogQueuePacket();
                AddQueuePacket(GetMonitoringConfigPacket(SynevioPanel.EventMessages));

                Queue.Start();
            }
            catch (Exception ex)
            {
                Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} Exception: {ex.Message}", SynevioPanel.Name);
                // On failure the retry count goes up (with a one-second sleep inside
                // AddCommConnectRetries) and _commError makes the supervision timer handle
                // recovery.
                AddCommConnectRetries();
                _commError = true;
            }
            // Started on both the success and the failure path, so supervision runs even when the
            // first start threw.
            _supervisionTimer.Start();
        }

        public void RestartCommunications()
        {
            // Cleared first so the supervision timer does not count the error again while the
            // restart is in progress.
            _commError = false;
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), SynevioPanel.Name);
            StopCommunications();
            Thread.Sleep(CommReconnectTimeout);

            // StopCommunications already waits for the queue; this gives one extra second if the
            // queue still reports started and not stopped.
            if (!Queue.Stopped && Queue.Started)
            {
                Logger.Instance.Log("RestartComms - Queue thread not stopped yet", SynevioPanel.Name);
                Thread.Sleep(CommReconnectTimeout);
            }
            StartCommunications();
        }

        /// <summary>
        /// Synchronized locks this instance, so concurrent stop calls run one after another.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void StopCommunications()
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), SynevioPanel.Name);
            // Stop the supervision timer
            _supervisionTimer.Stop();
            // Stopping the timer first keeps a supervision tick from restarting comms while the
            // queue and socket are being torn down.
            ResetEliteCommAndQueue();
            SetPanelCommunicationState(SynevioPanelCommunicationState.Offline);
        }

        /// <summary>
        /// Only stops the supervision timer, but allows the communications thread to keep going.
        /// </summary>
        public void StopSupervisionTimers()
        {
            _supervisionTimer.Stop();
        }

        public void AddCommConnectRetries()
        {
            CommConnectRetries++;
            Logger.Instance.Log($@"{SynevioReflection.GetCurrentMethod()} Trying reconnect nr. {CommConnectRetries} in {CommReconnectTimeout} ms", SynevioPanel.Name);
            // The Failed state is reported exactly once, when the count reaches 15;
            // SupervisionTimerElapsed restarts communications only once it is above 15.
            if (CommConnectRetries == 15)
            {
                SetPanelCommunicationState(SynevioPanelCommunicationState.Failed);
            }
            // Sleeps on the calling thread, which can be the supervision timer thread or the
            // StartCommunications caller.
            Thread.Sleep(CommReconnectTimeout);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddCommReadAttempts()
        {
            _commReadAttempts++;
            Thread.Sleep(CommReadTimeout);
        }

        /// <summary>
        /// Sets the "Synevio Panel" communication state (online, offline) using its ip and port. Can
        /// be used to get a view of the connected state of the players.
        /// </summary>
        /// <param name="commState"> The communication state. </param>
        public void SetPanelCommunicationState(SynevioPanelCommunicationState commState)
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod() + " - " +commState, SynevioPanel.Name);
            try
            {

                    // OnlineState is set before the unchanged-state check, so it is written even
                    // when the communication state is the same; an unknown value throws and is
                    // caught below, leaving both states as they were.
                    switch (commState)
                    {
                        case SynevioPanelCommunicationState.Offline:
                        case SynevioPanelCommunicationState.NoReadersConnected:
                        case SynevioPanelCommunicationState.Failed:
                            SynevioPanel.OnlineState = SynevioOnlineState.Offline;
                            break;
                        case SynevioPanelCommunicationState.Normal:
                        case SynevioPanelCommunicationState.Busy:
                            SynevioPanel.OnlineState = SynevioOnlineState.Online;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }

                    // When the state is unchanged, the journal entry, UpdateObject call and log
                    // line are skipped.
                    if (SynevioPanel.CommunicationState.Equals(commState)) return;
                    CcureJournalLog.SynevioLogMessageHandler.LogCommunicationMessage(SynevioPanel, commState);
                    SynevioPanel.CommunicationState = commState;

                    // Property names and values are passed as two parallel arrays, so their order
                    // must match.
                    SynevioPanel.UpdateObject(new[] { "CommunicationState", "OnlineState" },
                        new object[] { SynevioPanel.CommunicationState, SynevioPanel.OnlineState });
                    Logger.Instance.Log($"Set SynevioPanel [{SynevioPanel}] CommState [{SynevioPanel.CommunicationState}] OnlineState [{SynevioPanel.OnlineState}]", SynevioPanel.Name);
                
            }
            catch (Exception e)
            {
                Logger.Instance.Log($@"{SynevioReflection.GetCurrentMethod()} Trying to set panel comm state threw an exception: {e.Message}", SynevioPanel.Name);
            }
        }

        #region Events

        /// <summary>
        /// Gets called when the keep alive timer elapsed to keep the connection alive and
        /// sets the DateTime of the panel if necessary.
        /// </summary>
        public void KeepAliveTimerElapsed()
        {
            // Nothing is queued unless the queue reports Working.
            if (!Queue.Working) return;
            //See if we need to do a DateTimeSync
            var minutes2NextSync = 1.0;

            if (SynevioPanel.DateTimeSyncInterval != 0)
            {
                // Minutes left until LastSyncTime plus the interval in hours; e.g. with a 2-hour
                // interval whose end passed 30 minutes ago, the result is -30 and a sync is due.
                minutes2NextSync = (SynevioPanel.LastSyncTime.AddHours(SynevioPanel.DateTimeSyncInterval) - DateTime.Now).TotalMinutes;
                Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} - Queue size {Queue.QueueCount} state {Queue.CurrentState} : [{minutes2NextSync:F} minutes] until next DateTime Sync", SynevioPanel.Name);
            }
            if (SynevioPanel.Enabled && SynevioPanel.CommunicationState == SynevioPanelCommunicationState.Normal)
            {
                if (Queue.QueueCount < CommReadRetries)
                {
                    // A logon is re-queued as the keep-alive packet, but only while fewer than 10
                    // packets are waiting, so a backed-up queue is not filled further.
                    AddQueuePacket(TcSync.Logon(SynevioPanel.UserPin));
                }
                if (minutes2NextSync < 0.0 && Queue.QueueCount < CommReadRetries)
                {
                    // The time-sync packet is added to Queue directly rather than through
                    // AddQueuePacket.
                    Queue.AddPacket(TcSync.SetDateTime(TcSync.GetDateTimeNow()));
                }
            }
        }

        /// <summary>
        /// Event to check that the comm threads are still running and are responding.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SupervisionTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} QueueState {Queue.CurrentState} - _connRetries {CommConnectRetries}", SynevioPanel.Name);
            if (!SynevioPanel.Enabled)
            {
                // A disabled panel stops its own supervision and tears down queue and socket, so
                // no further ticks run.
                _supervisionTimer.Stop();
                ResetEliteCommAndQueue();
                return;
            }
            // A queue stuck in Processing for more than 2 (logged as seconds) counts as an error,
            // just like _commError or Queue.Error.
            var procTimeExceed = Queue.CurrentState == QueueState.Processing && Queue.ProcessingTime() > 2;
            if (_commError || Queue.Error || procTimeExceed)
            {
                Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} Comm Error: {_commError} - Queue Error: {Queue.Error} - ProcTime: {Queue.ProcessingTime():F}s. Restarting comms. - QueueState {Queue.CurrentState}", SynevioPanel.Name);
                // Every failing tick counts a retry, sleeps one second and resets the socket; the
                // full restart happens only once more than 15 retries have accumulated.
                AddCommConnectRetries();
                ResetSocket();
                if (CommConnectRetries > 15)
                {
                    RestartCommunications();
                }
            }
        }


        /// <summary>
        /// Event for debugging, when debugging is enabled.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DebugTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (!SynevioPanel.Enabled) return;
            // Queues a date-time set with the current time whenever the panel is enabled.
            AddQueuePacket(TcSync.SetDateTime(TcSync.GetDateTimeNow()));
        }

        #endregion

        /// <summary>
        /// Reset the connection retries to intrusion panel
        /// </summary>
        public void ResetConnectRetries()
        {
            CommConnectRetries = 0;
        }

        /// <summary>
        /// Reads the data from the queue and gets the desired callback types.
        /// </summary>
        /// <param name="type"> The desired callback type. </param>
        /// <returns> Enum TcControllerReturnType </returns>
        public int ReadQueueData(byte type)
        {
            IList<byte> desiredCallBacks = new List<byte>();
            _commReadAttempts = 0;

            if (!EliteComm.Connected)
                return (int)TcControllerReturnType.ConnectionError;

            var data = EliteComm.ReadSocket();

            if (data == null || data.Length == 0)
                return (int)TcControllerReturnType.ConnectionError;

            // Valid frames start with 0x74, the same 't' header that is rebuilt on decrypted
            // packets; anything else is a connection error.
            if (data[0] != 0x74)
            {
                // A reply starting with bytes 2B 2B 2B is treated as the panel closing the
                // session, so the socket and crypto session are reset.
                if (BitConverter.ToString(data).StartsWith("2B-2B-2B"))
                {
                    Logger.Instance.Log(SynevioReflection.GetCurrentMethod() + " Panel closed comms", SynevioPanel.Name);
                    ResetSocket();
                    return (int)TcControllerReturnType.ConnectionError;
                }

                Logger.Instance.Log("Received unknown packet: " + BitConverter.ToString(data),
                    SynevioPanel.ObjectID.ToString());
                return (int)TcControllerReturnType.ConnectionError;
            }

            if (SynevioPanel.UseEncryption)
            {
                //Encrypted Packet
                if (Crypto.SessionIvSet == false)
                {
                    Crypto.SetSessionIv();
                }

                var blockCount = Crypto.GetBlockLength(StringUtils.SubArray(data, 1, 16));

                try
                {
                    var loop = true;
                    var i = 0;
                    while (loop)
                    {
                        // The pre-increment skips the 't' byte, so i points at the start of the
                        // cipher blocks; the first 16 bytes there give the number of 16-byte
                        // blocks in this packet.
                        blockCount = Crypto.GetBlockLength(StringUtils.SubArray(data, ++i, 16));
                        var buffer = PacketBuffer.New(255);
                        buffer.Add("t"); // Add the new identifier header

                        var result = Crypto.GetDecryptedData(StringUtils.SubArray(data, i, blockCount * 16));
                        // The first four plaintext bytes are the panel's big-endian sequence
                        // number, reversed on little-endian hosts; storing it means the next
                        // SendQueuePacket increments from the panel's value.
                        Crypto.AesSequenceNumber =
                            BitConverter.IsLittleEndian
                                ? BitConverter.ToUInt32(StringUtils.SubArray(result, 0, 4).Reverse().ToArray(), 0)
                                : BitConverter.ToUInt32(StringUtils.SubArray(result, 0, 4), 0);

                        // Plaintext bytes from index 6 up to but not including the last byte are
                        // placed after 't'; e.g. a 32-byte result gives 25 bytes copied from index
                        // 6.
                        buffer.Add(StringUtils.SubArray(result, 6, result.Length - 7));
                        result = buffer.GetData();
                        foreach (var handler in MessageHandlers)
                        {
                            handler.ReceivePacket(result);
                        }

                        if (result[1] == (byte)PacketType.Response)
                        {
                            desiredCallBacks.Add(result[4]);
                        }

                        // Moves i to the next packet's 't' byte; e.g. a 33-byte buffer holding 't'
                        // plus two blocks gives i = 1 + 32 = 33, which ends the loop.
                        i += blockCount * 16;
                        if (data.Length <= i)
                        {
                            loop = false;
                        }
                    }

                }
                catch (Exception e)
                {
                    Logger.Instance.Log("Exception raised", "ReadQueueData");
                    Logger.Instance.Log(e.StackTrace, "ReadQueueData");
                    // Exceptions are logged and rethrown, so the caller sees the failure.
                    throw;
                }
            }
            else if (data[2] != data.Length)
            {
                //Multiple Packets
                try
                {
                    var loop = true;
                    var offset = 0;

                    while (loop)
                    {
                        if (data.Length - offset < 5)
                        {
                            Logger.Instance.Log("Received truncated packet: " + BitConverter.ToString(data),
                                SynevioPanel.ObjectID.ToString());
                            return (int)TcControllerReturnType.ConnectionError;
                        }

                        // Each packet's length sits at offset + 2; e.g. a 17-byte buffer with
                        // packets of 7 and 10 bytes is split at offsets 0 and 7, and the loop ends
                        // when offset reaches 17.
                        int length = data.ElementAt(offset + 2);

                        // At least 5 bytes are required so index 4 (the response command byte)
                        // exists, and the packet must fit in the remaining buffer.
                        if (length < 5 || length > data.Length - offset)
                        {
                            Logger.Instance.Log("Received packet with invalid length: " + BitConverter.ToString(data),
                                SynevioPanel.ObjectID.ToString());
                            return (int)TcControllerReturnType.ConnectionError;
                        }

                        var buffer = new byte[length];
                        Buffer.BlockCopy(data, offset, buffer, 0, length);

                        foreach (var handler in MessageHandlers)
                        {
                            handler.ReceivePacket(buffer);
                        }
                        if (buffer[1] == (byte)PacketType.Response)
                        {
                            desiredCallBacks.Add(buffer[4]);
                        }
                        offset += length;

                        if (data.Length == offset)
                        {
                            loop = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Instance.Log("Exception raised", "ReadQueueData");
                    Logger.Instance.Log(e.StackTrace, "ReadQueueData");
                    throw;
                }
            }
            else
            {
                //Single Packet
                if (data[1] == (byte)PacketType.Response)
                {
                    desiredCallBacks.Add(data[4]);
                }
                foreach (var handler in MessageHandlers)
                {
                    handler.ReceivePacket(data);
                }
            }

            // While waiting for anything other than a logon reply, a logon response means the
            // panel asked for a new logon, and that result wins over the others.
            if (type != (byte)Command.Logon)
            {
                if (desiredCallBacks.Any(c => c == (byte)Command.Logon))
                {
                    return (int)TcControllerReturnType.LogonNeeded;
                }
            }
            // If no response matched the awaited command, the caller is told another packet is
            // still needed.
            if (!desiredCallBacks.Any(c => c == type))
                return (int)TcControllerReturnType.PacketNeeded;

            return (int)TcControllerReturnType.Ok;
        }

        /// <summary>
        /// Decrypts the packet
        /// </summary>
        /// <param name="data"> The data to be decrypted.</param>
        private byte[] DecryptPacket(byte[] data)
        {
            // Unlike ReadQueueData, this marks the session IV as set itself once it has been
            // established.
            if (Crypto.SessionIvSet == false)
            {
                Crypto.SetSessionIv();
                Crypto.SessionIvSet = true;
            }

            return Crypto.GetDecryptedData(data);
        }

        /// <summary>
        /// Sends a packet to the intrusion panel
        /// </summary>
        /// <param name="packet">The packet to be send</param>
        public void SendQueuePacket(TcPacket packet)
        {
            byte[] data;

            if (SynevioPanel.UseEncryption)
            {
                // The sequence number goes up before each encryption, so every encrypted packet
                // carries a new number.
                Crypto.IncrementAesSequenceNumber();
                data = Crypto.GetEncryptedData(packet);
            }
            else
            {
                data = packet.GetPacketBytes();
            }

            // A -1 from SendData becomes an exception that names the packet; listeners are not
            // called in that case.
            if (EliteComm.SendData(data) == -1)
                throw new Exception(string.Format("Error sending packet {0}", packet));

            foreach (var listener in PacketListeners)
            {
                // Listeners receive the plain packet bytes, not the encrypted bytes that were
                // sent.
                listener.LogMessage(packet.GetPacketBytes());
            }
        }


        #region Queue Methods
        /// <summary>
        /// Synchronized locks this instance and _queueLock is taken inside it; the returned
        /// sequence number comes from Queue.AddPacket.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public byte AddQueuePacket(TcPacket tcPacket)
        {
            byte sequenceNumber;
            lock (_queueLock)
            {
                sequenceNumber = Queue.AddPacket(tcPacket);
            }

            return sequenceNumber;
        }

        public void AddLogQueuePacket()
        {
            // Prevents more than one log pointer request from waiting in the queue at once.
            if (!Queue.HasCommand(Command.GetLogPointer))
            {
                AddQueuePacket(TcLog.GetLogPointer());
            }
        }

        #endregion

        /// <summary>
        /// Updates various states of the panel trough the Queue.
        /// </summary>
        public void Synchronize()
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), SynevioPanel.Name);

            if (!SynevioPanel.Enabled)
            return;

            // The monitoring mask is set to 0 for the whole sync and restored from the panel's
            // EventMessages at the end.
            AddQueuePacket(GetMonitoringConfigPacket("00000000")); // Disable for now to not log every command
            // Area and zone detail and state requests are placed between StartSync and EndSync
            // control packets, in that order.
            AddQueuePacket(TcSync.GetControlPacket(ControlCommand.StartSync));
            GenerateAreaDetailPackets();
            GenerateZoneDetailPackets();
            GenerateAreaStatePackets();
            GenerateZoneStatePackets();
            AddQueuePacket(TcSync.GetControlPacket(ControlCommand.EndSync));
            AddQueuePacket(GetMonitoringConfigPacket(SynevioPanel.EventMessages));
        }

        public void GenerateZoneDetailPackets()
        {
            // One detail request per zone, from 1 up to the zone capacity of the panel type.
            for (var i = 1; i <= SynevioDictionaries.ZoneCountCapacity[SynevioPanel.PanelType]; i++)
            {
                AddQueuePacket(TcSync.GetZoneDetails(i, SynevioPanel.PanelType));
            }
        }

        public void GenerateZoneTextPackets()
        {
            // Zone text is requested four zones at a time; e.g. a capacity of 12 gives requests
            // starting at 1, 5 and 9.
            for (var i = 1; i <= SynevioDictionaries.ZoneCountCapacity[SynevioPanel.PanelType]; i = i + 4)
            {
                AddQueuePacket(TcSync.GetZoneText(i,4));
            }
        }

        public void GenerateZoneStatePackets()
        {
            switch (SynevioPanel.PanelType)
            {
                // An unknown panel type queues no zone state request; a type outside the listed
                // cases throws.
                case PanelType.Unknown:
                    break;
                case PanelType.Pe12:
                case PanelType.Pe24:
                case PanelType.Pe48:
                case PanelType.Pe88:
                case PanelType.Pe168:
                    // The numeric value of the PanelType enum is passed as the count argument of a
                    // single request starting at zone 1.
                    AddQueuePacket(TcSync.GetZoneState(1, (byte)SynevioPanel.PanelType, SynevioPanel.PanelType));
                    break;
                case PanelType.Pe640:
                    // Zones are split into four requests: 1–168, 169–336, 337–504 and 505–640.
                    AddQueuePacket(TcSync.GetZoneState(1, 168, SynevioPanel.PanelType)); // Pe640
                    AddQueuePacket(TcSync.GetZoneState(169, 168, SynevioPanel.PanelType));
                    AddQueuePacket(TcSync.GetZoneState(337, 168, SynevioPanel.PanelType));
                    AddQueuePacket(TcSync.GetZoneState(505, 136, SynevioPanel.PanelType));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void GenerateAreaDetailPackets()
        {

            // Uses a byte counter because GetAreaDetails takes a byte area number.
            for (var i = (byte)1; i <= SynevioDictionaries.AreaCountCapacity[SynevioPanel.PanelType]; i++)
            {
                AddQueuePacket(TcSync.GetAreaDetails(i));
            }
        }

        public void GenerateAreaTextPackets()
        {
            // Area text is requested four areas at a time, with the start number cast to byte.
            for (var i = 1; i <= SynevioDictionaries.AreaCountCapacity[SynevioPanel.PanelType]; i += 4)
            {
                AddQueuePacket(TcSync.GetAreaText((byte)i, 4));
            }
        }

        public void GenerateAreaStatePackets()
        {
            Logger.Instance.Log($@"Generating area state request messages",SynevioPanel.Name);
            // A single area-flags request with arguments 0 and 24, whatever the panel type.
            AddQueuePacket(TcSync.GetAreaFlags(0, 24));
        }

        /// <summary>
        /// Generates the log packets.
        /// </summary>
        /// <param name="pointer"></param>
        /// <param name="step"></param>
        /// <param name="packetType"></param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void GenerateLogPackets(int pointer, byte step, LogPacketType packetType)
        {
            // TcLogManager builds the requests from the panel's stored LogPointer to the given
            // pointer, using the log memory size for this panel type and the given step and packet
            // type.
            var logMemorySize = SynevioDictionaries.LogMemorySize[SynevioPanel.PanelType];
            var list = TcLogManager.GetLogPackets(SynevioPanel.LogPointer, pointer, logMemorySize, step, packetType);

            Logger.Instance.Log($@"{SynevioReflection.GetCurrentMethod()} of type {packetType} from index {SynevioPanel.LogPointer} to {pointer} step {step} ", SynevioPanel.Name);
            // Each log request is queued through AddQueuePacket; the Synchronized lock taken by
            // this method is re-entered there on the same thread.
            list.ForEach(c => AddQueuePacket(c));
        }
    }
}
