// The server: SynevioPeServerComponent and its object processor, driven through
// the platform stand-in's store and "Notify" requests, against the panel stand-in.
using System;
using System.Linq;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Xunit;
using static Synevio.Tests.DriverFixture;

namespace Synevio.Tests
{
    /// <summary>
    /// Each test builds a DriverFixture, seen here to run the server against a PanelTestHost. It
    /// exposes the stored panel, its areas and zones by number, and Notify for sending action
    /// requests. The static WaitFor polls a condition, while d.Host.WaitFor searches the host's
    /// printed output.
    /// </summary>
    public class ServerTests
    {
        [Fact]
        public void Connect_StartsComms_PanelOnlineWithItsDetailsStored()
        {
            using (var d = new DriverFixture())
            {
                // Only the log pointer is waited on. The other details are asserted without
                // waiting, so they must already be stored by the time the pointer is 1.
                Assert.True(WaitFor(() => d.Panel.LogPointer == 1), "log pointer stored");
                var panel = d.Panel;
                Assert.Equal(SynevioOnlineState.Online, panel.OnlineState);
                Assert.Equal(PanelType.Pe24, panel.PanelType);
                Assert.Equal("1.0", panel.ProtocolVersion);
                Assert.StartsWith("Elite 24 Stand-in", panel.PanelIdentification);
                Assert.False(string.IsNullOrEmpty(panel.SystemPower));
            }
        }

        [Fact]
        public void Shutdown_StopsComms_AndUnregistersCallbacks()
        {
            using (var d = new DriverFixture())
            {
                // The states are asserted right after Shutdown returns, with no wait, so Shutdown
                // must set them before it returns.
                d.Server.Shutdown();

                Assert.Equal(SynevioPanelCommunicationState.Offline, d.Panel.CommunicationState);
                Assert.Equal(SynevioOnlineState.Offline, d.Panel.OnlineState);
                // Awaiting the host's own "connection closed" shows the socket really closed, not
                // just the stored state.
                Assert.True(d.Host.WaitFor("connection closed"));
                // LoggingCommand_FlipsLoggerFlag shows this same request sets Logging to false
                // while the server runs. Logging staying true here shows the request went
                // unhandled.
                d.Notify(Store.CreateObject(typeof(SynevioZone)), new LogEventArgs(typeof(SynevioZone), false));
                Assert.True(Logger.Instance.Logging, "the logging callback is gone");
            }
        }

        [Fact]
        public void PanelCreatedWhileRunning_StartsTalking()
        {
            // The panel is created only after the server starts, so logon must come from the
            // created-object path. The asserts run without waiting.
            using (var d = new DriverFixture(createWhileRunning: true))
            {
                Assert.Equal(SynevioOnlineState.Online, d.Panel.OnlineState);
                Assert.Contains("PIN accepted", d.Host.Output);
            }
        }

        [Fact]
        public void PanelChanged_EnabledOffStopsComms_OnRestartsThem()
        {
            using (var d = new DriverFixture())
            {
                // Offline is asserted at once after disabling, while the closed connection is
                // polled for through the host's ConnectionCount.
                d.Change(p => p.Enabled = false);
                Assert.Equal(SynevioPanelCommunicationState.Offline, d.Panel.CommunicationState);
                Assert.True(WaitFor(() => d.Host.Panel.ConnectionCount == 0), "connection closed");

                // Counting logons first lets the wait tell a new logon from the earlier one still
                // in the output.
                var logons = d.Count("PIN accepted");
                d.Change(p => p.Enabled = true);
                Assert.True(WaitFor(() => d.Count("PIN accepted") > logons && d.Panel.CommunicationState == SynevioPanelCommunicationState.Normal));
            }
        }

        [Fact]
        public void PanelChanged_EventMessagesSendsNewMask_KeepAliveRestartsComms()
        {
            using (var d = new DriverFixture())
            {
                // Turning on zone monitoring must send a new event mask, which the host prints.
                d.Change(p => p.MonitorZones = true);
                Assert.True(d.Host.WaitFor("event mask 0x36"), "new mask sent");

                // A higher connection count after the KeepAlive change shows comms were restarted
                // with a new connection.
                var connections = d.Count("connection from");
                d.Change(p => p.KeepAlive = 20);
                Assert.True(WaitFor(() => d.Count("connection from") > connections && d.Panel.CommunicationState == SynevioPanelCommunicationState.Normal),
                    "comms restarted");
            }
        }

