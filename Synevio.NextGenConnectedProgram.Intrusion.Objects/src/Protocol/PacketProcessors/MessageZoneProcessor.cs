/*
 * Applies an unsolicited zone event. It logs the formatted packet and reads the zone number and
 * hardware flag byte from offsets that depend on the panel type. ProcessZoneState then maps the
 * flags onto the stored zone, the zone is journaled, a log packet is queued on tamper or fault,
 * and the zone's four state fields are persisted. Errors are logged with their message only and do
 * not reach ProcessPacket.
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
    //0x33
    public class MessageZoneProcessor : GeneralPacketProcessor
    {
        public MessageZoneProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                Logger.Instance.Log(
                    string.Format("[ZONE_EV] Received Zone Event: {0}", PacketFormatter.GetFormattedMessage(PacketBytes,false,false)),
                    Controller.SynevioPanel.Name);

                // Pe640 panels use two bytes (5 and 6) for the zone number, so their state moves
                // to byte 7. Other panel types use byte 5 for the zone and byte 6 for the state.
                var hardwareStateValue = (SynevioZoneHardwareState)(Controller.SynevioPanel.PanelType == PanelType.Pe640 ? PacketBytes[7] : PacketBytes[6]);
                var zoneNumber = Controller.SynevioPanel.PanelType == PanelType.Pe640 ? 
                    TcBitmap.GetIntFromByteArray(new[] { PacketBytes[5], PacketBytes[6] }) : 
                    PacketBytes[5];

                // ProcessZoneState does its own lookup, persists the mapped states and swallows
                // its own errors. It runs even for a zone found unknown just below, where it
                // simply returns.
                ProcessZoneState.ProcessHardwareState(hardwareStateValue, zoneNumber, Controller.SynevioPanel);

                Logger.Instance.Log(string.Format("Zone State {0}", hardwareStateValue), Controller.SynevioPanel.Name);

                var synevioZone = SynevioPePersistence.FindZoneByZoneNumberAndPanelId(zoneNumber, Controller.SynevioPanel.ObjectID);
                if (synevioZone == null)
                {
                    Logger.Instance.Log(
                        string.Format("Received Zone State for unknown zone {0} - {1}", zoneNumber, hardwareStateValue),
                        Controller.SynevioPanel.Name);
                    return;
                }
                // Second pass through the same mapping, now that the zone is known to exist.
                ProcessZoneState.ProcessHardwareState(hardwareStateValue, zoneNumber, Controller.SynevioPanel);
                //preserve monitoring states
                SynevioLogMessageHandler.LogZoneMessage(Controller.SynevioPanel, synevioZone, synevioZone.MonitorState);

                // Either flag bit alone is enough to queue a log packet.
                if ((hardwareStateValue & SynevioZoneHardwareState.Tampered) != 0 ||
                    (hardwareStateValue & SynevioZoneHardwareState.Fault) != 0)
                {
                    Controller.AddLogQueuePacket();
                }
                // State Changed so update existing zone
                synevioZone.UpdateObject(new[]
                                             {
                                                 "ActiveState", "AlarmState", "SupervisionState", "HardwareState"
                                             },
                                         new object[]
                                             {
                                                 synevioZone.ActiveState, synevioZone.AlarmState,
                                                 synevioZone.SupervisionState, synevioZone.HardwareState
                                             });
            }
            catch (Exception exception)
            {
                // Only the message is logged; no stack trace is kept.
                Logger.Instance.Log(exception.Message, Controller.SynevioPanel.Name);
            }
        }      
    }
}
