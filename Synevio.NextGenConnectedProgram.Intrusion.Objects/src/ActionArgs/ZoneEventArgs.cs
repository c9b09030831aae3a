/*
 * Carries a zone event, identified by panel id and zone number, together with the zone action, as
 * a data-contract payload whose three properties are serialized members. Through IWSNotification
 * it becomes a WSNotification holding only the sender's optimized object and this class's full
 * type name, so consumers of that notification see the event kind but none of the zone values.
 */
using System;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using System.Globalization;
using System.Runtime.Serialization;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs
{
    /// <summary>
    /// Called when zone events have occurred
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public class ZoneEventArgs : EventArgs, IWSNotification
    {
        private int _panelId;
        private int _zoneNumber;
        private SynevioZoneActions _action;

        [DataMember]
        public int PanelId
        {
            get { return _panelId; }
            set { _panelId = value; }
        }

        [DataMember]
        public int ZoneNumber
        {
            get { return _zoneNumber; }
            set { _zoneNumber = value; }
        }

        [DataMember]
        public SynevioZoneActions Action
        {
            get { return _action; }
            set { _action = value; }
        }

        /// <summary>
        /// Writes the backing fields directly; values are stored as given, with no range check on
        /// panel id or zone number.
        /// </summary>
        public ZoneEventArgs(Type objectType, int panelId, int zoneNumber, SynevioZoneActions action)
        {
            _panelId = panelId;
            _zoneNumber = zoneNumber;
            _action = action;
        }

        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
