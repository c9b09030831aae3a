namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication
{
    /// <summary>
    /// Delegate -- Connect to endpoint of the Elite Communications Module.
    /// </summary>
    public delegate void ConnectEliteComm();
}
