/*
 * Handles a user event by logging its arrival with the panel's current log pointer, then asking
 * the controller for a log queue packet. The packet bytes themselves are not read.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class MessageUserProcessor : GeneralPacketProcessor
    {
        public MessageUserProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // 0x38
                Logger.Instance.Log(
                    string.Format("[USER_EV] Received User Event. SynevioPanel Log Pointer = {0}",
                                  Controller.SynevioPanel.LogPointer), Controller.SynevioPanel.Name);

                // Runs after the log line, so a logging failure skips it.
                Controller.AddLogQueuePacket();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
