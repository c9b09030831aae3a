/*
 * Models a networked intrusion panel as a persisted data-service object. Its fields live in the
 * base class's string-keyed property bag, and typed getters turn a missing value into a fallback
 * such as "", int.MinValue or an enum default. Initialize loads the panel's action items, areas
 * and zones into the Container, Delete marks the same three sets for deletion, and Validate fills
 * in a hardware folder when none is set. SetController must be called before LoadAllData. Area and
 * zone text replies then come back through the controller's queue, where each sequence number's
 * state pair gives the first area or zone number the reply covers. The power readings and
 * MonitorState are computed from stored fields and are not persisted themselves.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.ObjectDefinitions;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common.Shared;

#endregion

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    /// <summary>
    /// Stored under the persistent class name SynevioPanel. It implements IHardwareObject and
    /// ISynevioPanel, so other code may reach these members through those interfaces, and renaming
    /// a public member can break those callers.
    /// </summary>
    [DefaultSelectionColumns("Name,Description,IpAddress,Enabled,OnlineState,CommunicationState,LastSyncTime,EngineerMode", SelectedColumnsOnly = true)]
    [Guid("ad7cbbbe-0404-46d0-bc16-d6c907fcf13f")]
    [PersistentClass("SynevioPanel", false)]
    [ClassDescription(typeof(SynevioPanel), "SynevioPeIntrusionPanel")]
    [UserSelectable((UserSelectableParams)0)]
    [DataContract(Namespace = "Synevio.NextGenConnectedProgram.Intrusion.Objects")]
    public class SynevioPanel : DataServiceObject, IHardwareObject, ISynevioPanel
    {
        /// <summary>
        /// A System.Diagnostics TraceSwitch whose level is read from the application's diagnostics
        /// configuration under the display name given here.
        /// </summary>
        private static TraceSwitch _traceSwitch = new TraceSwitch("Synevio SynevioPanel", "Synevio SynevioPanel Trace Switch");

        #region sync panels

        /// <summary>
        /// Searches by exact IpAddress and returns the first panel in the result. If several panels
        /// share an address, only the first one the data layer returns is used. It returns null
        /// when the result is not a DataServiceCollection or when it is empty.
        /// </summary>
        internal static SynevioPanel GetPanelPremierEliteByIp(string ipAddress)
        {
            var panels = ClientServerConnection.Instance.FindCollection(typeof(SynevioPanel), "SynevioPanel.IpAddress = ?", ipAddress) as DataServiceCollection;
            if (panels == null)
                return null;

            if (panels.Count == 0)
                return null;

            return panels[0] as SynevioPanel;
        } 

        #endregion

        #region controller stuff

        /// <summary>
        /// Null until SetController runs. LoadAllData dereferences it without a check, and
        /// UpdateNamesFromTexts treats null as "no request pending".
        /// </summary>
        private Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers.TcController _controller;
        /// <summary>
        /// Stores the controller and registers a new TcPacketHandler built around it. Each call
        /// adds another handler to the given controller's MessageHandlers, so calling twice with
        /// the same controller registers two handlers. Switching to another controller leaves the
        /// earlier handler on the old one.
        /// </summary>
        public void SetController(Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers.TcController controller)
        {
            _controller = controller;
            _controller.MessageHandlers.Add(new Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.TcPacketHandler(controller));
        }

        /// <summary>
        /// Asks the controller to build area detail requests first, then zone detail requests. It
        /// throws NullReferenceException if SetController has not been called.
        /// </summary>
        public void LoadAllData()
        {
            _controller.GenerateAreaDetailPackets();
            _controller.GenerateZoneDetailPackets();
        }

        #endregion

        /// <summary>
        /// Before base validation, assigns the first HardwareFolder found when no folder is set, so
        /// base.Validate sees a folder. The check reads the raw bag value, not FolderID, so a
        /// stored 0 counts as set and is left alone. When no folders exist, FolderID stays unset.
        /// </summary>
        protected override void Validate()
        {
            if (this["FolderID"] == null)
            {
                // An empty filter matches every folder. "First" is whatever order the data layer
                // returns.
                var folders = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), "") as IDataServiceCollection;
                if (folders.Count > 0)
                    this["FolderID"] = folders[0]["ObjectID"];
            }

            base.Validate();
        }

        #region Implementation of IDataServiceObject
        /// <summary>
        /// Formats the local-time LastSyncTime with the invariant culture, so every machine shows
        /// the same month/day/year layout. A panel that has never synced shows
        /// PlatformValues.MinDate formatted the same way.
        /// </summary>
        public string LastSyncTimeText
        {
            get {return LastSyncTime.ToString(System.Globalization.CultureInfo.InvariantCulture);}
        }

        /// <summary>
        /// Builds a fresh list of this panel's action items on each call. A New object has no
        /// stored key yet, so it gets an empty list. Any exception during the lookup is caught, and
        /// the list is returned as far as it was filled, which may be empty or partial. Items are
        /// added with an "as" cast, so a result that is not an ActionItem becomes a null entry.
        /// </summary>
        public IList<ActionItem> GetActionItems()
        {
            List<ActionItem> result = new List<ActionItem>();

            if (State != ObjectState.New)
            {
                try
                {
                    // The filter pairs the first key value (this panel's integer id) with the full
                    // class name. An action item that belongs to another class with the same id
                    // therefore does not match.
                    var actionItems = ClientServerConnection.Instance.FindCollection(typeof (ActionItem),
                        "SourceID = ? and SourceType = ?",
                        new object[] {(int) (ObjectKey.Values[0]), ObjectKey.ClassType.FullName}) as IDataServiceCollection;

                    if (actionItems != null)
                    {
                        actionItems.LoadContainerOnEnumeration = false;
                        foreach (var o in actionItems)
                        {
                            result.Add(o as ActionItem);
                        }
                        // Disposed only after enumeration finishes. If an exception is thrown
                        // mid-loop, the catch below skips this call.
                        actionItems.Dispose();
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }
            }
            return result;
        }

        #endregion

#region  Overrides of DataServiceObject
        /// <summary>
        /// When the object is already stored and loadContainer is true, fills the Container in this
        /// order: action items, then areas, then zones, each matched to this panel.
        /// ArgumentException and DataServiceException are logged against ObjectID and do not stop
        /// initialization. Anything added before the failure stays in the Container. Other
        /// exception types propagate and skip base.Initialize.
        /// </summary>
        protected override void Initialize(bool loadContainer)
        {
            if (State != ObjectState.New)
            {
                if (loadContainer)
                {
                    try
                    {
                        var actionItems = ClientServerConnection.Instance.FindCollection(typeof (ActionItem),
                            "SourceID = ? and SourceType = ?",
                            new object[] {(int) (ObjectKey.Values[0]), ObjectKey.ClassType.FullName}) as IDataServiceCollection;

                        if (actionItems != null)
                        {
                            actionItems.LoadContainerOnEnumeration = false;
                            foreach (var o in actionItems)
                            {
                                Container.Add(o);
                            }
                            actionItems.Dispose();
                        }

                        // Areas and zones are matched by their PanelId column against this panel's
                        // ObjectID, not by the ActionItem source pair used above.
                        var areas = ClientServerConnection.Instance.FindCollection(typeof (SynevioArea),
                            "PanelId = ?", ObjectID) as IDataServiceCollection;

                        if (areas != null && areas.Count > 0)
                        {
                            foreach (var o in areas)
                            {
                                Container.Add(o);
                            }
                            areas.Dispose();
                        }
                        var zones = ClientServerConnection.Instance.FindCollection(typeof(SynevioZone),
                            "PanelId = ?", ObjectID) as IDataServiceCollection;

                        if (zones != null && zones.Count > 0)
                        {
                            foreach (var o in zones)
                            {
                                Container.Add(o);
                            }
                            zones.Dispose();
                        }
                    }
                    catch (ArgumentException ex)
                    {
                        // The log entry carries only the exception message, keyed by ObjectID. The
                        // stack trace is not recorded.
                        Utils.Logger.Instance.Log(ex.Message, ObjectID.ToString());
                    }
                    catch (DataServiceException ex)
                    {
                        Utils.Logger.Instance.Log(ex.Message, ObjectID.ToString());
                    }
                }
            }

            // Reached for New objects and after a logged failure as well, so the base
            // initialization always runs in those cases.
            base.Initialize(loadContainer);
        }

        /// <summary>
        /// Marks every action item, area and zone of this panel for deletion and adds them to the
        /// Container before base.Delete runs, so the base delete has them with the panel. Unlike
        /// Initialize, it neither checks State nor catches exceptions: ObjectKey must already hold
        /// an integer id, and a failing lookup aborts before base.Delete.
        /// </summary>
        protected override void Delete()
        {
            //mark action items for deletion
            var items = ClientServerConnection.Instance.FindCollection(typeof (ActionItem),
                "SourceID = ? and SourceType = ?",
                new object[] {(int) (ObjectKey.Values[0]), ObjectKey.ClassType.FullName}) as IDataServiceCollection;

            if (items != null)
            {
                // The foreach casts each element to DataServiceObject, so an element of another
                // type would throw InvalidCastException and abort the delete.
                foreach (DataServiceObject item in items)
                {
                    item.MarkForDeletion = true;
                    Container.Add(item);
                }
                items.Dispose();
            }


            //get child objects
            var areas = ClientServerConnection.Instance.FindCollection(typeof(SynevioArea),
                "PanelId=?", ObjectID) as DataServiceCollection;

            if (areas != null)
            {
                foreach (DataServiceObject p in areas)
                {
                    p.MarkForDeletion = true;
                    Container.Add(p);
                }
                areas.Dispose();
            }

            var zones = ClientServerConnection.Instance.FindCollection(typeof(SynevioZone),
                "PanelId=?", ObjectID) as DataServiceCollection;

            if (zones != null)
            {
                foreach (DataServiceObject z in zones)
                {
                    z.MarkForDeletion = true;
                    Container.Add(z);
                }
                zones.Dispose();
            }

            base.Delete();
        }

#endregion

#region App-specific funcitons
        /// <summary>
        /// Sends the property names and values to the server for this object's key. prop[i] is
        /// paired with args[i], so the two arrays must line up by position. The write bypasses this
        /// class's typed setters, so conversions such as LastSyncTime's UTC conversion are not
        /// applied.
        /// </summary>
        public void UpdateObject(string[] prop, object[] args)
        {
            ClientServerConnection.Instance.UpdateObject(this.ObjectKey, prop, args);
        }

        /// <summary>
        /// Names this panel's areas from an area text reply: the reply's sequence number leads,
        /// through the queue's state pair, to the first area asked for, and each text names the
        /// next area. Empty texts and areas not stored are skipped.
        /// </summary>
        public void UpdateAreaFromPacket(byte sequence, List<string> areaTexts)
        {
            UpdateNamesFromTexts(typeof(SynevioArea), "AreaNumber", sequence, areaTexts);
        }

        /// <summary>
        /// Names this panel's zones from a zone text reply, as UpdateAreaFromPacket does for areas.
        /// </summary>
        public void UpdateZoneText(byte sequence, List<string> zoneTexts)
        {
            UpdateNamesFromTexts(typeof(SynevioZone), "ZoneNumber", sequence, zoneTexts);
        }

        /// <summary>
        /// Shared by the area and zone text updates. The queue's state pair for the sequence number
        /// gives the first object number, and text i names the object numbered first + i. For
        /// example, if sequence 5 maps to 9 and the texts are "Front", "" and "Garage", area 9 is
        /// named Front, area 10 is left unchanged, and area 11 is named Garage. An empty text still
        /// uses up a number. A number with no stored object for this panel is skipped silently.
        /// Each non-empty text costs one query and one update.
        /// </summary>
        private void UpdateNamesFromTexts(Type objectType, string numberProperty, byte sequence, List<string> texts)
        {
            // A missing controller, a missing queue and an unknown sequence all end as -1, and all
            // three are logged the same way.
            var queue = _controller == null ? null : _controller.Queue;
            var first = queue == null ? -1 : queue.GetStatePairValue(sequence);
            if (first == -1)
            {
                // Logged under the panel's Name. Nothing is updated.
                Utils.Logger.Instance.Log(string.Format("{0} text for sequence {1} has no request", objectType.Name, sequence), Name);
                return;
            }
            // The pair is removed before any names are written. A repeated reply with the same
            // sequence number is therefore logged as having no request and does nothing. The pair
            // stays removed even if a later lookup throws.
            queue.RemoveStatePair(sequence);

            for (var i = 0; i < texts.Count; i++)
            {
                if (string.IsNullOrEmpty(texts[i]))
                    continue;

                // The object number is computed as first + i, so each text's position in the list
                // decides which area or zone it names.
                var found = ClientServerConnection.Instance.FindCollection(objectType,
                    "PanelID = ? and " + numberProperty + " = ?", new object[] { ObjectID, first + i }) as DataServiceCollection;
                if (found == null || found.Count == 0)
                    continue;

                // Updates by the found object's key through the server. Only Name is changed, and
                // the text is written as received.
                ClientServerConnection.Instance.UpdateObject(((DataServiceObject)found[0]).ObjectKey, new[] { "Name" }, new object[] { texts[i] });
            }
        }
#endregion

        #region Persistent properties

        /// <summary>
        /// Generated automatically at storage level. Reads as Guid.Empty while the bag holds no
        /// value.
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelGUIDToolTipText")]
        public virtual Guid GUID
        {
            get
            {
                var stored = this["GUID"];
                return stored == null ? Guid.Empty : (Guid) stored;
            }
            set { this["GUID"] = value; }
        }

        [PersistentProperty("Name", DbType.String, Size = 100, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelNameToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public virtual string Name
        {
            get
            {
                // Returns "" rather than null, so callers such as the log call in
                // UpdateNamesFromTexts always get a string.
                var stored = this["Name"];
                return stored == null ? "" : (string) stored;
            }
            set { this["Name"] = value; }
        }

        [PersistentProperty("Description", DbType.String, Size = 500, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelDescriptionToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBoxMultiLine", QuickSearch = false)]
        public virtual string Description
        {
            get
            {
                var stored = this["Description"];
                return stored == null ? "" : (string) stored;
            }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// Primary key with no setter. It reads int.MinValue until the object has been stored.
        /// Initialize, Delete and UpdateNamesFromTexts use it as the PanelId link to areas and
        /// zones.
        /// </summary>
        [PersistentProperty("ObjectID", DbType.Int32, PrimaryKey = true, IsIndex = true, AutoGenerated = true)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelObjectIDToolTipText")]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int ObjectID
        {
            get
            {
                var stored = this["ObjectID"];
                return stored == null ? int.MinValue : (int) stored;
            }
        }

        /// <summary>
        /// An unset value reads as false. MonitorState reports Disabled whenever this is false,
        /// whatever the communication state.
        /// </summary>
        [PersistentProperty("Enabled", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelEnabledToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [Configurable((ConfigurableParams)8)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public virtual bool Enabled
        {
            get
            {
                var stored = this["Enabled"];
                return stored != null && (bool) stored;
            }
            set { this["Enabled"] = value; }
        }

        [PersistentProperty("PartitionID", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPartitionIDToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ObjectSelectionControl+SelectionParam", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int PartitionID
        {
            get
            {
                var stored = this["PartitionID"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["PartitionID"] = value; }
        }

        [PersistentProperty("TimeZone", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelTimeZoneToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ObjectSelectionControl+SelectionParam", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int TimeZone
        {
            get
            {
                var stored = this["TimeZone"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["TimeZone"] = value; }
        }

        [PersistentProperty("IpAddress", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelIpAddressToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string IpAddress
        {
            get
            {
                var stored = this["IpAddress"];
                return stored == null ? "" : (string) stored;
            }
            set { this["IpAddress"] = value; }
        }

        /// <summary>
        /// The getter does not fall back to the attribute's DefaultValue. An empty bag reads as
        /// int.MinValue, like the other integer properties here.
        /// </summary>
        [PersistentProperty("PortNumber", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 10001)]
        [ToolTipText(typeof(SynevioPanel), "PanelPremierElitePortNumberToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int PortNumber
        {
            get
            {
                var stored = this["PortNumber"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["PortNumber"] = value; }
        }

        /// <summary>
        /// EncryptionKey, Iv and UseEncryption are plain stored fields. Nothing in this class reads
        /// them, and unset strings read as "".
        /// </summary>
        [PersistentProperty("EncryptionKey", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelEncryptionKeyToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string EncryptionKey
        {
            get
            {
                var stored = this["EncryptionKey"];
                return stored == null ? "" : (string) stored;
            }
            set { this["EncryptionKey"] = value; }
        }

        [PersistentProperty("Iv", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelIvToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string Iv
        {
            get
            {
                var stored = this["Iv"];
                return stored == null ? "" : (string) stored;
            }
            set { this["Iv"] = value; }
        }

        [PersistentProperty("UseEncryption", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelUseEncryptionToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = false)]
        public virtual bool UseEncryption
        {
            get
            {
                var stored = this["UseEncryption"];
                return stored != null && (bool) stored;
            }
            set { this["UseEncryption"] = value; }
        }

        /// <summary>
        /// Read as int.MinValue when unset, not as the attribute's default of 30.
        /// </summary>
        [PersistentProperty("KeepAlive", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 30)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelKeepAliveToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int KeepAlive
        {
            get
            {
                var stored = this["KeepAlive"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["KeepAlive"] = value; }
        }

        /// <summary>
        /// Holds int.MinValue until a value is written. Callers must tell that apart from a real
        /// position.
        /// </summary>
        [PersistentProperty("LogPointer", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "PanelPremierEliteLogPointerToolTipText")]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        [UserSelectable((UserSelectableParams)2)]
        public virtual int LogPointer
        {
            get
            {
                var stored = this["LogPointer"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["LogPointer"] = value; }
        }

        /// <summary>
        /// Stored as Int32 and cast back to the enum. An unset value reads as PanelType.Unknown.
        /// </summary>
        [PersistentProperty("PanelType", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPanelTypeToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual PanelType PanelType
        {
            get
            {
                var stored = this["PanelType"];
                return stored == null ? PanelType.Unknown : (PanelType) stored;
            }
            set { this["PanelType"] = value; }
        }

        [PersistentProperty("ProtocolVersion", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelProtocolVersionToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string ProtocolVersion
        {
            get
            {
                var stored = this["ProtocolVersion"];
                return stored == null ? "" : (string) stored;
            }
            set { this["ProtocolVersion"] = value; }
        }

        [PersistentProperty("PanelIdentification", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPanelIdentificationToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string PanelIdentification
        {
            get
            {
                var stored = this["PanelIdentification"];
                return stored == null ? "" : (string) stored;
            }
            set { this["PanelIdentification"] = value; }
        }

        [PersistentProperty("UserPin", DbType.String, Size = 16, Nullable = true, IsIndex = false, DefaultValue = "1234")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelUserPinToolTipText")]
        [MaskTextBoxFormat(typeof(SynevioPanel), "PanelPremierEliteUserPinMaskTextBoxFormat")]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public virtual string UserPin
        {
            get
            {
                var stored = this["UserPin"];
                return stored == null ? "" : (string) stored;
            }
            set { this["UserPin"] = value; }
        }

        /// <summary>
        /// Stored in UTC and returned in local time. The setter calls ToUniversalTime, which treats
        /// an Unspecified Kind as local time. The getter's ToLocalTime treats an Unspecified stored
        /// value as UTC. An unset value returns PlatformValues.MinDate without conversion.
        /// </summary>
        [PersistentProperty("LastSyncTime", DbType.DateTime, Nullable = true, IsIndex = false, DateTimeKind = DateTimeKind.Utc)]
        [DynamicView(typeof(SynevioPanel), (DynamicViewColumnType)6, DateTimeKind = DateTimeKind.Unspecified)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelLastSyncTimeToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DateTimePicker", QuickSearch = false)]
        public virtual DateTime LastSyncTime
        {
            get
            {
                var stored = this["LastSyncTime"];
                return stored == null ? PlatformValues.MinDate : ((DateTime) stored).ToLocalTime();
            }
            set { this["LastSyncTime"] = value.ToUniversalTime(); }
        }

        [PersistentProperty("ConfigurationCRC", DbType.String, Size = 128, IsIndex = false)]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [UserSelectable((UserSelectableParams)1)]
        public virtual string ConfigurationCRC
        {
            get
            {
                var stored = this["ConfigurationCRC"];
                return stored == null ? "" : (string) stored;
            }
            set { this["ConfigurationCRC"] = value; }
        }

        /// <summary>
        /// Declared non-nullable, and the getter enforces that. Reading an unset value first stores
        /// the default through the setter, so even a read changes the property bag. MonitorZones
        /// depends on this string being at least eight characters long.
        /// </summary>
        [PersistentProperty("EventMessages", DbType.String, Nullable = false, Size = 16, IsIndex = false)]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [UserSelectable((UserSelectableParams)1)]
        public virtual string EventMessages
        {
            get
            {
                if (this["EventMessages"] == null)
                    EventMessages = "00110100";
                return this["EventMessages"].ToString();
            }
            set { this["EventMessages"] = value; }
        }

        /// <summary>
        /// Not persisted itself. It reads and rewrites character 6 of EventMessages. With the
        /// default "00110100", character 6 is '0', so the value is false. Setting it to true
        /// splices "001101" + "1" + "0" into "00110110". Every other character is kept as it was.
        /// </summary>
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [UserSelectable((UserSelectableParams)1)]
        public virtual bool MonitorZones
        {
            get { return EventMessages.Substring(6, 1).Equals("1"); }
            set
            {
                var zoneEventBit = value ? "1" : "0";
                EventMessages = EventMessages.Substring(0, 6) + zoneEventBit + EventMessages.Substring(7);
            }
        }

        /// <summary>
        /// Unlike the other integer properties, an unset value reads as 12, which matches the
        /// attribute's default.
        /// </summary>
        [PersistentProperty("DateTimeSyncInterval", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 12)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelDateTimeSyncIntervalToolTipText")]
        [UserSelectable((UserSelectableParams)0)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        public virtual int DateTimeSyncInterval
        {
            get
            {
                var stored = this["DateTimeSyncInterval"];
                return stored == null ? 12 : (int) stored;
            }
            set { this["DateTimeSyncInterval"] = value; }
        }

        /// <summary>
        /// Falls back to the ten-character default when unset. Because of that, the derived power
        /// strings below report "unknown" only when an empty or whitespace value has actually been
        /// stored.
        /// </summary>
        [PersistentProperty("SystemPower", DbType.String, Size = 50, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelSystemPowerToolTipText")]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable((UserSelectableParams)1)]
        public virtual string SystemPower
        {
            get
            {
                var stored = this["SystemPower"];
                return stored == null ? "0000000000" : (string) stored;
            }
            set { this["SystemPower"] = value; }
        }

        /// <summary>
        /// PeSysV, PeBatV, PeBatI and PeSysI each run the stored SystemPower string through
        /// PeSystemPower and append a unit: "V" for the voltages and "mA" for the currents. They
        /// are computed on every read.
        /// </summary>
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PropertyCacheEnabled("SystemPower")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPeSysVToolTipText")]
        [UserSelectable((UserSelectableParams)1)]
        public string PeSysV
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SystemPower))
                    return "unknown";
                return string.Format("{0}V", PeSystemPower.GetSystemVoltage(SystemPower)).ToString(CultureInfo.InvariantCulture);
            }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PropertyCacheEnabled("SystemPower")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPeBatVToolTipText")]
        [UserSelectable((UserSelectableParams)1)]
        public string PeBatV
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SystemPower))
                    return "unknown";
                return string.Format("{0}V", PeSystemPower.GetBatteryVoltage(SystemPower)).ToString(CultureInfo.InvariantCulture);
            }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PropertyCacheEnabled("SystemPower")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPeBatIToolTipText")]
        [UserSelectable((UserSelectableParams)1)]
        public string PeBatI
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SystemPower))
                    return "unknown";
                return string.Format("{0}mA", PeSystemPower.GetBatteryChargingCurrent(SystemPower)).ToString(CultureInfo.InvariantCulture);
            }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PropertyCacheEnabled("SystemPower")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPeSysIToolTipText")]
        [UserSelectable((UserSelectableParams)1)]
        public string PeSysI
        {
            get
            {
                if (string.IsNullOrWhiteSpace(SystemPower))
                    return "unknown";
                return string.Format("{0}mA", PeSystemPower.GetSystemCurrent(SystemPower)).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Reports HardwareFolder as the parent only for a positive FolderID, so an unset folder
        /// (int.MinValue) or 0 gives null. The setter ignores its value, because the type is always
        /// derived.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        public Type ParentObjectType
        {
            get
            {
                if (FolderID > 0)
                    return typeof(SoftwareHouse.NextGen.Common.SecurityObjects.HardwareFolder);
                return null;
            }
            set { }
        }

        /// <summary>
        /// Alias for FolderID. Writing here changes the stored folder as well.
        /// </summary>
        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        public int ParentObjectID
        {
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Reads int.MinValue when unset. Validate fills it from the first hardware folder found
        /// while the raw value is null.
        /// </summary>
        [UserSelectable((UserSelectableParams)1)]
        [PersistentProperty("FolderID", DbType.Int32, IsIndex = false, Nullable = true)]
        [ControlIntegerRangeValidation(int.MinValue, int.MaxValue)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelPeFolderIDDescriptionToolTipText")]
        public int FolderID
        {
            get
            {
                var stored = this["FolderID"];
                return stored == null ? int.MinValue : (int) stored;
            }
            set { this["FolderID"] = value; }
        }

        [ToolTipText(typeof(SynevioPanel), "SynevioPanelHardwareFolderObjectKeyToolTipText")]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl")]
        [UserSelectable((UserSelectableParams)1)]
        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PropertyCacheEnabled("FolderID")]
        public ObjectKey HardwareFolderObjectKey
        {
            // Any FolderID of 0 or less, including the unset int.MinValue, becomes a
            // HardwareFolder key with id 0, so callers always receive a key.
            get
            {
                if (FolderID <= 0)
                    return new ObjectKey(typeof(SoftwareHouse.NextGen.Common.SecurityObjects.HardwareFolder), 0);
                return new ObjectKey(typeof(SoftwareHouse.NextGen.Common.SecurityObjects.HardwareFolder), FolderID);
            }
            set
            {
                // A null key, or one without Values, stores 0. Otherwise the first key value is
                // cast to int, which throws if that value is not an int.
                if (value != null && value.Values != null)
                    this["FolderID"] = (int) value.Values[0];
                else
                    this["FolderID"] = 0;
            }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [MonitorState]
        [PropertyCacheEnabled("Enabled,CommunicationState,OnlineState")]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelMonitorStateToolTipText")]
        public virtual SynevioPanelMonitorState MonitorState
        {
            // Checked in this order: disabled first, then Offline, Normal and Synchronizing
            // communication states. Any other communication state, including Unknown, gives
            // Unknown. OnlineState is not consulted here.
            get
            {
                if (!Enabled)
                    return SynevioPanelMonitorState.Disabled;
                if (CommunicationState == SynevioPanelCommunicationState.Offline)
                    return SynevioPanelMonitorState.Offline;
                if (CommunicationState == SynevioPanelCommunicationState.Normal)
                    return SynevioPanelMonitorState.Online;
                if (CommunicationState == SynevioPanelCommunicationState.Synchronizing)
                    return SynevioPanelMonitorState.Synchronizing;
                return SynevioPanelMonitorState.Unknown;
            }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PersistentProperty("OnlineState", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelOnlineStateToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public virtual SynevioOnlineState OnlineState
        {
            // An unset value reads as Offline, not as an Unknown member.
            get
            {
                var stored = this["OnlineState"];
                return stored == null ? SynevioOnlineState.Offline : (SynevioOnlineState) stored;
            }
            set { this["OnlineState"] = value; }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PersistentProperty("CommunicationState", DbType.Int32, Nullable = true, IsIndex = false)]
        [ToolTipText(typeof(SynevioPanel), "SynevioPanelCommunicationStateToolTipText")]
        [UserSelectable((UserSelectableParams)2)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        public virtual SynevioPanelCommunicationState CommunicationState
        {
            // An unset value reads as Unknown, which MonitorState in turn reports as Unknown.
            get
            {
                var stored = this["CommunicationState"];
                return stored == null ? SynevioPanelCommunicationState.Unknown : (SynevioPanelCommunicationState) stored;
            }
            set { this["CommunicationState"] = value; }
        }

        [NoAuditDetail((NoAuditDetailAttributeOptions)3)]
        [PersistentProperty("EngineerMode", DbType.Int32, Nullable = true, IsIndex = false)]
        [UserInterfaceProperty(ControlType = "SoftwareHouse.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox", QuickSearch = false)]
        [UserSelectable((UserSelectableParams)2)]
        public virtual SynevioPanelEngineerMode EngineerMode
        {
            // Stored as Int32 and cast to the enum. An unset value reads as Unknown.
            get
            {
                var stored = this["EngineerMode"];
                return stored == null ? SynevioPanelEngineerMode.Unknown : (SynevioPanelEngineerMode) stored;
            }
            set { this["EngineerMode"] = value; }
        }

        #endregion
    }
}
