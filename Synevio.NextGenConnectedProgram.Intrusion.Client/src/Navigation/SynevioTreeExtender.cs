/*
 * Places Synevio objects in the platform's navigation tree: panels sit under the hardware folder,
 * and areas and zones sit under a panel. SupportedTypesForNode gives the child types for each
 * level and the keyed overload defers to it. SupportedTypesForCreation allows only panels to be
 * added, and only under the hardware folder. Class folder images and captions come from this
 * add-in's resources, keyed by type.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Client.Properties;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using System;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.NavigationFramework;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.NextGen.Common.SecurityObjects;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Navigation
{
    /// <summary>
    /// Defines the Synevio Connected program extension to the NCC tree navigation,
    /// extension == an extension to an existing node
    /// </summary>
    public class SynevioTreeExtender : CrossFireTreeExtender
    {
        /// <summary>
        /// Get the ImageList that contains the images to be associated with the Images property
        /// Simply indexig into the image object assigns to the image list 
        /// the Images property
        /// </summary>
        public override ImageList ClassFoldersImageList
        {
            get 
            { 
                ImageList result;
                // Each read builds a new 32-bit ImageList whose keys are the type name plus
                // "_Folder", so typeof(SynevioPanel).Name gives "SynevioPanel_Folder".
                result = new ImageList {ColorDepth = ColorDepth.Depth32Bit};
                result.Images.Add(typeof (SynevioPanel).Name + "_Folder", Resources.SynevioPanel_Folder);
                result.Images.Add(typeof (SynevioArea).Name + "_Folder", Resources.SynevioArea_Folder);
                result.Images.Add(typeof (SynevioZone).Name + "_Folder", Resources.SynevioZone_Folder);
                return result;
            }
        }

        /// <summary>
        /// Returns the array of types that are allowed to be contained under specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Array of allowed types.</returns>
        public override Type[] SupportedTypesForNode(Type node)
        {
            // Stays null for any type not matched below, such as SynevioArea or SynevioZone, so
            // those nodes are given no child types.
            Type[] supported = null;

            // nothing selected in the tree, display the hardware folder
            if (node == null)
            {
                supported = new[]
                {
                    typeof (HardwareFolder)
                };
            }
            else if (node == typeof (HardwareFolder))
            {
                // show the hardware folder, the now registered node which the client will show
                supported = new[]
                {
                    typeof (SynevioPanel)
                };
            }
            else if (node == typeof (SynevioPanel))
            {
                // show the panel's child nodes, the areas and zones
                supported = new[]
                {
                    typeof (SynevioArea)
                    ,typeof (SynevioZone)
                };
            }

            // Trace: HardwareFolder returns { SynevioPanel }, SynevioPanel returns { SynevioArea,
            // SynevioZone }, and SynevioZone returns null.
            return supported;
        }

        /// <summary>
        /// Returns the array of types that are allowed to be contained under specified node only if key is passed
        /// we don't do any hide logic at the minute, we just pass straight to the above method
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="key">The key.</param>
        /// <returns>Array of allowed types.</returns>
        public override Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            // Because the key plays no part, two panels with different keys always get identical
            // child types.
            return SupportedTypesForNode(node);
        }

        /// <summary>
        /// Returns the array of types that are allowed to be created under specified node.
        /// if called means you want to add a child to the current node this returns supported elements for this
        /// part of the tree, in this case within the hardware folder we can add a panel
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Array of allowed types.</returns>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            if (node == typeof(HardwareFolder))
            {
                return new[]
                {
                    typeof (SynevioPanel)
                };
            }
            // Null for every other node, so areas and zones can't be created from the tree, not
            // even under a panel.
            return null;
        }

        /// <summary>
        /// Class folder names set here
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Display text for the class folder.</returns>
        public override string DisplayTextForClassFolder(Type node)
        {
            // Matches on exact type equality, so a subclass of SynevioPanel would fall through to
            // the empty caption.
            if (node == typeof(SynevioPanel))
            {
                return Resources.RSX_SynevioPanelClassFolderText;
            }
            if (node == typeof(SynevioArea))
            {
                return Resources.RSX_SynevioAreaClassFolderText;
            }
            if (node == typeof(SynevioZone))
            {
                return Resources.RSX_SynevioZoneClassFolderText;
            }

            // Any other type, such as HardwareFolder, gets an empty caption rather than null.
            return string.Empty;
        }
    }
}
