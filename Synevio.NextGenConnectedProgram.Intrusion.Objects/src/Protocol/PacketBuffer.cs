/*
 * Collects payload bytes in a fixed-size array with a write position, then hands out a trimmed
 * copy. Builders call New, then the Add overloads in protocol order, then GetData. The array never
 * grows, so writing past its size (255 by default) throws.
 */
using System;
using System.Text;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public class PacketBuffer
    {
        private const int DefaultBufferSize = 255;     
        private int _bufferSize;
        private byte[] _bytes;
        private int _position;

        private PacketBuffer(int bufferSize)
        {
            InitiateBuffer(bufferSize);
        }

        private void InitiateBuffer(int bufferSize)
        {
            _bufferSize = bufferSize;
            _bytes = new byte[bufferSize];
            _position = 0;
        }

        /// <summary>
        /// Adopts the given array itself as storage and resumes writing at position.
        /// </summary>
        private PacketBuffer(int bufferSize, byte[] bytes, int position, bool finalized)
        {
            _bufferSize = bufferSize;
            _bytes = bytes;
            _position = position;
        }

        public static PacketBuffer New(int bufferSize = DefaultBufferSize)
        {
            return new PacketBuffer(bufferSize);
        }
        public void ResetPayload()
        {
            InitiateBuffer(_bufferSize);
        }
        public void Add(string data)
        {
            // ASCII encoding gives one byte per character; characters outside ASCII become '?'.
            Add(Encoding.ASCII.GetBytes(data));
        }

        public void Add(byte[] byteArray)
        {
            Buffer.BlockCopy(byteArray, 0, _bytes, _position, byteArray.Length);
            _position += byteArray.Length;
        }

        public void Add(byte b)
        {
            _bytes[_position] = b;
            _position++;
        }

        public byte[] GetData()
        {
            // The copy holds only the bytes written so far, so later Adds or a ResetPayload do not
            // change an array already returned.
            var returnData = new byte[_position];
            Buffer.BlockCopy(_bytes, 0, returnData, 0, _position);
            return returnData;
        }

        public void Add(int b)
        {
            // Convert.ToByte throws OverflowException outside 0 to 255 rather than truncating.
            Add(Convert.ToByte(b));
        }

        public void Add(Command command)
        {
            Add((byte)command);
        }

        public void Add(PacketType type)
        {
            Add((byte)type);
        }
    }
}
