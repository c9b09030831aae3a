namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- Area message types.
    /// </summary>
    public enum AreaMessageState
    {
        /// <summary>
        /// Disarmed.
        /// </summary>
        Disarmed = 0x00,

        /// <summary>
        /// Exit.
        /// </summary>
        Exit = 0x01,

        /// <summary>
        /// Entry.
        /// </summary>
        Entry = 0x02,

        /// <summary>
        /// Armed.
        /// </summary>
        Armed = 0x03,

        /// <summary>
        /// Part armed.
        /// </summary>
        PartArmed = 0x04,

        /// <summary>
        /// Alarmed.
        /// </summary>
        Alarm = 0x05
    }
}