        [Fact]
        public void PanelDeleted_StopsComms()
        {
            using (var d = new DriverFixture())
            {
                var panel = d.Panel;
                // Deletion goes through the store by persisting with MarkForDeletion set, not
                // through a Notify request, and must still close the connection.
                panel.MarkForDeletion = true;
                Store.PersistObject(panel);

                Assert.True(WaitFor(() => d.Host.Panel.ConnectionCount == 0), "connection closed");
                // end marks the output length, so the search below only sees what is printed
                // afterwards. Success here means nothing arrives, so the wait is capped at 1500
                // ms.
                var end = d.Host.Output.Length;
                d.Notify(panel, new PanelEventArgs(typeof(SynevioPanel), d.PanelId, SynevioPanelActions.SendDateTime));
                Assert.False(d.Host.WaitFor("<-", 1500, end), "nothing more reaches the panel");
            }
        }

        [Fact]
        public void PanelCommands_SendDateTime_Synchronize_GetStates()
        {
            using (var d = new DriverFixture())
            {
                // Taken one second back, so a LastSyncTime recorded within the current second
                // still counts.
                var before = DateTime.Now.AddSeconds(-1);
                d.Notify(SynevioPanelActions.SendDateTime);
                Assert.True(WaitFor(() => d.Panel.LastSyncTime >= before), "LastSyncTime stored");
                Assert.Contains("clock set to", d.Host.Output);

                // After Synchronize, area 1 must have ExitDelay 30, EntryDelay1 20, EntryDelay2 40
                // and SecondEntry 10. Zones 1 to 4 must have types 1, 3, 1 and 9.
                d.Synchronize();
                var areas = Enumerable.Range(1, 4).Select(d.Area).ToList();
                Assert.True(areas[0].Name.EndsWith("Office") && areas[1].Name.EndsWith("Warehouse"), areas[0].Name + ", " + areas[1].Name);
                Assert.Equal(new[] { 30, 20, 40, 10 }, new[] { areas[0].ExitDelay, areas[0].EntryDelay1, areas[0].EntryDelay2, areas[0].SecondEntry });
                Assert.All(areas, a => Assert.Equal(SynevioAreaMonitorState.Disarmed, a.AreaState));
                var zones = Enumerable.Range(1, 4).Select(d.Zone).ToList();
                Assert.True(zones[3].Name.EndsWith("Fire Detector"), zones[3].Name);
                Assert.Equal(new[] { 1, 3, 1, 9 }, zones.Select(z => z.ZoneType));
                Assert.All(zones, z => Assert.Equal(SynevioZoneActiveState.Secure, z.ActiveState));
                // Zone 5 gets no stored object, so d.Zone returns null.
                Assert.Null(d.Zone(5)); // not used at the panel

                // The states are first set to Unknown so the later state reads must visibly
                // restore them; otherwise the values left by Synchronize would pass.
                d.Area(2).UpdateObject(new[] { "AreaState" }, new object[] { SynevioAreaMonitorState.Unknown });
                d.Zone(3).UpdateObject(new[] { "ActiveState" }, new object[] { SynevioZoneActiveState.Unknown });
                d.Notify(SynevioPanelActions.GetAreaStates);
                d.Notify(SynevioPanelActions.GetZoneStates);
                Assert.True(WaitFor(() => d.Area(2).AreaState == SynevioAreaMonitorState.Disarmed), "area states read");
                Assert.True(WaitFor(() => d.Zone(3).ActiveState == SynevioZoneActiveState.Secure), "zone states read");
            }
        }

