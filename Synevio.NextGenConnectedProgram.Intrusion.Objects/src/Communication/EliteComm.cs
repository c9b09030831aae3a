/*
 * TCP client to the panel's communications module. Connect throws when the panel cannot be
 * reached; SendData and ReadSocket never throw: a failing socket is closed, so Connected turns
 * false and the caller reconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    public class EliteComm : ISocket
    {
        private const int ConnectTimeout = 3000; // ms to wait for the panel to accept
        private const int ReadTimeout = 1000; // ms to wait for the first byte of an answer
        private const int ReadGapTimeout = 50; // ms to wait for more bytes of the same answer
        private const int MaxReadLength = 4096;

        private readonly string _ipAddress;
        private readonly int _port;
        private readonly object _socketLock = new object();
        private volatile Socket _socket;

        public EliteComm(string ipAddress, int port)
        {
            _ipAddress = ipAddress;
            _port = port;
        }

        /// <summary>
        /// True while the socket is open and its last operation succeeded.
        /// </summary>
        public bool Connected
        {
            get
            {
                var socket = _socket;
                try
                {
                    return socket != null && socket.Connected;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Opens a new connection to the panel (an open one is closed first).
        /// </summary>
        public void Connect()
        {
            CloseSocket();

            IPAddress address;
            if (!IPAddress.TryParse(_ipAddress ?? string.Empty, out address))
            {
                var addresses = Dns.GetHostAddresses(_ipAddress ?? string.Empty);
                address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ??
                          addresses.First();
            }

            var socket = new Socket(address.AddressFamily, SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                var result = socket.BeginConnect(address, _port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(ConnectTimeout))
                {
                    throw new SocketException((int)SocketError.TimedOut);
                }
                socket.EndConnect(result);
            }
            catch (Exception)
            {
                socket.Close();
                throw;
            }

            lock (_socketLock)
            {
                _socket = socket;
            }
            Logger.Instance.Log($"Connected to {_ipAddress}:{_port}", "EliteComm");
        }

        /// <summary>
        /// Sends the bytes. Returns the number of bytes sent, or -1 when not connected or the send failed.
        /// </summary>
        public int SendData(byte[] data)
        {
            var socket = _socket;
            if (socket == null || data == null)
                return -1;

            try
            {
                return socket.Send(data);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Logger.Instance.Log($"Send to {_ipAddress}:{_port} failed: {e.Message}", "EliteComm");
                CloseSocket();
                return -1;
            }
        }

        /// <summary>
        /// Waits a short time for data and returns all bytes that arrive together. Returns an empty
        /// array when nothing arrived or the connection is closed (the socket is then closed).
        /// </summary>
        public byte[] ReadSocket()
        {
            var socket = _socket;
            var received = new List<byte>();
            if (socket == null)
                return received.ToArray();

            try
            {
                if (!socket.Poll(ReadTimeout * 1000, SelectMode.SelectRead))
                    return received.ToArray();

                var buffer = new byte[1024];
                do
                {
                    var count = socket.Receive(buffer);
                    if (count == 0)
                    {
                        // Readable with nothing to read: the panel closed the connection.
                        Logger.Instance.Log($"Connection closed by {_ipAddress}:{_port}", "EliteComm");
                        CloseSocket();
                        break;
                    }
                    received.AddRange(buffer.Take(count));
                } while (received.Count < MaxReadLength && socket.Poll(ReadGapTimeout * 1000, SelectMode.SelectRead));
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Logger.Instance.Log($"Read from {_ipAddress}:{_port} failed: {e.Message}", "EliteComm");
                CloseSocket();
            }

            return received.ToArray();
        }

        /// <summary>
        /// Waits up to the given time until data (or the end of the connection) can be read.
        /// </summary>
        public bool WaitForData(int milliseconds)
        {
            var socket = _socket;
            if (socket == null)
                return false;

            try
            {
                return socket.Poll(milliseconds * 1000, SelectMode.SelectRead);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                CloseSocket();
                return false;
            }
        }

        /// <summary>
        /// Closes the connection, if any.
        /// </summary>
        public void CloseSocket()
        {
            Socket socket;
            lock (_socketLock)
            {
                socket = _socket;
                _socket = null;
            }
            if (socket == null)
                return;

            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // Already closed by the other side.
            }
            socket.Close();
        }
    }
}
