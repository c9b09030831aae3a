namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio panel communication state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioPanelCommunicationState
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        [EnumMember]
        Unknown = 1,

        /// <summary>
        /// Offline state.
        /// </summary>
        [EnumMember]
        Offline = 2,

        /// <summary>
        /// Failed state.
        /// </summary>
        [EnumMember]
        Failed = 3,

        /// <summary>
        /// Normal state.
        /// </summary>
        [EnumMember]
        Normal = 4,

        /// <summary>
        /// Synchronizing state.
        /// </summary>
        [EnumMember]
        Synchronizing = 5
    }
}