        [Fact]
        public void AreaCommands_ArmDisarmReset_StateFollows_GetDetailsReadsAgain()
        {
            using (var d = new DriverFixture())
            {
                d.Synchronize();
                // Fetches area 1 again on every call, so each command works on the stored object's
                // current values.
                void Command(SynevioAreaActions action)
                {
                    var area = d.Area(1);
                    area.ExitDelay = 0; // the state read after an arm comes 5 s later
                    d.Notify(area, new AreaEventArgs(typeof(SynevioArea), d.PanelId, 1, action));
                }

                Command(SynevioAreaActions.Arm);
                Assert.True(WaitFor(() => d.Area(1).AreaState == SynevioAreaMonitorState.Armed), "armed");
                Command(SynevioAreaActions.Disarm);
                Assert.True(WaitFor(() => d.Area(1).AreaState == SynevioAreaMonitorState.Disarmed), "disarmed");
                // The alarm is raised at the host's console, so InAlarm can only come from the
                // panel's own report.
                d.Host.Type("area 1 alarm");
                Assert.True(WaitFor(() => d.Area(1).AreaState == SynevioAreaMonitorState.InAlarm), "in alarm");
                Command(SynevioAreaActions.Reset);
                Assert.True(WaitFor(() => d.Area(1).AreaState == SynevioAreaMonitorState.Disarmed), "reset");

                // Name and ExitDelay are changed locally so GetDetails must bring back 30 and a
                // name ending in "Office".
                d.Area(1).UpdateObject(new[] { "Name", "ExitDelay" }, new object[] { "Renamed", 1 });
                Command(SynevioAreaActions.GetDetails);
                Assert.True(WaitFor(() => d.Area(1).ExitDelay == 30 && d.Area(1).Name.EndsWith("Office")), "details read");
            }
        }

        [Fact]
        public void ZoneCommands_OmitUnOmit_SupervisionFollows_GetDetailsReadsAgain()
        {
            // The fixture's lambda turns zone monitoring on. The omit commands are checked through
            // SupervisionState.
            using (var d = new DriverFixture(p => p.MonitorZones = true))
            {
                d.Synchronize();
                void Command(SynevioZoneActions action) =>
                    d.Notify(d.Zone(2), new ZoneEventArgs(typeof(SynevioZone), d.PanelId, 2, action));

                Command(SynevioZoneActions.Omit);
                Assert.True(WaitFor(() => d.Zone(2).SupervisionState == SynevioZoneSupervisionState.ManualBypassed), "omitted");
                Command(SynevioZoneActions.UnOmit);
                Assert.True(WaitFor(() => d.Zone(2).SupervisionState == SynevioZoneSupervisionState.Normal), "unomitted");

                // ZoneType 0 and a new name make the reread visible: details must restore type 3
                // and a name ending in "Office PIR".
                d.Zone(2).UpdateObject(new[] { "Name", "ZoneType" }, new object[] { "Renamed", 0 });
                Command(SynevioZoneActions.GetDetails);
                Assert.True(WaitFor(() => d.Zone(2).ZoneType == 3 && d.Zone(2).Name.EndsWith("Office PIR")), "details read");
            }
        }

        [Fact]
        public void KeyPress_ReachesPanel()
        {
            using (var d = new DriverFixture())
            {
                // The key press goes as a Notify on the panel object, and the host prints "key
                // Yes".
                d.Notify(d.Panel, new KeypadEventArgs(typeof(SynevioPanel), d.PanelId, SynevioKeypadKey.Yes));
                Assert.True(d.Host.WaitFor("key Yes"));
            }
        }

        [Fact]
        public void LoggingCommand_FlipsLoggerFlag()
        {
            using (var d = new DriverFixture())
            {
                // The zone is created but never persisted; it only serves as the target of the
                // logging requests.
                var zone = Store.CreateObject(typeof(SynevioZone));
                d.Notify(zone, new LogEventArgs(typeof(SynevioZone), false));
                // The flag is asserted straight after Notify, with no wait, so the request takes
                // effect before Notify returns.
                Assert.False(Logger.Instance.Logging);
                d.Notify(zone, new LogEventArgs(typeof(SynevioZone), true));
                Assert.True(Logger.Instance.Logging);
            }
        }
    }
}
