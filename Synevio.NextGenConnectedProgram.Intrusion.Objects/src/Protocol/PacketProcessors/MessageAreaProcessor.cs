/*
 * Applies an unsolicited area event. Byte 5 picks the area and byte 6 gives its new state, which
 * is set on the stored area, persisted, logged and written to the journal. The controller is then
 * asked for area state packets and a log queue packet.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Server;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    //0x34
    public class MessageAreaProcessor : GeneralPacketProcessor
    {
        public MessageAreaProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                Logger.Instance.Log(
                    string.Format("[AREA_EV] Received Area Event. SynevioPanel Log Pointer = {0}",
                                  Controller.SynevioPanel.LogPointer), Controller.SynevioPanel.Name);

                var areaNumber = PacketBytes[5];
                // The byte is cast straight to the enum, so values with no named member are stored
                // as they are.
                var state = (SynevioAreaMonitorState)PacketBytes[6];

                var synevioArea = SynevioPePersistence.FindAreaByAreaNumberAndPanelId(areaNumber, Controller.SynevioPanel.ObjectID);

                if (synevioArea == null)
                {
                    // An unknown area ends processing here, so neither follow-up packet is queued.
                    Logger.Instance.Log(string.Format("[AREA_EV] Unknown Area"), Controller.SynevioPanel.Name);
                    return;
                }
                else
                {
                    synevioArea.AreaState = state;
                    synevioArea.UpdateObject(new[] { "AreaState" }, new object[] { state });
                    Logger.Instance.Log(
                                       string.Format("Set state to {0} ({1})", state, (int)state),
                                       Controller.SynevioPanel.Name);

                    // The journal receives MonitorState, not the AreaState just set.
                    SynevioLogMessageHandler.LogAreaMessage(Controller.SynevioPanel, synevioArea, synevioArea.MonitorState);
                }


                Controller.GenerateAreaStatePackets();

                Controller.AddLogQueuePacket();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
