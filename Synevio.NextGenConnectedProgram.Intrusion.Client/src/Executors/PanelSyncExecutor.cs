/*
 * Context-menu command that requests a manual synchronisation of each selected panel. Each
 * selected key that resolves to an SynevioPanel produces one Notify request with the ManualSync
 * action through the shared client-server connection. Anything else in the selection is skipped.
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
    public class PanelSyncExecutor : IExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Synchronize"; }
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
        /// Always returns null. The single try around the loop means a failure on one panel is
        /// logged and no further panels are asked to synchronise.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    // Declared outside the loop and overwritten for each selected key.
                    SynevioPanel panel = null;
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioPanel;
                        if (panel != null)
                        {
                            // The menu shows Synchronize, but the action sent is ManualSync,
                            // addressed by the panel's ObjectID only.
                            PanelEventArgs eventArgs = new PanelEventArgs(typeof(SynevioPanel), panel.ObjectID, SynevioPanelActions.Sync);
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
        /// Forwards event-handler calls to Execute(args), ignoring sender.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
