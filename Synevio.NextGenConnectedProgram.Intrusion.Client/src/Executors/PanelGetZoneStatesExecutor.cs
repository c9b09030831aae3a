/*
 * Context-menu command that polls each selected panel for its zone states. It works like the
 * area-state poll but sends the GetZoneStates action. Every selected key that resolves to an
 * SynevioPanel produces one Notify request, and other selections are ignored.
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
    public class PanelGetZoneStatesExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Get Zone States"; }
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
        /// Returns null in all cases, and with no component set nothing is sent. Since the try
        /// encloses the whole loop, any exception is logged and the remaining panels are abandoned.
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
                        // A selection that is not a panel casts to null and is skipped by the
                        // check below.
                        var panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioPanel;
                        if (panel != null)
                        {
                            // The panel is addressed by its ObjectID alone.
                            PanelEventArgs eventArgs = new PanelEventArgs(typeof(SynevioPanel), panel.ObjectID, SynevioPanelActions.GetZoneStates);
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
        /// Allows use as an event handler; the sender is discarded.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
