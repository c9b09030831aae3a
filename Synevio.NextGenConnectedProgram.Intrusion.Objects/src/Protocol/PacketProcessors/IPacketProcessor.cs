namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    using System;

    /// <summary>
    /// Packet processor interface.
    /// </summary>
    public interface IPacketProcessor : IDisposable
    {
        /// <summary>
        /// Processes a panel packet.
        /// </summary>
        void ProcessPacket();
    }
}
