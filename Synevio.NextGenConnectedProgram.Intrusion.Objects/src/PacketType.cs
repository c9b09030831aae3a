namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- Packet types.
    /// </summary>
    public enum PacketType
    {
        /// <summary>
        /// The C character.
        /// </summary>
        Command = 67,

        /// <summary>
        /// The R character.
        /// </summary>
        Response = 82,

        /// <summary>
        /// The M character.
        /// </summary>
        Unsolicited = 77,

        /// <summary>
        /// The c character.
        /// </summary>
        Control = 99
    }
}
