/*
 * Builds one log event from raw bytes by asking the given parser for each field. Only the
 * constructor sets the event fields, and Index can be set from outside.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;


namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    public class SynevioLogEvent
    {
        public byte EventType { get; private set; }
        public byte GroupType { get; private set; }
        public int ParameterId { get; private set; }
        public byte[] Partitions { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public int Index { get; set; }
        public bool LogDelayed { get; private set; }
        public bool EventCommunicated { get; private set; }

        public SynevioLogEvent(byte[] bytes, ILogParser parser)
        {
            EventType = parser.GetEventType(bytes);
            GroupType = parser.GetGroupType(bytes);
            ParameterId = parser.GetParameter(bytes);
            Partitions = parser.GetPartitionBytes(bytes);
            // The parser picks out the date-time bytes, and TcLogManager turns them into the
            // timestamp. LogDelayed and EventCommunicated are never assigned, so they stay false.
            TimeStamp = TcLogManager.GetDateTime(parser.GetDateTimeBytes(bytes));
        }
    }
}
