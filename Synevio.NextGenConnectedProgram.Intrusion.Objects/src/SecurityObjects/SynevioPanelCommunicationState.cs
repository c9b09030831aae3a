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
        Synchronizing = 5,

        /// <summary>
        /// Not communicating: no exchange with the panel has started.
        /// </summary>
        [EnumMember]
        NotCommunicating = 6,

        /// <summary>
        /// Trying to reach the panel.
        /// </summary>
        [EnumMember]
        Trying = 7,

        /// <summary>
        /// Communicating while the panel reports an alarm condition.
        /// </summary>
        [EnumMember]
        AlarmCondition = 8,

        /// <summary>
        /// No readers connected.
        /// </summary>
        [EnumMember]
        NoReadersConnected = 9,

        /// <summary>
        /// Communicating, the panel is busy.
        /// </summary>
        [EnumMember]
        Busy = 10,

        /// <summary>
        /// The panel is disabled, so no communication is kept.
        /// </summary>
        [EnumMember]
        Disabled = 11
    }
}
