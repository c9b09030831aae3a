/*
 * Registers a navigation pane whose tab shows the Synevio icon and pane text from this add-in's
 * resources, and which lists panel, area and zone objects. The pane starts on the panel type,
 * supports Quick Find but not Search Builder, and hands the framework a fresh list of its three
 * supported types on every read.
 */
using Synevio.NextGenConnectedProgram.Intrusion.Client.Properties;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using System;
using System.Collections.Generic;
using System.Drawing;
using SoftwareHouse.CrossFire.Client.NavigationFramework;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Navigation
{
    /// <summary>
    /// Defines the Synevio Intrusion Pane and what is available from this Pane
    /// </summary>
    public class SynevioIntrusionPane : INavigationPane
    {
        #region Attributes

        /// <summary>
        /// The type selected
        /// </summary>
        private Type _activeType = typeof (SynevioPanel);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the pane's name
        /// </summary>
        public string PaneName
        {
            get { return Resources.RSX_SynevioPaneText; }
        }

        /// <summary>
        /// Gets the pane's icon for the tab buttons
        /// </summary>
        public Image PaneIcon
        {
            // Converts the stored Icon resource to an Image on every read, so each call yields a
            // new Image object.
            get { return new IconConverter().ConvertTo(Resources.Synevio, typeof(Image)) as Image; }
        }

        /// <summary>
        /// Get a value indicating whether this Pane supports Quick Find
        /// </summary>
        public bool QuickFind
        {
            get { return true; }
        }

        /// <summary>
        /// Get a value indicating whether this Pane supports Search Builder
        /// </summary>
        public bool SearchBuilder
        {
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the active type on this Pane
        /// </summary>
        public Type ActiveType
        {
            get
            {
                return _activeType;
            }
            set
            {
                // No check is made that the assigned type is one of the types in SupportedTypes.
                _activeType = value;
            }
        }

        /// <summary>
        /// Gets the collection of SupportedTypes
        /// </summary>
        public ICollection<Type> SupportedTypes
        {
            get
            {
                // A new list is built on each read, so a caller that changes the returned list
                // does not affect later reads.
                var types = new List<Type> ();
                types.Add (typeof (SynevioPanel));
                types.Add (typeof (SynevioArea));
                types.Add (typeof (SynevioZone));
                return types;
            }
        }

        #endregion
    }
}
