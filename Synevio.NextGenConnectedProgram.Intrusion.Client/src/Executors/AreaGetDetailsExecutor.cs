/*
 * Context-menu command that asks the server for the details of each selected area. Each selected
 * key is looked up as an SynevioArea, and each match produces one Notify request carrying the
 * GetDetails action. Keys that resolve to anything else are passed over.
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
    public class AreaGetDetailsExecutor : IExecutor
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

        /// <summary>
        /// Separator returns true here, while the disarm command returns false.
        /// </summary>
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
        /// Always returns null. Because one try surrounds the loop, an exception on any area is
        /// logged and stops requests for the rest of the selection.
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
                            // The area is identified by its panel ID plus its object ID.
                            AreaEventArgs eventArgs = new AreaEventArgs(typeof(SynevioArea), area.PanelID, area.ObjectID, SynevioAreaActions.GetDetails);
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
        /// Lets the command be wired as an event handler; the sender is dropped.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
