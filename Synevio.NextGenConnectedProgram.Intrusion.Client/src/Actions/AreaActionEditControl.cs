/*
 * Lets the operator pick one alarm area and one of arm, disarm or reset, and reports the area's ID
 * and the chosen action. The area is held as an ObjectKey in the selection control and is looked
 * up through the shared client-server connection on every read of AreaID. Accepting a pick writes
 * AreaID back, which refreshes both the key and the displayed name.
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
    public partial class AreaActionEditControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AreaActionEditControl"/> class.
        /// </summary>
        public AreaActionEditControl()
        {
            this.InitializeComponent();
        }
        
        public int AreaID
        {
            get
            {
                // Returns 0 when nothing is selected or when the key does not resolve to an
                // SynevioArea.
                if (_selectionControlArea.Value != null)
                {
                    var areaKey = _selectionControlArea.Value as ObjectKey;
                    var area = ClientServerConnection.Instance.FindObject(areaKey) as SynevioArea;
                    if (area != null)
                    {
                        return area.ObjectID;
                    }
                }
                return 0;
            }
            set
            {
                // The key is built from the area type and the given ID. It is stored before the
                // lookup, so Value changes even when no area with that ID exists.
                var areaKey = new ObjectKey(typeof(SynevioArea), value);
                _selectionControlArea.Value = areaKey;
                var area = ClientServerConnection.Instance.FindObject(areaKey) as SynevioArea;
                if (area != null)
                {
                    _selectionControlArea.Text = area.Name;
                }
                else
                {
                    // If the area is missing, the key stays stored but a prompt is shown instead
                    // of a name. The accept handler below shows empty text for the same case.
                    _selectionControlArea.Text = "select an Elite Area";
                }
            }
        }

        private void selectionControlArea_AcceptHandler(object sender, EventArgs e)
        {
            var area = ClientServerConnection.Instance.FindObject(_selectionControlArea.Value as ObjectKey) as SynevioArea;
            if (area != null)
            {
                _selectionControlArea.Text = area.Name;
                // Writing AreaID runs the setter, which stores the key and name again for this
                // area.
                AreaID = area.ObjectID;
            }
            else
            {
                _selectionControlArea.Text = "";
            }
        }

        public SynevioAreaActions AreaAction
        {
            get
            {
                // The three radio buttons share this control as their container, so at most one is
                // checked at a time. None is checked when the control is created, so a new control
                // reports Unknown until the user picks one.
                if (rbAreaArm.Checked)
                    return SynevioAreaActions.Arm;
                if (rbAreaDisarm.Checked)
                    return SynevioAreaActions.Disarm;
                if (rbAreaReset.Checked)
                    return SynevioAreaActions.Reset;
                return SynevioAreaActions.None;
            }
        }
    }
}
