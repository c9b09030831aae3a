/*
 * Context-menu command that tells each selected panel to take the date and time. No time value is
 * put into the arguments built here; each SynevioPanel found among the selected keys gets one
 * Notify request carrying only the SendDateTime action.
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
    public class PanelSendDateTimeExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Send DateTime"; }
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
        /// Returns null. Nothing is sent when ClientComponent is null. An exception is logged in
        /// the catch and ends the loop, so later panels are left without the request.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    SynevioPanel panel = null;
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        // Reassigned for each key; a key that is not a panel gives null and is
                        // skipped.
                        panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioPanel;
                        if (panel != null)
                        {
                            PanelEventArgs eventArgs = new PanelEventArgs(typeof(SynevioPanel), panel.ObjectID, SynevioPanelActions.SendDateTime);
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
        /// Event-handler wrapper that drops sender and forwards to Execute(args).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
