/*
 * AES framing of the panel link when the panel uses encryption. Both ends follow this layout:
 *
 *   frame      = 't' (0x74) + ciphertext
 *   ciphertext = AES-CBC(key, session IV, plaintext) with PKCS7 padding, so it has
 *                blocks = unpadded plaintext length / 16 + 1 blocks of 16 bytes
 *   plaintext  = seq(4) + n(2) + packet(n - 1) + check(1)
 *     seq    : the AES sequence number, big-endian uint32. The driver increments its number before
 *              each frame it sends; the panel answers with the number of the frame it answers and
 *              the driver takes over the number it reads.
 *     n      : big-endian uint16, the number of bytes after these two (packet and check byte).
 *     packet : the plain packet without its 't' marker: type, length, sequence, payload, CRC-8
 *              (TcPacket.GetPacketBytesForAes; length and CRC-8 still count and cover the marker).
 *     check  : CRC-8 (CheckSum.CalcCrc8) over seq, n and packet.
 *   Several frames may follow one another in one read: 't' + blocks, 't' + blocks, ...
 *   A reader decrypts the first block alone to learn the block count (GetBlockLength), decrypts
 *   the whole frame (GetDecryptedData, padding removed) and rebuilds the plain packet as
 *   't' + plaintext[6 .. length - 2].
 *   Session IV: the configured IV, used for every frame in both directions. SetSessionIv starts a
 *   session with it; a socket reset restores it as well.
 * Key and IV are the panel record's hex strings as bytes (key 16, 24 or 32 bytes, IV 16 bytes).
 */
using System;
using System.Security.Cryptography;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    public class TcAesCryptography
    {
        private const int BlockSize = 16;
        private const int HeaderLength = 6; // seq(4) + n(2)

        private readonly byte[] _key;
        private readonly byte[] _configuredIv;

        public TcAesCryptography(byte[] key, byte[] iv)
        {
            _key = key;
            _configuredIv = iv;
            IV = (byte[])iv?.Clone();
        }

        /// <summary>
        /// True once the session IV of the current connection is set.
        /// </summary>
        public bool SessionIvSet { get; set; }

        /// <summary>
        /// The IV of the current session.
        /// </summary>
        public byte[] IV { get; set; }

        /// <summary>
        /// The sequence number of the last frame sent or read.
        /// </summary>
        public uint AesSequenceNumber { get; set; }

        public void IncrementAesSequenceNumber()
        {
            unchecked
            {
                AesSequenceNumber++;
            }
        }

        /// <summary>
        /// Starts the session with the configured IV.
        /// </summary>
        public void SetSessionIv()
        {
            IV = (byte[])_configuredIv?.Clone();
            SessionIvSet = true;
        }

        /// <summary>
        /// The number of 16-byte blocks of the frame whose first cipher block is given.
        /// </summary>
        public int GetBlockLength(byte[] firstBlock)
        {
            if (firstBlock == null || firstBlock.Length < BlockSize)
                throw new ArgumentException("A whole first block is needed", "firstBlock");

            byte[] plain;
            using (var aes = CreateAes(PaddingMode.None))
            using (var decryptor = aes.CreateDecryptor())
            {
                plain = decryptor.TransformFinalBlock(firstBlock, 0, BlockSize);
            }

            var n = (plain[4] << 8) | plain[5];
            return (HeaderLength + n) / BlockSize + 1;
        }

        /// <summary>
        /// Decrypts a whole frame (without its 't') and returns its plaintext without padding:
        /// seq(4) + n(2) + packet + check byte. Throws CryptographicException on a damaged frame.
        /// </summary>
        public byte[] GetDecryptedData(byte[] data)
        {
            byte[] plain;
            using (var aes = CreateAes(PaddingMode.PKCS7))
            using (var decryptor = aes.CreateDecryptor())
            {
                plain = decryptor.TransformFinalBlock(data, 0, data.Length);
            }

            if (plain.Length < HeaderLength + 1 || ((plain[4] << 8) | plain[5]) != plain.Length - HeaderLength ||
                CheckSum.CalcCrc8(StringUtils.SubArray(plain, 0, plain.Length - 1)) != plain[plain.Length - 1])
            {
                throw new CryptographicException("Encrypted frame is damaged");
            }

            return plain;
        }

        /// <summary>
        /// The frame of the packet under the current sequence number: 't' + AES-CBC blocks.
        /// </summary>
        public byte[] GetEncryptedData(TcPacket packet)
        {
            var packetBytes = packet.GetPacketBytesForAes();
            var n = packetBytes.Length + 1;

            var plain = new byte[HeaderLength + n];
            plain[0] = (byte)(AesSequenceNumber >> 24);
            plain[1] = (byte)(AesSequenceNumber >> 16);
            plain[2] = (byte)(AesSequenceNumber >> 8);
            plain[3] = (byte)AesSequenceNumber;
            plain[4] = (byte)(n >> 8);
            plain[5] = (byte)n;
            Buffer.BlockCopy(packetBytes, 0, plain, HeaderLength, packetBytes.Length);
            plain[plain.Length - 1] = CheckSum.CalcCrc8(StringUtils.SubArray(plain, 0, plain.Length - 1));

            byte[] cipher;
            using (var aes = CreateAes(PaddingMode.PKCS7))
            using (var encryptor = aes.CreateEncryptor())
            {
                cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }

            var frame = new byte[cipher.Length + 1];
            frame[0] = 0x74; // 't'
            Buffer.BlockCopy(cipher, 0, frame, 1, cipher.Length);
            return frame;
        }

        private Aes CreateAes(PaddingMode padding)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = padding;
            aes.Key = _key;
            aes.IV = IV;
            return aes;
        }
    }
}
