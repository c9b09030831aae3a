namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets.Domain
{
    /// <summary>
    /// The type of communication model to use.
    /// </summary>
    public enum SocketCommunicationTypes
    {
        /// <summary>
        /// The blocking model.
        /// </summary>
        Blocking,

        /// <summary>
        /// The non-blocking model.
        /// </summary>
        NonBlocking
    }
}
