/*
 * Handles a debug event by logging its arrival with the panel's current log pointer. The packet
 * bytes are not read, and unlike the user, area and log-event handlers, it queues no further
 * packet.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class MessageDebugProcessor : GeneralPacketProcessor
    {
        public MessageDebugProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // 0x36
                Logger.Instance.Log(
                    string.Format("[DBUG_EV] Received Debug Event. SynevioPanel Log Pointer = {0}",
                                  Controller.SynevioPanel.LogPointer), Controller.SynevioPanel.Name);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
