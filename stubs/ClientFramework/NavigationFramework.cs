// Stand-in for the platform's client framework (navigation): plain replacement, not the real thing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Common.Core;

namespace SoftwareHouse.CrossFire.Client.NavigationFramework
{
    /// <summary>Extends the navigation tree: what sits under a node, what may be created there, folder images and texts.</summary>
    public abstract class CrossFireTreeExtender
    {
        public virtual ImageList ClassFoldersImageList
        {
            get { return null; }
        }

        public virtual Type[] SupportedTypesForNode(Type node)
        {
            return null;
        }

        public virtual Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            return SupportedTypesForNode(node);
        }

        public virtual Type[] SupportedTypesForCreation(Type node)
        {
            return null;
        }

        public virtual string DisplayTextForClassFolder(Type node)
        {
            return string.Empty;
        }
    }

    /// <summary>A pane of the navigation bar.</summary>
    public interface INavigationPane
    {
        string PaneName { get; }
        Image PaneIcon { get; }
        bool QuickFind { get; }
        bool SearchBuilder { get; }
        Type ActiveType { get; set; }
        ICollection<Type> SupportedTypes { get; }
    }

    /// <summary>An entry of the Options and Tools menu.</summary>
    public interface IOptionsAndToolsItem
    {
        Image DisplayIcon { get; }
        string DisplayName { get; }
        Type ClientComponentType { get; }
        bool Show { get; }
        void OptionClicked();
    }
}
