/*
 * Context-menu command that asks the server to disarm each selected area. Execute resolves every
 * selected key to an SynevioArea and sends one Notify request per area through the shared
 * client-server connection. Selections that are not areas are skipped.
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
    public class AreaDisarmExecutor : IExecutor
    {
        /// <summary>
        /// Set through ClientComponent; Execute sends nothing while it is null.
        /// </summary>
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Elite Disarm Area"; }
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
        /// Returns null in every case. The try wraps the whole loop, so an exception on one area is
        /// logged and the areas after it are not sent.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    SynevioArea area = null;
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        area = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioArea;
                        if (area != null)
                        {
                            // The request names the area by its panel ID and object ID together
                            // with the DisarmArea action.
                            AreaEventArgs eventArgs = new AreaEventArgs(typeof(SynevioArea), area.PanelID, area.ObjectID, SynevioAreaActions.Disarm);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", area, eventArgs, true);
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
        /// Event-handler form; sender is ignored and the call forwards to Execute(args).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
