namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils
{
    public static class CheckSum
    {
        private const byte Polynomial = 0x07;

        /// <summary>
        /// CRC-8 (polynomial x^8 + x^2 + x + 1, initial value 0, no reflection, no final XOR) over
        /// all bytes; "123456789" gives 0xF4. Packets carry it as their last byte.
        /// </summary>
        public static byte CalcCrc8(byte[] data)
        {
            byte crc = 0;
            foreach (var b in data)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ Polynomial) : (byte)(crc << 1);
                }
            }

            return crc;
        }
    }
}
