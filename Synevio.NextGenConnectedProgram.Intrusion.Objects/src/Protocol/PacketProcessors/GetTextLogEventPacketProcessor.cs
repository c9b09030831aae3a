/*
 * Decodes the text of a text-log reply, then both logs it and passes it to the journal.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetTextLogEventPacketProcessor : GeneralPacketProcessor
    {
        public GetTextLogEventPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // The text starts at byte 5 and its length is byte 2 minus 6, so if byte 2 is 30,
                // 24 characters are read. The text is decoded again for the journal call.
                Logger.Instance.Log(LcdKeymapProvider.GetLcdText(PacketBytes, 5, PacketBytes[2] - 6), Controller.SynevioPanel.Name);
                SynevioLogMessageHandler.LogTextMessage(Controller.SynevioPanel, LcdKeymapProvider.GetLcdText(PacketBytes, 5, PacketBytes[2] - 6));
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
