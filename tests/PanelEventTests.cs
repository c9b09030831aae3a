// Panel events and comms supervision through the server component against the
// panel stand-in: zone, area and log events, keep-alive and time sync, loss and return, AES.
using System;
using System.Linq;
using SoftwareHouse.CrossFire.Common.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Xunit;
using static Synevio.Tests.DriverFixture;
using Code = Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog.JournalCodeData.JournalCode;

namespace Synevio.Tests
{
    /// <summary>
    /// Each test builds its own DriverFixture, whose Dispose shuts the server down and deletes the
    /// panel record. Journal checks count only entries added after a mark taken just before the
    /// action.
    /// </summary>
    public class PanelEventTests
    {
        /// <summary>
        /// The AES key and IV shared by the encryption tests here and by the client's Test
        /// Connection test.
        /// </summary>
        internal const string Key = "2B7E151628AED2A6ABF7158809CF4F3C";
        internal const string Iv = "000102030405060708090A0B0C0D0E0F";

        /// <summary>
        /// True when any entry after index from, naming this primary object, has the code and, if
        /// text is given, contains that text.
        /// </summary>
        private static bool Journaled(int from, string name, Code code, string text = null) =>
            Journal(from, name).Any(e => e.MessageCode == (int)code && (text == null || e.MessageText.Contains(text)));

        [Fact]
        public void ZoneEvent_SetsZoneStates_AndJournals()
        {
            const SynevioZoneHardwareState active = SynevioZoneHardwareState.Active, tampered = SynevioZoneHardwareState.Tampered;
            // Zone monitoring is turned on before the panel is saved, and Synchronize below stores
            // the zones that the steps read.
            using (var d = new DriverFixture(p => p.MonitorZones = true))
            {
                d.Synchronize();
                foreach (var (command, number, hardware, activeState, alarm) in new[]
                         {
                             ("zone 4 active", 4, active | SynevioZoneHardwareState.Alarmed, SynevioZoneActiveState.Active, SynevioZoneAlarmState.Alarm), // fire zone
                             ("zone 2 tamper", 2, tampered, SynevioZoneActiveState.Tampered, SynevioZoneAlarmState.Normal),
                             ("zone 2 active", 2, active | tampered, SynevioZoneActiveState.Short, SynevioZoneAlarmState.Normal),
                             ("zone 2 secure", 2, SynevioZoneHardwareState.Secured, SynevioZoneActiveState.Secure, SynevioZoneAlarmState.Normal)
                         })
                {
                    // The mark is taken before the command, so only entries caused by this step
                    // count.
                    var mark = Journaling2.Entries.Count;
                    d.Host.Type(command);
                    // The wait covers both the hardware state and the journal entry. The other
                    // states are then checked once, and supervision must stay Normal in every
                    // step.
                    Assert.True(WaitFor(() => d.Zone(number).HardwareState == hardware && Journaled(mark, d.Zone(number).Name, Code.ZoneStatus)), command);
                    var zone = d.Zone(number);
                    Assert.Equal(activeState, zone.ActiveState);
                    Assert.Equal(alarm, zone.AlarmState);
                    Assert.Equal(SynevioZoneSupervisionState.Normal, zone.SupervisionState);
                }
            }
        }

        [Fact]
        public void AreaEvent_SetsAreaState_AndJournals()
        {
            using (var d = new DriverFixture())
            {
                d.Synchronize();
                foreach (var (command, number, state) in new[]
                         {
                             ("area 1 alarm", 1, SynevioAreaMonitorState.InAlarm),
                             ("area 2 arm", 2, SynevioAreaMonitorState.Armed), // armed at the keypad
                             ("area 2 disarm", 2, SynevioAreaMonitorState.Disarmed)
                         })
                {
                    // As in the zone test, each step's journal check counts only entries after its
                    // own mark.
                    var mark = Journaling2.Entries.Count;
                    d.Host.Type(command);
                    // The journal text must contain the state's name, for example "Armed" for the
                    // keypad arm.
                    Assert.True(WaitFor(() => d.Area(number).AreaState == state && Journaled(mark, d.Area(number).Name, Code.AreaStatus, state.ToString())), command);
                }
            }
        }

