/*
 * Holds the configuration for an automated action that sends the date and time to one chosen
 * panel. It owns a server action object, built with SendDateTime and tagged with this class's type
 * name, and an edit control, built on first use, that shows and collects the target panel. Saving
 * copies the control's panel and action back into the server action. Details reads the current
 * choice from the editor to show the panel's name.
 */
using System;
using System.Windows.Forms;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Interfaces;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Actions
{
    public class PanelAction : IActionConfiguration, IDisposable
    {
        private PanelActionEditControl _panelActionEditControl = null;
        /// <summary>
        /// Default action object, kept until the host replaces it through ActionObject.
        /// </summary>
        private ElitePanelServerAction _action = new ElitePanelServerAction(SynevioPanelActions.SendDateTime);
        private string _details = string.Empty;

        /// <summary>
        /// Records this class's full name on the action object as its configuration type.
        /// </summary>
        public PanelAction() { _action.ConfigurationType = typeof(PanelAction).FullName; ActionObject = _action; }

        public static string DisplayName
        {
            get
            {
                return "Elite Panel Send DateTime";
            }
        }
        public IActionExecutor ActionObject
        {
            get { return _action; }
            // A value of any other type becomes null through the as cast.
            set { _action = (value as ElitePanelServerAction); }
        }
        public string Details
        {
            get {
                _details = string.Empty;
                SynevioPanel panel = null;
                if (_action != null) {
                    // Reading Editor builds the control if none exists yet, so Details reflects
                    // the control's current PanelID rather than the saved TargetId.
                    panel = ClientServerConnection.Instance.FindObject(typeof(SynevioPanel), (Editor as PanelActionEditControl).PanelID) as SynevioPanel;
                }
                if (panel != null)
                {
                    _details = panel.Name;
                }
                return _details;
            }
        }
        public Control Editor
        {
            get {
                // Built once and seeded from TargetId; later changes to TargetId do not reach an
                // existing control.
                if (_panelActionEditControl == null) {
                    _panelActionEditControl = new PanelActionEditControl();
                    _panelActionEditControl.PanelID = _action.TargetId;
                }
                return _panelActionEditControl; }
        }

        #region IDisposable Members

        /// <summary>
        /// After disposal, the next Editor read builds a fresh control from the action's TargetId.
        /// </summary>
        public void Dispose()
        {
            if(_panelActionEditControl != null)
            {
                _panelActionEditControl.Dispose();
            }
            _panelActionEditControl = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IActionConfiguration Members

        public bool Saving()
        {
            // Zero means no panel is chosen; the exception stops the save and its message says a
            // panel must be selected.
            if(_panelActionEditControl.PanelID == 0)
            {
                throw new Exception("You must select an Elite Panel");
            }
            _action.TargetId = _panelActionEditControl.PanelID;
            _action.TargetType = typeof(SynevioPanel).FullName;
            // The action is taken from the control, so it may differ from the SendDateTime value
            // the object was built with.
            _action.Action = _panelActionEditControl.PanelAction;
            return true;
        }
        #endregion
    }
}
