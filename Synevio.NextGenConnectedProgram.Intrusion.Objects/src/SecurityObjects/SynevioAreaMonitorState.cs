namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio area monitor state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioAreaMonitorState
    {
        /// <summary>
        /// Disarmed
        /// </summary>
        [EnumMember]
        Disarmed,

        /// <summary>
        /// Exit
        /// </summary>
        [EnumMember]
        InExit,

        /// <summary>
        /// Entry
        /// </summary>
        [EnumMember]
        InEntry,

        /// <summary>
        /// Armed
        /// </summary>
        [EnumMember]
        Armed,

        /// <summary>
        /// Part armed
        /// </summary>
        [EnumMember]
        PartArmed,

        /// <summary>
        /// Alarmed
        /// </summary>
        [EnumMember]
        InAlarm,

        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown
    }
}
