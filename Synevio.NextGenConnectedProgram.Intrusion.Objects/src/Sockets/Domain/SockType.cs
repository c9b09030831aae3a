namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets.Domain
{
    /// <summary>
    /// The different sock types.
    /// </summary>
    public enum SockType
    {
        /// <summary>
        /// TCP.
        /// </summary>
        Tcp,

        /// <summary>
        /// UDP.
        /// </summary>
        Udp
    }
}
