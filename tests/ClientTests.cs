// The admin-client plug-in against the platform stand-in: the panel editor's
// checks and cancelled save, context-menu commands reaching the server's callbacks, the action
// configurations and the action engine running them, the editors' Test Connection and Triggers tab,
// the zone's state images and the navigation tree's rules. Windows need Xvfb.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using ActionControl = SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.NextGen.Common.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Client;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Actions;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Components;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Executors;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Navigation;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.Tests;
using Xunit;

/// <summary>
/// Every test here goes through the one process-wide ClientServerConnection, so objects persisted
/// by one test stay in the store for the later ones. This is why object names carry a Guid and why
/// callbacks filter by name.
/// </summary>
public class ClientTests
{
    private static readonly ClientServerConnection Store = ClientServerConnection.Instance;

    /// <summary>
    /// The set callback runs before the first PersistObject, so its values are saved with the
    /// object. Callers afterwards read the returned object's ObjectID and ObjectKey.
    /// </summary>
    private static T Stored<T>(Action<T> set) where T : DataServiceObject
    {
        var obj = (T)Store.CreateObject(typeof(T));
        set(obj);
        Store.PersistObject(obj);
        return obj;
    }

    /// <summary>
    /// Control names, index for index with the bad values in the panel editor theory below. The
    /// order is also the order in which the editor is expected to mark the first failure.
    /// </summary>
    private static readonly string[] PanelFields = { "txtIpAddress", "txtPort", "txtUserPin", "nudKeepAlive", "txtEncryptionKey" };

    // The field and every later one get a bad value: only that field is marked and the save is
    // cancelled; with none bad the save goes through.
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    public void PanelEditorMarksFirstBadFieldAndCancelsSave(int firstBad)
    {
        // One bad value per entry of PanelFields at the same index; for example, index 2 puts "12"
        // into txtUserPin. The theory's 5 equals bad.Length, so that row changes no field.
        string[] bad = { "10.0.300.1", "0", "12", "5", "XYZ" };
        var panel = (SynevioPanel)Store.CreateObject(typeof(SynevioPanel));
        panel.IpAddress = "10.201." + firstBad + ".1";
        using (var form = new Form())
        {
            var editor = new SynevioPePanelEditor { DataObject = panel };
            form.Controls.Add(editor);
            form.Show();
            // Only fields from firstBad onward are overwritten. Earlier fields keep the values the
            // editor loaded from the panel, so the first bad field is exactly
            // PanelFields[firstBad].
            for (var i = firstBad; i < bad.Length; i++)
                editor.Controls.Find(PanelFields[i], true)[0].Text = bad[i];

            var args = new SaveObjectEventArgs(panel);
            // The save handler is called directly with the form as sender. The outcome is read
            // back from the error provider and from args.CancelArgs.
            editor.Saving(form, args);

            // Where keeps the PanelFields order, and a field counts as marked when the editor's
            // error provider holds any non-empty text for its control.
            var marked = PanelFields.Where(f => editor.ComponentErrorProvider.GetError(editor.Controls.Find(f, true)[0]) != "");
            // Skip then Take(1) gives just the first bad field; for example, firstBad 3 yields {
            // "nudKeepAlive" }. Row 5 yields an empty sequence, so no field may be marked there.
            Assert.Equal(PanelFields.Skip(firstBad).Take(1), marked);
            // Rows 0 to 4 must cancel the save, and row 5 must let it through.
            Assert.Equal(firstBad < bad.Length, args.CancelArgs.Cancel);
        }
    }

    // Test Connection against the panel stand-in, with the panel's key and IV. The modal message box
    // is read and closed as the start does.
    [Theory]
    [InlineData("1234", "Connection to Host Established OK", false)]
    [InlineData("9999", "Communication okay logon failed", false)]
    [InlineData("1234", "Connection to Host Established OK", true)] // the reply's first bytes come 1.5 s before the rest
    public void TestConnectionOnEncryptedPanelReportsTheLogon(string pin, string message, bool splitReply)
    {
        using (var host = new PanelTestHost("1234", PanelEventTests.Key, PanelEventTests.Iv))
        using (var form = new Form())
        using (var boxes = new Timer { Interval = 200 })
        {
            var panel = (SynevioPanel)Store.CreateObject(typeof(SynevioPanel));
            panel.IpAddress = "127.0.0.1";
            // In the split-reply row the editor talks to the panel through SplittingProxy, which
            // holds back all but the first 2 bytes of each reply for 1.5 s.
            panel.PortNumber = splitReply ? SplittingProxy(host.Port) : host.Port;
            panel.UserPin = pin;
            panel.UseEncryption = true;
            panel.EncryptionKey = PanelEventTests.Key;
            panel.Iv = PanelEventTests.Iv;
            var editor = new SynevioPePanelEditor { DataObject = panel };
            form.Controls.Add(editor);
            form.Show();
            var shown = new List<string>();
            // On each tick, every visible form other than the editor's form is taken as a message
            // box. Its text is read through the private field msgbox_text, and the box is then
            // closed, which lets the click handler go on.
            boxes.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            boxes.Start();

            ((Button)editor.Controls.Find("btnTestConnection", true)[0]).PerformClick();

            // Exactly one box is expected, carrying the given text. A second box, or none, fails
            // the test.
            Assert.Equal(new[] { message }, shown);
        }
    }

