namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets
{
    using System.Net;

    /// <summary>
    /// The callback invoked from the thread.
    /// </summary>
    /// <param name="bytes">The message bytes to process.</param>
    public delegate void MessageThreadCallback(int bytes, 
        EndPoint remoteEndpoint = default(EndPoint));
}
