/*
 * Adds a context-menu command that asks the server to reset every intruder area among the objects
 * selected in the host component. It follows the same path as the arm command: the host assigns
 * ClientComponent, then Execute looks up each selected key and sends a Notify request carrying
 * ResetArea for each area found. Errors are logged, not raised.
 */
using System;
using System.Drawing;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Executors
{
    public class AreaResetExecutor : IExecutor
    {
        /// <summary>
        /// Assigned by the host; Execute checks it for null before reading the selection.
        /// </summary>
        private IClientComponent _component;

        public string DisplayName
        {
            get
            {
                return "Elite Reset Area";
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// False means no separator is requested with this entry.
        /// </summary>
        public bool Separator
        {
            get
            {
                return false;
            }
        }

        public IClientComponent ClientComponent
        {
            get
            {
                return _component;
            }
            set
            {
                _component = value;
            }
        }

        public bool ShowOnContextMenu
        {
            get
            {
                return true;
            }
        }

        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    SynevioArea area = null;

                    // Each key is resolved independently, so a selection holding two areas
                    // produces two separate reset requests, in selection order.
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        area = (ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioArea);

                        if (area != null)
                        {
                            // Only the action value differs from the arm command; panel ID and
                            // object ID come from the resolved area.
                            AreaEventArgs eventArgs = new AreaEventArgs(typeof(SynevioArea), area.PanelID, area.ObjectID, SynevioAreaActions.Reset);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { area, eventArgs, true });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging only the message leaves the remaining selected areas unprocessed once
                // one request throws.
                Logger.Instance.Log(ex.Message, "Synevio Client Command");
            }
            return null;
        }

        /// <summary>
        /// Lets the command be attached directly as an event handler; it delegates to the
        /// single-argument Execute.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