    // Forwards one connection to the panel; each answer's first 2 bytes go at once, the rest 1.5 s later.
    private static int SplittingProxy(int panelPort)
    {
        // Port 0 lets the system choose a free loopback port, which is read back from
        // LocalEndpoint at the end.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Accepting and forwarding run on a background task, so the port can be returned to the
        // caller at once.
        Task.Run(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var panel = new TcpClient("127.0.0.1", panelPort))
            {
                // The listener stops after its first accept, so only that one connection is
                // forwarded.
                listener.Stop();
                // Requests from the editor go to the panel unchanged, on their own task.
                Task.Run(() => client.GetStream().CopyTo(panel.GetStream()));
                var buffer = new byte[1024];
                int count;
                // Each chunk read from the panel is split. For a 12-byte read, 2 bytes are written
                // at once and the other 10 follow 1.5 s later. The loop ends when the panel closes
                // its side.
                while ((count = panel.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                {
                    client.GetStream().Write(buffer, 0, 2);
                    System.Threading.Thread.Sleep(1500);
                    client.GetStream().Write(buffer, 2, count - 2);
                }
            }
        });
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    // Each editor, as its component hands it out, binds the object to the grid on its
    // Triggers tab.
    [Theory]
    [InlineData(typeof(SynevioPeAreaClientComponent), typeof(SynevioArea))]
    [InlineData(typeof(SynevioPeZoneClientComponent), typeof(SynevioZone))]
    public void AreaAndZoneEditorsOpenBoundToTheirTriggersTab(Type componentType, Type objectType)
    {
        // A unique name keeps this object apart from the ones that earlier tests left in the
        // shared store.
        var obj = (DataServiceObject)Store.CreateObject(objectType);
        obj["Name"] = "Editor " + Guid.NewGuid();
        Store.PersistObject(obj);
        obj.State = ObjectState.Update;
        // A fresh component instance is created by reflection, and its ClientComponentEditUI
        // property supplies the editor control for the given component type.
        var editor = (Control)componentType.GetProperty("ClientComponentEditUI").GetValue(Activator.CreateInstance(componentType));
        using (var form = new Form())
        {
            // Here the editor is placed on the form before DataObject is set, and the form is
            // shown only after that.
            form.Controls.Add(editor);
            ((IClientComponentControlBuilder)editor).DataObject = obj;
            form.Show();

            var triggers = ((IClientComponentControlEvents)editor).CrossfireControlTabControl.TabPages["tabTriggers"];
            // Single fails if the group box holds no ActionControl or more than one. Assert.Same
            // requires the grid to hold this very instance, not a copy.
            Assert.Same(obj, triggers.Controls["gpbTriggers"].Controls.OfType<ActionControl>().Single().DataObject);
        }
    }

    /// <summary>
    /// Each row lists the component, the object type, the executor under test, the event-args type
    /// its callback receives, and the action name expected in those args.
    /// </summary>
    [Theory]
    [InlineData(typeof(SynevioPePanelClientComponent), typeof(SynevioPanel), typeof(PanelSyncExecutor), typeof(PanelEventArgs), "Sync")]
    [InlineData(typeof(SynevioPeAreaClientComponent), typeof(SynevioArea), typeof(AreaArmExecutor), typeof(AreaEventArgs), "Arm")]
    [InlineData(typeof(SynevioPeAreaClientComponent), typeof(SynevioArea), typeof(AreaDisarmExecutor), typeof(AreaEventArgs), "Disarm")]
    [InlineData(typeof(SynevioPeAreaClientComponent), typeof(SynevioArea), typeof(AreaResetExecutor), typeof(AreaEventArgs), "Reset")]
    [InlineData(typeof(SynevioPeZoneClientComponent), typeof(SynevioZone), typeof(ZoneOmitExecutor), typeof(ZoneEventArgs), "Omit")]
    public void ContextMenuCommandReachesCallbackWithItsAction(Type componentType, Type objectType, Type executorType, Type argsType, string action)
    {
        var obj = (DataServiceObject)Store.CreateObject(objectType);
        obj["Name"] = "Client command " + Guid.NewGuid();
        Store.PersistObject(obj);
        var component = (PlatformClientComponent)Activator.CreateInstance(componentType);
        // RegisterExecutors fills Executors, keyed by the executor type's full name, as the lookup
        // below uses.
        component.RegisterExecutors();
        // The key list holds only this object, so the executor acts on it alone.
        component.DataObjectKeys = new List<ObjectKey> { obj.ObjectKey };
        var executor = component.Executors[executorType.FullName];
        executor.ClientComponent = component;

        var received = new List<string>();
        // The args types differ per row, so Action is read by reflection, and its ToString gives
        // the enum name, for example "Arm". Callbacks for other objects of the same type are
        // skipped by name.
        EventHandler callback = (sender, e) =>
        {
            if (((DataServiceObject)sender)["Name"].Equals(obj["Name"]))
                received.Add(e.GetType().GetProperty("Action").GetValue(e, null).ToString());
        };
        // The callback goes into the per-process callback table, limited to this args type and
        // object type and to successful notifications.
        Store.RegisterTypeClientCallback(argsType, new[] { objectType.FullName }, callback, NotificationReturn.OnSuccess);
        try
        {
            executor.Execute(EventArgs.Empty);
        }
        finally
        {
            // Unregistering in finally keeps this callback out of the shared table for the later
            // tests, even when Execute throws.
            Store.UnregisterClientCallback(argsType, callback);
        }

        // Nothing waits here, so the callback must already have run by the time Execute returns,
        // and it must have run exactly once.
        Assert.Equal(new[] { action }, received);
    }

    [Fact]
    public void AreaActionSavesChosenAreaAndAction()
    {
        var area = Stored<SynevioArea>(a => a.Name = "Action area " + Guid.NewGuid());
        using (var config = new AreaAction())
        {
            var editor = (AreaActionEditControl)config.Editor;
            // Saving with no area chosen throws, and Assert.Throws<Exception> accepts only that
            // exact type, not a subclass.
            Assert.Equal("You must select an area", Assert.Throws<Exception>(() => config.Saving()).Message);

            editor.AreaID = area.ObjectID;
            editor.rbAreaDisarm.Checked = true;
            Assert.True(config.Saving());

            var action = (EliteAreaServerAction)config.ActionObject;
            // The tuple compares the target ID, the target type name and the chosen action in one
            // assertion.
            Assert.Equal((area.ObjectID, typeof(SynevioArea).FullName, SynevioAreaActions.Disarm), (action.TargetId, action.TargetType, action.Action));
            // The configuration's Details text is the chosen area's name.
            Assert.Equal(area.Name, config.Details);

            config.Dispose(); // the next Editor read rebuilds the control from the saved action
            Assert.True(((AreaActionEditControl)config.Editor).rbAreaDisarm.Checked);
        }
    }

    // The action engine runs the server action that AreaAction configured.
    [Fact]
    public void AreaActionRunByTheEngineArmsTheArea()
    {
        // The fixture brings a panel online through the server component. Disposing it shuts the
        // server down and deletes the panel record.
        using (var d = new DriverFixture())
        using (var config = new AreaAction())
        {
            // Synchronizing first stores the panel's areas, so Area(1) can be found and chosen in
            // the editor.
            d.Synchronize();
            d.Area(1).UpdateObject(new[] { "ExitDelay" }, new object[] { 0 }); // the state is read 5 s after the arm
            var editor = (AreaActionEditControl)config.Editor;
            editor.AreaID = d.Area(1).ObjectID;
            editor.rbAreaArm.Checked = true;
            config.Saving();

            // This is the server action that Saving just built, run as the action engine would run
            // it.
            config.ActionObject.Execute();

            // WaitFor polls every 50 ms for up to 10 s, which leaves time for the read that comes
            // 5 s after the arm.
            Assert.True(DriverFixture.WaitFor(() => d.Area(1).AreaState == SynevioAreaMonitorState.Armed), "armed in the store");
            d.Host.Type("state");
            Assert.Contains("area 1 'Office': Armed", d.Host.Output);
        }
    }

    [Fact]
    public void PanelActionSavesChosenPanelAndSendDateTime()
    {
        var panel = Stored<SynevioPanel>(p => p.Name = "Action panel " + Guid.NewGuid());
        using (var config = new PanelAction())
        {
            var editor = (PanelActionEditControl)config.Editor;
            // The panel action has no choice of action, so a saved configuration always carries
            // SendDateTime.
            Assert.Equal("You must select an Elite Panel", Assert.Throws<Exception>(() => config.Saving()).Message);
            editor.PanelID = panel.ObjectID;
            Assert.True(config.Saving());

            var action = (ElitePanelServerAction)config.ActionObject;
            Assert.Equal((panel.ObjectID, typeof(SynevioPanel).FullName, SynevioPanelActions.SendDateTime), (action.TargetId, action.TargetType, action.Action));
        }
    }

    // A lone selected zone's monitor state picks the image (no stored image for any state here).
    [Theory]
    [InlineData(false, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Normal, SynevioZoneActiveState.Secure, "_imageInputDisarmed1")]
    [InlineData(true, SynevioZoneAlarmState.Alarm, SynevioZoneSupervisionState.Normal, SynevioZoneActiveState.Secure, "_imageInputActive")]
    [InlineData(true, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Masked, SynevioZoneActiveState.Secure, "_imageInputSupervisionError1")]
    [InlineData(true, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Fault, SynevioZoneActiveState.Secure, "_imageInputSupervisionError1")]
    [InlineData(true, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Normal, SynevioZoneActiveState.Active, "_imageInputActive")]
    [InlineData(true, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Normal, SynevioZoneActiveState.Secure, "_imageInputArmed1")]
    [InlineData(true, SynevioZoneAlarmState.Normal, SynevioZoneSupervisionState.Normal, SynevioZoneActiveState.Unknown, "_imageInputOffline1")]
    public void ZoneStateImageFollowsMonitorState(bool enabled, SynevioZoneAlarmState alarm, SynevioZoneSupervisionState supervision, SynevioZoneActiveState active, string image)
    {
        // Reading the rows: a disabled zone gets the disarmed image whatever its states. Alarm or
        // an Active state gives the active image. Masked and Fault both give the supervision-error
        // image. Secure gives the armed image, and Unknown gives the offline image.
        var zone = Stored<SynevioZone>(z => { z.Enabled = enabled; z.AlarmState = alarm; z.SupervisionState = supervision; z.ActiveState = active; });
        // A component whose key list holds only this zone, so the image reflects that one zone.
        var component = new SynevioPeZoneClientComponent { DataObjectKeys = new List<ObjectKey> { zone.ObjectKey } };

        // The expected ImageHolder is read from the component's private static field of that name.
        // Assert.Same then requires the very same Image object to be returned.
        var expected = (ImageHolder)typeof(SynevioPeZoneClientComponent).GetField(image, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Same(expected.Image, component.StateImage(-1, false));
    }

    [Theory]
    [InlineData(null, new[] { typeof(HardwareFolder) }, null, "", false)]
    [InlineData(typeof(HardwareFolder), new[] { typeof(SynevioPanel) }, new[] { typeof(SynevioPanel) }, "", false)]
    [InlineData(typeof(SynevioPanel), new[] { typeof(SynevioArea), typeof(SynevioZone) }, null, "Synevio Intrusion Panels", true)]
    [InlineData(typeof(SynevioArea), null, null, "Synevio Intrusion Areas", true)]
    [InlineData(typeof(SynevioZone), null, null, "Synevio Intrusion Zones", true)]
    public void TreeExtenderPlacesTypesUnderTheirNodes(Type node, Type[] children, Type[] creatable, string folderText, bool folderImage)
    {
        var extender = new SynevioTreeExtender();

        // Every row passes the same panel key. A null node stands for the top of the tree, where
        // only HardwareFolder is offered.
        Assert.Equal(children, extender.SupportedTypesForNode(node, new ObjectKey(typeof(SynevioPanel), 1)));
        // Only the hardware folder allows creating children (panels). The other rows expect null
        // rather than an empty array.
        Assert.Equal(creatable, extender.SupportedTypesForCreation(node));
        Assert.Equal(folderText, extender.DisplayTextForClassFolder(node));
        // The && stops the null row before node.Name is read. A folder image exists when the image
        // list has a key of the type name plus "_Folder", for example "SynevioArea_Folder".
        Assert.Equal(folderImage, node != null && extender.ClassFoldersImageList.Images.ContainsKey(node.Name + "_Folder"));
    }
}
