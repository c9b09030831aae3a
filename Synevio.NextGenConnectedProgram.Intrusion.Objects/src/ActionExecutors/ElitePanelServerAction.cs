/*
 * Runs a configured panel action on the server: Execute finds the SynevioPanel whose object id
 * equals TargetId, builds a PanelEventArgs from that panel's ObjectID and the stored action, and
 * sends panel and payload to the client interface engine's Notify operation through a service
 * request. The constructor fixes ConfigurationType to this class's name and TargetType to
 * SynevioPanel's full name, so only TargetId and Action vary between instances.
 */
using System;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Interfaces;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors
{
    using System.Runtime.CompilerServices;

    [Serializable]
    public class ElitePanelServerAction : IServerAction
    {
        private string _configurationType;
        private int _targetId;
        private string _targetType;
        private SynevioPanelActions _action;

        public ElitePanelServerAction(SynevioPanelActions action)
        {
            Logger.Instance.Log("ElitePanelServerAction Created", "ElitePanelServerAction");
            ConfigurationType = typeof(ElitePanelServerAction).FullName;
            TargetType = typeof(SynevioPanel).FullName;
            Action = action;
        }

        public string TargetType
        {
            get { return _targetType; }
            set { _targetType = value; }
        }

        public int TargetId
        {
            get { return _targetId; }
            set { _targetId = value; }
        }

        public SynevioPanelActions Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public string ConfigurationType
        {
            get { return _configurationType; }
            set { _configurationType = value; }
        }

        public void Execute()
        {
            Logger.Instance.Log(String.Format("ElitePanelServerAction - {0} - executes at {1}", _action, DateTime.Now), "PanelServerAction.Execute");

            try
            {      
                SynevioPanel panel = ClientServerConnection.Instance.FindObject(typeof(SynevioPanel), _targetId) as SynevioPanel;

                // An unknown TargetId returns quietly; nothing is logged beyond the execution line
                // above.
                if (panel == null)
                {
                    return;
                }

                // The panel's own ObjectID is used as the PanelId of the payload.
                var notification = new PanelEventArgs(typeof(SynevioPanel), panel.ObjectID, _action);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { panel, notification, true });
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup or the Notify request end here with only their
                // message logged; Execute never throws them to its caller.
                Logger.Instance.Log(String.Format("ElitePanelServerAction Action Exception {0}", ex.Message), "ElitePanelServerAction.Execute");
            }
        }
    }
}
