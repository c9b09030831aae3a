/*
 * Carries a panel-level action for one panel as a data-contract payload. ElitePanelServerAction
 * fills PanelId from the found SynevioPanel's ObjectID and sends this object, with the panel,
 * through the client interface engine's Notify request. As an IWSNotification it reduces to a
 * WSNotification holding the sender's optimized object and this class's full type name.
 */
using System;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using System.Globalization;
using System.Runtime.Serialization;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs
{
    /// <summary>
    /// Called when panel events have occurred
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public class PanelEventArgs : EventArgs, IWSNotification
    {
        private int _panelId;
        private SynevioPanelActions _action;

        [DataMember]
        public int PanelId
        {
            get { return _panelId; }
            set { _panelId = value; }
        }

        [DataMember]
        public SynevioPanelActions Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public PanelEventArgs(Type objectType, int panelId, SynevioPanelActions action)
        {
            _panelId = panelId;
            _action = action;
        }

        /// <summary>
        /// Panel id and action stay out of the notification; only the type name tells receivers
        /// which event this was.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
