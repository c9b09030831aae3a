/*
 * Handles an unsolicited log event. It first queues a log packet on the controller, then copies
 * the event bytes out of the packet, parses and logs them. It also tracks engineer mode on the
 * panel when the event type says the engineer entered or left. Errors are logged here with their
 * message only and do not reach ProcessPacket.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Logging;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    //0x3F
    public class MessageLogEventProcessor : GeneralPacketProcessor
    {
        public MessageLogEventProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // 0x3F
                Controller.AddLogQueuePacket();
                //New object - LogEvent
                var synevioEventBytes = new byte[PacketBytes.Length - 6];
                // Copies from byte 5 and drops the last byte, so a 20-byte packet yields 14 bytes,
                // indexes 5 to 18. A packet under 6 bytes gives a negative size, which throws into
                // the catch.
                Buffer.BlockCopy(PacketBytes, 5, synevioEventBytes, 0, synevioEventBytes.Length);

                var logEvent = new SynevioLogEvent(synevioEventBytes, Controller.LogParser);
                Logger.Instance.Log(
                    string.Format("[LOG__EV] {0}", LogFormatter.GetReadableMessage(logEvent)), Controller.SynevioPanel.Name);

                // Byte 5, the first event byte, is read as the event type; types other than the
                // two engineer ones change nothing.
                switch (PacketBytes[5])
                {
                    case (byte)PanelLogEventType.EngineerEntered:
                        Controller.SynevioPanel.EngineerMode = SynevioPanelEngineerMode.Active;
                        Controller.SynevioPanel.UpdateObject(new[] { "EngineerMode" }, new object[] { SynevioPanelEngineerMode.Active });
                        break;
                    case (byte)PanelLogEventType.EngineerExited:
                        Controller.SynevioPanel.EngineerMode = SynevioPanelEngineerMode.Inactive;
                        Controller.SynevioPanel.UpdateObject(new[] { "EngineerMode" }, new object[] { SynevioPanelEngineerMode.Inactive });
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(string.Format("Error processing Log Event - {0}", ex.Message), Controller.SynevioPanel.Name);
            }
        }
    }
}
