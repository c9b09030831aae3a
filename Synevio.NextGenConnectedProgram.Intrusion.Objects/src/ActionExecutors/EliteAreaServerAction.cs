/*
 * Runs a configured area action on the server: Execute looks up the SynevioArea whose object id is
 * TargetId, wraps it in an AreaEventArgs carrying the area's panel id, its object id and the
 * stored action, and hands both to the client interface engine through a Notify service request.
 * TargetId must be set before Execute; an unknown id ends the call silently, and any exception
 * during lookup or request is logged and swallowed.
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
    public class EliteAreaServerAction : IServerAction
    {
        private string _configurationType;
        private int _targetId;
        private string _targetType;
        private SynevioAreaActions _action;

        public EliteAreaServerAction(SynevioAreaActions action)
        {
            Logger.Instance.Log("EliteAreaServerAction Created", "EliteAreaServerAction");
            // ConfigurationType is fixed to this class's full type name; TargetType is not set
            // here.
            ConfigurationType = typeof(EliteAreaServerAction).FullName;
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

        public SynevioAreaActions Action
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
            Logger.Instance.Log(String.Format("EliteAreaServerAction - {0} - executes at {1}", _action, DateTime.Now), "EliteAreaServerAction.Execute");

            try
            {
                SynevioArea area = ClientServerConnection.Instance.FindObject(typeof(SynevioArea), _targetId) as SynevioArea;

                // A missing area returns without its own log entry, so a wrong TargetId shows only
                // as the start-of-execution line.
                if(area == null)
                {
                    return;
                }

                var notification = new AreaEventArgs(typeof(SynevioArea), area.PanelID, area.ObjectID, _action);
                // The area, the payload and true are passed in that order to the Notify operation,
                // which is named by string.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { area, notification, true });
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(String.Format("EliteAreaServerAction Action Exception {0}", ex.Message), "EliteAreaServerAction.Execute");
            }
        }
    }
}
