/*
 * Holds the configuration for an automated action that arms, disarms or resets one chosen intruder
 * area. It wraps a server action object, which starts as ArmArea and is tagged with this class's
 * type name, and an edit control built on first use. The control is seeded with the saved area and
 * has its radio buttons set from the saved action. Saving validates the control's area choice and
 * writes the area, target type and selected action back into the action object. Details shows the
 * name of the area currently chosen in the editor.
 */
using System;
using System.Windows.Forms;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.ActionExecutors;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Interfaces;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Actions
{
    public class AreaAction : IActionConfiguration, IDisposable
    {
        private AreaActionEditControl _areaActionEditControl = null;
        /// <summary>
        /// Default action object, kept until the host supplies another through ActionObject.
        /// </summary>
        private EliteAreaServerAction _action = new EliteAreaServerAction(SynevioAreaActions.Arm);
        private string _details = string.Empty;

        /// <summary>
        /// Tags the action object with this class's full name as its configuration type.
        /// </summary>
        public AreaAction() { _action.ConfigurationType = typeof(AreaAction).FullName; ActionObject = _action; }

        public static string DisplayName
        {
            get
            {
                return "Elite Area Action";
            }
        }
        public IActionExecutor ActionObject
        {
            get { return _action; }
            // A value that is not an EliteAreaServerAction becomes null here, which Details checks
            // for.
            set { _action = (value as EliteAreaServerAction); }
        }
        public string Details
        {
            get
            {
                _details = string.Empty;
                SynevioArea area = null;
                if (_action != null)
                {
                    // Goes through Editor, which may build the control, so the name comes from the
                    // editor's current AreaID and not from TargetId.
                    area = ClientServerConnection.Instance.FindObject(typeof(SynevioArea), (Editor as AreaActionEditControl).AreaID) as SynevioArea;
                }
                if (area != null)
                {
                    _details = area.Name;
                }
                return _details;
            }
        }
        public Control Editor
        {
            get
            {
                // Created only once; a later change to the action object is not pushed into an
                // existing control.
                if (_areaActionEditControl == null)
                {
                    _areaActionEditControl = new AreaActionEditControl();
                    _areaActionEditControl.AreaID = _action.TargetId;
                    // Mirrors the saved action onto the radio buttons. Any value outside the three
                    // handled cases falls back to Arm, so it shows as Arm and is saved as Arm
                    // unless the user changes it.
                    switch (_action.Action)
                    {
                        case SynevioAreaActions.Arm:
                            _areaActionEditControl.rbAreaArm.Checked = true;
                            break;
                        case SynevioAreaActions.Disarm:
                            _areaActionEditControl.rbAreaDisarm.Checked = true;
                            break;
                        case SynevioAreaActions.Reset:
                            _areaActionEditControl.rbAreaReset.Checked = true;
                            break;
                        default:
                            _areaActionEditControl.rbAreaArm.Checked = true;
                            break;
                    }
                }
                return _areaActionEditControl;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Setting the field to null lets a later Editor read rebuild the control from the action's
        /// current values.
        /// </summary>
        public void Dispose()
        {
            if (_areaActionEditControl != null)
            {
                _areaActionEditControl.Dispose();
            }
            _areaActionEditControl = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IActionConfiguration Members

        public bool Saving()
        {
            // Zero means no area has been picked; the thrown message stops the save.
            if (_areaActionEditControl.AreaID == 0)
            {
                throw new Exception("You must select an area");
            }
            _action.TargetId = _areaActionEditControl.AreaID;
            _action.TargetType = typeof(SynevioArea).FullName;
            // Taken from the control, so the radio choice made in the editor is what gets stored.
            _action.Action = _areaActionEditControl.AreaAction;
            return true;
        }
        #endregion
    }
}
