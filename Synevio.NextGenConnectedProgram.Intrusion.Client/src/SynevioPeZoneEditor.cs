/*
 * Edits an alarm-panel zone inside the client's component form. The host reads Behavior, the
 * provider properties and CommonTabs to build its toolbar, error display and state-images tab,
 * then passes the zone in through DataObject. The trigger grid is created on Load, and DataObject
 * rebinds it if it already exists, so the object can arrive in either order. Saving clears error
 * marks, and Canceled disposes the editor.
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
    public partial class SynevioPeZoneEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        #region Private Members

        /// <summary>
        /// Zone being edited, taken from DataObject by an as cast and shared with the trigger grid.
        /// </summary>
        private Objects.SynevioZone _dataObject;
        /// <summary>
        /// Null until Load runs InitializeTriggersTab, so DataObject tests it before touching it.
        /// </summary>
        private ActionControl _actionControl;
        /// <summary>
        /// Names of the zone properties that triggers may watch.
        /// </summary>
        private List<string> _validAlarms;
        private string _triggerWhereClause;

        #endregion

        #region Constructor

        public SynevioPeZoneEditor()
        {
            InitializeComponent();

            // If DesignMode is true here, no Load handler is attached and no grid is built.
            if (DesignMode)
            {
                return;
            }

            // Deferring grid creation to Load lets it pick up a DataObject set after construction.
            Load += InitializeTriggersTab;

        }

        #endregion

        #region IClientComponentControlBuilder Members

        public ClientComponentFormBehavior Behavior
        {
            get
            {
                // Built anew on every read: the enabled checkbox is greyed, partitions are shown,
                // and the copy, save-and-new and template buttons are hidden.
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
            get { return ZoneTabControl; }
        }


        #endregion

        #region ISupportedCommonTabs Members

        public ICommonTab[] CommonTabs
        {
            get
            {
                // Each read yields a new StateImagesPage, because the designer-built tab control
                // holds only Triggers.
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
            get { return ZoneComponentErrorProvider; }
        }

        public HelpProvider ComponentHelpProvider
        {
            get { return ZoneHelpProvider; }
        }

        public ToolTip ComponentToolTip
        {
            get { return ZoneToolTip; }
        }

        public BindingSource ComponentBindingSource
        {
            get { return ZoneDataConnector; }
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
                _dataObject = value as Objects.SynevioZone;
                // The binding source gets the object as passed, not the cast field.
                ZoneDataConnector.DataSource = value;

                // If the grid already exists, it is reset and pointed at the new zone; otherwise
                // Load binds it later.
                if (_actionControl != null)
                {
                    _actionControl.Reset();
                    _actionControl.DataObject = _dataObject;
                }

                // Only the Persistent state yields the fixed clause. For example, a zone being
                // edited with ObjectID 7 gives (ObjectID = 7 OR ObjectID IS NULL OR ObjectID = 0).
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
        /// Clears the error provider except for templates, and always returns true.
        /// </summary>
        protected virtual bool DataValidate(bool isTemplate)
        {
            if (!isTemplate)
                ZoneComponentErrorProvider.Clear();

            return true;
        }

        #endregion

        private void InitializeTriggersTab(object sender, EventArgs e)
        {
            // Zone triggers may fire on three properties, ActiveState, AlarmState and
            // SupervisionState, against the single property an area offers.
            _validAlarms = new List<string>() { "ActiveState", "AlarmState", "SupervisionState" };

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

            // ActivateEvent actions are limited to value assignment with no property path.
            _actionControl.AddActionConstraint(typeof(ActivateEvent), valueAssignment:true, propertyPath:null);
            // The grid lives in the Triggers group box and fills it through Dock.Fill.
            gpbTriggers.Controls.Add(_actionControl);
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // The return value is dropped, so the save is never stopped here.
            DataValidate(false);
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
            // Disposes the editor on cancel, so no member may be used afterwards.
            Dispose();
        }

        /// <summary>
        /// Drops the Triggers tab and hides the parent form's enabledCheckBox, taking the first
        /// Find result. This needs ParentForm set and a control with that name present.
        /// </summary>
        private void LoadTemplateEditor()
        {
            ZoneTabControl.TabPages.Remove(tabTriggers);
            ParentForm.Controls.Find("enabledCheckBox", true)[0].Visible = false;
        }
    }
}
