namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// The type of area arming used
    /// </summary>
    public enum AreaArmType : byte
    {
        /// <summary>
        /// A full arm is active
        /// </summary>
        FullArm = 0,
        /// <summary>
        /// Partial arm 1 is active
        /// </summary>
        PartArm1 = 1,
        /// <summary>
        /// Partial arm 2 is active
        /// </summary>
        PartArm2 = 2,
        /// <summary>
        /// Partial arm 3 is active
        /// </summary>
        PartArm3 = 3,        
    }
}
