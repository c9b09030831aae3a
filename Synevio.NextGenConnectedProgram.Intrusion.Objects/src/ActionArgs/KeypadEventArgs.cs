/*
 * Carries a keypad key press for a panel as a data-contract payload, with the panel id and the
 * SynevioKeypadKey as serialized properties. As an IWSNotification it reduces to a WSNotification
 * built from the sender's optimized object and this class's full type name.
 */
using System;
using SoftwareHouse.CrossFire.Common.Core;
using System.Globalization;
using System.Runtime.Serialization;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs
{
    /// <summary>
    /// Called when keyboard events have occurred
    /// </summary>
    [Serializable, DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]    
    public class KeypadEventArgs : EventArgs, IWSNotification
    {
        private int _panelId;
        private SynevioKeypadKey _key;

        [DataMember]
        public int PanelId
        {
            get { return _panelId; }
            set { _panelId = value; }
        }

        [DataMember]
        public SynevioKeypadKey Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public KeypadEventArgs(Type objectType, int panelId, SynevioKeypadKey key)
        {
            _panelId = panelId;
            _key = key;            
        }

        /// <summary>
        /// Only the sender's OptimizedObject and the type name go into the notification; the key
        /// and panel id are left out, so the full type name alone marks the event kind.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
