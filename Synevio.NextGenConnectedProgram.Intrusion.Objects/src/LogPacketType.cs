namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- log packet type.
    /// </summary>
    public enum LogPacketType
    {
        /// <summary>
        /// Raw.
        /// </summary>
        Raw = 0x00,

        /// <summary>
        /// Text.
        /// </summary>
        Text = 0x01
    }
}
