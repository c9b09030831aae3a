// Stand-in for the platform's client framework (control library): plain WinForms controls, not the real thing.
using System;
using System.Collections;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    internal static class EditorLookup
    {
        /// <summary>The error provider of the editor the control sits in, if any.</summary>
        internal static ErrorProvider FindErrorProvider(Control control)
        {
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is IClientComponentControlBuilder builder)
                    return builder.ComponentErrorProvider;
            }
            return null;
        }
    }

    /// <summary>
    /// A text box. FormErrorProvider is the one set, else the editor's. LiveData marks a box that
    /// shows live values; a value other than true/false bound to it is shown as the text.
    /// </summary>
    public class TextBox : System.Windows.Forms.TextBox
    {
        private ErrorProvider _formErrorProvider;
        private object _liveData;

        public ErrorProvider FormErrorProvider
        {
            get { return _formErrorProvider ?? EditorLookup.FindErrorProvider(this); }
            set { _formErrorProvider = value; }
        }

        public object LiveData
        {
            get { return _liveData; }
            set
            {
                _liveData = value;
                if (!(value is bool))
                    Text = value == null ? string.Empty : value.ToString();
            }
        }
    }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        private ErrorProvider _formErrorProvider;

        public bool ControlChanged { get; set; }

        /// <summary>
        /// Text set in code (e.g. through a "Text" binding) counts as an edit, so Value parses it
        /// on its next read, as on .NET; Mono only does so for typed keys.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                UserEdit = true;
            }
        }

        public ErrorProvider FormErrorProvider
        {
            get { return _formErrorProvider ?? EditorLookup.FindErrorProvider(this); }
            set { _formErrorProvider = value; }
        }
    }

    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public CheckBox()
        {
            // A bool bound to CheckState is turned into Checked/Unchecked and back, as .NET's
            // binding does by itself and Mono's does not.
            DataBindings.CollectionChanged += (s, e) =>
            {
                var binding = e.Element as Binding;
                if (e.Action != System.ComponentModel.CollectionChangeAction.Add || binding == null || binding.PropertyName != "CheckState")
                    return;
                binding.Format += (bs, be) =>
                {
                    if (be.Value is bool)
                        be.Value = (bool)be.Value ? CheckState.Checked : CheckState.Unchecked;
                    else if (be.Value == null || be.Value is DBNull)
                        be.Value = CheckState.Indeterminate;
                };
                binding.Parse += (bs, be) =>
                {
                    if (be.Value is CheckState && be.DesiredType == typeof(bool))
                        be.Value = (CheckState)be.Value == CheckState.Checked;
                };
            };
        }

        public bool ReadOnlyProperty { get; set; }
    }

    public class GroupBox : System.Windows.Forms.GroupBox
    {
        public long ExtValue { get; set; }
    }

    public class Button : System.Windows.Forms.Button
    {
    }

    /// <summary>
    /// Shows the chosen object's name; Value holds its ObjectKey. The "..." button lists the
    /// stored objects of the key's class; picking one sets Value and raises AcceptHandler.
    /// </summary>
    public class SelectionControl : UserControl
    {
        private readonly System.Windows.Forms.TextBox _display = new System.Windows.Forms.TextBox { ReadOnly = true, Dock = DockStyle.Fill };
        private readonly System.Windows.Forms.Button _pick = new System.Windows.Forms.Button { Text = "...", Dock = DockStyle.Right, Width = 30 };

        public SelectionControl()
        {
            Controls.Add(_display);
            Controls.Add(_pick);
            _pick.Click += (s, e) => ShowChoices();
        }

        public event EventHandler AcceptHandler;

        public object Value { get; set; }

        public override string Text
        {
            get { return _display.Text; }
            set { _display.Text = value; }
        }

        public IClientComponent ClientComp { get; set; }
        public bool DisableNewOption { get; set; }
        public bool EnableGroupToolbar { get; set; }
        public bool GlobalOnlyOverride { get; set; }
        public bool GroupsEnabled { get; set; }
        public string GroupWhereClause { get; set; }
        public object Info { get; set; }
        public int ObjectCountThreshold { get; set; }
        public bool ObjectsEnabled { get; set; }
        public bool ReadOnly { get; set; }
        public string[] SelectionColumns { get; set; }
        public IList StaticDisplayList { get; set; }
        public string[] ValidPropertyList { get; set; }

        private void ShowChoices()
        {
            var key = Value as ObjectKey;
            if (key == null || ReadOnly)
                return;

            var menu = new ContextMenuStrip();
            var found = ClientServerConnection.Instance.FindCollection(key.ClassType, "") as IDataServiceCollection;
            if (found != null)
            {
                for (int i = 0; i < found.Count; i++)
                {
                    var obj = found[i];
                    var objKey = new ObjectKey(key.ClassType, ObjectIdOf(obj));
                    var name = obj.GetType().GetProperty("Name")?.GetValue(obj, null) as string;
                    menu.Items.Add(name ?? objKey.ToString(), null, (s, e) =>
                    {
                        Value = objKey;
                        AcceptHandler?.Invoke(this, EventArgs.Empty);
                    });
                }
            }
            menu.Show(_pick, 0, _pick.Height);
        }

        private static int ObjectIdOf(object obj)
        {
            var id = obj.GetType().GetProperty("ObjectID")?.GetValue(obj, null);
            return id is int value ? value : 0;
        }
    }
}
