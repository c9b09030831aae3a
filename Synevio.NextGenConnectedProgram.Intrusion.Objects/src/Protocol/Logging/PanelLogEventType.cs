/*
 * Byte codes of log events. SynevioDictionaries.BuildLogEventTypes turns each member name into the
 * journal text by splitting it at capitals, so renaming a member changes what the journal shows.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging
{
    /// <summary>
    /// Event type codes of the panel's event log: the first byte of every log event, raw or
    /// sent as a log event message. SynevioDictionaries.LogEventTypeDictionary names them.
    /// </summary>
    public enum PanelLogEventType : byte
    {
        /// <summary>
        /// The codes run from 0x01 to 0x2C without a gap; 0x00 and every code above 0x2C have no
        /// member and are named "Event 0xNN" instead.
        /// </summary>
        AlarmActive = 0x01,
        AlarmRestore = 0x02,
        TamperActive = 0x03,
        TamperRestore = 0x04,
        ZoneFault = 0x05,
        ZoneFaultRestore = 0x06,
        ZoneOmitted = 0x07,
        ZoneUnomitted = 0x08,
        ZoneMasked = 0x09,
        ZoneMaskRestore = 0x0A,
        AreaArmed = 0x0B,
        AreaPartArmed = 0x0C,
        AreaDisarmed = 0x0D,
        ArmFailed = 0x0E,
        AlarmAbort = 0x0F,
        AreaReset = 0x10,
        ExitStarted = 0x11,
        EntryStarted = 0x12,
        PanicAlarm = 0x13,
        DuressAlarm = 0x14,
        FireAlarm = 0x15,
        MedicalAlarm = 0x16,
        MainsFail = 0x17,
        MainsRestore = 0x18,
        BatteryLow = 0x19,
        BatteryRestore = 0x1A,
        PanelTamper = 0x1B,
        PanelTamperRestore = 0x1C,
        BellTamper = 0x1D,
        BellTamperRestore = 0x1E,
        EngineerEntered = 0x1F,
        EngineerExited = 0x20,
        DateTimeChanged = 0x21,
        CodeTamper = 0x22,
        CommsFail = 0x23,
        CommsRestore = 0x24,
        RemoteLogon = 0x25,
        RemoteLogoff = 0x26,
        PowerUp = 0x27,
        LogCleared = 0x28,
        TestCall = 0x29,
        ServiceDue = 0x2A,
        WalkTestStarted = 0x2B,
        /// <summary>
        /// The byte base type keeps every value within the 256 codes that BuildLogEventTypes casts
        /// to.
        /// </summary>
        WalkTestEnded = 0x2C
    }
}
