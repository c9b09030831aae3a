/*
 * Bridges configuration and command events for intrusion panels to one TcController per panel,
 * which carries the panel's communications. Initialize registers handlers with the
 * ClientServerConnection singleton, builds the controller list from every stored SynevioPanel,
 * turns logging on and starts communications for enabled panels. Lifecycle handlers then start,
 * stop, restart or drop controllers as panels are created, changed or deleted. Command handlers
 * find the controller whose panel ObjectID matches the sender, or the sender's PanelID for areas
 * and zones, and queue a protocol packet on it. TcControllers is shared by every handler and stays
 * null until LoadAllPanels runs, so Initialize must come first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    #region class SynevioPeObjectProcessor
    internal sealed class SynevioPeObjectProcessor
    {
        readonly List<string> _userSelectableProperties = new List<string>();

        public SynevioPeObjectProcessor()
        {
        }

        #region Register callbacks

        /// <summary>
        /// Each registration is filtered to one object type by its full type name, so one event
        /// args type can go to different handlers for panels and areas. The final steps run in this
        /// order because StartAllComms walks the list that LoadAllPanels creates.
        /// </summary>
        internal void Initialize()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs),
                new[] { typeof(SynevioPanel).FullName }, ObjectCreated, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangingEventArgs),
                new[] { typeof(SynevioPanel).FullName }, PanelChanging, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs),
                new[] { typeof(SynevioPanel).FullName }, PanelChanged, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletingEventArgs),
                new[] { typeof(SynevioPanel).FullName }, PanelDeleting, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs),
                new[] { typeof(SynevioPanel).FullName }, PanelDeleted, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs),
                new[] { typeof(SynevioArea).FullName }, AreaDeleted, NotificationReturn.OnSuccess);

            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PanelEventArgs),
                new[] { typeof(SynevioPanel).FullName }, HandlePanelCommand, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(KeypadEventArgs),
                new[] { typeof(SynevioPanel).FullName }, HandleKeypadCommand, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(AreaEventArgs),
                new[] { typeof(SynevioArea).FullName }, HandleAreaCommand, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneEventArgs),
                new[] { typeof(SynevioZone).FullName }, HandleZoneCommand, NotificationReturn.OnSuccess);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LogEventArgs),
                new[] { typeof(SynevioZone).FullName }, HandleLoggingCommand, NotificationReturn.OnSuccess);

            LoadAllPanels();
            Logger.Instance.Logging = true;
            StartAllComms();
        }

        #endregion

        #region Configuration related processors

        /// <summary>
        /// Only SynevioPanel senders are acted on; any other sender just logs the current method
        /// name with NULL. Creation is passed to AddPanelAndStart, which reuses a controller whose
        /// panel has the same ObjectKey.
        /// </summary>
        private void ObjectCreated(object sender, EventArgs e)
        {
            Logger.Instance.Log(string.Format("ObjectCreated - {0}", sender), "Server ObjectProcessor");
            if (sender is SynevioPanel)
            {
                var createdObject = sender as SynevioPanel;
                Logger.Instance.Log("ObjectCreated - " + createdObject.Name, "Server ObjectProcessor");
                AddPanelAndStart(createdObject);
            }
            else
            {
                Logger.Instance.Log(string.Format("{0} - {1}", SynevioReflection.GetCurrentMethod(), "NULL"), "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Only logs each changed property with its old and new values before the change is
        /// applied. The panel name is the log source, and it is null when the sender is not a
        /// SynevioPanel.
        /// </summary>
        private void PanelChanging(object sender, EventArgs e)
        {
            var panel = sender as SynevioPanel;
            if (e is ObjectChangingEventArgs args)
            {
                foreach (var prop in args.ChangedProperties)
                {
                    Logger.Instance.Log(
                        string.Format("{0} changed from {1} to {2}", prop.Property, prop.OldValue, prop.NewValue),
                        panel?.Name);
                }
            }
            Logger.Instance.Log(panel != null ? "ObjectChanging - " + panel.Name : "ObjectChanging - NULL",
                "Server ObjectProcessor");
        }

        /// <summary>
        /// Decides from the changed property names whether the controller must be rebuilt. Turning
        /// Enabled on requests a restart, and turning it off stops communications at once. A
        /// KeepAlive or DateTimeSyncInterval change sets the restart flag to the panel's current
        /// Enabled value, overriding the earlier setting. For example, Enabled set to false
        /// together with a KeepAlive change gives false, so nothing restarts. Any exception is
        /// caught and its stack trace is logged under the panel name.
        /// </summary>
        private void PanelChanged(object sender, EventArgs e)
        {
            var panel = sender as SynevioPanel;
            if (panel == null) return;
            try
            {
                var args = e as ObjectChangedEventArgs;
                var restartCommunications = false;
                if (args != null)
                {
                    foreach (var prop in args.ChangedProperties)
                    {
                        Logger.Instance.Log(
                            string.Format("{0} changed from {1} to {2}", prop.Property, prop.OldValue, prop.NewValue),
                            panel.Name);
                    }
                }
                if (args != null && args.Contains("Enabled"))
                {
                    Logger.Instance.Log(
                        string.Format("[ENABLED] changed for panel {0}. Current memory state {1}", panel.Name,
                            panel.Enabled), "Server ObjectProcessor");
                    if (panel.Enabled)
                    {
                        Logger.Instance.Log(
                            string.Format("Current memory panel state {0}. Registering panel for initialization.",
                                panel.Enabled), "Server ObjectProcessor");

                        restartCommunications = true;
                    }
                    else
                    {
                        Logger.Instance.Log(
                            string.Format("Current memory panel state {0}. Stopping communications.", panel.Enabled),
                            "Server ObjectProcessor");
                        GetController(panel.ObjectID).StopCommunications();
                    }
                }

                // The monitoring configuration is rebuilt from the EventMessages held by the
                // controller's own SynevioPanel, not by the sender, and is queued without
                // restarting communications.
                if (args != null && args.Contains("EventMessages"))
                {
                    var ctrl = GetController(panel.ObjectID);
                    ctrl.AddQueuePacket(ctrl.GetMonitoringConfigPacket(ctrl.SynevioPanel.EventMessages));
                }
                if (args != null && (args.Contains("KeepAlive") || args.Contains("DateTimeSyncInterval")))
                {
                    Logger.Instance.Log("Comms option changed for panel " + panel.Name + " - Restarting panel comms",
                        "Server ObjectProcessor");
                    restartCommunications = panel.Enabled;
                }
                // A restart drops the old controller entirely and builds a new one from a fresh
                // FindObject lookup by ObjectID, so it starts with the stored panel settings.
                if (!restartCommunications) return;
                RemoveController(panel.ObjectID);
                var controller = new TcController(
                    ClientServerConnection.Instance.FindObject(typeof(SynevioPanel), panel.ObjectID) as
                        SynevioPanel);
                TcControllers.Add(controller);
                controller.StartCommunications();
            }
            catch (Exception exp)
            {
                Logger.Instance.Log("Exception thrown during PanelChanged", panel.Name);
                Logger.Instance.Log(exp.StackTrace, panel.Name);
            }
        }

        /// <summary>
        /// First half of deletion: stops communications while the controller is still in the list.
        /// PanelDeleted later removes it.
        /// </summary>
        private void PanelDeleting(object sender, EventArgs e)
        {
            var panel = sender as SynevioPanel;
            if (panel != null)
            {
                Logger.Instance.Log("PanelDeleting - " + panel.Name, "Server ObjectProcessor");
                StopPanelComms(panel.ObjectID);
            }
            else
            {
                Logger.Instance.Log("PanelDeleting - NULL", "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Second half of deletion: takes the controller out of the pool and releases its parts
        /// through RemoveController.
        /// </summary>
        private void PanelDeleted(object sender, EventArgs e)
        {
            var panel = sender as SynevioPanel;
            if (panel != null)
            {
                Logger.Instance.Log("PanelDeleted - " + panel.Name, "Server ObjectProcessor");
                RemoveController(panel.ObjectID);
            }
            else
            {
                Logger.Instance.Log("PanelDeleted - NULL", "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Panel-level commands go to the controller whose panel has the same ObjectID. If no
        /// controller matches, the command is logged and dropped.
        /// </summary>
        void HandlePanelCommand(object sender, EventArgs eventArgs)
        {
            SynevioPanel panel = sender as SynevioPanel;
            PanelEventArgs e = eventArgs as PanelEventArgs;
            if (panel == null || e == null)
            {
                Logger.Instance.Log("HandlePanelCommand - Panel object or EventArgs were NULL", "Server ObjectProcessor");
                return;
            }
            try
            {
                Logger.Instance.Log("HandlePanelCommand - " + panel.Name, "Server ObjectProcessor");
                var ctrl = TcControllers.FirstOrDefault(c => c.SynevioPanel.ObjectID == panel.ObjectID);
                if (ctrl == null)
                {
                    Logger.Instance.Log("HandlePanelCommand - Controller not found", "Server ObjectProcessor");
                    return;
                }
                TcPacket packet = null;

                // Only SendDateTime builds a packet here, using the current time from TcSync.
                // Sync, GetAreaStates and GetZoneStates call the controller directly and leave
                // packet null, so they reach the else branch below.
                switch (e.Action)
                {
                    case SynevioPanelActions.SendDateTime:
                        packet = TcSync.SetDateTime(TcSync.GetDateTimeNow());
                        break;
                    case SynevioPanelActions.Sync:
                        ctrl.Synchronize();
                        break;
                    case SynevioPanelActions.GetAreaStates:
                        ctrl.GenerateAreaStatePackets();
                        break;
                    case SynevioPanelActions.GetZoneStates:
                        ctrl.GenerateZoneStatePackets();
                        break;
                }

                if (packet != null)
                    ctrl.AddQueuePacket(packet);
                else
                {
                    Logger.Instance.Log("HandlePanelCommand - [ERROR] No Action Details found", "Server ObjectProcessor");
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Log("HandlePanelCommand - " + ex.Message, "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Sends one key press to the matching panel. The key value is cast to a byte for
        /// TcCommands.SendKeyPress.
        /// </summary>
        void HandleKeypadCommand(object sender, EventArgs eventArgs)
        {
            SynevioPanel panel = sender as SynevioPanel;
            KeypadEventArgs e = eventArgs as KeypadEventArgs;
            if (panel == null || e == null)
            {
                Logger.Instance.Log("HandleKeypadCommand - Panel object or EventArgs were NULL", "Server ObjectProcessor");
                return;
            }
            var ctrl = TcControllers.FirstOrDefault(c => c.SynevioPanel.ObjectID == panel.ObjectID);
            if (ctrl == null)
            {
                Logger.Instance.Log("HandleKeypadCommand - Controller not found", "Server ObjectProcessor");
                return;
            }
            Logger.Instance.Log("HandleKeypadCommand - " + panel.Name + " key " + e.Key, "Server ObjectProcessor");
            ctrl.AddQueuePacket(TcCommands.SendKeyPress((byte)e.Key));
        }

        /// <summary>
        /// Toggles the shared Logger. The flag is set before the ON message and after the OFF
        /// message, so each message is issued while Logging is true.
        /// </summary>
        void HandleLoggingCommand(object sender, EventArgs eventArgs)
        {

            LogEventArgs e = eventArgs as LogEventArgs;
            if (e == null)
            {
                Logger.Instance.Log("HandleLoggingCommand - EventArgs were NULL", "Server ObjectProcessor");
                return;
            }
            if (e.Log)
            {
                Logger.Instance.Logging = e.Log;
                Logger.Instance.Log("HandleLoggingCommand - Set LOGGING to ON", "Server ObjectProcessor");
            }
            else
            {
                Logger.Instance.Log("HandleLoggingCommand - Set LOGGING to OFF", "Server ObjectProcessor");
                Logger.Instance.Logging = e.Log;
            }
        }

        /// <summary>
        /// Logs the owning panel key of an area that is about to change. Nothing else is done.
        /// </summary>
        private void AreaChanging(object sender, EventArgs e)
        {
            var area = sender as SynevioArea;
            if (area != null)
            {
                Logger.Instance.Log(string.Format("AreaChanging - {0}", area.SynevioPanelObjectKey),
                    "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Logs the owning panel key of an area after a change. No controller state is touched.
        /// </summary>
        private void AreaChanged(object sender, EventArgs e)
        {
            var area = sender as SynevioArea;
            if (area != null)
            {
                Logger.Instance.Log(string.Format("AreaChanged - {0}", area.SynevioPanelObjectKey),
                    "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Only logs the name of the deleted area, or a NULL note when the sender is not a
        /// SynevioArea.
        /// </summary>
        private void AreaDeleted(object sender, EventArgs e)
        {
            var area = sender as SynevioArea;
            Logger.Instance.Log(area != null ? "AreaChanged - " + area.Name : "AreaChanged - Area was NULL",
                "Server ObjectProcessor");
        }

        /// <summary>
        /// Area commands are routed by the area's PanelID to the controller whose panel has that
        /// ObjectID. Any exception, including the ArgumentOutOfRangeException thrown for an unknown
        /// action, is caught and its message is logged.
        /// </summary>
        void HandleAreaCommand(object sender, EventArgs eventArgs)
        {
            SynevioArea area = sender as SynevioArea;
            AreaEventArgs e = eventArgs as AreaEventArgs;
            if (area == null || e == null)
            {
                Logger.Instance.Log("HandleAreaCommand - Area object or EventArgs were NULL", "Server ObjectProcessor");
                return;
            }
            try
            {

                var ctrl = TcControllers.FirstOrDefault(c => c.SynevioPanel.ObjectID == area.PanelID);
                if (ctrl == null)
                {
                    Logger.Instance.Log("HandleAreaCommand - Controller not found", "Server ObjectProcessor");
                    return;
                }
                TcPacket packet = null;
                // The area number is turned into an area bitmap whose layout depends on the
                // controller's panel type. The arm, disarm and reset packets take this map rather
                // than the plain number.
                byte[] areaNumber = TcBitmap.GetAreaMapFromInt(area.AreaNumber, ctrl.SynevioPanel.PanelType);

                switch (e.Action)
                {
                    case SynevioAreaActions.Arm:
                        packet = TcCommands.ArmArea((byte)AreaArmType.FullArm, areaNumber);
                        // A separate thread runs DelayedPacket with the controller, the
                        // TcSync.GetAreaFlags(0, 24) packet and a delay of the area's ExitDelay
                        // plus 5. For example, an ExitDelay of 30 gives 35. Disarm and Reset below
                        // use a fixed delay of 5.
                        new Thread(new DelayedPacket(ctrl, TcSync.GetAreaFlags(0, 24), area.ExitDelay + 5).Start).Start();
                        break;
                    case SynevioAreaActions.Disarm:
                        packet = TcCommands.DisarmArea(areaNumber);
                        new Thread(new DelayedPacket(ctrl, TcSync.GetAreaFlags(0, 24), 5).Start).Start();
                        break;
                    case SynevioAreaActions.Reset:
                        packet = TcCommands.ResetArea(areaNumber);
                        new Thread(new DelayedPacket(ctrl, TcSync.GetAreaFlags(0, 24), 5).Start).Start();
                        break;
                    case SynevioAreaActions.PartArm:
                        packet = TcCommands.ArmArea((byte)AreaArmType.FullArm, areaNumber);
                        break;
                    case SynevioAreaActions.GetDetails:
                        // GetDetails passes the raw area number cast to a byte instead of the area
                        // bitmap.
                        packet = TcSync.GetAreaDetails((byte) area.AreaNumber);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                if (packet != null)
                    ctrl.AddQueuePacket(packet);
                else
                {
                    Logger.Instance.Log("HandleAreaCommand - [ERROR] No Arm Type found", "Server ObjectProcessor");
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Log("HandleAreaCommand - " + ex.Message, "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Zone commands are routed by the zone's PanelID. The None action builds no packet, so it
        /// ends in the error log line rather than queueing anything.
        /// </summary>
        void HandleZoneCommand(object sender, EventArgs eventArgs)
        {
            SynevioZone zone = sender as SynevioZone;
            ZoneEventArgs e = eventArgs as ZoneEventArgs;
            if (zone == null || e == null)
            {
                Logger.Instance.Log("HandleZoneCommand - Zone object or EventArgs were NULL", "Server ObjectProcessor");
                return;
            }
            try
            {
                var ctrl = TcControllers.FirstOrDefault(c => c.SynevioPanel.ObjectID == zone.PanelID);
                if (ctrl == null)
                {
                    Logger.Instance.Log("HandleZoneCommand  - Controller not found", "Server ObjectProcessor");
                    return;
                }

                TcPacket packet = null;

                switch (e.Action)
                {
                    case SynevioZoneActions.None:
                        break;
                    case SynevioZoneActions.Omit:
                        packet = TcCommands.OmitZone(zone.ZoneNumber);
                        break;
                    case SynevioZoneActions.UnOmit:
                        packet = TcCommands.UnOmitZone(zone.ZoneNumber);
                        break;
                    case SynevioZoneActions.GetDetails:
                        // The zone details request also depends on the panel type of the matching
                        // controller.
                        packet = TcSync.GetZoneDetails(zone.ZoneNumber, ctrl.SynevioPanel.PanelType);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                if (packet != null)
                    ctrl.AddQueuePacket(packet);
                else
                {
                    Logger.Instance.Log(
                        string.Format("{0} - {1}", SynevioReflection.GetCurrentMethod(), "[ERROR] No Action Details found"), "Server ObjectProcessor");
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Log(string.Format("{0} - {1}", SynevioReflection.GetCurrentMethod(), ex.Message), "Server ObjectProcessor");
            }

        }

        /// <summary>
        /// Replaces TcControllers with a new list, adding one controller for each SynevioPanel
        /// returned by FindCollection. Controllers are created here but not started. When the
        /// lookup yields no DataServiceCollection, the list stays empty.
        /// </summary>
        private void LoadAllPanels()
        {
            Logger.Instance.Log(string.Format("{0}", SynevioReflection.GetCurrentMethod()), "Server ObjectProcessor");
            DataServiceCollection panels = ClientServerConnection.Instance.FindCollection(typeof(SynevioPanel), null, null) as DataServiceCollection;
            TcControllers = new List<TcController>();
            if (panels != null)
            {
                foreach (SynevioPanel panel in panels)
                {
                    Logger.Instance.Log(
                        string.Format("{0} - Found SynevioPanel {1} on IP {2}", SynevioReflection.GetCurrentMethod(),
                            panel.Name, panel.IpAddress), "Server ObjectProcessor");
                    TcControllers.Add(new TcController(panel));
                }
            }
            else
            {
                Logger.Instance.Log(
                    string.Format("{0} - Found no SynevioPanels", SynevioReflection.GetCurrentMethod()),
                    "Server ObjectProcessor");
            }
        }

        /// <summary>
        /// Starts communications for enabled panels and writes a timestamped note to the panel's
        /// log. Disabled panels are only marked with the Disabled communication state.
        /// </summary>
        public void StartAllComms()
        {
            Logger.Instance.Log(string.Format("{0}", SynevioReflection.GetCurrentMethod()), "Server ObjectProcessor");
            foreach (TcController controller in TcControllers)
            {
                if (controller.SynevioPanel.Enabled)
                {
                    SynevioLogMessageHandler.LogTextMessage(controller.SynevioPanel,
                        DateTime.Now.ToString("HH:mm.ss dd/MM") + "  Starting Communications");
                    controller.StartCommunications();
                }
                else
                {
                    controller.SetPanelCommunicationState(SynevioPanelCommunicationState.Disabled);
                }
            }
        }

        /// <summary>
        /// Stops every controller. The null check covers calls made before Initialize has built the
        /// list.
        /// </summary>
        public void StopAllComms()
        {
            if (TcControllers == null)
                return;

            foreach (TcController controller in TcControllers)
            {
                controller.StopCommunications();
            }
        }

        /// <summary>
        /// Stops each controller whose panel ObjectID matches, but only while its queue is working.
        /// The stop note is logged either way. Controllers stay in the list here.
        /// </summary>
        void StopPanelComms(int objectId)
        {
            foreach (TcController controller in TcControllers)
            {
                if (controller.SynevioPanel.ObjectID == objectId)
                {
                    if (controller.Queue.Working)
                    {
                        controller.StopCommunications();
                    }

                    SynevioLogMessageHandler.LogTextMessage(controller.SynevioPanel,
                        DateTime.Now.ToString("HH:mm.ss dd/MM") + "  Stopping Communications");
                }
            }
        }

        /// <summary>
        /// Returns early when no controller has this ObjectID. Otherwise only the first match is
        /// removed from the list, its communications are stopped, and its comm, parser, handler,
        /// listener and queue references are set to null so it cannot be reused.
        /// </summary>
        void RemoveController(int panelObjectId)
        {
            Logger.Instance.Log(string.Format("Removing Panel id {0} from server communication pool.", panelObjectId), "PanelConfigChanged");

            if (TcControllers.All(c => c.SynevioPanel.ObjectID != panelObjectId))
                return;

            TcController ctrl = GetController(panelObjectId);
            Logger.Instance.Log(
                "Stopping all comms for " + ctrl.SynevioPanel.Name + " and resetting server panel instance.",
                "PanelConfigChanged");

            TcControllers.Remove(ctrl);
            ctrl.StopCommunications();
            ctrl.EliteComm = null;
            ctrl.LogParser = null;
            ctrl.MessageHandlers = null;
            ctrl.PacketListeners = null;
            ctrl.Queue = null;
            ctrl.StateChangeListeners = null;
        }

        /// <summary>
        /// Matches an existing controller by ObjectKey, not ObjectID. A match is stopped and
        /// restarted but keeps the SynevioPanel it already holds, so createdObject is used only
        /// when a new controller is made.
        /// </summary>
        void AddPanelAndStart(SynevioPanel createdObject)
        {
            TcController controller;
            if (TcControllers.Any(c => c.SynevioPanel.ObjectKey.Equals(createdObject.ObjectKey)))
            {
                // Panel already exists
                controller = TcControllers.First(c => c.SynevioPanel.ObjectKey.Equals(createdObject.ObjectKey));
                controller.StopCommunications();
            }
            else
            {
                controller = new TcController(createdObject);
                TcControllers.Add(controller);
            }
            controller.StartCommunications();
        }

        /// <summary>
        /// Linear search that returns the first controller with this panel ObjectID, or null when
        /// none matches. Callers that dereference the result rely on the controller being present.
        /// </summary>
        TcController GetController(int panelObjectId)
        {
            foreach (TcController controller in TcControllers)
            {
                if (controller.SynevioPanel.ObjectID == panelObjectId)
                {
                    return controller;
                }
            }
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Owned by this processor and replaced wholesale by LoadAllPanels. It is read and changed
        /// from every event handler.
        /// </summary>
        IList<TcController> TcControllers { get; set; }
        #endregion

        #region Unregister callbacks

        /// <summary>
        /// All unregistrations share one try block, so an exception stops the remaining ones. The
        /// exception message is logged.
        /// </summary>
        public void UnregisterCallbacks()
        {
            try
            {
                Logger.Instance.Log(string.Format("{0} - {1}", SynevioReflection.GetCurrentMethod(), "Unregistering client callbacks"),
                    "Server ObjectProcessor");
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs),
                    ObjectCreated);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangingEventArgs),
                    PanelChanging);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangingEventArgs),
                    AreaChanging);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs),
                    PanelChanged);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs),
                    AreaChanged);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletingEventArgs),
                    PanelDeleting);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs),
                    PanelDeleted);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs),
                    AreaDeleted);

                ClientServerConnection.Instance.UnregisterClientCallback(typeof(PanelEventArgs),
                    HandlePanelCommand);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(KeypadEventArgs),
                    HandleKeypadCommand);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(AreaEventArgs),
                    HandleAreaCommand);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ZoneEventArgs),
                    HandleZoneCommand);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(LogEventArgs),
                    HandleLoggingCommand);

            }
            catch (Exception ex)
            {
                Logger.Instance.Log(string.Format("{0} - {1}", SynevioReflection.GetCurrentMethod(), ex.Message),
                    "Server ObjectProcessor");
            }
        }

        #endregion
    }

    #endregion
}
