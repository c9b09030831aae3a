/*
 * Passes the text items in a zone-text reply to the panel along with packet byte 3, and logs each
 * item. GetItemText is called with 32 for zones and runs twice: once for the panel update and once
 * for the log lines. Exceptions go to ProcessPacket.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetZoneTextPacketProcessor : GeneralPacketProcessor
    {
        public GetZoneTextPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                Controller.SynevioPanel.UpdateZoneText(PacketBytes[3],
                                                           TcTextSplitter.GetItemText(32, PacketBytes));
                foreach (var text in TcTextSplitter.GetItemText(32, PacketBytes))
                {
                    Logger.Instance.Log(string.Format("Zone Text received: {0}", text), Controller.SynevioPanel.Name);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
