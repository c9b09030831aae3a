/*
 * Ties the SynevioPanel type to the client component framework: it supplies the panel editor and a
 * resizable form with toolbar and default controls, keeps most inherited commands while adding
 * sync, set-time and state-query commands, and picks state icons for the tree. StateImage follows
 * the same path as the area component. A single selected panel's MonitorState replaces the given
 * state, the base image wins if there is one, and otherwise a five-entry table for states 0 to 4
 * answers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Executors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.NextGen.Client.ClientComponents.Properties;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Components
{
    /// <summary>
    /// Defines the Synevio Panel as an ICC Client Component
    /// </summary>
    [ClientComponent (typeof (SynevioPanel), DefaultVerb = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Synevio")]
    public class SynevioPePanelClientComponent : PlatformClientComponent, IDisposable
    {
        #region Attributes

        #region Private Properties
        /// <summary>
        /// All five panel images come from the imported
        /// SoftwareHouse.NextGen.Client.ClientComponents.Properties resources; none are taken from
        /// this add-in's own resource class.
        /// </summary>
        private static readonly ImageHolder _imagePanelOffline1 = new ImageHolder(() => Resources.panelOffline1);
        private static readonly ImageHolder ImagePanelStateUnknown = new ImageHolder(() => Resources.panelUnknown);
        private static readonly ImageHolder ImagePanelDisabled = new ImageHolder(() => Resources.panelDisabled);
        private static readonly ImageHolder ImagePanelOnline1 = new ImageHolder(() => Resources.panelOnline1);
        private static readonly ImageHolder ImagePanelDownloadInProgress = new ImageHolder(() => Resources.panelDownloadInProgress);
        #endregion

        #endregion

        #region Construction

        #endregion

        #region Properties
        [ClientComponentEditUI]
        public Control ClientComponentEditUI
        {
            get
            {
                // A new editor control is created on every read.
                return new SynevioPePanelEditor();
            }
        }

        /// <summary>
        /// Set the panel client component behavior,
        /// in this case to show the toolbar and default controls
        /// and to be sizable
        /// </summary>
        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A fresh object is built on each read, so changing one returned instance does not
                // affect the next.
                return new ClientComponentFormBehavior
                {
                    ShowToolBar = true,
                    ShowDefaultControls = true,
                    Sizable = true
                };
            }
        }
        #endregion

        #region Private methods

        #endregion

        #region Protected methods

        #endregion

        #region Public methods 

        /// <summary>
        /// Registers the available Executors
        /// </summary>
        public override void RegisterExecutors()
        {
            // remove commonly inherited Executors that are not required
            base.RegisterExecutors();

            // Only the view-style commands are removed here, so the New, template, partition and
            // group commands that the area component drops stay available on panels. This must
            // follow base.RegisterExecutors, whose entries it removes.
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // re-add status enabled 
            Executors.Add (typeof (AdminMonitorExecutor).FullName, new AdminMonitorExecutor ());

            // add the Panel specific operations as Client Component Executors
            Executors.Add (typeof(PanelSyncExecutor).FullName, new PanelSyncExecutor());
            // These executors are keyed by their full type name, the same form of key the Remove
            // calls above use.
            Executors.Add (typeof(PanelSendDateTimeExecutor).FullName, new PanelSendDateTimeExecutor());
            Executors.Add (typeof(PanelGetAreaStatesExecutor).FullName, new PanelGetAreaStatesExecutor());
            Executors.Add (typeof(PanelGetZoneStatesExecutor).FullName, new PanelGetZoneStatesExecutor());
        }

        /// <summary>
        /// Maps state integer values to a System.Image, the image associated with each state 0 - 4
        /// </summary>
        /// <param name="stateEnumValue">The State to map an image to</param>
        /// <param name="defaults">If True then the function should return default images for each of the states.</param>
        /// <returns>State Image for the specified state</returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image image = null;

            // retrieve images from base class and allow overriding of images
            // returns null if state is not supported, in this case we do a switch
            if (!defaults)
            {
                // retrieve images from base class and allow overriding of images
                // returns null if state is not supported

                if (DataObjects.Count == 1)
                {
                    // the client component framework treats objects on a class level so we need to cast it
                    // back to the respective object so we can access any state values etc
                    var panel = DataObjects[0] as SynevioPanel;
                    // If more than one object is selected, or the object is not an SynevioPanel,
                    // the incoming state number is left unchanged.
                    if (panel != null)
                    {
                        // The panel's MonitorState, cast to int, becomes the state used for both
                        // the base lookup and the fallback table.
                        stateEnumValue = (int)panel.MonitorState;
                    }
                }

                // get default state image
                image = base.StateImage(stateEnumValue, defaults);

                // if we have an image return it, if not default handling is below
                if (image != null)
                {
                    // When defaults is false, a non-null base image is returned before the table
                    // is consulted.
                    return image;
                }
            }

            // if no image was returned from above get a default one here
            if (image == null || defaults)
            {
                try
                {
                    // Example: a panel whose MonitorState casts to 2, and for which the base
                    // returns null, gets the online image, and 4 gets the offline one.
                    switch (stateEnumValue)
                    {
                        // "Unknown" 
                        case (int)SynevioPanelMonitorState.Unknown:
                            return ImagePanelStateUnknown;
                        // "Disabled"
                        case (int)SynevioPanelMonitorState.Disabled:
                            return ImagePanelDisabled;
                        // "Online"
                        case (int)SynevioPanelMonitorState.Online:
                            return ImagePanelOnline1;
                        // "Downloaing"
                        case (int)SynevioPanelMonitorState.Synchronizing:
                            return ImagePanelDownloadInProgress;
                        // "Offline"
                        case (int)SynevioPanelMonitorState.Offline:
                            return _imagePanelOffline1;
                        default:
                            // Numbers outside 0 to 4 share the unknown image with state 0.
                            return ImagePanelStateUnknown;
                    }
                }
                catch(Exception e)
                {
                    // If fetching an image throws, the message is logged under the panel
                    // component's tag and null is returned.
                    Logger.Instance.Log(e.Message, "SynevioPanel Client Component");
                }
            }

            return null;
        }

        #endregion
    }
}
