/*
 * Decodes a get-area-flags response into one monitor state per area and saves each state to its
 * area object. The area count and the bytes per flag group come from dictionaries keyed by panel
 * type. Each flag group is a bitmask of that many bytes placed after offset 5. Groups are applied
 * in a fixed order, so a later state overwrites an earlier one for the same area.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Server;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetAreaFlagsPacketProcessor : GeneralPacketProcessor
    {
        private int _areas;
        private int _areaByteSize = 1;
        private SynevioAreaMonitorState[] _states;
        private int _panelId;

        public GetAreaFlagsPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        {

        }

        protected override void Process()
        {
            try
            {
                _areas = SynevioDictionaries.AreaCountCapacity[Controller.SynevioPanel.PanelType];
                _areaByteSize = SynevioDictionaries.AreaByteSize[Controller.SynevioPanel.PanelType];
                _states = new SynevioAreaMonitorState[_areas];
                _panelId = Controller.SynevioPanel.ObjectID;

				// Order matters. Disarmed comes first, from the inverted Armed bits, then Exit,
				// Entry, Armed, PartArmed and Alarm, so an area in alarm ends as Alarm. An area
				// with no bit set in any group keeps the enum default.
				SetAreaStateBits(AreaMessageState.Disarmed, TcBitmap.InvertBytes(GetAreaFlagBytes(AreaFlags.Armed)));
                SetAreaStateBits(AreaMessageState.Exit, GetAreaFlagBytes(AreaFlags.Exit));
                SetAreaStateBits(AreaMessageState.Entry, GetAreaFlagBytes(AreaFlags.Entry));
                SetAreaStateBits(AreaMessageState.Armed, GetAreaFlagBytes(AreaFlags.Armed));
                SetAreaStateBits(AreaMessageState.PartArmed, GetAreaFlagBytes(AreaFlags.PartArmed));
                SetAreaStateBits(AreaMessageState.Alarm, GetAreaFlagBytes(AreaFlags.Alarm));

                // Area numbers are 1-based, hence i + 1; an exception mid-loop leaves earlier
                // areas already saved.
                for (var i = 0; i < _areas; i++)
                {
                    UpdateAreaState(i + 1, _panelId, _states[i]);
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Log(string.Format("ProcessAreaFlags Exception: {0}",e.Message), Controller.SynevioPanel.Name);
            }
        }

        private static void UpdateAreaState(int areaNumber, int panelId, SynevioAreaMonitorState areaState)
        {
            var area = SynevioPePersistence.FindAreaByAreaNumberAndPanelId(areaNumber, panelId);
            
            // Areas with no matching record for this panel are skipped.
            if (area == null)
            {
                return;
            }

            area.AreaState = areaState;
            area.UpdateObject(new[] { "AreaState" }, new object[] { areaState });
        }

        private byte[] GetAreaFlagBytes(AreaFlags flag)
        {
            // Groups sit back to back by flag value; e.g. with 2 bytes per group, a flag valued 3
            // starts at 5 + 3 × 2 = 11.
            var start = 5 + ((int)flag*_areaByteSize);
            var bytes = new byte[_areaByteSize];

            System.Buffer.BlockCopy(PacketBytes, start, bytes, 0, _areaByteSize);
            return bytes;
        }

        private void SetAreaStateBits(AreaMessageState state, byte[] data)
        {
            for (var i = 0; i < _areas; i++)
            {
                // Area index i reads bit i % 8 of byte i / 8, as TcBitmap.IsBitSet numbers bits;
                // e.g. index 9 is bit 1 of byte 1.
                if (TcBitmap.IsBitSet(data[i / 8], i % 8))
                {
                    _states[i] = (SynevioAreaMonitorState)state;
                }
            }
        }
    }
}
