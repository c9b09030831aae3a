// Stand-in for the platform's client framework (the common commands): plain replacement, not the real thing.
using System;
using System.Drawing;
using SoftwareHouse.CrossFire.Client.Core;

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>A common command: shown on the menu under its name; the stand-in host does nothing on it.</summary>
    public abstract class CommonExecutor : IExecutor
    {
        protected CommonExecutor(string displayName)
        {
            DisplayName = displayName;
        }

        public string DisplayName { get; }
        public Icon DisplayIcon { get { return null; } }
        public bool Separator { get { return false; } }
        public IClientComponent ClientComponent { get; set; }
        public bool ShowOnContextMenu { get { return true; } }

        public virtual object Execute(EventArgs args)
        {
            return null;
        }

        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }
    }

    public class EditExecutor : CommonExecutor { public EditExecutor() : base("Edit") { } }
    public class NewExecutor : CommonExecutor { public NewExecutor() : base("New") { } }
    public class NewFromTemplateExecutor : CommonExecutor { public NewFromTemplateExecutor() : base("New from Template") { } }
    public class AddToGroupExecutor : CommonExecutor { public AddToGroupExecutor() : base("Add to Group") { } }
    public class ChangePartitionExecutor : CommonExecutor { public ChangePartitionExecutor() : base("Change Partition") { } }
    public class NoAccess : CommonExecutor { public NoAccess() : base("No Access") { } }
    public class PopupViewExecutor : CommonExecutor { public PopupViewExecutor() : base("Popup View") { } }
    public class PropertySetExecutor : CommonExecutor { public PropertySetExecutor() : base("Set Property") { } }
    public class ViewExecutor : CommonExecutor { public ViewExecutor() : base("View") { } }
    public class ViewCurrentTabExecutor : CommonExecutor { public ViewCurrentTabExecutor() : base("View in Current Tab") { } }
    public class AdminMonitorExecutor : CommonExecutor { public AdminMonitorExecutor() : base("Status") { } }
}
