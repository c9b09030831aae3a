/*
 * Describes how a raw panel log event is rendered in the journal: the message id ties it to the
 * SynevioLogMessage journal code, the format key names a resource entry, and the default string
 * has five placeholders matched by five tags in the same order.
 * SynevioLogMessageHandler.LogRawMessage writes entries with that code under the first four tag
 * names.
 */
using System.Collections.Generic;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog
{
    public class SynevioFormatGeneralMessage : SynevioJournalFormatBase
    {
        public override int MessageId
                    {
            get
            {
                return (int)JournalCodeData.JournalCode.SynevioLogMessage;
            }
        }

        public override string FormatKey
        {
            get
            {
                return "LogSynevioLogMessage_1";
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                // Placeholders {0} to {4} line up with event type, group type, parameters, area
                // map and primary object name.
                return "{0} [{1}] params [{2}] areamap [{3}] on SynevioPanel {4}";
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                return new List<FormatTagData>()
                {                    
                    new FormatTagData(TAG_EventType),
                    new FormatTagData(TAG_GroupType),
                    new FormatTagData(TAG_Params),
                    new FormatTagData(TAG_AreaMap),
                    new FormatTagData("PrimaryObjectName")
                }.ToArray();
            }
        }
    }
}
