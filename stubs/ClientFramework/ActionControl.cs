// Stand-in for the platform's client framework (trigger/action grid): plain WinForms control, not the real thing.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.Actions;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Client.Actions
{
    /// <summary>Which actions the grid offers.</summary>
    public enum ActionFilterTypes
    {
        All,
        Client,
        Server
    }
}

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary
{
    /// <summary>
    /// The Triggers grid of an editor: one row per trigger, its property chosen from
    /// ValidProperties and its action from the constrained action types.
    /// </summary>
    public class ActionControl : UserControl
    {
        private readonly DataGridView _grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = true };
        private readonly DataGridViewComboBoxColumn _propertyColumn = new DataGridViewComboBoxColumn { HeaderText = "Property", Name = "Property" };
        private readonly DataGridViewTextBoxColumn _valueColumn = new DataGridViewTextBoxColumn { HeaderText = "Value", Name = "Value" };
        private readonly DataGridViewComboBoxColumn _actionColumn = new DataGridViewComboBoxColumn { HeaderText = "Action", Name = "Action" };
        private List<string> _validProperties = new List<string>();

        public ActionControl()
        {
            _grid.Columns.AddRange(new DataGridViewColumn[] { _propertyColumn, _valueColumn, _actionColumn });
            Controls.Add(_grid);
        }

        public IDataServiceObject DataObject { get; set; }
        public bool EnablePropertyValueColumns { get; set; }
        public bool EnableScheduleColumn { get; set; }
        public ActionFilterTypes ActionFilterType { get; set; }
        public bool Resettable { get; set; }

        public List<string> ValidProperties
        {
            get { return _validProperties; }
            set
            {
                _validProperties = value ?? new List<string>();
                _propertyColumn.Items.Clear();
                _propertyColumn.Items.AddRange(_validProperties.ToArray());
            }
        }

        /// <summary>Offers actionType in the Action column.</summary>
        public void AddActionConstraint(Type actionType, bool valueAssignment, string propertyPath, object[] parameters = null, bool readOnly = false)
        {
            _actionColumn.Items.Add(actionType.Name);
        }

        /// <summary>Drops the rows shown.</summary>
        public void Reset()
        {
            _grid.Rows.Clear();
        }
    }
}
