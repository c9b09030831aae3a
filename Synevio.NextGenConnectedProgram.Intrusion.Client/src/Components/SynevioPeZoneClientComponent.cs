/*
 * Supplies the client's icon and context-menu commands for SynevioZone objects. RegisterExecutors
 * trims the framework's stock command set and adds the zone commands, each of which later sends
 * one request per selected zone. StateImage picks the icon. For a single selected zone it reads
 * that zone's live MonitorState and asks the base class for a stored image. Only if that fails
 * does it fall back to the built-in images held in the static fields, which all instances share.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Client.Components
{
    using Properties;
    using SoftwareHouse.CrossFire.Client.ClientComponentsFramework;
    using SoftwareHouse.CrossFire.Client.Core;
    using DirectResources = SoftwareHouse.NextGen.Client.ClientComponents.Properties.Resources;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Synevio.NextGenConnectedProgram.Intrusion.Client.Executors;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
    
    /// <summary>
    /// The attribute binds this component to SynevioZone, so zones shown in the client use the icon
    /// and commands defined here.
    /// </summary>
    [ClientComponentAttribute(typeof(SynevioZone), DefaultVerb="SoftwareHouse.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName="Synevio")]
    public sealed class SynevioPeZoneClientComponent : PlatformClientComponent
    {
        
        /// <summary>
        /// Static holders shared by every instance; each wraps a lambda returning a resource image
        /// and is returned from StateImage where an Image is expected.
        /// </summary>
        private static readonly ImageHolder _imageInputActive = new ImageHolder(() => DirectResources.inputActive);
        
        private static readonly ImageHolder _imageInputArmed1 = new ImageHolder(() => DirectResources.inputArmed1);
        
        private static readonly ImageHolder _imageInputDisarmed1 = new ImageHolder(() => DirectResources.inputDisarmed1);
        
        private static readonly ImageHolder _imageInputSupervisionError1 = new ImageHolder(() => DirectResources.inputSupervisionError1);
        
        private static readonly ImageHolder _imageInputOffline1 = new ImageHolder(() => DirectResources.inputOffline1);
        
        private static readonly ImageHolder _imageInputUnknown = new ImageHolder(() => DirectResources.inputUnknown);
        
        public SynevioPeZoneClientComponent()
        {
        }
        
        /// <summary>
        /// Each read of this property builds a new SynevioPeZoneEditor rather than reusing one.
        /// </summary>
        [ClientComponentEditUIAttribute()]
        public Control ClientComponentEditUI
        {
            get
            {
                return new SynevioPeZoneEditor();
            }
        }
        
        public override void RegisterExecutors()
        {
            // The base call must come first: it fills Executors with the framework defaults, and
            // the removals below only find their entries once that has happened.
            base.RegisterExecutors();
            this.Executors.Remove(typeof(AddToGroupExecutor).FullName);
            this.Executors.Remove(typeof(ChangePartitionExecutor).FullName);
            this.Executors.Remove(typeof(NewExecutor).FullName);
            this.Executors.Remove(typeof(NewFromTemplateExecutor).FullName);
            this.Executors.Remove(typeof(NoAccess).FullName);
            this.Executors.Remove(typeof(PopupViewExecutor).FullName);
            this.Executors.Remove(typeof(PropertySetExecutor).FullName);
            this.Executors.Remove(typeof(ViewExecutor).FullName);
            this.Executors.Remove(typeof(ViewCurrentTabExecutor).FullName);
            // The zone commands are keyed by each type's full name, the same key form the removals
            // above use.
            this.Executors.Add(typeof(AdminMonitorExecutor).FullName, new AdminMonitorExecutor());
            this.Executors.Add(typeof(ZoneOmitExecutor).FullName, new ZoneOmitExecutor());
            this.Executors.Add(typeof(ZoneUnOmitExecutor).FullName, new ZoneUnOmitExecutor());
            this.Executors.Add(typeof(ZoneGetDetailsExecutor).FullName, new ZoneGetDetailsExecutor());
        }
        
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            Image image = null;
            // Retrieve the current state of the zone if we don't want defaults and there is only one zone selected
            if (defaults == false)
            {
                // With several or no zones selected, the incoming stateEnumValue is used as
                // passed; only a single selection is resolved to its own live state.
                if (this.DataObjects.Count == 1)
                {
                    SynevioZone zone = this.DataObjects[0] as SynevioZone;
                    if (zone != null)
                    {
                        stateEnumValue = (int)zone.MonitorState;
                    }
                }
                // A non-null image from the base class wins over the built-in defaults below.
                image = base.StateImage(stateEnumValue, defaults);
                if(image != null)
                    return image;
            }
            // If no image was found in the database or defaults were requested switch between enum values to get defaults.
            if (image == null || defaults == true)
            {
                // Reaching here means either defaults were requested or the base class had no
                // image for the state.
                try
                {
                    // Example: a lone zone whose MonitorState is Armed and with no stored image
                    // gets _imageInputArmed1. Tamper shares the Active image, and any value not
                    // listed gets the unknown image.
                    switch (stateEnumValue)
                    {
                        case (int)SynevioZone.ZoneState.Offline:
                            return _imageInputOffline1;
                        case (int)SynevioZone.ZoneState.Disarmed:
                            return _imageInputDisarmed1;
                        case (int)SynevioZone.ZoneState.Active:
                            return _imageInputActive;
                        case (int)SynevioZone.ZoneState.Bypassed:
                            return Resources.InputBypass;
                        case (int)SynevioZone.ZoneState.Tamper:
                            return _imageInputActive;
                        case (int)SynevioZone.ZoneState.Armed:
                            return _imageInputArmed1;
                        case (int)SynevioZone.ZoneState.FailedToCommuncate:
                            return _imageInputSupervisionError1;
                        case (int)SynevioZone.ZoneState.Open:
                            return Resources.IntrusionZoneOpen;
                        case (int)SynevioZone.ZoneState.Closed:
                            return Resources.IntrusionZoneClosed;
                        default:
                            return _imageInputUnknown;
                    }
                }
                catch (System.Exception e)
                {
                    // An exception while choosing an image is logged and control falls through to
                    // return null, so the caller gets no icon.
                    Logger.Instance.Log(e.Message, "Zone Client Component");
                }
            }
            return null;
        }
    }
}
