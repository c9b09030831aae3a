/*
 * Passes the text items in an area-text reply to the panel along with packet byte 3, and logs each
 * item. GetItemText is called with 16 for areas and runs twice: once for the panel update and once
 * for the log lines. Exceptions go to ProcessPacket.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetAreaTextPacketProcessor : GeneralPacketProcessor
    {
        public GetAreaTextPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                Controller.SynevioPanel.UpdateAreaFromPacket(PacketBytes[3],
                                                               TcTextSplitter.GetItemText(16, PacketBytes));
                foreach (var text in TcTextSplitter.GetItemText(16, PacketBytes))
                {
                    Logger.Instance.Log(string.Format("Area Text received: {0}", text), Controller.SynevioPanel.Name);
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
