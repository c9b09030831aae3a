/*
 * Base journal-format type defining the tag names shared by the journal formats and log calls;
 * SynevioJournalLogType returns this type as its FormatBaseType, and SynevioLogMessageHandler
 * passes the same strings as literals when adding items.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog
{
    using SoftwareHouse.CrossFire.Common.DataServiceLayer;
    using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

    public class SynevioJournalFormatBase : MessageFormatBase
    {
        public const string TAG_EventType = "EventType";
        public const string TAG_GroupType = "GroupType";
        public const string TAG_Params = "Parameters";
        public const string TAG_AreaMap = "AreaMap";
        public const string TAG_Message = "LogMessage";
        public const string TAG_AreaActivity = "AreaActivity";
        public const string TAG_AreaState = "AreaState";
        public const string TAG_ZoneState = "ZoneState";
        public const string TAG_TextMessage = "TextLogMessage";
        public const string TAG_PanelCommState = "CommunicationState"; // for panel
        /// <summary>
        /// Also the message-code tag in every SetMessageCode call of the handler.
        /// </summary>
        public const string TAG_MessageCode = "SynevioJournal";
    }
}
