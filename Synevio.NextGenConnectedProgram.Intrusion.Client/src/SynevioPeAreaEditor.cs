/*
 * Edits an alarm-panel area inside the client's component form. The host reads Behavior, the
 * provider properties and CommonTabs to set up its toolbar, error display and extra state-images
 * tab, then hands the area in through DataObject. The Triggers grid is built only on Load, so
 * DataObject may be assigned before or after the grid exists, and both orders are handled. Saving
 * clears error marks, and Canceled disposes the editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.Actions;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Actions;
using SoftwareHouse.CrossFire.Common.Core;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client
{
    public partial class SynevioPeAreaEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region Private Members

        /// <summary>
        /// Holds the assigned object cast to the area type; the same instance feeds the trigger
        /// grid.
        /// </summary>
        private Objects.SynevioArea _dataObject;
        /// <summary>
        /// Created in InitializeTriggersTab on Load and null until then, which is why the
        /// DataObject setter checks it.
        /// </summary>
        private ActionControl _actionControl;
        /// <summary>
        /// Property names the trigger grid may react to, filled when the Triggers tab is built.
        /// </summary>
        private List<string> _validAlarms;
        private string _triggerWhereClause;

        #endregion

        #region Constructor

        public SynevioPeAreaEditor()
        {
            InitializeComponent();

            // When DesignMode reports true, no Load handler is attached and the trigger grid is
            // never created.
            if (DesignMode)
            {
                return;
            }

            // The grid is built on Load so that it binds whatever DataObject is current at that
            // moment.
            Load += InitializeTriggersTab;

        }

        #endregion

        #region IClientComponentControlBuilder Members

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new settings object is returned on every read, with the enabled checkbox
                // greyed, partitions on and the copy, save-and-new and save-as-template buttons
                // hidden.
                return new ClientComponentFormBehavior
                {
                    EnabledCheckBoxEnabled = false,
                    PartitionEnabled = true,
                    ShowCreateCopy = false,
                    ShowDefaultControls = true,
                    ShowSaveAndNew = false,
                    ShowSaveAsTemplate = false,
                    ShowToolBar = true,
                    Sizable = true,
                };
            }
        }

        #endregion

        #region IClientComponentControlEvents Members



        public TabControl CrossfireControlTabControl
        {
            get { return AreaTabControl; }
        }


        #endregion

        #region ISupportedCommonTabs Members

        public ICommonTab[] CommonTabs
        {
            get
            {
                // A new StateImagesPage is created on each read; the designer-built tab control
                // itself holds only the Triggers tab.
                return new ICommonTab[]
                {
                    new StateImagesPage()
                };
            }
        }

        #endregion

        #region IComponentControlBuilder Members

        public ErrorProvider ComponentErrorProvider
        {
            get { return AreaComponentErrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return AreaHelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return AreaToolTip; }
        }

        public BindingSource ComponentBindingSource
        {
            get { return AreaDataConnector; }
        }

        public string HelpNameSpace
        {
            get { return ""; }
        }

        public string HelpKeyWord
        {
            get { return ""; }
        }

        public IDataServiceObject DataObject
        {
            get { return _dataObject; }
            set
            {
                // The binding source receives the uncast value, while the typed field keeps the
                // cast result.
                _dataObject = value as Objects.SynevioArea;
                AreaDataConnector.DataSource = value;

                // If Load has already built the grid, it is reset and rebound to the new object;
                // otherwise InitializeTriggersTab binds it later.
                if (_actionControl != null)
                {
                    _actionControl.Reset();
                    _actionControl.DataObject = _dataObject;
                }

                // Any state other than Persistent puts the object's own ID into the clause, e.g.
                // ObjectID 42 gives (ObjectID = 42 OR ObjectID IS NULL OR ObjectID = 0).
                if (_dataObject.State != ObjectState.Persistent)
                {
                    // New, edited or Template object so include its own ID, NULL and 0
                    _triggerWhereClause = string.Format("(ObjectID = {0} OR ObjectID IS NULL OR ObjectID = 0)",
                        _dataObject.ObjectID);
                }
                else
                {
                    // Not a new object
                    _triggerWhereClause = "(ObjectID = 0 OR ObjectID IS NULL)";
                }
            }
        }

        /// <summary>
        /// Clears earlier error marks unless validating a template, and always returns true.
        /// </summary>
        protected virtual bool DataValidate(bool isTemplate)
        {
            if (!isTemplate)
                AreaComponentErrorProvider.Clear();

            return true;
        }

        #endregion

        private void InitializeTriggersTab(object sender, EventArgs e)
        {
            // AreaState is the only property whose changes area triggers may respond to.
            _validAlarms = new List<string>() { "AreaState" };

            _actionControl = new ActionControl
            {
                Dock = DockStyle.Fill,
                EnablePropertyValueColumns = true,
                EnableScheduleColumn = false,
                ActionFilterType = ActionFilterTypes.Client,
                Resettable = false,
                DataObject = _dataObject,
                ValidProperties = _validAlarms,
            };

            // Restricts ActivateEvent actions to value assignment with no property path.
            _actionControl.AddActionConstraint(typeof(ActivateEvent), valueAssignment:true, propertyPath:null);
            // Adding the grid to the group box places it on the Triggers tab, where Dock.Fill
            // sizes it to the box.
            gpbTriggers.Controls.Add(_actionControl);
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // The result is ignored, so this only clears error marks before the save.
            DataValidate(false);
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
            // Cancel disposes the whole editor, so it must not be reused afterwards.
            Dispose();
        }

        /// <summary>
        /// Removes the Triggers tab and hides the parent form's enabledCheckBox. Find returns an
        /// array and the first match is taken, so ParentForm must be set and contain a control with
        /// that name.
        /// </summary>
        private void LoadTemplateEditor()
        {
            AreaTabControl.TabPages.Remove(tabTriggers);
            ParentForm.Controls.Find("enabledCheckBox", true)[0].Visible = false;
        }
    }
}
