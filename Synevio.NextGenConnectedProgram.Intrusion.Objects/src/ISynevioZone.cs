/*
 * Defines the contract for an alarm zone record: its identity, its link to a panel through PanelID
 * and the panel object key, the areas it belongs to as a 32-byte bitmap, its zone number and type,
 * and four separate status fields. The active, supervision and alarm states each hold one value,
 * while the hardware state is a bit set that can hold several conditions at once.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
    using SoftwareHouse.CrossFire.Common.Core;
    using SoftwareHouse.CrossFire.Common.DataServiceLayer;
    using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

    /// <summary>
    /// Behavior definition for SynevioZone objects.
    /// </summary>
    public interface ISynevioZone : IObject, IDataServiceObject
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
        /// Gets or sets the area bitmap related to this zone (32 bytes in size).
        /// </summary>
        byte[] AreaBitmap { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the partition ID.
        /// </summary>
        int PartitionID { get; set; }

        /// <summary>
        /// Gets or sets the panel ID.
        /// </summary>
        int PanelID { get; set; }

        /// <summary>
        /// Gets or sets the zone number.
        /// </summary>
        int ZoneNumber { get; set; }

        /// <summary>
        /// Gets or sets the zone type.
        /// </summary>
        int ZoneType { get; set; }

        /// <summary>
        /// Gets the zone type description.
        /// </summary>
        string ZoneTypeDescription { get; }

        /// <summary>
        /// Gets the nexus ObjectKey (SynevioPanelObjectKey) of the panel this zone belongs to.
        /// </summary>
        ObjectKey SynevioPanelObjectKey { get; }

        /// <summary>
        /// Gets the monitor state.
        /// </summary>
        SynevioZoneMonitorState MonitorState { get; }

        /// <summary>
        /// Gets or sets the active state of the zone.
        /// </summary>
        SynevioZoneActiveState ActiveState
        {
            // Unknown is the first member and therefore zero, so an implementation that never
            // assigns this reads as Unknown rather than Secure.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the supervision state of the zone.
        /// </summary>
        SynevioZoneSupervisionState SupervisionState
        {
            // Holds one supervision condition at a time; the same conditions, such as Masked or
            // Fault, also appear as bits in HardwareState, where several can be set together.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the alarm state of the zone.
        /// </summary>
        SynevioZoneAlarmState AlarmState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the hardware state of the zone.
        /// </summary>
        SynevioZoneHardwareState HardwareState
        {
            // SynevioZoneHardwareState is a [Flags] enum, so values combine with bitwise OR: a
            // zone that is both active and tampered is Active | Tampered = 1 | 2 = 3.
            get;
            // Secured is zero, meaning no bits are set, so test it with equality, because
            // HasFlag(Secured) returns true for every value.
            set;
        }
    }
}
