namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// The queue state.
    /// </summary>
    public enum QueueState
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Working
        /// </summary>
        Working = 1,

        /// <summary>
        /// Waiting for delegate to process it.
        /// </summary>
        Waiting = 2,

        /// <summary>
        /// Being processed by the delegate.
        /// </summary>
        Processing = 3,

        /// <summary>
        /// Not processing anything.
        /// </summary>
        NoWork = 4,

        /// <summary>
        /// Inactive.
        /// </summary>
        Inactive = 5,

        /// <summary>
        /// Reading from the queue.
        /// </summary>
        Reading = 6,

        /// <summary>
        /// Thread has been stopped.
        /// </summary>
        Stopped = 7,

        /// <summary>
        /// Attemping to connect to the server
        /// </summary>
        Connecting = 8
    }
}
