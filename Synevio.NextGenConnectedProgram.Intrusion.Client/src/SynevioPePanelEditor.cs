/*
 * Edits one intrusion panel record in a tabbed editor whose designer-built controls are bound
 * through PanelPeDataConnector to the object handed in via DataObject. Before a save the host
 * calls Saving, which runs DataValidate; it checks each General-tab field in order and stops at
 * the first failure, flagging and focusing that control. The Test Connection button runs the same
 * checks, then opens a temporary controller connection and logs on with the entered PIN, passing
 * replies through DecryptPacket when encryption is ticked. The Triggers tab's action control is
 * built on Load and is reset whenever a new data object is assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Threading;


using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using SoftwareHouse.CrossFire.Common.Actions;
using SoftwareHouse.CrossFire.Client.Actions;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.NextGen.Common.SecurityObjects;
using SoftwareHouse.CrossFire.Common.Interfaces;
using Synevio.NextGenConnectedProgram.Intrusion.Objects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Communication;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.Implementations;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils.Extensions;
using Synevio.NextGenConnectedProgram.Intrusion.Client.Properties;

namespace Synevio.NextGenConnectedProgram.Intrusion.Client
{
    public partial class SynevioPePanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        /// <summary>
        /// The panel being edited; it stays null until DataObject is assigned, and IsIpAddressValid
        /// reads it, so validation assumes that assignment has already happened.
        /// </summary>
        private SynevioPanel _dataObject = null;
        /// <summary>
        /// Created in InitializeTriggersTab on Load, so it is still null if DataObject is set
        /// before the control loads; the setter checks for that.
        /// </summary>
        private ActionControl _actionControl;
        /// <summary>
        /// Property names the trigger control may react to; filled in InitializeTriggersTab.
        /// </summary>
        private List<string> _validAlarms;
        private string _triggerWhereClause;

        public SoftwareHouse.CrossFire.Client.Core.ClientComponentFormBehavior Behavior
        {
            get
            {
                // A new settings object is built on every read, so changing a returned instance
                // has no effect on the form.
                return new ClientComponentFormBehavior
                {
                    ShowDefaultControls = true,
                    ShowSaveAndNew = false,
                    ShowToolBar = true,
                    PartitionEnabled = true,
                    ShowCreateCopy = false,
                    EnabledCheckBoxEnabled = true,
                    Sizable = true
                };
            }
        }

        public System.Windows.Forms.TabControl CrossfireControlTabControl { get { return this.SynevioPanelTabControl; } }
        /// <summary>
        /// Adds the framework's state-images page alongside this editor's own tabs.
        /// </summary>
        public ICommonTab[] CommonTabs
        {
            get { return new ICommonTab[] { new StateImagesPage() }; }
        }
        public ErrorProvider ComponentErrorProvider { get { return this.PanelPeComponentErrorProvider; } }
        public HelpProvider ComponentHelpProvider { get { return this.PanelPeHelpProvider; } }
        public ToolTip ComponentToolTip { get { return this.PanelPeToolTip; } }
        public BindingSource ComponentBindingSource { get { return this.PanelPeDataConnector; } }
        public string HelpNameSpace { get { return ""; } }
        public string HelpKeyWord { get { return ""; } }

        public SynevioPePanelEditor()
        {
            InitializeComponent();

            //Initialise Live Data Sources
            this.txtOnlineStatus.LiveData = true;
            this.txtBatteryChargeCurrent.LiveData = true;
            this.txtBatteryVoltage.LiveData = true;
            this.txtSystemCurrent.LiveData = true;
            this.txtSystemVoltage.LiveData = true;

            // When DesignMode is true the constructor stops here, so neither the Load handler nor
            // the encryption toggle is wired.
            if (this.DesignMode)
                return;

            Load += InitializeTriggersTab;
            // Called directly once so the key and IV boxes start enabled or disabled to match the
            // checkbox before any CheckedChanged event fires.
            chkEncryption_CheckedChanged(this, null);
        }

        public IDataServiceObject DataObject
        {
            get
            {
                return _dataObject;
            }
            // Precondition: value must be a panel object, because the direct cast and the State
            // read below throw otherwise. The previous object's FolderID is copied onto the
            // incoming one before it replaces the field.
            set
            {
                if (_dataObject != null)
                {
                    ((ISynevioPanel)value).FolderID = _dataObject.FolderID;
                }

                _dataObject = value as SynevioPanel;

                // Rebinding the connector pushes the new object's properties into every bound
                // control.
                this.PanelPeDataConnector.DataSource = value;

                if (this._actionControl != null)
                {
                    // Reset clears the trigger control before it is pointed at the new object.
                    _actionControl.Reset();
                    _actionControl.DataObject = _dataObject;
                }

                // A non-persistent object matches rows with its own ObjectID or none; for example,
                // ObjectID 42 gives "(ObjectID = 42 OR ObjectID IS NULL OR ObjectID = 0)". A
                // persistent object matches only unassigned rows.
                if (_dataObject.State != ObjectState.Persistent)
                {
                    _triggerWhereClause = String.Format("(ObjectID = {0} OR ObjectID IS NULL OR ObjectID = 0)", _dataObject.ObjectID);
                }
                else
                {
                    _triggerWhereClause = "(ObjectID = 0 OR ObjectID IS NULL)";
                }
            }
        }

        /// <summary>
        /// Templates skip every check and pass. Otherwise old errors are cleared and key and IV are
        /// cleaned, then the checks run in on-screen order; the first false return ends the chain,
        /// so only one control is flagged and focused at a time.
        /// </summary>
        protected virtual bool DataValidate(bool isTemplate)
        {
            if (!isTemplate)
            {
                PanelPeComponentErrorProvider.Clear();

                // The cleaned text is written back into the textboxes, so the hex checks and the
                // connection test both see it; for example, "AB-CD EF" becomes "ABCDEF".
                txtEncryptionKey.Text = GetCleanedString(txtEncryptionKey.Text);
                txtEncryptionIv.Text = GetCleanedString(txtEncryptionIv.Text);

                /*** IP Address ***/
                if (!IsIpAddressValid()) return false;
                /*** Port Number ***/
                if (!IsPortValid()) return false;
                /*** User Pin ***/
                if (!IsPinValid()) return false;
                /*** Keep Alive ***/
                if (!IsKeepAliveValid()) return false;
                /*** Sync Date Time ***/
                if (!IsSyncDateTimeValid()) return false;
                /*** Encryption Key ***/
                if (!IsEncryptionKeyValid()) return false;
                /*** Encryption IV ***/
                if (!IsEncryptionIvValid()) return false;
            }

            return true;
        }

        /// <summary>
        /// Four gates in turn: empty text, text that IPAddress.Parse rejects (the FormatException
        /// is caught below), text that fails the dotted four-part 0-255 pattern, and an existing
        /// stored panel with the same address. Parse also accepts shorthand such as "10.1" and IPv6
        /// text, which the pattern then turns away.
        /// </summary>
        private bool IsIpAddressValid()
        {
            if (txtIpAddress.Text.Length == 0)
            {
                // FormErrorProvider may be null, so every error set in these validators is
                // guarded, while focus moves either way.
                if (txtIpAddress.FormErrorProvider != null)
                    txtIpAddress.FormErrorProvider.SetError(txtIpAddress, Resources.RSX_IPAddressEmpty);

                txtIpAddress.Focus();
                return false;
            }

            try
            {
                IPAddress.Parse(txtIpAddress.Text);

                var r = new System.Text.RegularExpressions.Regex(@"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b");
                if (!r.IsMatch(txtIpAddress.Text))
                {
                    if (txtIpAddress.FormErrorProvider != null)
                        txtIpAddress.FormErrorProvider.SetError(txtIpAddress, Resources.RSX_InvalidIp);

                    txtIpAddress.Focus();

                    return false;
                }

                // Looks up stored panels whose IPAddress equals the bound object's IpAddress
                // value.
                var panelsWithAddress = ClientServerConnection.Instance.FindCollection(typeof(SynevioPanel), "IPAddress = ?", _dataObject.IpAddress);
                if (panelsWithAddress != null && ((IDataServiceCollection)panelsWithAddress).Count > 0)
                {
                    // A match counts as a duplicate when the edited object is persistent, or when
                    // the first match carries a different ObjectID.
                    bool isDuplicate = false;
                    if (_dataObject.State == ObjectState.Persistent)
                        isDuplicate = true;
                    else if (_dataObject.ObjectID != ((SynevioPanel)((IDataServiceCollection)panelsWithAddress)[0]).ObjectID)
                        isDuplicate = true;

                    if (isDuplicate)
                    {
                        if (txtIpAddress.FormErrorProvider != null)
                            txtIpAddress.FormErrorProvider.SetError(txtIpAddress, Resources.RSX_DuplicateIP);

                        txtIpAddress.Focus();
                        return false;
                    }
                }
            }
            catch (FormatException fe)
            {
                // A parse failure shows the framework exception's own message instead of a
                // resource string.
                if (txtIpAddress.FormErrorProvider != null)
                    txtIpAddress.FormErrorProvider.SetError(txtIpAddress, fe.Message);

                txtIpAddress.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Needs numeric text per NumericUtils.IsNumber, then the TCP port range 1 to 65535; "0"
        /// and "70000" both fail with the same message.
        /// </summary>
        private bool IsPortValid()
        {
            if (!NumericUtils.IsNumber(txtPort.Text))
            {
                if (txtPort.FormErrorProvider != null)
                    txtPort.FormErrorProvider.SetError(txtPort, Resources.RSX_BadPortNumber);

                txtPort.Focus();
                return false;
            }
            else
            {
                int portNumber = Convert.ToInt32(txtPort.Text);
                if (portNumber < 1 || portNumber > 65535)
                {
                    if (txtPort.FormErrorProvider != null)
                        txtPort.FormErrorProvider.SetError(txtPort, Resources.RSX_BadPortNumber);

                    txtPort.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The PIN must be numeric and between 1000 and 99999999. Because the value is converted
        /// before the range check, "0123" becomes 123 and fails.
        /// </summary>
        private bool IsPinValid()
        {
            if (!NumericUtils.IsNumber(txtUserPin.Text))
            {
                if (txtUserPin.FormErrorProvider != null)
                    txtUserPin.FormErrorProvider.SetError(txtUserPin, Resources.RSX_BadPin);

                txtUserPin.Focus();
                return false;
            }
            else
            {
                int pin = Convert.ToInt32(txtUserPin.Text);
                if (pin < 1000 || pin > 99999999)
                {
                    if (txtUserPin.FormErrorProvider != null)
                        txtUserPin.FormErrorProvider.SetError(txtUserPin, Resources.RSX_BadPin);

                    txtUserPin.Focus();
                    return false;
                }
            }

            return true;
        }

        private bool IsKeepAliveValid()
        {
            // Convert.ToInt32 rounds the spinner's decimal value before the 10 to 55 check.
            int keepAlive = Convert.ToInt32(nudKeepAlive.Value);
            if (keepAlive < 10 || keepAlive > 55)
            {
                if (nudKeepAlive.FormErrorProvider != null)
                    nudKeepAlive.FormErrorProvider.SetError(nudKeepAlive, Resources.RSX_BadKeepAlive);

                nudKeepAlive.Focus();
                return false;
            }
            return true;
        }

        private bool IsSyncDateTimeValid()
        {
            int syncInterval = Convert.ToInt32(nudSyncDateTime.Value);
            // Accepts 0 to 168 inclusive, the same upper bound as the spinner's Maximum.
            if (syncInterval < 0 || syncInterval > 168)
            {
                if (nudSyncDateTime.FormErrorProvider != null)
                    nudSyncDateTime.FormErrorProvider.SetError(nudSyncDateTime, Resources.RSX_BadSyncInterval);

                nudSyncDateTime.Focus();
                return false;
            }
            return true;
        }

        private bool IsEncryptionKeyValid()
        {
            // Fails when encryption is on and the key is empty, or when key text is present but
            // not all hex, so a non-hex key is rejected even with encryption off.
            if ((chkEncryption.Checked && string.IsNullOrEmpty(txtEncryptionKey.Text)) ||
               (!string.IsNullOrEmpty(txtEncryptionKey.Text) && !HexUtils.AllHexInString(txtEncryptionKey.Text)))
            {
                if (txtEncryptionKey.FormErrorProvider != null)
                    txtEncryptionKey.FormErrorProvider.SetError(txtEncryptionKey, Resources.RSX_EncryptionKeyInvalid);

                txtEncryptionKey.Focus();
                return false;
            }
            return true;
        }

        private bool IsEncryptionIvValid()
        {
            // The same rule as for the key, applied to the IV text.
            if ((chkEncryption.Checked && string.IsNullOrEmpty(txtEncryptionIv.Text)) ||
                (!string.IsNullOrEmpty(txtEncryptionIv.Text) && !HexUtils.AllHexInString(txtEncryptionIv.Text)))
            {
                if (txtEncryptionIv.FormErrorProvider != null)
                    txtEncryptionIv.FormErrorProvider.SetError(txtEncryptionIv, Resources.RSX_EncryptionIvInvalid);

                txtEncryptionIv.Focus();
                return false;
            }
            return true;
        }

        private void CheckPanelConnectivity()
        {
            // The test panel is built from the current textbox values rather than the bound
            // object, so unsaved edits are what get tested. DataValidate must have passed first,
            // or Convert.ToInt32 on the port text can throw.
            TcController controller = new TcController(new SynevioPanel() { Enabled = true, IpAddress = txtIpAddress.Text, PortNumber = Convert.ToInt32(txtPort.Text), KeepAlive = (10 * 1000), UseEncryption = chkEncryption.Checked, EncryptionKey = txtEncryptionKey.Text, Iv = txtEncryptionIv.Text });

            try
            {
                controller.StopSupervisionTimers();
                controller.EliteComm = new EliteComm(controller.SynevioPanel.IpAddress, controller.SynevioPanel.PortNumber);
                controller.EliteComm.Connect();
                // Fixed pauses come before each read: the first reply is read only after one
                // second past connect plus one second past the logon send.
                System.Threading.Thread.Sleep(1000);

                //Send Logon Packet
                controller.SendQueuePacket(TcSync.Logon(txtUserPin.Text));
                System.Threading.Thread.Sleep(1000);
                byte[] buffer = controller.EliteComm.ReadSocket();

                // Allows up to three failed rounds. A reply shorter than 5 bytes counts a round and
                // what arrives next is added to it; a reply whose second byte is not ACK counts one
                // and triggers a resent logon and a fresh read after 500 ms. For example, non-ACK,
                // non-ACK, ACK leaves answerReceived true on the third pass.
                int failedRounds = 0;
                bool answerReceived = false;
                while (failedRounds < 3 && !answerReceived)
                {
                    if (buffer.Length < 5)
                    { 
                        failedRounds++;/* Last Byte Not Yet Received*/ 
                        buffer = buffer.Concat(controller.EliteComm.ReadSocket()).ToArray();
                    }
                    else
                    {
                        //Decrypt Data if needed
                        if (chkEncryption.Checked) buffer = DecryptPacket(controller.Crypto, buffer);

                        if (buffer[1] != (byte)Command.ACK)
                        {
                            failedRounds++;
                        }
                        else if (buffer[1] == (byte)Command.ACK)
                        {
                            answerReceived = true;
                        }

                        if (!answerReceived)
                        {
                            //Send Logon Packet
                            controller.SendQueuePacket(TcSync.Logon(txtUserPin.Text));
                            System.Threading.Thread.Sleep(500);
                            buffer = controller.EliteComm.ReadSocket();
                        }
                    }
                }

                // After an ACK, byte 4 decides the result: 1 reports success and disables the
                // button, and any other value is shown by its Command name.
                if (answerReceived)
                {
                    if (buffer.Length < 5)
                    {
                        MessageBox.Show(Resources.RSX_BadMessageType, Resources.RSX_WIN_TEST_CONNECTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        if (buffer[4] == (byte)Command.Logon)
                        {
                            MessageBox.Show(Resources.RSX_ConnectSuccess, Resources.RSX_WIN_TEST_CONNECTION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            btnTestConnection.Enabled = false;
                        }
                        else
                        {
                            MessageBox.Show(Resources.RSX_BadAnswer + ((Command)buffer[4]).ToString(), Resources.RSX_WIN_TEST_CONNECTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(Resources.RSX_CONNECTION_NO_LOGON, Resources.RSX_WIN_TEST_CONNECTION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception excp)
            {
                MessageBox.Show(string.Format("{0} - Exception Message: {1}", Resources.RSX_ConnectException, excp.Message), Resources.RSX_WIN_TEST_CONNECTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Kept in its own try so closing is attempted whether or not the test threw; errors
            // while closing are ignored.
            try
            {
                controller.EliteComm.CloseSocket();
                Thread.Yield();
            }
            catch { }

            // The controller's connection, queue and crypto references are dropped once the test
            // finishes.
            controller.EliteComm = null;
            controller.Queue = null;
            controller.Crypto = null;
        }

        /// <summary>
        /// Byte 0 is skipped. The block count comes from the next 16 bytes, and that many 16-byte
        /// blocks are decrypted. The result is a 't' followed by decrypted bytes 6 through the
        /// second-to-last; for example, 32 decrypted bytes yield indices 6 to 30, which is 25
        /// bytes.
        /// </summary>
        private byte[] DecryptPacket(TcAesCryptography crypto, byte[] data)
        {
            // The session IV is set once and reused on later calls with the same crypto object.
            if (!crypto.SessionIvSet)
                crypto.SetSessionIv();

            var blockCount = crypto.GetBlockLength(data.SubArray(1, 16));

            PacketBuffer packet = PacketBuffer.New(255);
            packet.Add("t");

            var buffer = crypto.GetDecryptedData(data.SubArray(1, blockCount * 16));
            // The first four decrypted bytes are read big-endian on any host by reversing them
            // where BitConverter is little-endian; 00 00 01 02 gives 258.
            crypto.AesSequenceNumber = BitConverter.IsLittleEndian ? BitConverter.ToUInt32(buffer.SubArray(0, 4).Reverse().ToArray(), 0) : BitConverter.ToUInt32(buffer.SubArray(0, 4), 0);

            packet.Add(buffer.SubArray(6, buffer.Length - 7));

            return packet.GetData();
        }

        /// <summary>
        /// Runs on Load. It limits triggers to OnlineState and CommunicationState, registers an
        /// ActivateEvent action constraint, and docks the control into the Triggers group.
        /// </summary>
        private void InitializeTriggersTab(object sender, EventArgs e)
        {
            _validAlarms = new List<string> { "OnlineState", 
                                              "CommunicationState" };

            _actionControl = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ActionControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                EnablePropertyValueColumns = true,
                EnableScheduleColumn = false,
                ActionFilterType = ActionFilterTypes.All,
                Resettable = false,
                DataObject = _dataObject,
                ValidProperties = _validAlarms
            };
            _actionControl.AddActionConstraint(typeof(ActivateEvent), true, null, new object[0], false);
            this.gpbTriggers.Controls.Add(_actionControl);
        }

        public void Saving(object sender, SaveObjectEventArgs args)
        {
            if (!DataValidate(false))
            {
                // Setting Cancel stops the framework's save, and the failing control has already
                // been flagged and focused.
                args.CancelArgs.Cancel = true;
            }
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
            // Canceling disposes this control, so it must not be reused afterward.
            this.Dispose();
        }

        private void LoadTemplateEditor()
        {
            // Leaves only the General tab by removing the status and trigger tabs.
            this.SynevioPanelTabControl.TabPages.Remove(this.tabStatus);
            this.SynevioPanelTabControl.TabPages.Remove(this.tabTriggers);
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            // Validation runs first so the connection test starts only with a well-formed address,
            // port, PIN and hex key and IV.
            if (!DataValidate(false))
            {
                return;
            }
            
            CheckPanelConnectivity();
        }

        private void chkEncryption_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables or disables the boxes; their text is kept and is still checked as hex
            // when present.
            txtEncryptionKey.Enabled = chkEncryption.Checked;
            txtEncryptionIv.Enabled = chkEncryption.Checked;
        }

        private string GetCleanedString(string data)
        {
            // Only dashes and spaces are removed; every other character is left for the hex checks
            // to judge.
            data = data.Replace("-", "");
            data = data.Replace(" ", "");

            return data;
        }
        
    }
}
