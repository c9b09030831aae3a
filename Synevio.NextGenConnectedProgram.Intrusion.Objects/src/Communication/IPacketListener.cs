namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    /// <summary>
    /// Interface -- Handles log messages for the system log. 
    /// </summary>
    public interface IPacketListener
    {
        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="packetBytes">
        /// The packet bytes.
        /// </param>
        void LogMessage(byte[] packetBytes);
    }
}
