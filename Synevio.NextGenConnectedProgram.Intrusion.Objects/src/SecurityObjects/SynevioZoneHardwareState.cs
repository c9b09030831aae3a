namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The Synevio zone hardware state.
    /// </summary>
    [Flags]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioZoneHardwareState
    {
        /// <summary>
        /// Secured
        /// </summary>
        [EnumMember]
        Secured = 0,

        /// <summary>
        /// Active
        /// </summary>
        [EnumMember]
        Active = 1,

        /// <summary>
        /// Tampered
        /// </summary>
        [EnumMember]
        Tampered = 2,

        /// <summary>
        /// Fault
        /// </summary>
        [EnumMember]
        Fault = 4,

        /// <summary>
        /// Failed Test
        /// </summary>
        [EnumMember]
        FailedTest = 8,

        /// <summary>
        /// Alarmed
        /// </summary>
        [EnumMember]
        Alarmed = 16,

        /// <summary>
        /// Manual Bypassed
        /// </summary>
        [EnumMember]
        ManualBypassed = 32,

        /// <summary>
        /// Automatic Bypassed
        /// </summary>
        [EnumMember]
        AutoBypassed = 64,

        /// <summary>
        /// Masked
        /// </summary>
        [EnumMember]
        Masked = 128
    }
}
