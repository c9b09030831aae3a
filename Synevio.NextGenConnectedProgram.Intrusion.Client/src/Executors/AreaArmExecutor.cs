/*
 * Adds a context-menu command that asks the server to arm every intruder area among the objects
 * selected in the host component. The host sets ClientComponent before calling Execute. Execute
 * resolves each selected key to an area and sends one arm notification per area through the
 * client-server connection's Notify service. Failures are logged rather than thrown, and Execute
 * always returns null.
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
    public class AreaArmExecutor : IExecutor
    {
        /// <summary>
        /// Set by the host through ClientComponent; while it is null, Execute sends nothing.
        /// </summary>
        private IClientComponent _component;

        public string DisplayName
        {
            get
            {
                return "Elite Arm Area";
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
        /// True asks for a menu separator with this entry; the reset command returns false.
        /// </summary>
        public bool Separator
        {
            get
            {
                return true;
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

                    // A key that is not an ObjectKey, or that resolves to something other than an
                    // area, gives null and is skipped. For example, a selection of three items
                    // with one area sends one request.
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        area = (ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioArea);

                        if (area != null)
                        {
                            AreaEventArgs eventArgs = new AreaEventArgs(typeof(SynevioArea), area.PanelID, area.ObjectID, SynevioAreaActions.Arm);
                            // The request carries the area plus event args holding its panel ID,
                            // object ID and the ArmArea action; the last argument is always true.
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { area, eventArgs, true });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so areas after the failing one get no request; only
                // the message is logged.
                Logger.Instance.Log(ex.Message, "Synevio Client Command");
            }
            return null;
        }

        /// <summary>
        /// Event-handler form for menu wiring; the sender is ignored and the result is discarded.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
