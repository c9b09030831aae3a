namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- panel types.
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Premier 12.
        /// </summary>
        Pe12 = 12,

        /// <summary>
        /// Premier 24.
        /// </summary>
        Pe24 = 24,

        /// <summary>
        /// Premier 48.
        /// </summary>
        Pe48 = 48,

        /// <summary>
        /// Premier 88.
        /// </summary>
        Pe88 = 88,

        /// <summary>
        /// Premier 168.
        /// </summary>
        Pe168 = 168,   

        /// <summary>
        /// Premier 640.
        /// </summary>
        Pe640 = 640
    }
}
