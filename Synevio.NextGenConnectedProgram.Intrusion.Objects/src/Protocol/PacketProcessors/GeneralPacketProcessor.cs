/*
 * Base for the packet handlers. A subclass is built with the controller and the raw packet, and
 * callers run it through ProcessPacket. ProcessPacket calls the subclass's Process and logs the
 * message and stack trace of any exception under the panel's name, so the exception does not
 * escape.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public abstract class GeneralPacketProcessor : IPacketProcessor, IDisposable
    {
        protected TcController Controller;
        protected byte[] PacketBytes;

        protected GeneralPacketProcessor(TcController controller, byte[] packetBytes)
        {
            Controller = controller;
            PacketBytes = packetBytes;
        }

        #region IPacketProcessor Members

        public void ProcessPacket()
        {
            try
            {
                Process();
            }
            catch (Exception exception)
            {
                Logger.Instance.Log(exception.Message, Controller.SynevioPanel.Name);
                Logger.Instance.Log(exception.StackTrace, Controller.SynevioPanel.Name);
            }
        }

        #endregion

        protected abstract void Process();

        #region IDisposable Members

        /// <summary>
        /// Only drops both references; the controller itself is not disposed. ProcessPacket must
        /// not run afterwards, because its catch block reads Controller.
        /// </summary>
        public void Dispose()
        {
            Controller = null;
            PacketBytes = null;
        }

        #endregion
    }
}
