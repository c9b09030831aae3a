/*
 * Context-menu command that restores each selected zone from omission, the counterpart of the Omit
 * command. Every selected key that resolves to an SynevioZone produces one Notify request with the
 * UnOmit action. Other selections are ignored.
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
    public class ZoneUnOmitExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "UnOmit"; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Separator returns false here, while the Omit command registered beside it returns true.
        /// </summary>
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
        /// Always returns null, and a null component sends nothing. An exception is logged and ends
        /// the loop, so the remaining zones in the selection receive no request.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    SynevioZone zone = null;
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        zone = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioZone;
                        if (zone != null)
                        {
                            // Same addressing as Omit: panel ID plus zone number, here with the
                            // UnOmit action.
                            ZoneEventArgs eventArgs = new ZoneEventArgs(typeof(SynevioZone), zone.PanelID, zone.ZoneNumber, SynevioZoneActions.UnOmit);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", zone, eventArgs, true);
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
        /// Event-handler form forwarding to Execute(args), with sender unused.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
