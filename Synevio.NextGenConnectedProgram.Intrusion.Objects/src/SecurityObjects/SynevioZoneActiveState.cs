namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio zone active state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneActiveState
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Secure.
        /// </summary>
        [EnumMember]
        Secure,

        /// <summary>
        /// Active.
        /// </summary>
        [EnumMember]
        Active,

        /// <summary>
        /// Tampered.
        /// </summary>
        [EnumMember]
        Tampered,

        /// <summary>
        /// Short circuited.
        /// </summary>
        [EnumMember]
        Short  
    }
}
