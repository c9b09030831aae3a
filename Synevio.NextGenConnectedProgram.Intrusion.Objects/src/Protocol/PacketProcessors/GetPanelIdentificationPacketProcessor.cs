/*
 * Handles the panel identification response. It decodes text from the packet, stores it on the
 * controller's panel, recalculates the panel capacities, publishes the identification and panel
 * type through UpdateObject, and logs the received ID under the panel's name.
 */
using System;

using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public class GetPanelIdentificationPacketProcessor : GeneralPacketProcessor
    {
        #region Constructors

        public GetPanelIdentificationPacketProcessor(TcController controller, byte[] packetBytes)
            : base(controller, packetBytes)
        { }

        #endregion

        #region Override Methods

        protected override void Process()
        {
            try
            {
                Controller.SynevioPanel.PanelIdentification = LcdKeymapProvider.GetLcdText(PacketBytes, 5, 32);
                // Runs after the new identification is stored and before UpdateObject, so the
                // update reports PanelType as it stands once this call has finished.
                Controller.SetPanelCapacities();
                Controller.SynevioPanel.UpdateObject(new[] { "PanelIdentification", "PanelType" }, new object[] { Controller.SynevioPanel.PanelIdentification, Controller.SynevioPanel.PanelType });
                Logger.Instance.Log(string.Format("SynevioPanel ID received: {0}", Controller.SynevioPanel.PanelIdentification), Controller.SynevioPanel.Name);
            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion
    }

}
