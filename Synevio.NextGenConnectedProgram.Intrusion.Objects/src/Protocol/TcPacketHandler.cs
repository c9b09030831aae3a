/*
 * Entry point for packets received from a panel. Each packet is logged in readable form and handed
 * to the processor the factory picks, and then the panel's communication state is updated. Any
 * exception is logged with its stack trace and not rethrown.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Formatters;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol
{
    public class TcPacketHandler : IMessageHandler
    {
        private readonly TcController _controller;

        public TcPacketHandler(TcController controller)
        {

            _controller = controller;
        }

        public void ReceivePacket(byte[] packetBytes)
        {
            try
            {
                // Response payloads are left out of this log line, since the last argument is
                // false.
                Logger.Instance.Log(PacketFormatter.GetFormattedMessage(packetBytes, true, false), _controller.SynevioPanel.Name);
                PacketProcessorFactory.GetPacketProcessor(_controller, packetBytes).ProcessPacket();

                // Runs only if processing did not throw, so a failed packet does not bring the
                // panel back online.
                ProcessPanelState();
            }
            catch (Exception e)
            {
                Logger.Instance.Log(e.Message, _controller.SynevioPanel.Name);
                Logger.Instance.Log(e.StackTrace, _controller.SynevioPanel.Name);
            }
        }

        private void ProcessPanelState()
        {
            // Any received packet moves a NotCommunicating, Trying or Offline panel to Normal;
            // Normal and AlarmCondition stay unchanged. Any other state throws, and the catch in
            // ReceivePacket logs it.
            switch (_controller.SynevioPanel.CommunicationState)
            {
                case SynevioPanelCommunicationState.NotCommunicating:
                case SynevioPanelCommunicationState.Trying:
                case SynevioPanelCommunicationState.Offline:
                    Logger.Instance.Log("Panel to online after receiving packet in non-connected mode", _controller.SynevioPanel.Name);
                    _controller.SetPanelCommunicationState(SynevioPanelCommunicationState.Normal);
                    break;

                case SynevioPanelCommunicationState.Normal:
                case SynevioPanelCommunicationState.AlarmCondition:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
