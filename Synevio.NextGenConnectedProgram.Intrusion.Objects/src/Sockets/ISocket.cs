namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets
{
    /// <summary>
    /// A socket connection to a panel, as the socket modifiers take it (EliteComm is one).
    /// </summary>
    public interface ISocket
    {
    }
}
