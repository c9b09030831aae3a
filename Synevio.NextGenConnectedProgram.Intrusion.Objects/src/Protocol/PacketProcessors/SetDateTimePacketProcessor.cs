/*
 * Records on the panel when a set-time reply came back with the expected byte, storing the host's
 * local time as LastSyncTime and persisting it.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class SetDateTimePacketProcessor : GeneralPacketProcessor
    {
        public SetDateTimePacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // Any value other than 0x06 at byte 5 returns early, leaving LastSyncTime as it
                // was.
                if (PacketBytes[5] != 0x06)
                {
                    return;
                }

                // The time stored comes from the host clock, not from the packet. Both the
                // in-memory property and the stored record are updated.
                Controller.SynevioPanel.LastSyncTime = DateTime.Now.ToLocalTime();
                Controller.SynevioPanel.UpdateObject(new[]
                                                         {
                                                             "LastSyncTime"
                                                         },
                                                     new object[]
                                                         {
                                                             Controller.SynevioPanel.LastSyncTime
                                                         });
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
