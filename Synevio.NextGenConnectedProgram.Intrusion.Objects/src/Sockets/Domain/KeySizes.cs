namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Sockets.Domain
{
    /// <summary>
    /// The key sizes.
    /// </summary>
    public enum KeySizes
    {
        /// <summary>
        /// 128 bit key.
        /// </summary>
        OneTwenyEight = 128,

        /// <summary>
        /// 192 bit key.
        /// </summary>
        OneNinetyTwo = 192,

        /// <summary>
        /// 256 bit key.
        /// </summary>
        TwoFiftySix = 256
    }
}
