namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio panel monitor state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioPanelMonitorState
    {
        /// <summary>
        /// Unknown state.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Disable state.
        /// </summary>
        [EnumMember]
        Disabled,

        /// <summary>
        /// Online state.
        /// </summary>
        [EnumMember]
        Online,

        /// <summary>
        /// Synchronizing state.
        /// </summary>
        [EnumMember]
        Synchronizing,

        /// <summary>
        /// Offline state.
        /// </summary>
        [EnumMember]
        Offline
    }
}
