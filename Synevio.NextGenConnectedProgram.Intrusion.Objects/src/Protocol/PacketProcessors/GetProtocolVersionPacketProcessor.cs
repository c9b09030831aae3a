/*
 * Handles a protocol version response. It formats bytes 5 and 6 as two decimal numbers joined by a
 * dot, stores the result on the panel and publishes it through UpdateObject.
 */
using System;

using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;


namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetProtocolVersionPacketProcessor : GeneralPacketProcessor
    {
        #region Constructors

        public GetProtocolVersionPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        { }

        #endregion

        #region Override Methods

        protected override void Process()
        {
            try
            {

                // Each byte prints in decimal, so bytes 0x02 and 0x0A give "2.10". A packet
                // shorter than seven bytes throws IndexOutOfRangeException.
                Controller.SynevioPanel.ProtocolVersion = $"{PacketBytes[5]}.{PacketBytes[6]}";
                // The string is rebuilt here from the same two bytes, so the published value
                // matches the stored one.
                Controller.SynevioPanel.UpdateObject(new[] { "ProtocolVersion" }, new object[] { $"{PacketBytes[5]}.{PacketBytes[6]}" });
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }
}
