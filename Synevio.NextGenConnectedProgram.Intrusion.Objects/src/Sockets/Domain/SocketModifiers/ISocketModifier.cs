namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets.Domain.SocketModifiers
{
    using Sockets;

    /// <summary>
    /// The solution for command pattern used to modify sockets.
    /// </summary>
    public interface ISocketModifier
    {
        /// <summary>
        /// Applies changes to a socket.
        /// </summary>
        /// <param name="socket">
        /// The socket object.
        /// </param>
        /// <returns>
        /// The new socket.
        /// </returns>
        ISocket Apply(ISocket socket);
    }
}
