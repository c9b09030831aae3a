namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The synevio keypad key.
    /// </summary>
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public enum SynevioKeypadKey
    {
        /// <summary>
        /// Zero key.
        /// </summary>
        [EnumMember]
        K0 = 0x00,

        /// <summary>
        /// One key.
        /// </summary>
        [EnumMember]
        K1 = 0x01,

        /// <summary>
        /// Two key.
        /// </summary>
        [EnumMember]
        K2 = 0x02,

        /// <summary>
        /// Three key.
        /// </summary>
        [EnumMember]
        K3 = 0x03,

        /// <summary>
        /// Four key.
        /// </summary>
        [EnumMember]
        K4 = 0x04,

        /// <summary>
        /// Five key.
        /// </summary>
        [EnumMember]
        K5 = 0x05,

        /// <summary>
        /// Six key.
        /// </summary>
        [EnumMember]
        K6 = 0x06,

        /// <summary>
        /// Seven key.
        /// </summary>
        [EnumMember]
        K7 = 0x07,

        /// <summary>
        /// Eight key.
        /// </summary>
        [EnumMember]
        K8 = 0x08,

        /// <summary>
        /// Nine key.
        /// </summary>
        [EnumMember]
        K9 = 0x09,

        /// <summary>
        /// Yes key.
        /// </summary>
        [EnumMember]
        Yes = 0x0A,

        /// <summary>
        /// No key.
        /// </summary>
        [EnumMember]
        No = 0x0B,

        /// <summary>
        /// Omit key.
        /// </summary>
        [EnumMember]
        Omit = 0x0C,

        /// <summary>
        /// Chime key.
        /// </summary>
        [EnumMember]
        Chime = 0x0D,

        /// <summary>
        /// Part key.
        /// </summary>
        [EnumMember]
        Part = 0x0E,

        /// <summary>
        /// Area key.
        /// </summary>
        [EnumMember]
        Area = 0x0F,

        /// <summary>
        /// Reset key.
        /// </summary>
        [EnumMember]
        Reset = 0x10,

        /// <summary>
        /// The menu key.
        /// </summary>
        [EnumMember]
        Menu = 0x11,

        /// <summary>
        /// The up key.
        /// </summary>
        [EnumMember]
        Up = 0x12,

        /// <summary>
        /// The down key.
        /// </summary>
        [EnumMember]
        Down = 0x13,
    }
}
