namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- control commands.
    /// </summary>
    public enum ControlCommand
    {
        /// <summary>
        /// Start sync.
        /// </summary>
        StartSync = 0x01,

        /// <summary>
        /// End sync.
        /// </summary>
        EndSync = 0x02
    }
}
