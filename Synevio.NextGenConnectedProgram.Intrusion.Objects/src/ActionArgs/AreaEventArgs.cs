/*
 * Carries an area event (panel id, area number and area action) as a data-contract payload that
 * can cross a service boundary. EliteAreaServerAction builds one from a looked-up SynevioArea and
 * passes it, with the area, to the client interface engine's Notify request. Through
 * IWSNotification it can also be reduced to a WSNotification, which keeps only the sender's
 * optimized object and this class's full type name.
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
    /// Called when area events have occurred
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public class AreaEventArgs : EventArgs, IWSNotification
    {
        private int _panelId;
        private int _areaNumber;
        private SynevioAreaActions _action;

        [DataMember]
        public int PanelId
        {
            get { return _panelId; }
            set { _panelId = value; }
        }

        [DataMember]
        public int AreaNumber
        {
            get { return _areaNumber; }
            set { _areaNumber = value; }
        }

        [DataMember]
        public SynevioAreaActions Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public AreaEventArgs(Type objectType, int panelId, int areaNumber, SynevioAreaActions action)
        {
            _panelId = panelId;
            _areaNumber = areaNumber;
            _action = action;
        }

        /// <summary>
        /// The property values are not passed on, so a receiver can tell the event kind only from
        /// the type name; renaming or moving the class changes that string.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
