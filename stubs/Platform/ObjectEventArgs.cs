// Stand-in for the platform's object notifications: plain replacement, not the real thing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoftwareHouse.CrossFire.Common.ClientInterfaceLayer
{
    public enum NotificationReturn { OnSuccess }

    public class ChangedProperty
    {
        public ChangedProperty(string property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string Property { get; }

        public object OldValue { get; }

        public object NewValue { get; }
    }

    public class ObjectCreatedEventArgs : EventArgs
    {
    }

    public class ObjectDeletingEventArgs : EventArgs
    {
    }

    public class ObjectDeletedEventArgs : EventArgs
    {
    }

    public abstract class ObjectChangeEventArgs : EventArgs
    {
        protected ObjectChangeEventArgs(IList<ChangedProperty> changedProperties)
        {
            ChangedProperties = changedProperties;
        }

        public IList<ChangedProperty> ChangedProperties { get; }

        public bool Contains(string property)
        {
            return ChangedProperties.Any(p => string.Equals(p.Property, property, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class ObjectChangingEventArgs : ObjectChangeEventArgs
    {
        public ObjectChangingEventArgs(IList<ChangedProperty> changedProperties)
            : base(changedProperties)
        {
        }
    }

    public class ObjectChangedEventArgs : ObjectChangeEventArgs
    {
        public ObjectChangedEventArgs(IList<ChangedProperty> changedProperties)
            : base(changedProperties)
        {
        }
    }
}
