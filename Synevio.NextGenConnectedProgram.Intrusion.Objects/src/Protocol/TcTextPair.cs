/*
 * Plain holder for a count, a start value and a byte-sized sequence number.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public class TcTextPair
    {
        public int Count { get; set; }
        public byte Sequence { get; set; }

        public int Start { get; set; }
    }
}
