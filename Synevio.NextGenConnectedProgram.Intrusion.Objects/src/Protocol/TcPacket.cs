/*
 * Frames a payload into a packet of marker, type, length, sequence, payload and CRC-8, and reads
 * fields back from a received buffer held in Bytes. Both builders read PayLoad, so it must be set
 * first, and the parse methods need Bytes assigned.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public class TcPacket
    {
        #region Properties

        public PacketType Type { get; set; }
        public byte Length { get; set; }
        public byte TcpSequenceNumber { get; set; }
        public byte[] PayLoad { get; set; }
        public byte CRC { get; set; }
        public byte[] Bytes { get; set; }

        public TcPacket(PacketType type)
        {
            this.Type = type;
        }

        #endregion

        public virtual byte[] GetPacketBytes()
        {
            PacketBuffer buffer = PacketBuffer.New(255);
            buffer.Add("t");
            buffer.Add(this.Type);
            // Length counts the payload plus five framing bytes (marker, type, length, sequence,
            // CRC), so a 3-byte payload gives 8; Convert.ToByte throws once the payload passes 250
            // bytes.
            buffer.Add(Convert.ToByte(this.PayLoad.Length + 5));
            buffer.Add(this.TcpSequenceNumber);
            buffer.Add(this.PayLoad);

            // The CRC-8 covers every byte added so far, marker included.
            buffer.Add(CheckSum.CalcCrc8(buffer.GetData()));

            return buffer.GetData();
        }

        public virtual byte[] GetPacketBytesForAes()
        {
            PacketBuffer aesBuffer = PacketBuffer.New(255);
            aesBuffer.Add(this.Type);
            aesBuffer.Add(Convert.ToByte(this.PayLoad.Length + 5));
            aesBuffer.Add(this.TcpSequenceNumber);
            aesBuffer.Add(this.PayLoad);


            PacketBuffer buffer = PacketBuffer.New(255);
            buffer.Add("t");
            buffer.Add(this.Type);
            buffer.Add(Convert.ToByte(this.PayLoad.Length + 5));
            buffer.Add(this.TcpSequenceNumber);
            buffer.Add(this.PayLoad);

            // The CRC is taken over the marker-prefixed form although the returned bytes omit the
            // marker, so a checker must add the marker back before comparing.
            aesBuffer.Add(CheckSum.CalcCrc8(buffer.GetData()));

            return aesBuffer.GetData();
        }

        public byte ParsePacketLength()
        {
            // Index 2 assumes Bytes starts with the marker, then the type.
            return Bytes[2];
        }

        public byte ParsePacketSequence()
        {
            return Bytes[3];
        }

        public byte[] ParsePayLoad()
        {
            int len = Bytes.Length - 5;

            byte[] payLoad = new byte[len];

            // Copies everything from index 4, after the sequence, up to the CRC.
            Buffer.BlockCopy(Bytes, 4, payLoad, 0, len);

            return payLoad;
        }

        public byte ParseCrc()
        {
            // The received CRC, the last byte of Bytes.
            byte[] raw = Bytes;
            return raw[raw.Length - 1];
        }

        public static char GetPacketType(byte type)
        {
            switch (type)
            {
                case (byte)PacketType.Command: return 'C';

                case (byte)PacketType.Response: return 'R';

                case (byte)PacketType.Unsolicited: return 'M';

                case (byte)PacketType.Control: return 'X';

                default: return '?';
            }
        }

        public Command Command
        {
            get
            {
                // Throws if PayLoad is null or empty.
                return (Command)this.PayLoad[0];
            }
        }

        public override string ToString()
        {
            return this.Command.ToString();
        }
    }
}
