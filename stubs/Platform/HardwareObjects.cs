// Stand-in for the platform's hardware and action objects: plain in-memory replacement, not the
// real thing. Their values are read through the indexer (e.g. item["SourceID"]).
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Common.Objects
{
    /// <summary>Marks the classes shown in the hardware tree.</summary>
    public interface IHardwareObject
    {
    }

    /// <summary>A trigger action attached to an object (SourceID = its ObjectID, SourceType = its class name).</summary>
    public class ActionItem : DataServiceObject
    {
    }
}

namespace SoftwareHouse.CrossFire.Common.ObjectDefinitions
{
    /// <summary>A folder of the hardware tree, as the objects' code finds it.</summary>
    public class HardwareFolder : DataServiceObject
    {
    }
}

namespace SoftwareHouse.NextGen.Common.SecurityObjects
{
    /// <summary>
    /// The hardware folder under its security-objects name; a find for the ObjectDefinitions
    /// HardwareFolder type also returns these.
    /// </summary>
    public class HardwareFolder : SoftwareHouse.CrossFire.Common.ObjectDefinitions.HardwareFolder
    {
    }
}
