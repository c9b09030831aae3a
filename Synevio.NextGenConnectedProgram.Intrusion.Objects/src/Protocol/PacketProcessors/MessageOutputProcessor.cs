/*
 * Handles an output event by logging its arrival with the panel's current log pointer. The packet
 * bytes are not read, nothing is stored or queued, and exceptions go to ProcessPacket.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class MessageOutputProcessor : GeneralPacketProcessor
    {
        public MessageOutputProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // 0x37
                Logger.Instance.Log(
                    string.Format("[OUTP_EV] Received Output Event. SynevioPanel Log Pointer = {0}",
                                  Controller.SynevioPanel.LogPointer), Controller.SynevioPanel.Name);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
