// Where-clause lookups the driver relies on, through its own code: SynevioPePersistence's
// "ZoneNumber = ? and PanelID = ?" / "AreaNumber = ? and PanelID = ?" and the panel's container
// load ("PanelId = ?", other case) against the platform stand-in's store.
using System;
using System.Linq;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Server;
using Xunit;

/// <summary>
/// Each run stores two panels, A and B, and each has areas 1 and 2 and zone 1. Every lookup must
/// therefore pick B's objects out of a store that also holds same-numbered objects for A; a lookup
/// that ignored the panel id could return A's object.
/// </summary>
public class PlatformWhereClauseTests
{
    /// <summary>
    /// The panel is persisted first so its ObjectID exists before the children point at it through
    /// PanelID. Names carry the prefix so results show which panel they came from, and the Guid
    /// keeps panel names distinct between runs sharing the one store.
    /// </summary>
    private static SynevioPanel StorePanelWithChildren(string prefix)
    {
        var store = ClientServerConnection.Instance;
        var panel = (SynevioPanel)store.CreateObject(typeof(SynevioPanel));
        panel.Name = prefix + " panel " + Guid.NewGuid();
        store.PersistObject(panel);
        foreach (var number in new[] { 1, 2 })
        {
            var area = (SynevioArea)store.CreateObject(typeof(SynevioArea));
            area.PanelID = panel.ObjectID;
            area.AreaNumber = number;
            area.Name = prefix + " area " + number;
            store.PersistObject(area);
        }

        var zone = (SynevioZone)store.CreateObject(typeof(SynevioZone));
        zone.PanelID = panel.ObjectID;
        zone.ZoneNumber = 1;
        zone.Name = prefix + " zone 1";
        store.PersistObject(zone);
        return panel;
    }

    [Theory]
    [InlineData("zone", 1, "B zone 1")]
    [InlineData("zone", 2, null)]
    [InlineData("area", 2, "B area 2")]
    [InlineData("children", 0, "B area 1,B area 2,B zone 1")]
    public void LookupsFindTheObjectsOfTheGivenPanelOnly(string lookup, int number, string expected)
    {
        // Panel A is stored and then left unused: it only supplies same-numbered objects that the
        // lookups must skip.
        StorePanelWithChildren("A");
        var panel = StorePanelWithChildren("B");

        string found;
        switch (lookup)
        {
            case "zone":
                // Zone 2 was never stored, so the null-conditional gives null, which is what the
                // second case expects.
                found = SynevioPePersistence.FindZoneByZoneNumberAndPanelId(number, panel.ObjectID)?.Name;
                break;
            case "area":
                found = SynevioPePersistence.FindAreaByAreaNumberAndPanelId(number, panel.ObjectID)?.Name;
                break;
            default:
                var loaded = (SynevioPanel)ClientServerConnection.Instance.FindObject(typeof(SynevioPanel), panel.ObjectID);
                // Container mixes areas and zones, so each item is cast by its type. Names are
                // sorted so the result does not depend on container order, giving "B area 1,B area
                // 2,B zone 1".
                found = string.Join(",", loaded.Container.Select(o => o is SynevioArea a ? a.Name : ((SynevioZone)o).Name).OrderBy(n => n));
                break;
        }

        Assert.Equal(expected, found);
    }
}
