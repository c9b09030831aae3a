/*
 * Ties the SynevioArea type to the platform's client component framework: it supplies the area
 * editor, drops inherited commands such as new, view and add to group, adds the area commands, and
 * picks state icons for the tree. RegisterExecutors fills the Executors table, and StateImage maps
 * a state number to an icon. StateImage prefers the live MonitorState of a single selected area
 * and the base class's image. It falls back to this class's own table only when the base has none
 * or default images are asked for.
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
    /// Defines the Synevio Pe Panel Area as an ICC Client Component
    /// </summary>
    [ClientComponent (typeof (SynevioArea), DefaultVerb = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "Synevio")]
    public sealed class SynevioPeAreaClientComponent : PlatformClientComponent
    {
        #region Attributes

        #region Private Properties
        /// <summary>
        /// Armed, disarmed, unknown and violated images come from the imported
        /// SoftwareHouse.NextGen.Client.ClientComponents.Properties resources, not from this
        /// add-in's own Properties.Resources, which the switch below names in full for the exit,
        /// entry and part-armed images.
        /// </summary>
        private static readonly ImageHolder _imageIntrusionZoneArmed = new ImageHolder(() => Resources.IntrusionZoneArmed);
        private static readonly ImageHolder _imageIntrusionZoneDisarmed = new ImageHolder(() => Resources.IntrusionZoneDisarmed);
        private static readonly ImageHolder _imageIntrusionZoneUnknown = new ImageHolder(() => Resources.IntrusionZoneUnknown);
        private static readonly ImageHolder _imageIntrusionZoneViolated = new ImageHolder(() => Resources.IntrusionZoneViolated);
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
                return new SynevioPeAreaEditor();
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

            // Removal runs after base.RegisterExecutors because it acts on the entries the base
            // just registered. The keys are full type-name strings, matching the
            // typeof(...).FullName keys used by the Add calls below. Unlike the panel component,
            // areas also lose the New, template, partition and group commands.
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.AddToGroupExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ChangePartitionExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.NewExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.NoAccess");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.PropertySetExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            Executors.Remove("SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // re-add status enabled 
            Executors.Add (typeof(AdminMonitorExecutor).FullName, new AdminMonitorExecutor());

            // add the Area specific operations as Client Component Executors
            Executors.Add (typeof(AreaArmExecutor).FullName, new AreaArmExecutor());
            Executors.Add (typeof(AreaDisarmExecutor).FullName, new AreaDisarmExecutor());
            Executors.Add (typeof(AreaResetExecutor).FullName, new AreaResetExecutor());
            Executors.Add (typeof(AreaGetDetailsExecutor).FullName, new AreaGetDetailsExecutor());
        }

        /// <summary>
        /// Maps state integer values to a System.Image, the image associated with each state 0 - 6
        /// </summary>
        /// <param name="stateEnumValue">The state to map an image to</param>
        /// <param name="defaults">If true then the function should return default images for each of the states.</param>
        /// <returns>State image for the specified state</returns>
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
                    var area = DataObjects[0] as SynevioArea;
                    // With several objects selected, or a selected object that is not an
                    // SynevioArea, the caller's state number is used as given.
                    if (area != null)
                    {
                        // Replaces the passed-in number with the area's own MonitorState, so the
                        // icon follows the live state of the selected area.
                        stateEnumValue = (int)area.MonitorState;
                    }
                }

                // get default state image
                image = base.StateImage(stateEnumValue, defaults);

                // if we have an image return it, if not default handling is below
                if (image != null)
                {
                    // When defaults is false, a base image always wins over this class's table.
                    return image;
                }
            }

            // if no image was returned from above get a default one here
            if (image == null || defaults)
            {
                // no explicit behaviour so return images we supplied for the client
                try
                {
                    // Reached when defaults is true or the base gave no image; for example, a
                    // single area whose MonitorState casts to 3 gets the armed image, and 5 gets
                    // the violated one.
                    switch (stateEnumValue)
                    {
                        case (int)SynevioAreaMonitorState.Disarmed:
                            return _imageIntrusionZoneDisarmed;
                        case (int)SynevioAreaMonitorState.InExit:
                            return Properties.Resources.IntrusionZoneInExit;
                        case (int)SynevioAreaMonitorState.InEntry:
                            return Properties.Resources.IntrusionZoneInEntry;
                        case (int)SynevioAreaMonitorState.Armed:
                            return _imageIntrusionZoneArmed;
                        case (int)SynevioAreaMonitorState.PartArmed:
                            return Properties.Resources.IntrusionZonePartArmed2;
                        case (int)SynevioAreaMonitorState.InAlarm:
                            return _imageIntrusionZoneViolated;
                        case (int)SynevioAreaMonitorState.Unknown:
                        // State 6 and any unlisted number, such as 9 or -1, map to the unknown
                        // image.
                        default:
                            return _imageIntrusionZoneUnknown;
                    }
                }
                catch(Exception e)
                {
                    // A failure while fetching an image is logged with its message, and the method
                    // then returns null instead of throwing.
                    Logger.Instance.Log(e.Message, "Area Client Component");
                }
            }

            return null;
        }
        #endregion
    }
}
