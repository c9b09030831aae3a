namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio zone supervision state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneSupervisionState
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Masked state.
        /// </summary>
        [EnumMember]
        Masked,

        /// <summary>
        /// AutoBypassed state.
        /// </summary>
        [EnumMember]
        AutoBypassed,

        /// <summary>
        /// ManualBypassed state.
        /// </summary>
        [EnumMember]
        ManualBypassed,

        /// <summary>
        /// Fault state.
        /// </summary>
        [EnumMember]
        Fault,

        /// <summary>
        /// Failed test state.
        /// </summary>
        [EnumMember]
        FailedTest,

        /// <summary>
        /// Normal state.
        /// </summary>
        [EnumMember]
        Normal
    }
}
