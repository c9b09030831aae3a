namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio zone alarm state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneAlarmState
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Alarmed.
        /// </summary>
        [EnumMember]
        Alarm,

        /// <summary>
        /// Normal.
        /// </summary>
        [EnumMember]
        Normal
    }
}
