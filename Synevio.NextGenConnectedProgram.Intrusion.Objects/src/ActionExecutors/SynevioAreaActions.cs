namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Actions that can be taken against an area.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioAreaActions
    {
        /// <summary>
        /// No action.
        /// </summary>
        [EnumMember]
        None,
    
        /// <summary>
        /// Perform an arm on this area.
        /// </summary>
        [EnumMember]
        Arm,

        /// <summary>
        /// Part arm.
        /// </summary>
        [EnumMember]
        PartArm,

        /// <summary>
        /// Disarm this area.
        /// </summary>
        [EnumMember]
        Disarm,

        /// <summary>
        /// Reset this area.
        /// </summary>
        [EnumMember]
        Reset,

        /// <summary>
        /// Do-nothing.
        /// </summary>
        [EnumMember]
        Thingy,

        /// <summary>
        /// Get details.
        /// </summary>
        [EnumMember]
        GetDetails,
    }
}
