// Test helper for the server tests: a panel stand-in, an enabled SynevioPanel in the platform
// stand-in's store pointing at it, and the server component connected as the platform does.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Server;
using Xunit;

namespace Synevio.Tests
{
    public sealed class DriverFixture : IDisposable
    {
        public static readonly ClientServerConnection Store = ClientServerConnection.Instance;
        public readonly PanelTestHost Host;
        public readonly SynevioPeServerComponent Server = new SynevioPeServerComponent();
        public readonly int PanelId;

        /// <param name="setup">Sets the panel record before it is saved.</param>
        /// <param name="createWhileRunning">Connect the server first, then save the panel (ObjectCreated).</param>
        public DriverFixture(Action<SynevioPanel> setup = null, string keyHex = null, string ivHex = null,
            bool createWhileRunning = false, bool waitOnline = true)
        {
            Host = new PanelTestHost("1234", keyHex, ivHex);
            var panel = (SynevioPanel)Store.CreateObject(typeof(SynevioPanel));
            panel.Name = "Drv" + Guid.NewGuid().ToString("N").Substring(0, 10);
            panel.IpAddress = "127.0.0.1";
            panel.PortNumber = Host.Port;
            panel.UserPin = "1234";
            panel.Enabled = true;
            setup?.Invoke(panel);
            if (createWhileRunning) Server.Connect();
            Store.PersistObject(panel);
            PanelId = panel.ObjectID;
            if (!createWhileRunning) Server.Connect();
            if (waitOnline && !(WaitFor(() => Panel.CommunicationState == SynevioPanelCommunicationState.Normal) && Host.WaitFor("event mask")))
            {
                // Not online, or the start's last packet (the event mask) not answered.
                Dispose();
                Assert.Fail("panel did not come online:\n" + Host.Output);
            }
        }

        public SynevioPanel Panel => (SynevioPanel)Store.FindObject(typeof(SynevioPanel), PanelId);

        public SynevioArea Area(int number) => SynevioPePersistence.FindAreaByAreaNumberAndPanelId(number, PanelId);

        public SynevioZone Zone(int number) => SynevioPePersistence.FindZoneByZoneNumberAndPanelId(number, PanelId);

        public int Count(string text) => Regex.Matches(Host.Output, Regex.Escape(text)).Count;

        public void Notify(object obj, EventArgs args) =>
            Store.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", obj, args, true);

        public void Notify(SynevioPanelActions action) => Notify(Panel, new PanelEventArgs(typeof(SynevioPanel), PanelId, action));

        /// <summary>Synchronize, waiting until the panel's 4 areas and 4 zones are stored with their states.</summary>
        public void Synchronize()
        {
            var masks = Count("event mask");
            Notify(SynevioPanelActions.Sync);
            // Sync ends by setting the panel's own event mask again, after its zero mask.
            Assert.True(WaitFor(() => Count("event mask") >= masks + 2 && Zone(4)?.SupervisionState == SynevioZoneSupervisionState.Normal),
                "synchronized");
        }

        /// <summary>Changes properties of the stored panel and saves it, as the panel editor does.</summary>
        public void Change(Action<SynevioPanel> set)
        {
            var panel = Panel;
            set(panel);
            Store.PersistObject(panel);
        }

        /// <summary>The journal entries sent after the given count whose primary object has the name.</summary>
        public static Journaling2[] Journal(int from, string primaryName) =>
            Journaling2.Entries.Skip(from).Where(e => e.PrimaryObjectName == primaryName).ToArray();

        public static bool WaitFor(Func<bool> condition, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose()
        {
            Server.Shutdown();
            var panel = Panel;
            if (panel != null)
            {
                panel.MarkForDeletion = true;
                Store.PersistObject(panel);
            }
            Host.Dispose();
        }
    }
}
