/*
 * Turns a zone-details reply into a stored zone. Process takes the zone number from the
 * controller's queue by the sequence number in byte 3, then reads the zone type and a 32-byte
 * name. CreateZone updates the matching stored zone or creates and persists a new one. Any
 * exception in Process is swallowed with only a hex dump of the packet logged, so none reach
 * ProcessPacket.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Server;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    //18
    public class GetZoneDetailsPacketProcessor : GeneralPacketProcessor
    {
        /// <summary>
        /// Shared by all instances, so lookup-then-create for zones runs one at a time and two
        /// replies for one zone cannot both create a record.
        /// </summary>
        private static readonly object _createLock = new object();

        public GetZoneDetailsPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // The zone number is not in the packet; it is the value queued under this reply's
                // sequence number.
                var zoneNumber = Controller.Queue.GetStatePairValue(PacketBytes[3]);
                if (zoneNumber == -1)
                {
                    throw new Exception(string.Format("Zone Number {0} not found for retrieving TextPair",
                                                      PacketBytes[3]));
                }
                var zoneType = PacketBytes[5];
                // A zero type carries no name, so the pending pair is cleared and nothing is
                // created or changed.
                if (zoneType == 0)
                {
                    // Zone type of 0 - No String after Zone Type              
                    Controller.Queue.RemoveStatePair(PacketBytes[3]);
                    return;
                }
                // The name follows the area field, whose width depends on the panel type. If the
                // table gives 4, the name occupies bytes 10 to 41.
                var textStartPosition = 6 + SynevioDictionaries.AreaByteSize[Controller.SynevioPanel.PanelType];
                var zoneName = LcdKeymapProvider.GetLcdText(PacketBytes, textStartPosition, 32);
                CreateZone(zoneNumber, zoneName, Controller.SynevioPanel, zoneType);
                // Only reached on success; if anything above throws, the sequence number stays in
                // the queue.
                Controller.Queue.RemoveStatePair(PacketBytes[3]);
            }
            catch (Exception)
            {
                Logger.Instance.Log(string.Format("Incorrect packet data received - {0}", BitConverter.ToString(PacketBytes)), Controller.SynevioPanel.Name);
            }
        }

        private void CreateZone(int zoneNumber, string zoneName, SynevioPanel synevioPanel, byte zoneType)
        {
            // Don't create zone if already exists
            if (string.IsNullOrEmpty(zoneName))
            {
                // Same naming rule as areas: no name gives "ObjectID.zoneNumber", and a name
                // already in use becomes "ObjectID.zoneNumber-name". Here both steps run before
                // the lock is taken.
                zoneName = string.Format("{0}.{1}", synevioPanel.ObjectID, zoneNumber);
            }
            if (!SynevioPePersistence.IsZoneNameUnique(zoneName, synevioPanel.ObjectID, zoneNumber))
            {
                zoneName = string.Format("{0}.{1}-{2}", synevioPanel.ObjectID, zoneNumber, zoneName);
            }

            lock (_createLock)
            {
                var existingZone = SynevioPePersistence.FindZoneByZoneNumberAndPanelId(zoneNumber, synevioPanel.ObjectID);
                if (existingZone != null)
                {
                    // An existing zone only gets its name and type rewritten; its states are left
                    // to zone events.
                    existingZone.UpdateObject(new[] { "Name", "ZoneType" },
                                              new object[] { zoneName, zoneType });
                    return;
                }
                try
                {                    
                    var newZone = ClientServerConnection.Instance.CreateObject(typeof(SynevioZone)) as SynevioZone;
                    if (newZone == null)
                    {
                        return;
                    }

                    newZone.ZoneNumber = zoneNumber;
                    newZone.Enabled = true;
                    newZone.Description = string.Format("Zone Description_{0}_{1}", zoneName, zoneNumber);
                    newZone.PanelID = synevioPanel.ObjectID;
                    newZone.ZoneType = zoneType;
                    newZone.PartitionID = synevioPanel.PartitionID;
                    newZone.Name = zoneName;
                    newZone.ActiveState = SynevioZoneActiveState.Unknown;
                    newZone.AlarmState = SynevioZoneAlarmState.Unknown;
                    // New zones start with Unknown active, alarm and supervision states and a
                    // Secured hardware state.
                    newZone.HardwareState = SynevioZoneHardwareState.Secured;
                    newZone.SupervisionState = SynevioZoneSupervisionState.Unknown;
                    ClientServerConnection.Instance.PersistObject(newZone);
                }
                catch (Exception ex)
                {
                    // Persistence errors are logged under the panel's ObjectID text and swallowed.
                    Logger.Instance.Log(ex.Message, synevioPanel.ObjectID.ToString());
                    Logger.Instance.Log(ex.StackTrace, synevioPanel.ObjectID.ToString());
                }
            }
        }
    }
}
