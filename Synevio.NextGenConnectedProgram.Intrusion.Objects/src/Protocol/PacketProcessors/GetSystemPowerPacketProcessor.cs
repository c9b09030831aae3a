/*
 * Handles a system power response. Bytes 5 through 9 are turned into a string with
 * HexUtils.ByteArrayToString and stored as the panel's SystemPower. The value is then published
 * through UpdateObject and decoded by PeSystemPower.GetPowerDetails for a log line.
 */
using System;

using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetSystemPowerPacketProcessor : GeneralPacketProcessor
    {
        #region Constructors

        public GetSystemPowerPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        { }

        #endregion

        #region Override Methods

        protected override void Process()
        {
            try
            {

                // The packet needs at least ten bytes. A shorter one throws here, before
                // SystemPower changes.
                Controller.SynevioPanel.SystemPower = HexUtils.ByteArrayToString(new[] { PacketBytes[5], PacketBytes[6], PacketBytes[7], PacketBytes[8], PacketBytes[9] });
                Controller.SynevioPanel.UpdateObject(new[] { "SystemPower" }, new object[] { Controller.SynevioPanel.SystemPower });
                // The log step reads the stored string back, so GetPowerDetails decodes exactly
                // the value that was published.
                Logger.Instance.Log(string.Format("SynevioPanel Power Data: {0}", PeSystemPower.GetPowerDetails(Controller.SynevioPanel.SystemPower)), Controller.SynevioPanel.Name);
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }

}
