/*
 * Lets the operator pick one alarm panel and reports that panel's ID along with the action to run.
 * The selection control holds the chosen panel only as an ObjectKey. Reading PanelID resolves that
 * key through the shared client-server connection on every read. Writing PanelID builds a new key
 * and refreshes the displayed name, and the accept handler writes it back the same way.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Actions;

using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Actions
{
    [ExcludeFromCodeCoverage]
    public partial class PanelActionEditControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PanelActionEditControl"/> class.
        /// </summary>
        public PanelActionEditControl()
        {
            this.InitializeComponent();
        }
        
        public int PanelID
        {
            get
            {
                // Returns 0 when nothing is selected or when the key does not resolve to an
                // SynevioPanel, so 0 means there is no valid panel.
                if (_selectionControlPanel.Value != null)
                {
                    var panelKey = _selectionControlPanel.Value as ObjectKey;
                    var panel = ClientServerConnection.Instance.FindObject(panelKey) as SynevioPanel;
                    if (panel != null)
                    {
                        return panel.ObjectID;
                    }
                }
                return 0;
            }
            set
            {
                // Value keeps the key even when the lookup below fails. For example, setting 7
                // when no panel 7 exists leaves the key stored and the text empty, and the getter
                // then returns 0.
                var panelKey = new ObjectKey(typeof(SynevioPanel), value);
                _selectionControlPanel.Value = panelKey;
                var panel = ClientServerConnection.Instance.FindObject(panelKey) as SynevioPanel;
                if (panel != null)
                {
                    _selectionControlPanel.Text = panel.Name;
                }
                else
                {
                    _selectionControlPanel.Text = "";
                }
            }
        }

        private void selectionControlPanel_AcceptHandler(object sender, EventArgs e)
        {
            var panel = ClientServerConnection.Instance.FindObject(_selectionControlPanel.Value as ObjectKey) as SynevioPanel;
            if (panel != null)
            {
                _selectionControlPanel.Text = panel.Name;
                // Writing PanelID stores the key and name again for the same panel, so an accepted
                // pick ends in the same state as programmatic setup.
                PanelID = panel.ObjectID;
            }
            else
            {
                _selectionControlPanel.Text = "";
            }
        }

        public SynevioPanelActions PanelAction
        {
            get
            {
                // Always returns SendDateTime, because nothing on this form lets the user choose
                // the action.
                return SynevioPanelActions.SendDateTime;
            }
        }
    }
}
