using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetLogPointerPacketProcessor : GeneralPacketProcessor
    {
        public GetLogPointerPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                var tempLogPointer = TcBitmap.GetIntFromByteArray(new[] {PacketBytes[5], PacketBytes[6]});
                if (Controller.SynevioPanel.LogPointer >= 0)
                {
                    // Assume the log pointer we store is correct and we are at a point in the log window
                    // That contains useful log messages, get missing log messages
                    Controller.GenerateLogPackets(tempLogPointer, 1, LogPacketType.Text);
                }
                Controller.SynevioPanel.LogPointer = tempLogPointer;
                Controller.SynevioPanel.UpdateObject(new[] {"LogPointer"}, new object[] {tempLogPointer});
            }
            catch
            {
                throw;
            }
        }
    }
}
