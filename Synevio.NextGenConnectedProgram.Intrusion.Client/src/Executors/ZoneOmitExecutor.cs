/*
 * Context-menu command that asks for each selected zone to be omitted; the zone client component
 * registers it alongside UnOmit and Get Details. Each selected key found as an SynevioZone yields
 * one Notify request with the Omit action.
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
    public class ZoneOmitExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Omit"; }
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
        /// Returns null, and nothing is sent while ClientComponent is null. The try covers the
        /// whole loop, so one failure is logged and the remaining zones receive no request.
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
                        // A key that is not a zone gives null and is skipped.
                        zone = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioZone;
                        if (zone != null)
                        {
                            // The zone is named by its panel ID and zone number together with the
                            // Omit action.
                            ZoneEventArgs eventArgs = new ZoneEventArgs(typeof(SynevioZone), zone.PanelID, zone.ZoneNumber, SynevioZoneActions.Omit);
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
        /// Event-handler overload; ignores sender and forwards to Execute(args).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
