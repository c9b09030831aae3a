namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Actions that can be taken against a zone.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneActions
    {
        /// <summary>
        /// No action.
        /// </summary>
        [EnumMember]
        None,

        /// <summary>
        /// Perform an omit on this zone.
        /// </summary>
        [EnumMember]
        Omit,

        /// <summary>
        /// Unomit this zone.
        /// </summary>
        [EnumMember]
        UnOmit,

        /// <summary>
        /// Get details.
        /// </summary>
        [EnumMember]
        GetDetails,
    }
}
