namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Constants -- System area flags.
    /// </summary>
    public enum AreaFlags
    {
        /// <summary>
        /// Alarm.
        /// </summary>
        Alarm = 0,

        /// <summary>
        /// Guard alarm.
        /// </summary>
        GuardAlarm = 1,

        /// <summary>
        /// Guard access alarm.
        /// </summary>
        GuardAccessAlarm = 2,

        /// <summary>
        /// Entry alarm.
        /// </summary>
        EntryAlarm = 3,

        /// <summary>
        /// Confirmed alarm.
        /// </summary>
        ConfirmedAlarm = 4,

        /// <summary>
        /// Twenty-four hour audible alarm.
        /// </summary>
        TwentyFourHourAudibleAlarm = 5,

        /// <summary>
        /// Twenty-four hour silent alarm.
        /// </summary>
        TwentyFourHourSilentAlarm = 6,

        /// <summary>
        /// Twenty-four hour gas alarm.
        /// </summary>
        TwentyFourHourGasAlarm = 7,

        /// <summary>
        /// PA alarm.
        /// </summary>
        PAAlarm = 8,

        /// <summary>
        /// PA silent alarm.
        /// </summary>
        PASilentAlarm = 9,

        /// <summary>
        /// Duress alarm.
        /// </summary>
        DuressAlarm = 10,

        /// <summary>
        /// Fire alarm.
        /// </summary>
        FireAlarm = 11,

        /// <summary>
        /// Medical alarm.
        /// </summary>
        MedicalAlarm = 12,

        /// <summary>
        /// Auxiliary alarm.
        /// </summary>
        AuxiliaryAlarm = 13,

        /// <summary>
        /// Tamper alarm.
        /// </summary>
        TamperAlarm = 14,

        /// <summary>
        /// Abort.
        /// </summary>
        Abort = 15,

        /// <summary>
        /// Ready.
        /// </summary>
        Ready = 16,

        /// <summary>
        /// Entry.
        /// </summary>
        Entry = 17,

        /// <summary>
        /// Second Entry.
        /// </summary>
        SecondEntry = 18,

        /// <summary>
        /// Exit.
        /// </summary>
        Exit = 19,

        /// <summary>
        /// Entry exit.
        /// </summary>
        Entry_Exit = 20,

        /// <summary>
        /// Armed.
        /// </summary>
        Armed = 21,

        /// <summary>
        /// Full armed.
        /// </summary>
        FullArmed = 22,

        /// <summary>
        /// Part armed.
        /// </summary>
        PartArmed = 23,

        /// <summary>
        /// Part arming.
        /// </summary>
        PartArming = 24,

        /// <summary>
        /// Force armable.
        /// </summary>
        ForceArmable = 25,

        /// <summary>
        /// Forced armed.
        /// </summary>
        ForceArmed = 26,

        /// <summary>
        /// Arm failed.
        /// </summary>
        ArmFailed = 27,

        /// <summary>
        /// Bell SAB.
        /// </summary>
        BellSAB = 28,

        /// <summary>
        /// Bell SCB.
        /// </summary>
        BellSCB = 29,

        /// <summary>
        /// Strobe.
        /// </summary>
        Strobe = 30,

        /// <summary>
        /// Detector latch.
        /// </summary>
        DetectorLatch = 31,

        /// <summary>
        /// Detector reset.
        /// </summary>
        DetectorReset = 32,

        /// <summary>
        /// Walk test.
        /// </summary>
        WalkTest = 33,

        /// <summary>
        /// Omitted.
        /// </summary>
        Omitted = 34,

        /// <summary>
        /// Twenty-four hour omit.
        /// </summary>
        TwentyFourHourOmit = 35,

        /// <summary>
        /// Reset required.
        /// </summary>
        ResetRequired = 36,

        /// <summary>
        /// Door strike.
        /// </summary>
        DoorStrike = 37,

        /// <summary>
        /// Chime mimic.
        /// </summary>
        ChimeMimic = 38,

        /// <summary>
        /// Chime enabled.
        /// </summary>
        ChimeEnabled = 39,

        /// <summary>
        /// Double knock active.
        /// </summary>
        DoubleKnockActive = 40,

        /// <summary>
        /// Beam pair.
        /// </summary>
        BeamPair = 41,

        /// <summary>
        /// Zone on test.
        /// </summary>
        Zoneontest = 42,

        /// <summary>
        /// Test failed.
        /// </summary>
        TestFailed = 43,

        /// <summary>
        /// Internal alarm.
        /// </summary>
        InternalAlarm = 44,

        /// <summary>
        /// Auto arming.
        /// </summary>
        AutoArming = 45,

        /// <summary>
        /// Time arming.
        /// </summary>
        TimeArming = 46,

        /// <summary>
        /// First code entered.
        /// </summary>
        FirstCodeEntered = 47,

        /// <summary>
        /// Second code entered.
        /// </summary>
        SecondCodeEntered = 48,

        /// <summary>
        /// Area secured.
        /// </summary>
        AreaSecured = 49,

        /// <summary>
        /// Part arm 1.
        /// </summary>
        PartArm1 = 50,

        /// <summary>
        /// Part arm 2.
        /// </summary>
        PartArm2 = 51,

        /// <summary>
        /// Part arm 3.
        /// </summary>
        PartArm3 = 52,

        /// <summary>
        /// Custom alarm.
        /// </summary>
        CustomAlarm = 53,

        /// <summary>
        /// Zone warning.
        /// </summary>
        ZoneWarning = 54,

        /// <summary>
        /// Arm fail warning.
        /// </summary>
        ArmFailWarning = 55,

        /// <summary>
        /// Forced entry.
        /// </summary>
        ForcedEntry = 56,

        /// <summary>
        /// Zones locked out.
        /// </summary>
        ZonesLockedOut = 57,

        /// <summary>
        /// All armed.
        /// </summary>
        AllArmed = 58,

        /// <summary>
        /// Time arm disabled.
        /// </summary>
        TimeArmDisabled = 59,

        /// <summary>
        /// Armed and alarm.
        /// </summary>
        Armed_Alarm = 60,

        /// <summary>
        /// Intruder alarm.
        /// </summary>
        IntruderAlarm = 61,

        /// <summary>
        /// Speaker mimic.
        /// </summary>
        SpeakerMimic = 62,

        /// <summary>
        /// Full armed exit.
        /// </summary>
        FullArmed_Exit = 63,

        /// <summary>
        /// Detector fault.
        /// </summary>
        DetectorFault = 64,

        /// <summary>
        /// Detector masked.
        /// </summary>
        DetectorMasked = 65,

        /// <summary>
        /// Fault present.
        /// </summary>
        FaultPresent = 66,

        /// <summary>
        /// LED control.
        /// </summary>
        LEDcontrol = 67,

        /// <summary>
        /// Full armded entry.
        /// </summary>
        FullArmedEntry = 68,

        /// <summary>
        /// fire sounder.
        /// </summary>
        FireSounder = 69,

        /// <summary>
        /// PA confirmed.
        /// </summary>
        PAConfirmed = 70,

        /// <summary>
        /// Confirmed intruder.
        /// </summary>
        ConfirmedIntruder = 71,

        /// <summary>
        /// Seismic alarm.
        /// </summary>
        SeismicAlarm = 72
    }
}
