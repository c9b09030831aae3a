/*
 * Holds one serialized flag that switches the transfer of panel-server log messages on or off, and
 * reduces to a WSNotification made of the sender's optimized object and this class's full type
 * name.
 */
using System;
using System.Linq;
using SoftwareHouse.CrossFire.Common.Core;
using System.Globalization;
using System.Runtime.Serialization;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs
{
    /// <summary>
    /// Used to enable or disable the transfer of log messages from the panel server.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public class LogEventArgs : EventArgs, IWSNotification
    {
        private bool _log;

        [DataMember]
        public bool Log
        {
            get { return _log; }
            set { _log = value; }
        }

        public LogEventArgs(Type objectType, bool log)
        {
            _log = log;
        }

        /// <summary>
        /// The Log flag itself is not passed into the notification.
        /// </summary>
        public WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture)
        {
            return new WSNotification(sender.OptimizedObject, this.GetType().FullName);
        }
    }
}
