/*
 * The packet queue of one panel and its worker thread. Packets go to the panel one at a time in
 * the order they were added; each waits for its answer before the next is sent. AddPacket gives
 * each packet its sequence number (1..255, wrapping) and, for requests whose answer does not say
 * which zone or log event it starts at (zone states, zone details, raw log events), keeps a state
 * pair (TcTextPair) of sequence number and start number for the packet processors.
 *
 * The worker connects the controller's EliteComm (a new connection starts with a logon), sends
 * the head packet through TcController.SendQueuePacket and reads its answer through
 * TcController.ReadQueueData:
 *   Ok              -> the packet is done, the connect retries are reset;
 *   PacketNeeded    -> other packets came first: read again (up to PacketReadRetries reads);
 *   LogonNeeded     -> a logon with the panel's PIN is sent and answered, then the packet again;
 *   ConnectionError -> the panel goes Offline, the socket is reset, a retry is counted and the
 *                      worker reconnects.
 * A packet that got no answer after PacketAttempts sends is dropped. While the queue is empty the
 * worker reads the packets the panel sends on its own. Every KeepAlive seconds it calls
 * TcController.KeepAliveTimerElapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    public class Queue
    {
        private const int PacketReadRetries = 10; // reads for one answer while other packets arrive
        private const int PacketAttempts = 3; // sends of one packet before it is dropped
        private const int IdleWait = 100; // ms the idle worker waits for packets from the panel
        private const int StopWait = 5000; // ms Start waits for a stopping worker

        private readonly TcController _controller;
        private readonly object _lock = new object();
        private readonly List<QueueEntry> _packets = new List<QueueEntry>();
        private readonly List<TcTextPair> _statePairs = new List<TcTextPair>();
        private byte _sequenceNumber;
        private volatile Thread _worker;
        private volatile bool _stopRequested;
        private volatile bool _stopped = true;
        private volatile QueueState _state = QueueState.Inactive;
        private DateTime _processingSince;
        private DateTime _lastKeepAlive;

        private class QueueEntry
        {
            public TcPacket Packet;
            public TcTextPair StatePair;
            public int Attempts;
        }

        public Queue(TcController controller)
        {
            _controller = controller;
        }

        #region State

        /// <summary>
        /// True from Start until Reset.
        /// </summary>
        public bool Started { get; private set; }

        /// <summary>
        /// True when no worker runs: before Start, after Reset and when the worker ended.
        /// </summary>
        public bool Stopped
        {
            get { return _stopped; }
        }

        /// <summary>
        /// True while the worker runs and is not asked to stop.
        /// </summary>
        public bool Working
        {
            get { return !_stopped && !_stopRequested; }
        }

        /// <summary>
        /// True while the panel cannot be reached (set by a failed connect or a connection error,
        /// cleared by the next connect).
        /// </summary>
        public bool Error { get; private set; }

        public QueueState CurrentState
        {
            get { return _state; }
        }

        public int QueueCount
        {
            get
            {
                lock (_lock)
                {
                    return _packets.Count;
                }
            }
        }

        /// <summary>
        /// Seconds spent on the packet being processed now, 0 when not processing.
        /// </summary>
        public double ProcessingTime()
        {
            return _state == QueueState.Processing ? (DateTime.Now - _processingSince).TotalSeconds : 0;
        }

        #endregion

        #region Packets and state pairs

        /// <summary>
        /// Adds a packet at the end of the queue and returns the sequence number it got.
        /// </summary>
        public byte AddPacket(TcPacket packet)
        {
            lock (_lock)
            {
                packet.TcpSequenceNumber = NextSequenceNumber();
                if (_stopRequested && Thread.CurrentThread == _worker)
                {
                    // A stopping worker's packet processors do not refill a reset queue.
                    return packet.TcpSequenceNumber;
                }

                var entry = new QueueEntry { Packet = packet, StatePair = CreateStatePair(packet) };
                if (entry.StatePair != null)
                {
                    _statePairs.Add(entry.StatePair);
                }
                _packets.Add(entry);
                return packet.TcpSequenceNumber;
            }
        }

        public bool HasCommand(Command command)
        {
            lock (_lock)
            {
                return _packets.Any(e => e.Packet.Type == PacketType.Command && e.Packet.PayLoad != null &&
                                         e.Packet.PayLoad.Length > 0 && e.Packet.Command == command);
            }
        }

        /// <summary>
        /// The start number kept for the request with this sequence number, -1 when there is none.
        /// </summary>
        public int GetStatePairValue(byte sequence)
        {
            lock (_lock)
            {
                var pair = _statePairs.FirstOrDefault(p => p.Sequence == sequence);
                return pair == null ? -1 : pair.Start;
            }
        }

        public void RemoveStatePair(byte sequence)
        {
            lock (_lock)
            {
                var pair = _statePairs.FirstOrDefault(p => p.Sequence == sequence);
                if (pair != null)
                {
                    _statePairs.Remove(pair);
                }
            }
        }

        private byte NextSequenceNumber()
        {
            lock (_lock)
            {
                _sequenceNumber = _sequenceNumber == byte.MaxValue ? (byte)1 : (byte)(_sequenceNumber + 1);
                return _sequenceNumber;
            }
        }

        /// <summary>
        /// The pair of a request whose answer the processors number from the requested start:
        /// GetZoneState and GetRawLogEvent (command, start, count), GetZoneDetails (command, zone).
        /// The start is one byte or a word (low byte first), as TcBitmap writes it.
        /// </summary>
        private static TcTextPair CreateStatePair(TcPacket packet)
        {
            if (packet.Type != PacketType.Command || packet.PayLoad == null || packet.PayLoad.Length < 2)
                return null;

            var payLoad = packet.PayLoad;
            int numberLength;
            int count;
            switch (packet.Command)
            {
                case Command.GetZoneState:
                case Command.GetZoneText:
                case Command.GetAreaText:
                case Command.GetRawLogEvent:
                    numberLength = payLoad.Length - 2;
                    count = payLoad[payLoad.Length - 1];
                    break;
                case Command.GetZoneDetails:
                    numberLength = payLoad.Length - 1;
                    count = 1;
                    break;
                default:
                    return null;
            }
            if (numberLength < 1 || numberLength > 2)
                return null;

            return new TcTextPair
            {
                Sequence = packet.TcpSequenceNumber,
                Start = numberLength == 1 ? payLoad[1] : TcBitmap.GetIntFromByteArray(new[] { payLoad[1], payLoad[2] }),
                Count = count
            };
        }

        private QueueEntry PeekEntry()
        {
            lock (_lock)
            {
                return _packets.FirstOrDefault();
            }
        }

        private void RemoveEntry(QueueEntry entry)
        {
            lock (_lock)
            {
                _packets.Remove(entry);
                if (entry.StatePair != null)
                {
                    _statePairs.Remove(entry.StatePair);
                }
            }
        }

        #endregion

        #region Start and stop

        /// <summary>
        /// Starts the worker (a running one is kept).
        /// </summary>
        public void Start()
        {
            var previous = _worker;
            if (previous != null && previous.IsAlive)
            {
                if (!_stopRequested)
                    return;
                if (previous != Thread.CurrentThread)
                    previous.Join(StopWait);
            }

            lock (_lock)
            {
                _stopRequested = false;
                _stopped = false;
                Started = true;
                Error = false;
                _lastKeepAlive = DateTime.Now;
                _state = QueueState.Working;
                _worker = new Thread(Run) { IsBackground = true, Name = "Queue " + _controller.SynevioPanel.Name };
                _worker.Start();
            }
        }

        /// <summary>
        /// Stops the worker and empties the queue. The worker ends after its current step (an answer
        /// being read is still handed on, so it cannot change the panel state after the stop); it
        /// touches neither the queue nor the connection any more.
        /// </summary>
        public void Reset()
        {
            Logger.Instance.Log("Queue reset with " + QueueCount + " packets", _controller.SynevioPanel.Name);
            lock (_lock)
            {
                _stopRequested = true;
                Started = false;
                _packets.Clear();
                _statePairs.Clear();
            }

            var worker = _worker;
            var waitUntil = DateTime.Now.AddMilliseconds(StopWait);
            while (worker != null && worker != Thread.CurrentThread && worker.IsAlive && DateTime.Now < waitUntil)
            {
                // StopCommunications holds the controller's lock, which the worker's packet
                // processors need to queue packets: wait on it so that it is free meanwhile.
                if (Monitor.IsEntered(_controller))
                    Monitor.Wait(_controller, 50);
                else
                    worker.Join(50);
            }

            lock (_lock)
            {
                _stopped = true;
                _state = QueueState.Stopped;
            }
        }

        private bool IsCurrentWorker()
        {
            return !_stopRequested && _worker == Thread.CurrentThread;
        }

        #endregion

        #region Worker

        private void Run()
        {
            var panelName = _controller.SynevioPanel.Name;
            Logger.Instance.Log("Queue worker started", panelName);
            try
            {
                while (IsCurrentWorker())
                {
                    try
                    {
                        KeepAlive();
                        if (!Connect())
                            continue;

                        var entry = PeekEntry();
                        if (entry == null)
                        {
                            ReadUnsolicited();
                        }
                        else
                        {
                            Process(entry);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} Exception: {e.Message}", panelName);
                        Logger.Instance.Log(e.StackTrace, panelName);
                        ConnectionError();
                    }
                }
            }
            finally
            {
                lock (_lock)
                {
                    if (_worker == Thread.CurrentThread)
                    {
                        _stopped = true;
                        _state = QueueState.Stopped;
                    }
                }
                Logger.Instance.Log("Queue worker stopped", panelName);
            }
        }

        private void KeepAlive()
        {
            var keepAlive = _controller.SynevioPanel.KeepAlive;
            if (keepAlive <= 0 || (DateTime.Now - _lastKeepAlive).TotalSeconds < keepAlive)
                return;

            _lastKeepAlive = DateTime.Now;
            try
            {
                _controller.KeepAliveTimerElapsed();
            }
            catch (Exception e)
            {
                Logger.Instance.Log($"{SynevioReflection.GetCurrentMethod()} Exception: {e.Message}", _controller.SynevioPanel.Name);
            }
        }

        /// <summary>
        /// Connects when not connected. A failed connect sets Error, takes the panel Offline and
        /// counts a retry (which waits the controller's reconnect time).
        /// </summary>
        private bool Connect()
        {
            var comm = _controller.EliteComm;
            if (comm == null)
            {
                _stopRequested = true;
                return false;
            }
            if (comm.Connected)
                return true;

            _state = QueueState.Connecting;
            try
            {
                comm.Connect();
            }
            catch (Exception e)
            {
                Logger.Instance.Log($"Connect to {_controller.SynevioPanel.IpAddress}:{_controller.SynevioPanel.PortNumber} failed: {e.Message}",
                    _controller.SynevioPanel.Name);
                if (!IsCurrentWorker())
                    return false;
                Error = true;
                SetOffline();
                _controller.AddCommConnectRetries();
                return false;
            }

            Error = false;
            LogonFirst();
            // The packet handler brings a panel that answers to Normal only from the states it
            // knows as not connected, so any other state (Unknown, Failed ...) becomes Offline first.
            switch (_controller.SynevioPanel.CommunicationState)
            {
                case SynevioPanelCommunicationState.Normal:
                case SynevioPanelCommunicationState.AlarmCondition:
                case SynevioPanelCommunicationState.Offline:
                case SynevioPanelCommunicationState.NotCommunicating:
                case SynevioPanelCommunicationState.Trying:
                    break;
                default:
                    _controller.SetPanelCommunicationState(SynevioPanelCommunicationState.Offline);
                    break;
            }
            _state = QueueState.Working;
            return true;
        }

        /// <summary>
        /// A new connection starts with a logon: one is put at the head of the queue unless the
        /// head packet is a logon already. It also brings a panel that was Offline back.
        /// </summary>
        private void LogonFirst()
        {
            lock (_lock)
            {
                var head = _packets.FirstOrDefault();
                if (head != null && head.Packet.Type == PacketType.Command && head.Packet.PayLoad != null &&
                    head.Packet.PayLoad.Length > 0 && head.Packet.Command == Command.Logon)
                    return;

                var logon = TcSync.Logon(_controller.SynevioPanel.UserPin);
                logon.TcpSequenceNumber = NextSequenceNumber();
                _packets.Insert(0, new QueueEntry { Packet = logon });
            }
        }

        private void SetOffline()
        {
            var state = _controller.SynevioPanel.CommunicationState;
            if (state != SynevioPanelCommunicationState.Offline && state != SynevioPanelCommunicationState.Failed)
            {
                _controller.SetPanelCommunicationState(SynevioPanelCommunicationState.Offline);
            }
        }

        /// <summary>
        /// The connection failed: the panel goes Offline, the socket is reset and a retry counted.
        /// </summary>
        private void ConnectionError()
        {
            if (!IsCurrentWorker())
                return;

            Error = true;
            SetOffline();
            _controller.ResetSocket();
            _controller.AddCommConnectRetries();
        }

        private void Process(QueueEntry entry)
        {
            entry.Attempts++;
            var result = Exchange(entry.Packet);
            if (!IsCurrentWorker())
                return;

            if (result == TcControllerReturnType.Ok)
            {
                RemoveEntry(entry);
                Error = false;
                _controller.ResetConnectRetries();
                _state = QueueState.Working;
                return;
            }

            Logger.Instance.Log($"Packet {entry.Packet} (sequence {entry.Packet.TcpSequenceNumber}) attempt {entry.Attempts}: {result}",
                _controller.SynevioPanel.Name);
            if (entry.Attempts >= PacketAttempts)
            {
                Logger.Instance.Log($"Packet {entry.Packet} dropped without answer", _controller.SynevioPanel.Name);
                RemoveEntry(entry);
            }
            if (result == TcControllerReturnType.ConnectionError)
            {
                ConnectionError();
            }
            _state = QueueState.Working;
        }

        /// <summary>
        /// Sends the packet and reads its answer; when the panel asks for a logon, logs on once and
        /// sends the packet again.
        /// </summary>
        private TcControllerReturnType Exchange(TcPacket packet)
        {
            var logonSent = false;
            while (true)
            {
                var result = SendAndRead(packet);
                if (result != TcControllerReturnType.LogonNeeded || logonSent || !IsCurrentWorker())
                    return result;

                Logger.Instance.Log($"Logon needed for {packet}", _controller.SynevioPanel.Name);
                logonSent = true;
                var logon = TcSync.Logon(_controller.SynevioPanel.UserPin);
                logon.TcpSequenceNumber = NextSequenceNumber();
                var logonResult = SendAndRead(logon);
                if (logonResult != TcControllerReturnType.Ok)
                    return logonResult;
            }
        }

        private TcControllerReturnType SendAndRead(TcPacket packet)
        {
            _processingSince = DateTime.Now;
            _state = QueueState.Processing;
            try
            {
                _controller.SendQueuePacket(packet);
            }
            catch (Exception e)
            {
                Logger.Instance.Log(e.Message, _controller.SynevioPanel.Name);
                return TcControllerReturnType.ConnectionError;
            }

            var type = (byte)packet.Command;
            var result = TcControllerReturnType.PacketNeeded;
            for (var read = 0; read < PacketReadRetries && result == TcControllerReturnType.PacketNeeded && IsCurrentWorker(); read++)
            {
                result = Read(type);
            }
            return result;
        }

        private TcControllerReturnType Read(byte type)
        {
            try
            {
                return (TcControllerReturnType)_controller.ReadQueueData(type);
            }
            catch (Exception e)
            {
                Logger.Instance.Log($"Reading the answer failed: {e.Message}", _controller.SynevioPanel.Name);
                return TcControllerReturnType.ConnectionError;
            }
        }

        /// <summary>
        /// With nothing to send, reads what the panel sends on its own (events); a closed
        /// connection shows here as a connection error.
        /// </summary>
        private void ReadUnsolicited()
        {
            _state = QueueState.NoWork;
            var comm = _controller.EliteComm;
            if (comm == null || !comm.WaitForData(IdleWait) || !IsCurrentWorker())
                return;

            if (Read(0x00) == TcControllerReturnType.ConnectionError)
            {
                ConnectionError();
            }
        }

        #endregion
    }
}
