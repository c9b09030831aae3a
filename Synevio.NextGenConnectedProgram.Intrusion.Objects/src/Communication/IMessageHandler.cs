namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    /// <summary>
    /// Interface -- handles system messages for the diagnostics form.
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// Publishes a packet.
        /// </summary>
        /// <param name="packetBytes">
        /// The packet bytes.
        /// </param>
        void ReceivePacket(byte[] packetBytes);
    }
}
