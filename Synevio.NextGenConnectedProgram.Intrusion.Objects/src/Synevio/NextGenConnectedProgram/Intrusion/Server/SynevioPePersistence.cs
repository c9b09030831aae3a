/*
 * Looks up stored Synevio panels, zones and areas through the shared ClientServerConnection, using
 * where clauses whose "?" placeholders are filled, in order, from an object array. The panel and
 * zone lookups catch any exception, log it and return null, so callers get null both when nothing
 * matches and when the query fails. The name checks and the Find...ByNumber methods do not catch
 * exceptions.
 */
using System;
using System.Linq;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.ObjectDefinitions;
using SoftwareHouse.NextGen.Common.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;


namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    public class SynevioPePersistence
    {
        /// <summary>
        /// Finds the Synevio panel by IP address. If a panel can't be found null is returned.
        /// </summary>
        /// <param name="ipAddress">IP address of the controller</param>
        /// <returns>Synevio Panel. null if not found.</returns>
        internal static SynevioPanel GetPanelByIpAddress(string ipAddress)
        {
            var panels = GetPanelByArgs("IpAddress = ?", new object[] { ipAddress });

            // GetPanelByArgs returns null rather than an empty array when nothing matches, but
            // both cases are checked. If several panels share the address, the first one returned
            // wins.
            if (panels == null || panels.Length < 1)
            {
                return null;
            }

            return panels[0];
        }

        internal static SynevioPanel[] GetPanelByArgs(string whereClause, object[] objects)
        {
            try
            {
                // If the result is not a DataServiceCollection, the "as" cast gives null, which is
                // treated the same as no match.
                var collection = ClientServerConnection.Instance.FindCollection(typeof(SynevioPanel), whereClause, objects) as DataServiceCollection;

                if (collection == null || collection.Count == 0)
                {
                    return null;
                }

                return collection.Cast<SynevioPanel>().ToArray();
            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so control falls through to the null return
                // below.
                Logger.Instance.Log(ex.ToString(), string.Empty);
            }

            return null;
        }

        internal static SynevioZone GetZone(int panelId, int zoneNumber)
        {
            try
            {
                var collection = ClientServerConnection.Instance.FindCollection(typeof(SynevioZone), "PanelID = ? AND ZoneNumber = ?", new object[] { panelId, zoneNumber }) as DataServiceCollection;

                if (collection == null || collection.Count == 0)
                {
                    return null;
                }

                // If more than one zone has this panel and number, only the first in the
                // collection is returned.
                return (SynevioZone)collection[0];
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(ex.ToString(), panelId.ToString());
            }

            return null;
        }

        internal static bool IsZoneNameUnique(string name, int panelId, int zoneNumber)
        {
            // A name counts as unique if no zone has it, or if the zone holding it is the one
            // being checked. For example, if zone 5 on panel 2 is named "Door", checking "Door"
            // for panel 2, zone 5 returns true, but checking it for zone 6 returns false.
            var zone = ClientServerConnection.Instance.FindObject(typeof(SynevioZone), "Name = ?", new object[] { name }) as SynevioZone;

            return zone == null || (zone.PanelID == panelId && zone.ZoneNumber == zoneNumber);
        }

        internal static bool IsAreaNameUnique(string name, int panelId, int areaNumber)
        {
            // Uses the same rule as IsZoneNameUnique, with the area number in place of the zone
            // number.
            var area = ClientServerConnection.Instance.FindObject(typeof(SynevioArea), "Name = ?", new object[] { name }) as SynevioArea;

            return area == null || (area.PanelID == panelId && area.AreaNumber == areaNumber);
        }

        public static SynevioArea FindAreaByAreaNumberAndPanelId(int areaNumber, int panelId)
        {
            // The argument order in the array must match the placeholder order in the where
            // clause: area number first, then panel id.
            return ClientServerConnection.Instance.FindObject(typeof(SynevioArea), "AreaNumber = ? and PanelID = ?", new object[] { areaNumber, panelId }) as SynevioArea;
        }

        public static SynevioZone FindZoneByZoneNumberAndPanelId(int zoneNumber, int panelId)
        {
            return ClientServerConnection.Instance.FindObject(typeof(SynevioZone), "ZoneNumber = ? and PanelID = ?", new object[] { zoneNumber, panelId }) as SynevioZone;
        }
    }
}
