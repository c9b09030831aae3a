namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio zone monitor state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneMonitorState
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Disabled
        /// </summary>
        [EnumMember]
        Disabled,

        /// <summary>
        /// Alarm
        /// </summary>
        [EnumMember]
        Alarm,

        /// <summary>
        /// Bypass
        /// </summary>
        [EnumMember]
        Bypass,

        /// <summary>
        /// Active
        /// </summary>
        [EnumMember]
        Active,

        /// <summary>
        /// Inactive
        /// </summary>
        [EnumMember]
        Inactive,

        /// <summary>
        /// Supervision
        /// </summary>
        [EnumMember]
        Supervision,

        /// <summary>
        /// Open
        /// </summary>
        [EnumMember]
        Open,

        /// <summary>
        /// Closed
        /// </summary>
        [EnumMember]
        Closed,
    }
}
