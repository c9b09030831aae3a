// Stand-in for the platform host: plays the security management platform around the driver, not the real thing.
// It starts the server component as the platform does (Connect, later Shutdown), then takes one command a line
// from standard input, each something a user does in the platform's admin client, and prints what it would show.
// The client plug-in's parts are found the way the platform finds them: by their attributes and interfaces.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.NavigationFramework;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Interfaces;
using SoftwareHouse.CrossFire.Common.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Actions;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Components;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Executors;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionArgs;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using Synevio.NextGenConnectedProgram.Intrusion.Server;

namespace SynevioStart
{
    public static class Program
    {
        const string Help = @"Commands (names are object names, in double quotes when they hold spaces):
  panel NAME ADDRESS PORT PIN [KEYHEX IVHEX]  add an enabled panel (encrypted when a key and IV are given)
  set NAME PROPERTY VALUE                     change a property of an object and save it
  delete NAME                                 delete an object
  list | journal                              the objects with their properties and states | the journal
  menu NAME                                   the context-menu commands of the object and its state image
  cmd NAME COMMAND                            run a context-menu command (its display name) on the object
  key PANEL KEY                               send a keypad key (K0..K9, Yes, No, Omit, Part, Area, Reset, Menu, Up, Down ...)
  action area|panel NAME|- ACTION             configure an automated action (Arm, Disarm, Reset; SendDateTime), save and run it
  logging                                     click the Options and Tools logging entry
  tree                                        the navigation pane and tree: folders, what may be created where
  edit NAME                                   open the object's editor in a window; then:
    type CONTROL TEXT | check CONTROL on|off | click CONTROL | tab NAME | save | shot FILE.png | close
  wait SECONDS | help | quit";

        static readonly Assembly ClientAssembly = typeof(SynevioPePanelClientComponent).Assembly;
        static readonly Type[] ObjectTypes = { typeof(SynevioPanel), typeof(SynevioArea), typeof(SynevioZone) };
        static Control _ui;
        static Form _editorForm;
        static Control _editor;
        static int _journalShown;