        [Fact]
        public void LogEvent_JournalsNewTextEntries_AndSetsEngineerMode()
        {
            using (var d = new DriverFixture())
            {
                var name = d.Panel.Name;
                var mark = Journaling2.Entries.Count;
                d.Host.Type("zone 3 tamper"); // logged at the panel; zone events are off in the mask
                // The engineer entry comes in as a log event, and reading it also brings in the
                // earlier tamper entry from the panel's log.
                d.Host.Type("log engineer-in");
                Assert.True(WaitFor(() => d.Panel.EngineerMode == SynevioPanelEngineerMode.Active), "engineer in");
                Assert.True(WaitFor(() => Journaled(mark, name, Code.TextLogMessage, "Engineer In")), "engineer entry journaled");
                // There is no wait here, because it is checked only after the later engineer entry
                // has been journaled.
                Assert.True(Journaled(mark, name, Code.TextLogMessage, "Tamper Z3"), "earlier entry journaled");
                // The stored log pointer must advance to 3 once the entries have been read.
                Assert.True(WaitFor(() => d.Panel.LogPointer == 3), "log pointer stored");

                d.Host.Type("log engineer-out");
                Assert.True(WaitFor(() => d.Panel.EngineerMode == SynevioPanelEngineerMode.Inactive), "engineer out");
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void KeepAlive_LogsOnAgain_AndSyncsTimeOnlyWhenDue(bool syncDue)
        {
            using (var d = new DriverFixture(p =>
                   {
                       p.KeepAlive = 1;
                       p.DateTimeSyncInterval = 1;
                       p.LastSyncTime = DateTime.Now.AddMinutes(syncDue ? -90 : -30); // the interval is an hour
                   }))
            {
                // Two keep-alives: each logs on again on the same connection; a due sync goes with the first only.
                Assert.True(WaitFor(() => d.Count("PIN accepted") >= 3), "logon again");
                // All logons must come over the first and only connection, so a keep-alive never
                // reconnects.
                Assert.Equal(1, d.Count("connection from"));
                // The clock is set exactly once when a sync is due, and never otherwise.
                Assert.Equal(syncDue ? 1 : 0, d.Count("clock set to"));
                // LastSyncTime is moved to now only when a sync was sent; otherwise it stays 30
                // minutes back.
                Assert.Equal(syncDue, d.Panel.LastSyncTime > DateTime.Now.AddMinutes(-1));
            }
        }

        [Fact]
        public void PanelLostAndBack_OfflineThenFailed_NormalAgainWithoutRestart()
        {
            using (var d = new DriverFixture())
            {
                var name = d.Panel.Name;
                var mark = Journaling2.Entries.Count;
                d.Host.Type("silent");
                Assert.True(WaitFor(() => d.Panel.CommunicationState == SynevioPanelCommunicationState.Offline), "offline");
                Assert.True(Journaled(mark, name, Code.PanelCommunicationStatus, "Offline"));
                // Failed is journaled after the 15th retry (the next supervision restart takes it Offline again).
                Assert.True(WaitFor(() => Journaled(mark, name, Code.PanelCommunicationStatus, "Failed"), 25000), "failed after the retries");

                mark = Journaling2.Entries.Count;
                d.Host.Type("answer");
                Assert.True(WaitFor(() => d.Panel.CommunicationState == SynevioPanelCommunicationState.Normal), "normal again");
                Assert.True(Journaled(mark, name, Code.PanelCommunicationStatus, "Normal"));
            }
        }

        [Theory]
        [InlineData(Key, true)]
        [InlineData("00000000000000000000000000000000", false)]
        public void EncryptedComms_OnlineOnlyWithThePanelsKey(string panelKey, bool online)
        {
            using (var d = new DriverFixture(p =>
                   {
                       p.UseEncryption = true;
                       p.EncryptionKey = Key;
                       p.Iv = Iv;
                   }, panelKey, Iv, waitOnline: false))
            {
                // Within 4 s, Normal must be reached in the matching row and must not be reached
                // in the other.
                Assert.Equal(online, WaitFor(() => d.Panel.CommunicationState == SynevioPanelCommunicationState.Normal, 4000));
                Assert.Equal(online, d.Host.Output.Contains("PIN accepted"));
            }
        }
    }
}
