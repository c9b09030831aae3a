/*
 * Writes panel, area, zone and communication events into the journal. Each log method creates a
 * Journaling2 entry of SynevioJournalLogType, sets local and UTC times, names a primary object
 * (with the panel as secondary for area and zone), picks a persist option, sets NoForward, adds
 * tagged items, sets a SynevioJournal message code with a journal code, and sends. Only the raw
 * and text methods catch exceptions; the others let them reach the caller. GetDateTime decodes a
 * date and time from fixed packet offsets.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog
{
    using System;
    using SoftwareHouse.CrossFire.Common.Objects;
    using SoftwareHouse.NextGen.Common.SecurityObjects;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

    public static class SynevioLogMessageHandler
    {
        public static void LogRawMessage(Intrusion.Objects.SynevioPanel synevioPanel, SynevioLogEvent synevioLogEvent)
        {
            try
            {
                Journaling2 jl = new Journaling2(typeof(SynevioJournalLogType));

                // ToUniversalTime treats a Local or Unspecified timestamp as local time and leaves
                // a Utc one unchanged, so MessageUTC depends on the event's DateTimeKind.
                jl.MessageUTC = synevioLogEvent.TimeStamp.ToUniversalTime();
                jl.MessageDateTime = synevioLogEvent.TimeStamp;
                jl.PrimaryObject = synevioPanel;
                jl.PrimaryObjectKey = synevioPanel.ObjectKey;
                jl.PrimaryObjectName = synevioPanel.Name;
                // Raw events are persisted as data, unlike text and communication messages, which
                // use NoJournalLog.
                jl.PersistOption = SoftwareHouse.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum.Data;
                jl.NoForward = true;
                // A type or group missing from its dictionary throws KeyNotFoundException, which
                // the catch below turns into a log line and no journal entry.
                jl.AddMessageItem("EventType", SynevioDictionaries.LogEventTypeDictionary[synevioLogEvent.EventType]);
                jl.AddMessageItem("GroupType", SynevioDictionaries.LogGroupTypeDictionary[synevioLogEvent.GroupType]);
                jl.AddMessageItem("Parameters", synevioLogEvent.ParameterId);
                // These tag names match the first four tags of SynevioFormatGeneralMessage, whose
                // message id is the SynevioLogMessage code used below.
                jl.AddMessageItem("AreaMap", Utils.TcBitmap.GetAreaMapReadable(synevioLogEvent.Partitions));
                jl.SetMessageCode("SynevioJournal", LogFormatter.GetReadableMessageText(synevioLogEvent), (int)JournalCodeData.JournalCode.SynevioLogMessage);
                jl.Send();
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, keyed by the panel's object id; the exception
                // message is not included.
                Logger.Instance.Log(e.StackTrace, synevioPanel.ObjectID.ToString());
            }
        }

        public static void LogTextMessage(Intrusion.Objects.SynevioPanel synevioPanel, string message)
        {
            try
            {
                Journaling2 jl = new Journaling2(typeof(SynevioJournalLogType));

                // The date and time come from the message text itself, not from the current clock.
                DateTime messageDateTime = LogFormatter.GetMessageDateTimeFromTextLog(message);
                jl.MessageUTC = messageDateTime.ToUniversalTime();
                jl.MessageDateTime = messageDateTime;
                jl.PrimaryObject = synevioPanel;
                jl.PrimaryObjectKey = synevioPanel.ObjectKey;
                jl.PrimaryObjectName = synevioPanel.Name;
                jl.PersistOption = SoftwareHouse.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum.NoJournalLog;
                jl.NoForward = true;
                // The first 16 characters are dropped for this item; a shorter message makes
                // Substring throw and no entry is sent.
                jl.AddMessageItem("TextLogMessage", message.Substring(16));
                jl.SetMessageCode("SynevioJournal", message, (int)JournalCodeData.JournalCode.TextLogMessage);
                jl.Send();
            }
            catch (Exception e)
            {
                Logger.Instance.Log(e.StackTrace, synevioPanel.ObjectID.ToString());
            }
        }

        public static void LogAreaMessage(SynevioPanel synevioPanel, SynevioArea synevioArea, SynevioAreaMonitorState code)
        {
            // With no try block, a null area or panel or a failing Send throws to the caller.
            Journaling2 jl = new Journaling2(typeof(SynevioJournalLogType));
            jl.MessageUTC = DateTime.UtcNow;
            jl.MessageDateTime = DateTime.Now;
            jl.PrimaryObject = synevioArea;
            jl.PrimaryObjectKey = synevioArea.ObjectKey;
            jl.PrimaryObjectName = synevioArea.Name;
            jl.SecondaryObject = synevioPanel;
            jl.SecondaryObjectKey = synevioPanel.ObjectKey;
            jl.SecondaryObjectName = synevioPanel.Name;
            jl.PersistOption = SoftwareHouse.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum.Data;
            jl.NoForward = true;
            jl.AddMessageItem("PrimaryObjectName", synevioArea.Name);
            jl.AddMessageItem("SecondaryObjectName", synevioPanel.Name);
            jl.AddMessageItem("AreaState", code.ToString());
            // code.ToString() gives the enum member name, or the number for an undefined value,
            // and serves as both item and message text.
            jl.SetMessageCode("SynevioJournal", code.ToString(), (int)JournalCodeData.JournalCode.AreaStatus);
            jl.Send();
        }

        public static void LogCommunicationMessage(SynevioPanel synevioPanel, SynevioPanelCommunicationState commState)
        {
            Journaling2 jl = new Journaling2(typeof(SynevioJournalLogType));
            jl.MessageUTC = DateTime.UtcNow;
            jl.MessageDateTime = DateTime.Now;
            jl.PrimaryObject = synevioPanel;
            jl.PrimaryObjectKey = synevioPanel.ObjectKey;
            jl.PrimaryObjectName = synevioPanel.Name;
            jl.PersistOption = SoftwareHouse.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum.NoJournalLog;
            jl.NoForward = true;
            jl.AddMessageItem("PrimaryObjectName", synevioPanel.Name);
            // The state enum is added as a value, unlike area and zone states, which are added as
            // strings.
            jl.AddMessageItem("CommunicationState", commState);
            jl.SetMessageCode("SynevioJournal", commState.ToString(), (int)JournalCodeData.JournalCode.PanelCommunicationStatus);
            jl.Send();
        }

        public static void LogZoneMessage(SynevioPanel synevioPanel, SynevioZone synevioZone, SynevioZoneMonitorState state)
        {
            Journaling2 jl = new Journaling2(typeof(SynevioJournalLogType));
            jl.MessageUTC = DateTime.UtcNow;
            jl.MessageDateTime = DateTime.Now;
            jl.PrimaryObject = synevioZone;
            jl.PrimaryObjectKey = synevioZone.ObjectKey;
            jl.PrimaryObjectName = synevioZone.Name;
            jl.SecondaryObject = synevioPanel;
            jl.SecondaryObjectKey = synevioPanel.ObjectKey;
            jl.SecondaryObjectName = synevioPanel.Name;
            jl.PersistOption = SoftwareHouse.CrossFire.Common.ObjectDefinitions.JournalLogProcessControlEnum.Data;
            jl.NoForward = true;
            jl.AddMessageItem("PrimaryObjectName", synevioZone.Name);
            jl.AddMessageItem("SecondaryObjectName", synevioPanel.Name);
            jl.AddMessageItem("ZoneState", state.ToString());
            jl.SetMessageCode("SynevioJournal", state.ToString(), (int)JournalCodeData.JournalCode.ZoneStatus);
            jl.Send();
        }

        public static DateTime GetDateTime(byte[] packetBytes)
        {
            // Day, month and year-minus-2000 sit at offsets 5, 6 and 7, then hour, minute and
            // second at 8 to 10; a byte out of range, such as month 0, makes the DateTime
            // constructor throw ArgumentOutOfRangeException, and an array shorter than 11 bytes
            // throws IndexOutOfRangeException.
            return new DateTime(
                        packetBytes[7] + 2000,
                        packetBytes[6],
                        packetBytes[5],
                        packetBytes[8],
                        packetBytes[9],
                        packetBytes[10]);
        }
    }
}
