namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
    using SoftwareHouse.CrossFire.Common.Core;
    using SoftwareHouse.CrossFire.Common.DataServiceLayer;
    using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

    /// <summary>
    /// Behavior definition for SynevioArea objects.
    /// </summary>
    public interface ISynevioArea : IObject, IDataServiceObject
    {
        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the GUID of the object.
        /// </summary>
        System.Guid GUID { get; set; }

        /// <summary>
        /// Gets or sets the description of the object.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the partition ID for the object.
        /// A partition ID of 0 denotes a system object.
        /// We may wish to provide a partition specific object
        /// if it can be applied more than once.
        /// </summary>
        int PartitionID { get; set; }

        /// <summary>
        /// Gets or sets the area number.
        /// </summary>
        int AreaNumber { get; set; }

        /// <summary>
        /// Gets or sets the area bitmap.
        /// </summary>
        byte[] AreaFlagBitmap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the panel id the area is associated with.
        /// </summary>
        int PanelID { get; set; }

        /// <summary>
        /// Gets or sets the exit delay.
        /// </summary>
        int ExitDelay { get; set; }

        /// <summary>
        /// Gets or sets the first entry delay
        /// </summary>
        int EntryDelay1 { get; set; }

        /// <summary>
        /// Gets or sets the second entry delay.
        /// </summary>
        int EntryDelay2 { get; set; }

        /// <summary>
        /// Gets or sets the second entry delay.
        /// </summary>
        int SecondEntry { get; set; }

        /// <summary>
        /// Gets the nexus ObjectKey (SynevioPanelObjectKey) of the panel this area belongs to.
        /// </summary>
        ObjectKey SynevioPanelObjectKey { get; }

        /// <summary>
        /// Gets the monitor state.
        /// </summary>
        SynevioAreaMonitorState MonitorState { get; }

        /// <summary>
        /// Gets the area state.
        /// </summary>
        SynevioAreaMonitorState AreaState { get; }
    }
}
