/*
 * Forwards one keypad key to each selected panel. Execute reads the key from the incoming
 * arguments and builds a fresh KeypadEventArgs for each panel with that panel's ObjectID. It then
 * sends a Notify request through the shared client-server connection.
 */
using System;
using System.Drawing;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Executors
{
    /// <summary>
    /// This class does not declare IExecutor, and ShowOnContextMenu returns false.
    /// </summary>
    public class SendKeyPressExecutor
    {
        private IClientComponent _component;

        public string DisplayName
        {
            get { return "Send Keypress"; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        public bool Separator
        {
            get { return true; }
        }

        public IClientComponent ClientComponent
        {
            get { return _component; }
            set { _component = value; }
        }

        public bool ShowOnContextMenu
        {
            get { return false; }
        }
        
        /// <summary>
        /// args must be a KeypadEventArgs. Any other type throws on the cast and null throws on
        /// member access. Either is caught and logged, so that panel and any after it get nothing.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    SynevioPanel panel = null;
                    // loop through all selected entries
                    foreach (object obj in ClientComponent.DataObjectKeys)
                    {
                        panel = ClientServerConnection.Instance.FindObject(obj as ObjectKey) as SynevioPanel;

                        if (panel != null)
                        {
                            // The same key is sent to every selected panel, each wrapped with that
                            // panel's own ObjectID.
                            KeypadEventArgs eventArgs = new KeypadEventArgs(typeof(SynevioPanel), panel.ObjectID, ((KeypadEventArgs)args).Key);
                            ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", panel, eventArgs, true);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Instance.Log(e.Message, "Synevio Client Command");
            }
            return null;
        }

        /// <summary>
        /// Event-handler form; sender is ignored and the call forwards to Execute(args).
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }
}
