/*
 * Turns an area-details reply into a stored area. Process reads the area number, a 16-byte name
 * and four 16-bit timing values from fixed offsets. CreateArea then either updates the area
 * already stored for that panel and number, or creates, fills and persists a new one. Exceptions
 * outside the create step rise to ProcessPacket, which logs them; failures while creating a new
 * area are logged here and swallowed.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Server;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    //19
    public class GetAreaDetailsPacketProcessor : GeneralPacketProcessor
    {
        /// <summary>
        /// Static, so one lock is shared by all instances and all panels. Naming, lookup and create
        /// run one packet at a time, so two replies for the same area cannot both find nothing and
        /// both create a record.
        /// </summary>
        private static readonly object _createLock = new object();

        public GetAreaDetailsPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {
        }

        protected override void Process()
        {
            try
            {
                // Byte 5 is the area number and bytes 6 to 21 hold the name text.
                var areaNumber = PacketBytes[5];
                var areaName = LcdKeymapProvider.GetLcdText(PacketBytes, 6, 16);

                // BitConverter uses the host's byte order and reads a signed value. On a
                // little-endian host, bytes 0x1E, 0x00 give 30, and a high byte of 0x80 or more
                // gives a negative number.
                var exitDelay = BitConverter.ToInt16(new[] { PacketBytes[22], PacketBytes[23] }, 0);
                var entryDelay1 = BitConverter.ToInt16(new[] { PacketBytes[24], PacketBytes[25] }, 0);
                var entryDelay2 = BitConverter.ToInt16(new[] { PacketBytes[26], PacketBytes[27] }, 0);
                var secondEntry = BitConverter.ToInt16(new[] { PacketBytes[28], PacketBytes[29] }, 0);
                CreateArea(areaNumber, areaName, Controller.SynevioPanel, exitDelay, entryDelay1, entryDelay2, secondEntry);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void CreateArea(int areaNumber, string areaName, SynevioPanel synevioPanel, int exitDelay, int entryDelay1, int entryDelay2, int secondEntry)
        {
            lock (_createLock)
            {
                // Don't create area if already exists
                if (string.IsNullOrEmpty(areaName))
                {
                    // With no name in the packet, panel ObjectID 12 and area 3 give "12.3".
                    areaName = string.Format("{0}.{1}", synevioPanel.ObjectID, areaNumber);
                }
                // A name already in use gets the panel and area prefixed, so "Front" becomes
                // "12.3-Front". The adjusted name is also what an existing area is renamed to.
                if (!SynevioPePersistence.IsAreaNameUnique(areaName, synevioPanel.ObjectID, areaNumber))
                {
                    areaName = string.Format("{0}.{1}-{2}", synevioPanel.ObjectID, areaNumber, areaName);
                }

                var existingArea = SynevioPePersistence.FindAreaByAreaNumberAndPanelId(areaNumber, synevioPanel.ObjectID);
                if (existingArea != null)
                {
                    // An existing area only has its name and the four timings rewritten; its state
                    // and other fields stay as stored.
                    existingArea.UpdateObject(new[]
                                                  {
                                                      "Name", "ExitDelay", "EntryDelay1", "EntryDelay2", "SecondEntry"
                                                  },
                                              new object[]
                                                  {
                                                      areaName, exitDelay, entryDelay1, entryDelay2, secondEntry
                                                  });
                    return;
                }
                try
                {
                    // If the server returns nothing, or an object of another type, the as cast
                    // gives null and no area is created.
                    var newArea = ClientServerConnection.Instance.CreateObject(typeof(SynevioArea)) as SynevioArea;
                    if (newArea == null)
                    {
                        return;
                    }

                    newArea.AreaNumber = (byte)areaNumber;
                    newArea.Enabled = true;
                    newArea.Description = string.Format("Area Description_{0}_{1}", areaName, areaNumber);
                    newArea.PanelID = synevioPanel.ObjectID;
                    newArea.ExitDelay = exitDelay;
                    newArea.EntryDelay1 = entryDelay1;
                    newArea.EntryDelay2 = entryDelay2;
                    newArea.SecondEntry = secondEntry;
                    newArea.PartitionID = synevioPanel.PartitionID;
                    newArea.Name = areaName;
                    // New areas start as Unknown until an area event sets their state.
                    newArea.AreaState = SynevioAreaMonitorState.Unknown;
                    ClientServerConnection.Instance.PersistObject(newArea);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Log(ex.Message, synevioPanel.Name);
                    Logger.Instance.Log(ex.StackTrace, synevioPanel.Name);
                }
            }
        }
    }
}
