/*
 * Context-menu command that asks for the details of each selected zone; the zone client component
 * registers it. Each selected key that resolves to an SynevioZone produces one Notify request with
 * the GetDetails action.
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
    public class ZoneGetDetailsExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Get Details"; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        public bool Separator
        {
            get { return true; }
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
        /// Returns null in every case, and no component means nothing is sent. An exception is
        /// logged and stops the loop, so zones after the failing one get no request.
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
                        // Non-zone selections resolve to null and are passed over.
                        zone = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioZone;
                        if (zone != null)
                        {
                            // Zones are addressed by panel ID and zone number rather than by
                            // object ID, unlike areas and panels.
                            ZoneEventArgs eventArgs = new ZoneEventArgs(typeof(SynevioZone), zone.PanelID, zone.ZoneNumber, SynevioZoneActions.GetDetails);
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
        /// Event-handler wrapper; sender is dropped.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
