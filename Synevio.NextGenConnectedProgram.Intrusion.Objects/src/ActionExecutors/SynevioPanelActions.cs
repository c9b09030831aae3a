namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Actions that can be taken against a panel.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioPanelActions
    {
        /// <summary>
        /// No action.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Sends the current date / time.
        /// </summary>
        [EnumMember]
        SendDateTime,

        /// <summary>
        /// Synchronizes the panel.
        /// </summary>
        [EnumMember]
        Sync,

        /// <summary>
        /// Gets area states.
        /// </summary>
        [EnumMember]
        GetAreaStates,

        /// <summary>
        /// Gets zone states.
        /// </summary>
        [EnumMember]
        GetZoneStates,

        /// <summary>
        /// Sends a key press.
        /// </summary>
        [EnumMember]
        SendKeyPress,
    }
}
