// Stand-in for the platform's client framework (client core contracts): plain replacement, not the real thing.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Client.Core
{
    /// <summary>A context-menu command of a client component.</summary>
    public interface IExecutor
    {
        string DisplayName { get; }
        Icon DisplayIcon { get; }
        bool Separator { get; }
        IClientComponent ClientComponent { get; set; }
        bool ShowOnContextMenu { get; }
        object Execute(EventArgs args);
        void Execute(object sender, EventArgs args);
    }

    /// <summary>What a command sees of the component it runs for: the keys of the selected objects.</summary>
    public interface IClientComponent
    {
        IList DataObjectKeys { get; }
    }

    /// <summary>How the host form shows an editor.</summary>
    public class ClientComponentFormBehavior
    {
        public bool ShowDefaultControls { get; set; }
        public bool ShowSaveAndNew { get; set; }
        public bool ShowSaveAsTemplate { get; set; }
        public bool ShowToolBar { get; set; }
        public bool PartitionEnabled { get; set; }
        public bool ShowCreateCopy { get; set; }
        public bool EnabledCheckBoxEnabled { get; set; }
        public bool Sizable { get; set; }
    }

    /// <summary>An editor control the host form binds to an object.</summary>
    public interface IClientComponentControlBuilder
    {
        ClientComponentFormBehavior Behavior { get; }
        ErrorProvider ComponentErrorProvider { get; }
        HelpProvider ComponentHelpProvider { get; }
        ToolTip ComponentToolTip { get; }
        BindingSource ComponentBindingSource { get; }
        string HelpNameSpace { get; }
        string HelpKeyWord { get; }
        IDataServiceObject DataObject { get; set; }
    }

    /// <summary>The host form's save and cancel calls into an editor.</summary>
    public interface IClientComponentControlEvents
    {
        TabControl CrossfireControlTabControl { get; }
        void Saving(object sender, SaveObjectEventArgs args);
        void Saved(object sender, SaveObjectEventArgs args);
        void Canceled(object sender, EventArgs args);
    }

    /// <summary>A tab page the host adds to every editor that asks for it.</summary>
    public interface ICommonTab
    {
    }

    public interface ISupportedCommonTabs
    {
        ICommonTab[] CommonTabs { get; }
    }

    /// <summary>Passed to Saving and Saved; setting CancelArgs.Cancel in Saving stops the save.</summary>
    public class SaveObjectEventArgs : EventArgs
    {
        public SaveObjectEventArgs(IDataServiceObject dataObject)
        {
            DataObject = dataObject;
        }

        public IDataServiceObject DataObject { get; }

        public CancelEventArgs CancelArgs { get; } = new CancelEventArgs();
    }
}
