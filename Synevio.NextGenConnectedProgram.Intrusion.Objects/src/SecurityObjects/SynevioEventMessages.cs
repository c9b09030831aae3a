namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio event messages.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioEventMessages
    {
        /// <summary>
        /// Debug
        /// </summary>
        [EnumMember]
        Debug = 0x01,

        /// <summary>
        /// Zone
        /// </summary>
        [EnumMember]
        Zone = 0x02,

        /// <summary>
        /// Area
        /// </summary>
        [EnumMember]
        Area = 0x04,

        /// <summary>
        /// Output
        /// </summary>
        [EnumMember]
        Output = 0x08,

        /// <summary>
        /// User
        /// </summary>
        [EnumMember]
        User = 0x10,

        /// <summary>
        /// Log
        /// </summary>
        [EnumMember]
        Log = 0x20
    }
}
