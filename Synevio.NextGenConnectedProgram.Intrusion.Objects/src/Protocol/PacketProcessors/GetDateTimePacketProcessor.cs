/*
 * Logs the panel's clock, as decoded by SynevioLogMessageHandler.GetDateTime, in year-month-day
 * 24-hour form. The value is only written to the log and is never stored on the panel. A decoding
 * exception reaches ProcessPacket, which logs it.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetDateTimePacketProcessor : GeneralPacketProcessor
    {
        public GetDateTimePacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                Logger.Instance.Log(
                    string.Format("DateTime received: {0}",
                                  SynevioLogMessageHandler.GetDateTime(PacketBytes).ToString("yyyy-MM-dd HH:mm:ss")),
                    Controller.SynevioPanel.Name);
            }
            catch
            {
                throw;
            }
        }
    }
}
