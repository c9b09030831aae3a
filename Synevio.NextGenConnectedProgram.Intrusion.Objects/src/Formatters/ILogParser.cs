namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters
{
    /// <summary>
    /// The LogParser interface.
    /// </summary>
    public interface ILogParser
    {
        /// <summary>
        /// Get the event type contained in the log packet.
        /// </summary>
        /// <param name="data">
        /// The packet bytes.
        /// </param>
        /// <returns>
        /// The event type byte.
        /// </returns>
        byte GetEventType(byte[] data);

        /// <summary>
        /// Gets the group type contained in the log packet.
        /// </summary>
        /// <param name="data">
        /// The packet bytes.
        /// </param>
        /// <returns>
        /// The group type bytes.
        /// </returns>
        byte GetGroupType(byte[] data);
       
        /// <summary>
        /// Gets the parameter type contained in the log packet.
        /// </summary>
        /// <param name="data">
        /// The packet bytes.
        /// </param>
        /// <returns>
        /// The parameter bytes.
        /// </returns>
        int GetParameter(byte[] data);
        
        /// <summary>
        /// Gets the partitions contained in the log packet.
        /// </summary>
        /// <param name="data">
        /// The packet bytes.
        /// </param>
        /// <returns>
        /// The partition bytes.
        /// </returns>
        byte[] GetPartitionBytes(byte[] data);

        /// <summary>
        /// Gets the system time contained in the log packet.
        /// </summary>
        /// <param name="data">
        /// The packet bytes.
        /// </param>
        /// <returns>
        /// The time bytes.
        /// </returns>
        byte[] GetDateTimeBytes(byte[] data);
    }
}
