namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio panel engineer mode.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioPanelEngineerMode
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown,
        
        /// <summary>
        /// Active
        /// </summary>
        [EnumMember]
        Active,

        /// <summary>
        /// Inactive
        /// </summary>
        [EnumMember]
        Inactive
    }
}
