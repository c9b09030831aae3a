/*
 * Handler whose Process does nothing, so a packet given to it is dropped without logging or state
 * change.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    using Controllers;

    public class NullPacketProcessor : GeneralPacketProcessor
    {
        public NullPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            // Null Packet Processor
        }
    }
}
