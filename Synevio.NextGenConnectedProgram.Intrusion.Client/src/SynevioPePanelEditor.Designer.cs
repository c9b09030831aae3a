namespace Synevio.NextGenConnectedProgram.Intrusion.Client
{
    using SoftwareHouse.CrossFire.Client.Core;
    using SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
    partial class SynevioPePanelEditor : IClientComponentControlBuilder //Contains The Properties Required By The CrossFire Framework
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.PanelPeDataConnector = new System.Windows.Forms.BindingSource(this.components);
            this.PanelPeComponentErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.PanelPeToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.PanelPeHelpProvider = new System.Windows.Forms.HelpProvider();
            this.SynevioPanelTabControl = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.gpbEncryption = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.txtEncryptionIv = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtEncryptionKey = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.chkEncryption = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.lblEncryptionKey = new System.Windows.Forms.Label();
            this.lblEncryptionIv = new System.Windows.Forms.Label();
            this.gpbCommunication = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.chkMonitorZoneActivity = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.lblSynDateTime = new System.Windows.Forms.Label();
            this.nudSyncDateTime = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown();
            this.nudKeepAlive = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown();
            this.txtUserPin = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblPin = new System.Windows.Forms.Label();
            this.lblKeepAlive = new System.Windows.Forms.Label();
            this.btnTestConnection = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.Button();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPort = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtIpAddress = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.tabTriggers = new System.Windows.Forms.TabPage();
            this.gpbTriggers = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.lblPanelIdentification = new System.Windows.Forms.Label();
            this.txtPanelIdentification = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblCommunicationState = new System.Windows.Forms.Label();
            this.lblLastSyncDateTime = new System.Windows.Forms.Label();
            this.txtLastSyncDateTime = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtCommunicationState = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblOnlineStatus = new System.Windows.Forms.Label();
            this.lblBattery = new System.Windows.Forms.Label();
            this.txtOnlineStatus = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtBatteryChargeCurrent = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblSysV = new System.Windows.Forms.Label();
            this.txtBatteryVoltage = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtSystemVoltage = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblBatteryVoltage = new System.Windows.Forms.Label();
            this.txtSystemCurrent = new SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblSysI = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PanelPeDataConnector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelPeComponentErrorProvider)).BeginInit();
            this.SynevioPanelTabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.gpbEncryption.SuspendLayout();
            this.gpbCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncDateTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepAlive)).BeginInit();
            this.tabTriggers.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelPeComponentErrorProvider
            // 
            this.PanelPeComponentErrorProvider.ContainerControl = this;
            // 
            // SynevioPanelTabControl
            // 
            this.SynevioPanelTabControl.Controls.Add(this.tabGeneral);
            this.SynevioPanelTabControl.Controls.Add(this.tabTriggers);
            this.SynevioPanelTabControl.Controls.Add(this.tabStatus);
            this.SynevioPanelTabControl.Location = new System.Drawing.Point(3, 3);
            this.SynevioPanelTabControl.Name = "SynevioPanelTabControl";
            this.SynevioPanelTabControl.SelectedIndex = 0;
            this.SynevioPanelTabControl.Size = new System.Drawing.Size(589, 441);
            this.SynevioPanelTabControl.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.Controls.Add(this.gpbEncryption);
            this.tabGeneral.Controls.Add(this.gpbCommunication);
            this.tabGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(581, 415);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = "General";
            this.tabGeneral.UseVisualStyleBackColor = true;
            // 
            // gpbEncryption
            // 
            this.gpbEncryption.Controls.Add(this.txtEncryptionIv);
            this.gpbEncryption.Controls.Add(this.txtEncryptionKey);
            this.gpbEncryption.Controls.Add(this.chkEncryption);
            this.gpbEncryption.Controls.Add(this.lblEncryptionKey);
            this.gpbEncryption.Controls.Add(this.lblEncryptionIv);
            this.gpbEncryption.ExtValue = ((long)(0));
            this.gpbEncryption.Location = new System.Drawing.Point(6, 204);
            this.gpbEncryption.Name = "gpbEncryption";
            this.gpbEncryption.Size = new System.Drawing.Size(569, 102);
            this.gpbEncryption.TabIndex = 11;
            this.gpbEncryption.TabStop = false;
            this.gpbEncryption.Text = "Encryption";
            // 
            // txtEncryptionIv
            // 
            this.txtEncryptionIv.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "Iv", true));
            this.txtEncryptionIv.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEncryptionIv.Location = new System.Drawing.Point(94, 66);
            this.txtEncryptionIv.Name = "txtEncryptionIv";
            this.txtEncryptionIv.Size = new System.Drawing.Size(453, 22);
            this.txtEncryptionIv.TabIndex = 9;
            // 
            // txtEncryptionKey
            // 
            this.txtEncryptionKey.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "EncryptionKey", true));
            this.txtEncryptionKey.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEncryptionKey.Location = new System.Drawing.Point(94, 42);
            this.txtEncryptionKey.Name = "txtEncryptionKey";
            this.txtEncryptionKey.Size = new System.Drawing.Size(453, 22);
            this.txtEncryptionKey.TabIndex = 8;
            // 
            // chkEncryption
            // 
            this.chkEncryption.AutoSize = true;
            this.chkEncryption.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.PanelPeDataConnector, "UseEncryption", true));
            this.chkEncryption.Location = new System.Drawing.Point(94, 19);
            this.chkEncryption.Name = "chkEncryption";
            this.chkEncryption.ReadOnlyProperty = false;
            this.chkEncryption.Size = new System.Drawing.Size(122, 17);
            this.chkEncryption.TabIndex = 7;
            this.chkEncryption.Text = "Use AES Encryption";
            this.chkEncryption.UseVisualStyleBackColor = true;
            this.chkEncryption.CheckedChanged += new System.EventHandler(this.chkEncryption_CheckedChanged);
            // 
            // lblEncryptionKey
            // 
            this.lblEncryptionKey.AutoSize = true;
            this.lblEncryptionKey.Location = new System.Drawing.Point(10, 45);
            this.lblEncryptionKey.Name = "lblEncryptionKey";
            this.lblEncryptionKey.Size = new System.Drawing.Size(78, 13);
            this.lblEncryptionKey.TabIndex = 15;
            this.lblEncryptionKey.Text = "Encryption Key";
            // 
            // lblEncryptionIv
            // 
            this.lblEncryptionIv.AutoSize = true;
            this.lblEncryptionIv.Location = new System.Drawing.Point(71, 69);
            this.lblEncryptionIv.Name = "lblEncryptionIv";
            this.lblEncryptionIv.Size = new System.Drawing.Size(16, 13);
            this.lblEncryptionIv.TabIndex = 16;
            this.lblEncryptionIv.Text = "Iv";
            // 
            // gpbCommunication
            // 
            this.gpbCommunication.Controls.Add(this.chkMonitorZoneActivity);
            this.gpbCommunication.Controls.Add(this.lblSynDateTime);
            this.gpbCommunication.Controls.Add(this.nudSyncDateTime);
            this.gpbCommunication.Controls.Add(this.nudKeepAlive);
            this.gpbCommunication.Controls.Add(this.txtUserPin);
            this.gpbCommunication.Controls.Add(this.lblPin);
            this.gpbCommunication.Controls.Add(this.lblKeepAlive);
            this.gpbCommunication.Controls.Add(this.btnTestConnection);
            this.gpbCommunication.Controls.Add(this.lblPort);
            this.gpbCommunication.Controls.Add(this.lblIpAddress);
            this.gpbCommunication.Controls.Add(this.label4);
            this.gpbCommunication.Controls.Add(this.txtPort);
            this.gpbCommunication.Controls.Add(this.label3);
            this.gpbCommunication.Controls.Add(this.txtIpAddress);
            this.gpbCommunication.ExtValue = ((long)(0));
            this.gpbCommunication.Location = new System.Drawing.Point(6, 6);
            this.gpbCommunication.Name = "gpbCommunication";
            this.gpbCommunication.Size = new System.Drawing.Size(569, 192);
            this.gpbCommunication.TabIndex = 5;
            this.gpbCommunication.TabStop = false;
            this.gpbCommunication.Text = "Communication";
            // 
            // chkMonitorZoneActivity
            // 
            this.chkMonitorZoneActivity.AutoSize = true;
            this.chkMonitorZoneActivity.DataBindings.Add(new System.Windows.Forms.Binding("CheckState", this.PanelPeDataConnector, "MonitorZones", true));
            this.chkMonitorZoneActivity.Location = new System.Drawing.Point(126, 163);
            this.chkMonitorZoneActivity.Name = "chkMonitorZoneActivity";
            this.chkMonitorZoneActivity.ReadOnlyProperty = false;
            this.chkMonitorZoneActivity.Size = new System.Drawing.Size(126, 17);
            this.chkMonitorZoneActivity.TabIndex = 25;
            this.chkMonitorZoneActivity.Text = "Monitor Zone Activity";
            this.chkMonitorZoneActivity.UseVisualStyleBackColor = true;
            // 
            // lblSynDateTime
            // 
            this.lblSynDateTime.AutoSize = true;
            this.lblSynDateTime.Location = new System.Drawing.Point(23, 136);
            this.lblSynDateTime.Name = "lblSynDateTime";
            this.lblSynDateTime.Size = new System.Drawing.Size(95, 13);
            this.lblSynDateTime.TabIndex = 24;
            this.lblSynDateTime.Text = "Sync DateTime (h)";
            // 
            // nudSyncDateTime
            // 
            this.nudSyncDateTime.ControlChanged = true;
            this.nudSyncDateTime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "DateTimeSyncInterval", true));
            this.nudSyncDateTime.Location = new System.Drawing.Point(126, 134);
            this.nudSyncDateTime.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.nudSyncDateTime.Name = "nudSyncDateTime";
            this.nudSyncDateTime.Size = new System.Drawing.Size(82, 20);
            this.nudSyncDateTime.TabIndex = 6;
            this.nudSyncDateTime.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // nudKeepAlive
            // 
            this.nudKeepAlive.ControlChanged = true;
            this.nudKeepAlive.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "KeepAlive", true));
            this.nudKeepAlive.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudKeepAlive.Location = new System.Drawing.Point(126, 108);
            this.nudKeepAlive.Maximum = new decimal(new int[] {
            55,
            0,
            0,
            0});
            this.nudKeepAlive.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudKeepAlive.Name = "nudKeepAlive";
            this.nudKeepAlive.Size = new System.Drawing.Size(82, 20);
            this.nudKeepAlive.TabIndex = 5;
            this.nudKeepAlive.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // txtUserPin
            // 
            this.txtUserPin.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "UserPin", true));
            this.txtUserPin.Location = new System.Drawing.Point(124, 81);
            this.txtUserPin.Name = "txtUserPin";
            this.txtUserPin.Size = new System.Drawing.Size(84, 20);
            this.txtUserPin.TabIndex = 3;
            this.txtUserPin.Text = "1234";
            // 
            // lblPin
            // 
            this.lblPin.AutoSize = true;
            this.lblPin.Location = new System.Drawing.Point(63, 84);
            this.lblPin.Name = "lblPin";
            this.lblPin.Size = new System.Drawing.Size(55, 13);
            this.lblPin.TabIndex = 21;
            this.lblPin.Text = "Panel PIN";
            // 
            // lblKeepAlive
            // 
            this.lblKeepAlive.AutoSize = true;
            this.lblKeepAlive.Location = new System.Drawing.Point(46, 110);
            this.lblKeepAlive.Name = "lblKeepAlive";
            this.lblKeepAlive.Size = new System.Drawing.Size(72, 13);
            this.lblKeepAlive.TabIndex = 18;
            this.lblKeepAlive.Text = "Keep Alive (s)";
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Location = new System.Drawing.Point(424, 29);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(122, 23);
            this.btnTestConnection.TabIndex = 4;
            this.btnTestConnection.Text = "Test Connection";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(92, 58);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(26, 13);
            this.lblPort.TabIndex = 11;
            this.lblPort.Text = "Port";
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Location = new System.Drawing.Point(60, 32);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(58, 13);
            this.lblIpAddress.TabIndex = 6;
            this.lblIpAddress.Text = "IP Address";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(195, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 13);
            this.label4.TabIndex = 9;
            // 
            // txtPort
            // 
            this.txtPort.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "PortNumber", true));
            this.txtPort.Location = new System.Drawing.Point(124, 55);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(84, 20);
            this.txtPort.TabIndex = 2;
            this.txtPort.Text = "10001";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(163, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 6;
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "IpAddress", true));
            this.txtIpAddress.Location = new System.Drawing.Point(124, 29);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(207, 20);
            this.txtIpAddress.TabIndex = 1;
            // 
            // tabTriggers
            // 
            this.tabTriggers.Controls.Add(this.gpbTriggers);
            this.tabTriggers.Location = new System.Drawing.Point(4, 22);
            this.tabTriggers.Name = "tabTriggers";
            this.tabTriggers.Padding = new System.Windows.Forms.Padding(3);
            this.tabTriggers.Size = new System.Drawing.Size(581, 415);
            this.tabTriggers.TabIndex = 2;
            this.tabTriggers.Text = "Triggers";
            this.tabTriggers.UseVisualStyleBackColor = true;
            // 
            // gpbTriggers
            // 
            this.gpbTriggers.ExtValue = ((long)(0));
            this.gpbTriggers.Location = new System.Drawing.Point(6, 6);
            this.gpbTriggers.Name = "gpbTriggers";
            this.gpbTriggers.Size = new System.Drawing.Size(569, 403);
            this.gpbTriggers.TabIndex = 0;
            this.gpbTriggers.TabStop = false;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.groupBoxStatus);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(581, 415);
            this.tabStatus.TabIndex = 1;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.Controls.Add(this.lblPanelIdentification);
            this.groupBoxStatus.Controls.Add(this.txtPanelIdentification);
            this.groupBoxStatus.Controls.Add(this.lblCommunicationState);
            this.groupBoxStatus.Controls.Add(this.lblLastSyncDateTime);
            this.groupBoxStatus.Controls.Add(this.txtLastSyncDateTime);
            this.groupBoxStatus.Controls.Add(this.txtCommunicationState);
            this.groupBoxStatus.Controls.Add(this.lblOnlineStatus);
            this.groupBoxStatus.Controls.Add(this.lblBattery);
            this.groupBoxStatus.Controls.Add(this.txtOnlineStatus);
            this.groupBoxStatus.Controls.Add(this.txtBatteryChargeCurrent);
            this.groupBoxStatus.Controls.Add(this.lblSysV);
            this.groupBoxStatus.Controls.Add(this.txtBatteryVoltage);
            this.groupBoxStatus.Controls.Add(this.txtSystemVoltage);
            this.groupBoxStatus.Controls.Add(this.lblBatteryVoltage);
            this.groupBoxStatus.Controls.Add(this.txtSystemCurrent);
            this.groupBoxStatus.Controls.Add(this.lblSysI);
            this.groupBoxStatus.Location = new System.Drawing.Point(6, 6);
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.Size = new System.Drawing.Size(569, 294);
            this.groupBoxStatus.TabIndex = 10;
            this.groupBoxStatus.TabStop = false;
            this.groupBoxStatus.Text = "Dynamic Status";
            // 
            // lblPanelIdentification
            // 
            this.lblPanelIdentification.AutoSize = true;
            this.lblPanelIdentification.Location = new System.Drawing.Point(115, 34);
            this.lblPanelIdentification.Name = "lblPanelIdentification";
            this.lblPanelIdentification.Size = new System.Drawing.Size(97, 13);
            this.lblPanelIdentification.TabIndex = 17;
            this.lblPanelIdentification.Text = "Panel Identification";
            // 
            // txtPanelIdentification
            // 
            this.txtPanelIdentification.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "PanelIdentification", true));
            this.txtPanelIdentification.Enabled = false;
            this.txtPanelIdentification.Location = new System.Drawing.Point(232, 32);
            this.txtPanelIdentification.Name = "txtPanelIdentification";
            this.txtPanelIdentification.Size = new System.Drawing.Size(224, 20);
            this.txtPanelIdentification.TabIndex = 16;
            this.txtPanelIdentification.TabStop = false;
            // 
            // lblCommunicationState
            // 
            this.lblCommunicationState.AutoSize = true;
            this.lblCommunicationState.Location = new System.Drawing.Point(104, 86);
            this.lblCommunicationState.Name = "lblCommunicationState";
            this.lblCommunicationState.Size = new System.Drawing.Size(107, 13);
            this.lblCommunicationState.TabIndex = 13;
            this.lblCommunicationState.Text = "Communication State";
            // 
            // lblLastSyncDateTime
            // 
            this.lblLastSyncDateTime.AutoSize = true;
            this.lblLastSyncDateTime.Location = new System.Drawing.Point(110, 112);
            this.lblLastSyncDateTime.Name = "lblLastSyncDateTime";
            this.lblLastSyncDateTime.Size = new System.Drawing.Size(103, 13);
            this.lblLastSyncDateTime.TabIndex = 11;
            this.lblLastSyncDateTime.Text = "Last DateTime Sync";
            // 
            // txtLastSyncDateTime
            // 
            this.txtLastSyncDateTime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "LastSyncTimeText", true));
            this.txtLastSyncDateTime.Enabled = false;
            this.txtLastSyncDateTime.LiveData = true;
            this.txtLastSyncDateTime.Location = new System.Drawing.Point(232, 110);
            this.txtLastSyncDateTime.Name = "txtLastSyncDateTime";
            this.txtLastSyncDateTime.Size = new System.Drawing.Size(224, 20);
            this.txtLastSyncDateTime.TabIndex = 10;
            this.txtLastSyncDateTime.TabStop = false;
            // 
            // txtCommunicationState
            // 
            this.txtCommunicationState.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.PanelPeDataConnector, "CommunicationState", true));
            this.txtCommunicationState.Enabled = false;
            this.txtCommunicationState.LiveData = true;
            this.txtCommunicationState.Location = new System.Drawing.Point(232, 84);
            this.txtCommunicationState.Name = "txtCommunicationState";
            this.txtCommunicationState.Size = new System.Drawing.Size(224, 20);
            this.txtCommunicationState.TabIndex = 12;
            this.txtCommunicationState.TabStop = false;
            // 
            // lblOnlineStatus
            // 
            this.lblOnlineStatus.AutoSize = true;
            this.lblOnlineStatus.Location = new System.Drawing.Point(142, 60);
            this.lblOnlineStatus.Name = "lblOnlineStatus";
            this.lblOnlineStatus.Size = new System.Drawing.Size(70, 13);
            this.lblOnlineStatus.TabIndex = 1;
            this.lblOnlineStatus.Text = "Online Status";
            // 
            // lblBattery
            // 
            this.lblBattery.AutoSize = true;
            this.lblBattery.Location = new System.Drawing.Point(98, 250);
            this.lblBattery.Name = "lblBattery";
            this.lblBattery.Size = new System.Drawing.Size(114, 13);
            this.lblBattery.TabIndex = 9;
            this.lblBattery.Text = "Battery Charge Current";
            // 
            // txtOnlineStatus
            // 
            this.txtOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("LiveData", this.PanelPeDataConnector, "OnlineState", true));
            this.txtOnlineStatus.Enabled = false;
            this.txtOnlineStatus.LiveData = true;
            this.txtOnlineStatus.Location = new System.Drawing.Point(232, 58);
            this.txtOnlineStatus.Name = "txtOnlineStatus";
            this.txtOnlineStatus.Size = new System.Drawing.Size(224, 20);
            this.txtOnlineStatus.TabIndex = 0;
            this.txtOnlineStatus.TabStop = false;
            // 
            // txtBatteryChargeCurrent
            // 
            this.txtBatteryChargeCurrent.DataBindings.Add(new System.Windows.Forms.Binding("LiveData", this.PanelPeDataConnector, "PeBatI", true));
            this.txtBatteryChargeCurrent.Enabled = false;
            this.txtBatteryChargeCurrent.LiveData = true;
            this.txtBatteryChargeCurrent.Location = new System.Drawing.Point(232, 246);
            this.txtBatteryChargeCurrent.Name = "txtBatteryChargeCurrent";
            this.txtBatteryChargeCurrent.Size = new System.Drawing.Size(224, 20);
            this.txtBatteryChargeCurrent.TabIndex = 0;
            this.txtBatteryChargeCurrent.TabStop = false;
            // 
            // lblSysV
            // 
            this.lblSysV.AutoSize = true;
            this.lblSysV.Location = new System.Drawing.Point(132, 172);
            this.lblSysV.Name = "lblSysV";
            this.lblSysV.Size = new System.Drawing.Size(80, 13);
            this.lblSysV.TabIndex = 2;
            this.lblSysV.Text = "System Voltage";
            // 
            // txtBatteryVoltage
            // 
            this.txtBatteryVoltage.DataBindings.Add(new System.Windows.Forms.Binding("LiveData", this.PanelPeDataConnector, "PeBatV", true));
            this.txtBatteryVoltage.Enabled = false;
            this.txtBatteryVoltage.LiveData = true;
            this.txtBatteryVoltage.Location = new System.Drawing.Point(232, 220);
            this.txtBatteryVoltage.Name = "txtBatteryVoltage";
            this.txtBatteryVoltage.Size = new System.Drawing.Size(224, 20);
            this.txtBatteryVoltage.TabIndex = 0;
            this.txtBatteryVoltage.TabStop = false;
            // 
            // txtSystemVoltage
            // 
            this.txtSystemVoltage.DataBindings.Add(new System.Windows.Forms.Binding("LiveData", this.PanelPeDataConnector, "PeSysV", true));
            this.txtSystemVoltage.Enabled = false;
            this.txtSystemVoltage.LiveData = true;
            this.txtSystemVoltage.Location = new System.Drawing.Point(232, 168);
            this.txtSystemVoltage.Name = "txtSystemVoltage";
            this.txtSystemVoltage.Size = new System.Drawing.Size(224, 20);
            this.txtSystemVoltage.TabIndex = 0;
            this.txtSystemVoltage.TabStop = false;
            // 
            // lblBatteryVoltage
            // 
            this.lblBatteryVoltage.AutoSize = true;
            this.lblBatteryVoltage.Location = new System.Drawing.Point(132, 224);
            this.lblBatteryVoltage.Name = "lblBatteryVoltage";
            this.lblBatteryVoltage.Size = new System.Drawing.Size(79, 13);
            this.lblBatteryVoltage.TabIndex = 6;
            this.lblBatteryVoltage.Text = "Battery Voltage";
            // 
            // txtSystemCurrent
            // 
            this.txtSystemCurrent.DataBindings.Add(new System.Windows.Forms.Binding("LiveData", this.PanelPeDataConnector, "PeSysI", true));
            this.txtSystemCurrent.Enabled = false;
            this.txtSystemCurrent.LiveData = true;
            this.txtSystemCurrent.Location = new System.Drawing.Point(232, 194);
            this.txtSystemCurrent.Name = "txtSystemCurrent";
            this.txtSystemCurrent.Size = new System.Drawing.Size(224, 20);
            this.txtSystemCurrent.TabIndex = 0;
            this.txtSystemCurrent.TabStop = false;
            // 
            // lblSysI
            // 
            this.lblSysI.AutoSize = true;
            this.lblSysI.Location = new System.Drawing.Point(134, 198);
            this.lblSysI.Name = "lblSysI";
            this.lblSysI.Size = new System.Drawing.Size(78, 13);
            this.lblSysI.TabIndex = 5;
            this.lblSysI.Text = "System Current";
            // 
            // SynevioPePanelEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SynevioPanelTabControl);
            this.Name = "SynevioPePanelEditor";
            this.Size = new System.Drawing.Size(595, 447);
            ((System.ComponentModel.ISupportInitialize)(this.PanelPeDataConnector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PanelPeComponentErrorProvider)).EndInit();
            this.SynevioPanelTabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.gpbEncryption.ResumeLayout(false);
            this.gpbEncryption.PerformLayout();
            this.gpbCommunication.ResumeLayout(false);
            this.gpbCommunication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSyncDateTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudKeepAlive)).EndInit();
            this.tabTriggers.ResumeLayout(false);
            this.tabStatus.ResumeLayout(false);
            this.groupBoxStatus.ResumeLayout(false);
            this.groupBoxStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource PanelPeDataConnector;
        private System.Windows.Forms.ErrorProvider PanelPeComponentErrorProvider;
        private System.Windows.Forms.ToolTip PanelPeToolTip;
        private System.Windows.Forms.HelpProvider PanelPeHelpProvider;
        private System.Windows.Forms.TabControl SynevioPanelTabControl;
        private System.Windows.Forms.TabPage tabGeneral;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gpbCommunication;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblIpAddress;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.Button btnTestConnection;
        private System.Windows.Forms.Label label4;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtPort;
        private System.Windows.Forms.Label label3;
        private SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtIpAddress;
        private System.Windows.Forms.TabPage tabStatus;
        public System.Windows.Forms.Label lblKeepAlive;
        public CheckBox chkEncryption;
        public TextBox txtEncryptionIv;
        public System.Windows.Forms.Label lblEncryptionIv;
        public System.Windows.Forms.Label lblEncryptionKey;
        public TextBox txtEncryptionKey;
        private GroupBox gpbEncryption;
        private System.Windows.Forms.TabPage tabTriggers;
        public TextBox txtUserPin;
        public System.Windows.Forms.Label lblPin;
        private GroupBox gpbTriggers;
        private NumericUpDown nudKeepAlive;
        private System.Windows.Forms.Label lblOnlineStatus;
        private TextBox txtOnlineStatus;
        private TextBox txtSystemVoltage;
        private System.Windows.Forms.Label lblSysV;
        private System.Windows.Forms.Label lblSysI;
        private TextBox txtSystemCurrent;
        private System.Windows.Forms.Label lblBattery;
        private TextBox txtBatteryChargeCurrent;
        private TextBox txtBatteryVoltage;
        private System.Windows.Forms.Label lblBatteryVoltage;
        public System.Windows.Forms.Label lblSynDateTime;
        private NumericUpDown nudSyncDateTime;
        private System.Windows.Forms.GroupBox groupBoxStatus;
        private System.Windows.Forms.Label lblCommunicationState;
        private System.Windows.Forms.Label lblLastSyncDateTime;
        private TextBox txtLastSyncDateTime;
        private TextBox txtCommunicationState;
        private System.Windows.Forms.Label lblPanelIdentification;
        private TextBox txtPanelIdentification;
        public CheckBox chkMonitorZoneActivity;
    }
}
