namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    /// <summary>
    /// The outcome of reading a panel answer (TcController.ReadQueueData returns it as an int).
    /// </summary>
    public enum TcControllerReturnType
    {
        /// <summary>
        /// The answer to the packet sent was received.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// Other packets were received, the answer is still to come.
        /// </summary>
        PacketNeeded = 1,

        /// <summary>
        /// The panel asks for a logon before it answers.
        /// </summary>
        LogonNeeded = 2,

        /// <summary>
        /// Nothing, or nothing readable, was received: the connection is to be reset.
        /// </summary>
        ConnectionError = 3
    }
}
