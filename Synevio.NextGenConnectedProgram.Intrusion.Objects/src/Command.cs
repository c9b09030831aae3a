namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Command constants.
    /// </summary>
    public enum Command
    {
        /// <summary>
        /// Logon.
        /// </summary>
        Logon = 0x01,

        /// <summary>
        /// Get zone state.
        /// </summary>
        GetZoneState = 0x02,

        /// <summary>
        /// Get zone details.
        /// </summary>
        GetZoneDetails = 0x03,

        /// <summary>
        /// Omit zone.
        /// </summary>
        OmitZone = 0x04,

        /// <summary>
        /// Unomit zone.
        /// </summary>
        UnOmitZone = 0x05,

        /// <summary>
        /// Arm areas.
        /// </summary>
        ArmAreas = 0x06,

        /// <summary>
        /// Get protocol version.
        /// </summary>
        GetProtocolVersion = 0x07,

        /// <summary>
        /// Disarm areas.
        /// </summary>
        DisarmAreas = 0x08,

        /// <summary>
        /// Reset areas.
        /// </summary>
        ResetAreas = 0x09,

        /// <summary>
        /// Get system flags.
        /// </summary>
        GetSystemFlags = 0x0A,

        /// <summary>
        /// Get area flags.
        /// </summary>
        GetAreaFlags = 0x0B,

        /// <summary>
        /// Send keypress.
        /// </summary>
        SendKeyPress = 0x0C,

        /// <summary>
        /// Get LCD display.
        /// </summary>
        GetLcdDisplay = 0x0D,

        /// <summary>
        /// Set LCD display.
        /// </summary>
        SetLcdDisplay = 0x0E,

        /// <summary>
        /// Get log pointer.
        /// </summary>
        GetLogPointer = 0x0F,

        /// <summary>
        /// Get raw log event.
        /// </summary>
        GetRawLogEvent = 0x10,

        /// <summary>
        /// Get text log event.
        /// </summary>
        GetTextLogEvent = 0x11,

        /// <summary>
        /// Get PC X10 outputs.
        /// </summary>
        GetPcX10Outputs = 0x12,

        /// <summary>
        /// Set PC X10 outputs.
        /// </summary>
        SetPcX10Outputs = 0x13,

        /// <summary>
        /// Get output state.
        /// </summary>
        GetOutputState = 0x14,

        /// <summary>
        /// Set output state.
        /// </summary>
        SetOutputState = 0x15,

        /// <summary>
        /// Get panel identification.
        /// </summary>
        GetPanelIdentification = 0x16,

        /// <summary>
        /// Get date time.
        /// </summary>
        GetDateTime = 0x17,

        /// <summary>
        /// Set date time.
        /// </summary>
        SetDateTime = 0x18,

        /// <summary>
        /// Gets system power.
        /// </summary>
        GetSystemPower = 0x19,

        /// <summary>
        /// Add user.
        /// </summary>
        AddUser = 0x1A,

        /// <summary>
        /// Gets user.
        /// </summary>
        GetUser = 0x1B,

        /// <summary>
        /// Deletes user.
        /// </summary>
        DeleteUser = 0x1C,

        /// <summary>
        /// Arms as user.
        /// </summary>
        ArmAsUser = 0x1D,

        /// <summary>
        /// Disarm as user.
        /// </summary>
        DisarmAsUser = 0x1E,

        /// <summary>
        /// Sets zone text.
        /// </summary>
        SetZoneText = 0x1F,

        /// <summary>
        /// Gets zone text.
        /// </summary>
        GetZoneText = 0x20,

        /// <summary>
        /// Sets area text.
        /// </summary>
        SetAreaText = 0x21,

        /// <summary>
        /// Gets area text.
        /// </summary>
        GetAreaText = 0x22,

        /// <summary>
        /// Gets area details.
        /// </summary>
        GetAreaDetails = 0x23,

        /// <summary>
        /// Gets zone changes.
        /// </summary>
        GetZoneChanges = 0x24,

        /// <summary>
        /// Sets event messages.
        /// </summary>
        SetEventMessages = 0x25,

        /// <summary>
        /// Acknowledge: the panel's reply packet type ('R') that every reply carries at byte 1.
        /// </summary>
        ACK = 0x52
    }
}
