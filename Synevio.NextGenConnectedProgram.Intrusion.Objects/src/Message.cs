namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- Panel event messages.
    /// </summary>
    public enum Message
    {
        /// <summary>
        /// Debug messages.
        /// </summary>
        Debug = 0x00,

        /// <summary>
        /// Zone event messages.
        /// </summary>
        ZoneEvent = 0x01,

        /// <summary>
        /// Area event messages.
        /// </summary>
        AreaEvent = 0x02,

        /// <summary>
        /// Output event messages.
        /// </summary>
        OutputEvent = 0x03,

        /// <summary>
        /// User event messages.
        /// </summary>
        UserEvent = 0x04,

        /// <summary>
        /// Log event messages.
        /// </summary>
        LogEvent = 0x05
    }
}
