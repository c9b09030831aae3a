namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio online state.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioOnlineState
    {
        /// <summary>
        /// Offline.
        /// </summary>
        [EnumMember]
        Offline,

        /// <summary>
        /// Online.
        /// </summary>
        [EnumMember]
        Online
    }
}
