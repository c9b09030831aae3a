/*
 * Adds an Options and Tools menu entry that flips the driver's debug logging flag each time it is
 * clicked. A click first inverts the in-process Logger flag, then sends that new value to the
 * service through a Notify request carrying a freshly made zone object and a LogEventArgs, and
 * finally shows the operator a message that matches the flag. The entry is always shown and reuses
 * the Synevio icon.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Components;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Properties;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using SoftwareHouse.CrossFire.Client.NavigationFramework;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Navigation
{
    /// <summary>
    /// The type/class which extends the CC Options and Tools menu item for
    /// the Synevio Connected program for toggling on/off logging of Synevio
    /// driver diagnostics to disk
    /// </summary>
    internal class SynevioLoggingOption : IOptionsAndToolsItem
    {
        #region Properties

        /// <summary>
        /// The extension icon
        /// </summary>
        public Image DisplayIcon
        {
            // The icon resource is converted to a new Image on each read.
            get { return new IconConverter().ConvertTo(Resources.Synevio, typeof(Image)) as Image; }
        }

        /// <summary>
        /// The extension name
        /// </summary>
        public string DisplayName
        {
            get { return Resources.SynevioLoggingOptionsDisplayName; }
        }

        /// <summary>
        /// The client component to associate with this extension
        /// This is not applicable in this case and the property returns
        /// a type of the panel client component
        /// </summary>
        public Type ClientComponentType
        {
            // Points at the panel client component type; OptionClicked below does not use it.
            get { return typeof(SynevioPePanelClientComponent); }
        }

        /// <summary>
        /// Gets a value indicating whether this extension is visible on its parent node,
        /// always visible in this case
        /// </summary>
        public bool Show
        {
            get { return true; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Is called when the user selects the menu item. Toggles on & off the logging of
        /// the Synevio drivers diagnostic information to disk on a service in memory basis.
        /// </summary>
        public void OptionClicked()
        {
            // toggle logging
            Logger.Instance.Logging = !Logger.Instance.Logging;

            // send the logging toggle key object details to the service
            // for processing, there is likely a way to do this without a dummy
            // zone object and just using the key value class name
            SynevioZone loggingObject = new SynevioZone();

            // add argument type to notify of logging requirement
            var args = new LogEventArgs(typeof(SynevioZone), Logger.Instance.Logging);

            // The flag was inverted above, so the args carry the new state; for example, with
            // logging off, a click sends true. The request names the IClientInterfaceEngine
            // interface by its full name and its Notify method, passing the zone, the args and
            // true. If this call throws, the local flag stays inverted and no message box appears.
            ClientServerConnection.Instance.ServiceRequest(
                                   typeof(IClientInterfaceEngine).FullName,
                                   "Notify",
                                   new object[] { loggingObject, args, true });

            // provide some feedback to the operator on the outcome of their request
            if (Logger.Instance.Logging)
            {
                // Both messages read the same flag that was just sent, so the text matches what
                // the service was told.
                MessageBox.Show("The SYNEVIO driver is now LOGGING debug information.\r\nYou can find the logs in the \"Logging\" path of the ServerComponent directory.\r\n\r\nLogging will be turned off when restarting the service, or by clicking again on the option.", "Synevio Debug Logger", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("The SYNEVIO driver has STOPPED logging debug information.\r\nYou can find the logs in the \"Logging\" path of the ServerComponent directory.\r\n", "Synevio Debug Logger", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion
    }
}
