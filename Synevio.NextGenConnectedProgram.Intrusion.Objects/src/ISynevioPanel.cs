/*
 * Defines the contract for an alarm panel record in the security management system. It joins the
 * panel's connection settings (address, port, encryption key and vector, keep-alive) with the data
 * read from the panel (protocol version, identification, power, log pointer, user PIN, panel type)
 * and its live status. Through IObject and IDataServiceObject it is handled as a stored system
 * object, like the area and zone records, which point back to a panel by PanelID and a panel
 * object key. MonitorState is read-only here, while the communication, online and engineer mode
 * states have setters, so code holding this interface can write those three but only read the
 * monitor state.
 */
using SoftwareHouse.CrossFire.Common.Core;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

namespace Synevio.NextGenConnectedProgram.Intrusion.Objects
{
    using System;

    /// <summary>
    /// Behavior definition for SynevioPanel objects.
    /// </summary>
    public interface ISynevioPanel : IObject, IDataServiceObject
    {
        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the GUID of the object.
        /// </summary>
        Guid GUID { get; set; }

        /// <summary>
        /// Gets or sets the time zone of the object.
        /// </summary>
        int TimeZone { get; set; }

        /// <summary>
        /// Gets or sets the partition ID for the object.
        /// A partition ID of 0 denotes a system object.
        /// We may wish to provide a partition specific object
        /// if it can be applied more than once.
        /// </summary>
        int PartitionID { get; set; }

        /// <summary>
        /// Gets or sets the description of the object.
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether enabled.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the last sync time.
        /// </summary>
        DateTime LastSyncTime { get; set; }

        /// <summary>
        /// Gets or sets the ip address of the panel.
        /// </summary>
        string IpAddress { get; set; }

        /// <summary>
        /// Gets or sets the port number.
        /// </summary>
        int PortNumber { get; set; }

        /// <summary>
        /// Gets or sets the encryption key.
        /// </summary>
        string EncryptionKey { get; set; }

        /// <summary>
        /// Gets or sets the vector intialization
        /// </summary>
        string Iv { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use encryption.
        /// </summary>
        bool UseEncryption { get; set; }   

        /// <summary>
        /// Gets or sets the keep alive.
        /// </summary>
        int KeepAlive { get; set; }   

        /// <summary>
        /// Gets or sets the log pointer.
        /// </summary>
        int LogPointer { get; set; }   

        /// <summary>
        /// Gets or sets the protocol version.
        /// </summary>
        string ProtocolVersion { get; set; }   

        /// <summary>
        /// Gets or sets the panel identification string.
        /// </summary>
        string PanelIdentification { get; set; }   

        /// <summary>
        /// Gets or sets the user pin.
        /// </summary>
        string UserPin { get; set; }  
        
        /// <summary>
        /// Gets or sets the system power string.
        /// </summary>
        string SystemPower { get; set; }  
        
        /// <summary>
        /// Gets or sets the specific panel events that we're interested in monitoring.
        /// </summary>
        string EventMessages { get; set; }

        /// <summary>
        /// Gets or sets the type of panel.
        /// </summary>
        PanelType PanelType { get; set; }  

        /// <summary>
        /// Gets the monitor state.
        /// </summary>
        SynevioPanelMonitorState MonitorState { get; }

        /// <summary>
        /// Gets or sets the communication state of the panel.
        /// </summary>
        SynevioPanelCommunicationState CommunicationState
        {
            // Typed with SynevioPanelCommunicationState, whose members run from Unknown = 1 to
            // Synchronizing = 5, so a zero value is not one of its named states.
            get;
            // Settable apart from OnlineState, which has only Offline and Online, so this contract
            // does not tie the two values together.
            set;
        }

        /// <summary>
        /// Gets or sets the online state of the panel.
        /// </summary>
        SynevioOnlineState OnlineState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether engineer mode is active.
        /// </summary>
        SynevioPanelEngineerMode EngineerMode
        {
            // Although the summary speaks of whether the mode is active, this is a three-valued
            // enum rather than a bool: Unknown (zero, the default), Active and Inactive.
            get;
            // Because Unknown is separate from Inactive, a test such as EngineerMode != Active
            // treats a mode that has not been read the same as an inactive one.
            set;
        }

        /// <summary>
        /// Gets or sets the FolderID.
        /// </summary>
        int FolderID { get; set; }
    }
}
