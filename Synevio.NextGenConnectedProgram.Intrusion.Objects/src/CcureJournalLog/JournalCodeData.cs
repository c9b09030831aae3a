namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog
{
    /// <summary>
    /// Message codes of the driver's journal entries.
    /// </summary>
    public static class JournalCodeData
    {
        public enum JournalCode
        {
            /// <summary>
            /// An area changed state.
            /// </summary>
            AreaStatus = 1,

            /// <summary>
            /// A panel's communication state changed.
            /// </summary>
            PanelCommunicationStatus = 2,

            /// <summary>
            /// A raw event read from the panel's log.
            /// </summary>
            SynevioLogMessage = 3,

            /// <summary>
            /// A line of the panel's text log, or a driver note in that form.
            /// </summary>
            TextLogMessage = 4,

            /// <summary>
            /// A zone changed state.
            /// </summary>
            ZoneStatus = 5
        }
    }
}