        [STAThread]
        public static void Main()
        {
            _ui = new Control();
            _ui.CreateControl();
            var handle = _ui.Handle;
            var server = new SynevioPeServerComponent();
            server.Connect();
            Console.WriteLine("platform ready: server component connected; type help for commands");

            var boxes = new System.Windows.Forms.Timer { Interval = 200 };
            boxes.Tick += (s, e) => ReportDialogs();
            boxes.Start();

            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                {
                    var command = line.Trim();
                    if (command.Length == 0 || command.StartsWith("#")) continue;
                    Console.WriteLine("> " + command);
                    if (command.StartsWith("wait "))
                    {
                        Thread.Sleep((int)(double.Parse(command.Substring(5)) * 1000));
                        continue;
                    }
                    _ui.Invoke(new Action(() => Run(command)));
                }
                _ui.Invoke(new Action(() =>
                {
                    server.Shutdown();
                    Console.WriteLine("server component shut down");
                    Application.ExitThread();
                }));
            }) { IsBackground = true }.Start();
            Application.Run();
        }

        static void Run(string line)
        {
            var w = System.Text.RegularExpressions.Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Value.Trim('"')).ToArray();
            try
            {
                switch (w[0])
                {
                    case "panel": AddPanel(w); break;
                    case "set": Set(Find(w[1]), w[2], Rest(w, 3)); break;
                    case "delete":
                        var doomed = Find(w[1]);
                        doomed.MarkForDeletion = true;
                        ClientServerConnection.Instance.PersistObject(doomed);
                        Console.WriteLine("deleted " + w[1]);
                        break;
                    case "list": List(); break;
                    case "journal": Journal(); break;
                    case "menu": Menu(Find(w[1])); break;
                    case "cmd": Command(Find(w[1]), Rest(w, 2)); break;
                    case "key":
                        var keyExecutor = new SendKeyPressExecutor { ClientComponent = ComponentFor(Find(w[1])) };
                        keyExecutor.Execute(new KeypadEventArgs(typeof(SynevioPanel), 0, (SynevioKeypadKey)Enum.Parse(typeof(SynevioKeypadKey), w[2], true)));
                        Console.WriteLine("key " + w[2] + " sent");
                        break;
                    case "action": RunAction(w[1], w[2], w[3]); break;
                    case "logging":
                        var option = (IOptionsAndToolsItem)Activator.CreateInstance(Implementations(typeof(IOptionsAndToolsItem)).First(), true);
                        Console.WriteLine("Options and Tools: " + option.DisplayName);
                        option.OptionClicked();
                        break;
                    case "tree": Tree(); break;
                    case "edit": Edit(Find(w[1])); break;
                    case "type": Named(w[1]).Text = Rest(w, 2); break;
                    case "check": ((CheckBox)Named(w[1])).Checked = w[2] == "on"; break;
                    case "click": ((Button)Named(w[1])).PerformClick(); break;
                    case "tab":
                        var tabs = _editor.Controls.Find(w[1], true).OfType<TabPage>().First();
                        ((TabControl)tabs.Parent).SelectedTab = tabs;
                        break;
                    case "save": Save(); break;
                    case "shot":
                        Application.DoEvents();
                        using (var bitmap = new System.Drawing.Bitmap(_editorForm.Width, _editorForm.Height))
                        using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                        {
                            graphics.CopyFromScreen(_editorForm.Location, System.Drawing.Point.Empty, bitmap.Size);
                            bitmap.Save(w[1]);
                        }
                        Console.WriteLine("saved " + w[1]);
                        break;
                    case "close":
                        _editorForm?.Close();
                        _editorForm = null;
                        break;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }

        static string Rest(string[] w, int from) => string.Join(" ", w.Skip(from));

        static DataServiceObject Find(string name)
        {
            foreach (var type in ObjectTypes)
            {
                var found = ClientServerConnection.Instance.FindCollection(type, "Name = ?", name) as DataServiceCollection;
                if (found != null && found.Count > 0) return (DataServiceObject)found[0];
            }
            throw new ArgumentException("no object named " + name);
        }

        static void AddPanel(string[] w)
        {
            var panel = (SynevioPanel)ClientServerConnection.Instance.CreateObject(typeof(SynevioPanel));
            panel.Name = w[1];
            panel.IpAddress = w[2];
            panel.PortNumber = int.Parse(w[3]);
            panel.UserPin = w[4];
            if (w.Length > 6)
            {
                panel.UseEncryption = true;
                panel.EncryptionKey = w[5];
                panel.Iv = w[6];
            }
            panel.Enabled = true;
            ClientServerConnection.Instance.PersistObject(panel);
            Console.WriteLine("panel " + panel.Name + " saved with ObjectID " + panel.ObjectID);
        }

        static void Set(DataServiceObject obj, string property, string text)
        {
            var info = obj.GetType().GetProperty(property);
            var type = info.PropertyType;
            info.SetValue(obj, type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type));
            ClientServerConnection.Instance.PersistObject(obj);
            Console.WriteLine(property + " of " + Name(obj) + " saved as " + info.GetValue(obj));
        }

        static string Name(object obj) => obj.GetType().GetProperty("Name").GetValue(obj) as string;

        static void List()
        {
            string[] skip = { "GUID", "Description", "FolderID", "PartitionID", "TimeZone", "ConfigurationCRC", "UserPin", "EncryptionKey", "Iv" };
            foreach (var type in ObjectTypes)
            {
                foreach (DataServiceObject obj in (DataServiceCollection)ClientServerConnection.Instance.FindCollection(type, null))
                {
                    var values = type.GetProperties()
                        .Where(p => (p.IsDefined(typeof(PersistentPropertyAttribute), true) || p.Name == "MonitorState") && !skip.Contains(p.Name))
                        .Select(p => p.Name + "=" + p.GetValue(obj));
                    Console.WriteLine(type.Name + ": " + string.Join(" ", values));
                }
            }
        }

        static void Journal()
        {
            var entries = Journaling2.Entries.ToList();
            for (; _journalShown < entries.Count; _journalShown++)
                Console.WriteLine("journal: " + entries[_journalShown]);
        }

        static IEnumerable<Type> Implementations(Type contract) =>
            ClientAssembly.GetTypes().Where(t => contract.IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);

        static PlatformClientComponent ComponentFor(DataServiceObject obj)
        {
            var type = ClientAssembly.GetTypes().First(t => t.GetCustomAttributes<ClientComponentAttribute>().Any(a => a.ObjectType == obj.GetType()));
            var component = (PlatformClientComponent)Activator.CreateInstance(type);
            component.DataObjectKeys = new List<ObjectKey> { obj.ObjectKey };
            component.RegisterExecutors();
            return component;
        }

        static void Menu(DataServiceObject obj)
        {
            var component = ComponentFor(obj);
            foreach (var executor in component.Executors.Values.Where(e => e.ShowOnContextMenu))
                Console.WriteLine("menu: " + executor.DisplayName);
            var monitorState = obj.GetType().GetProperty("MonitorState").GetValue(obj);
            var image = component.StateImage((int)monitorState, false);
            Console.WriteLine("state image for " + monitorState + ": " + (image == null ? "none" : image.Width + "x" + image.Height + " " + image.Tag));
        }

        static void Command(DataServiceObject obj, string displayName)
        {
            var component = ComponentFor(obj);
            var executor = component.Executors.Values.First(e => e.ShowOnContextMenu && e.DisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase));
            executor.ClientComponent = component;
            executor.Execute(EventArgs.Empty);
            Console.WriteLine(displayName + " run on " + Name(obj));
        }

        static void RunAction(string kind, string name, string action)
        {
            IActionConfiguration configuration;
            if (kind == "area")
            {
                var area = new AreaAction();
                var editor = (AreaActionEditControl)area.Editor;
                if (name != "-") editor.AreaID = ((SynevioArea)Find(name)).ObjectID;
                foreach (var radio in new[] { editor.rbAreaArm, editor.rbAreaDisarm, editor.rbAreaReset })
                    radio.Checked = radio.Name.Equals("rbArea" + action, StringComparison.OrdinalIgnoreCase);
                configuration = area;
            }
            else
            {
                var panel = new PanelAction();
                var editor = (PanelActionEditControl)panel.Editor;
                if (name != "-") editor.PanelID = ((SynevioPanel)Find(name)).ObjectID;
                configuration = panel;
            }
            configuration.Saving();
            Console.WriteLine("action saved: " + configuration.Details + " " + configuration.ActionObject.GetType().GetProperty("Action").GetValue(configuration.ActionObject));
            configuration.ActionObject.Execute();
            Console.WriteLine("action engine ran " + configuration.ActionObject.GetType().Name);
        }

        static void Tree()
        {
            var pane = (INavigationPane)Activator.CreateInstance(Implementations(typeof(INavigationPane)).First(), true);
            Console.WriteLine("pane: " + pane.PaneName + " types " + string.Join(", ", pane.SupportedTypes.Select(t => t.Name)));
            var tree = (CrossFireTreeExtender)Activator.CreateInstance(Implementations(typeof(CrossFireTreeExtender)).First(), true);
            foreach (var node in new[] { null, typeof(SoftwareHouse.NextGen.Common.SecurityObjects.HardwareFolder) }.Concat(ObjectTypes))
            {
                var shown = tree.SupportedTypesForNode(node) ?? new Type[0];
                var creatable = tree.SupportedTypesForCreation(node) ?? new Type[0];
                Console.WriteLine("node " + (node?.Name ?? "(root)") + ": shows " + string.Join(", ", shown.Select(t => t.Name))
                    + "; creates " + string.Join(", ", creatable.Select(t => t.Name))
                    + (node == null ? "" : "; folder text '" + tree.DisplayTextForClassFolder(node) + "'"));
            }
            Console.WriteLine("class folder images: " + (tree.ClassFoldersImageList?.Images.Count ?? 0));
        }

        static void Edit(DataServiceObject obj)
        {
            _editorForm?.Close();
            var component = ComponentFor(obj);
            _editor = (Control)component.GetType().GetProperties()
                .First(p => p.IsDefined(typeof(ClientComponentEditUIAttribute), true)).GetValue(component);
            _editorForm = new Form { Text = Name(obj), Width = 760, Height = 620 };
            _editor.Dock = DockStyle.Fill;
            _editorForm.Controls.Add(_editor);
            obj.State = ObjectState.Update; // opened for editing
            ((IClientComponentControlBuilder)_editor).DataObject = obj;
            _editorForm.Show();
            var tabs = ((IClientComponentControlEvents)_editor).CrossfireControlTabControl;
            Console.WriteLine("editor " + _editor.GetType().Name + " open on " + Name(obj) + ", tabs: "
                + string.Join(", ", tabs.TabPages.Cast<TabPage>().Select(t => t.Name + " '" + t.Text + "'")));
        }

        static Control Named(string name) => _editor.Controls.Find(name, true).First();

        static void Save()
        {
            foreach (var control in All(_editor))
                foreach (Binding binding in control.DataBindings)
                    binding.WriteValue();
            var builder = (IClientComponentControlBuilder)_editor;
            var args = new SaveObjectEventArgs(builder.DataObject);
            ((IClientComponentControlEvents)_editor).Saving(_editorForm, args);
            if (args.CancelArgs.Cancel)
            {
                var flagged = All(_editor).FirstOrDefault(c => (c is TextBoxBase || c is UpDownBase) && builder.ComponentErrorProvider.GetError(c).Length > 0);
                Console.WriteLine("save cancelled: " + flagged?.Name + ": " + builder.ComponentErrorProvider.GetError(flagged));
                return;
            }
            ClientServerConnection.Instance.PersistObject(builder.DataObject);
            ((IClientComponentControlEvents)_editor).Saved(_editorForm, args);
            Console.WriteLine("saved " + Name(builder.DataObject) + "; editor closed");
            _editorForm.Close();
            _editorForm = null;
        }

        static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        // Message boxes the plug-in shows are printed and closed, as a user reads and dismisses them.
        static void ReportDialogs()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f != _editorForm && f.Visible).ToList())
            {
                var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string
                    ?? string.Join(" ", All(form).OfType<Label>().Select(c => c.Text));
                Console.WriteLine("message box '" + form.Text + "': " + text.Replace("\r\n", " ").Replace("\n", " "));
                form.Close();
            }
        }
    }
}
