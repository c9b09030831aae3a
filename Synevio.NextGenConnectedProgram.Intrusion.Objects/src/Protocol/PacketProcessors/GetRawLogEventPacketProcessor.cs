/*
 * Handles a reply carrying raw log records. The sequence number in byte 3 maps, through the
 * controller's queue, to a starting log index. The packet is cut into records whose width depends
 * on the panel type, and each record is parsed, logged as hex plus readable text, and handed to
 * the journal.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetRawLogEventPacketProcessor : GeneralPacketProcessor
    {
        public GetRawLogEventPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                var logEventSize = SynevioDictionaries.LogEventByteSize[Controller.SynevioPanel.PanelType];
                var logIndex = Controller.Queue.GetStatePairValue(PacketBytes[3]);
                // -1 means no queued entry has this sequence number; the exception reaches
                // ProcessPacket and is logged.
                if (logIndex == -1)
                {
                    throw new Exception(string.Format("Packet Sequence Number {0} not found", PacketBytes[3]));
                }
                // The pair is removed before parsing, so a record that fails to parse still frees
                // the sequence number.
                Controller.Queue.RemoveStatePair(PacketBytes[3]);
                var synevioEventByteLists = TcTextSplitter.GetItemBytes(logEventSize, PacketBytes);
                foreach (var synevioEventByteList in synevioEventByteLists)
                {
                    // Indexes run on from the queued value: starting at 40, three records get 40,
                    // 41 and 42.
                    var logEvent = new SynevioLogEvent(synevioEventByteList, Controller.LogParser) {Index = logIndex++};

                    Logger.Instance.Log(
                        string.Format("[RAWLOG] {0} - {1}", BitConverter.ToString(synevioEventByteList),
                                      LogFormatter.GetReadableMessage(logEvent)),
                        Controller.SynevioPanel.Name);

                    SynevioLogMessageHandler.LogRawMessage(Controller.SynevioPanel, logEvent);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
