/*
 * Context-menu command that polls each selected panel for its area states. Selected keys are
 * resolved to SynevioPanel objects. Every panel found gets one Notify request with the
 * GetAreaStates action over the shared client-server connection.
 */
using System;
using System.Drawing;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Executors
{
    public class PanelGetAreaStatesExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Get Area States"; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        public bool Separator
        {
            get { return false; }
        }

        public IClientComponent ClientComponent
        {
            get { return _component; }
            set { _component = value; }
        }

        public bool ShowOnContextMenu
        {
            get { return true; }
        }

        /// <summary>
        /// Returns null whatever happens, and a null ClientComponent sends nothing. An exception is
        /// logged and ends the loop, so panels after the failing one get no request.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        // Keys that do not resolve to a panel yield null and are skipped.
                        var panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioPanel;
                        if (panel != null)
                        {
                            // Unlike the area and zone commands, a panel request needs only the
                            // panel's own ObjectID.
                            PanelEventArgs eventArgs = new PanelEventArgs(typeof(SynevioPanel), panel.ObjectID, SynevioPanelActions.GetAreaStates);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", panel, eventArgs, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Log(e.Message, "Synevio Client Command");
            }
            return null;
        }

        /// <summary>
        /// Event-handler overload that ignores sender and forwards to Execute(args).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
