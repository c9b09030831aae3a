// Stand-in for the platform's connection to its server: plain in-memory replacement, not the real
// thing. Objects live in a list in this process; finds return fresh copies, so a change to a copy
// reaches the store only through UpdateObject or PersistObject. Notifications go synchronously to
// the callbacks registered in this process.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;

namespace SoftwareHouse.CrossFire.Common.ClientInterfaceLayer
{
    /// <summary>The server interface whose "Notify" request hands (object, args) to the registered callbacks.</summary>
    public interface IClientInterfaceEngine
    {
    }

    public sealed class ClientServerConnection : IDisposable
    {
        private sealed class Registration
        {
            public Type ArgsType;
            public string[] ObjectTypeNames;
            public EventHandler Callback;
        }

        private readonly object _lock = new object();
        private readonly List<DataServiceObject> _store = new List<DataServiceObject>();
        private readonly Dictionary<Type, int> _lastIds = new Dictionary<Type, int>();
        private readonly List<Registration> _registrations = new List<Registration>();

        private ClientServerConnection()
        {
        }

        public static ClientServerConnection Instance { get; } = new ClientServerConnection();

        /// <summary>Never raised here: the in-memory store cannot lose its server.</summary>
        public static event EventHandler LostServerCommunication;

        public bool HeartBeat { get; set; }

        public bool ConnectToServer()
        {
            return true;
        }

        public void Dispose()
        {
            // Nothing to close: the store and the callbacks stay in this process.
        }

        #region Finding

        public IDataServiceCollection FindCollection(Type type, string whereClause, params object[] args)
        {
            var where = StoreValues.Where(whereClause, args);
            return new DataServiceCollection(Select(type, where));
        }

        public IDataServiceObject FindObject(Type type, string whereClause, params object[] args)
        {
            return Load(Select(type, StoreValues.Where(whereClause, args)).FirstOrDefault(), true);
        }

        public IDataServiceObject FindObject(Type type, int objectId)
        {
            return FindObject(new ObjectKey(type, objectId));
        }

        public IDataServiceObject FindObject(ObjectKey key)
        {
            if (key == null || key.ClassType == null)
            {
                return null;
            }

            DataServiceObject copy;
            lock (_lock)
            {
                var stored = Stored(key);
                copy = stored == null ? null : stored.Copy();
            }

            return Load(copy, true);
        }

        #endregion

        #region Creating, saving, deleting

        /// <summary>A new object of the type with its PersistentProperty default values.</summary>
        public IDataServiceObject CreateObject(Type type)
        {
            var created = (DataServiceObject)Activator.CreateInstance(type, true);
            foreach (var property in StoreValues.PersistentProperties(type))
            {
                if (property.Value.Value.DefaultValue != null)
                {
                    created[property.Key] = StoreValues.ToPropertyType(type, property.Key, property.Value.Value.DefaultValue);
                }
            }

            created.RunInitialize(false);
            return created;
        }

        /// <summary>
        /// Saves the object: a new one is stored with the next ObjectID (ObjectCreated), an existing
        /// one gets the values set on it since it was loaded (ObjectChanging, ObjectChanged), one
        /// marked for deletion is removed (ObjectDeleting, ObjectDeleted). The objects in its
        /// Container are then saved the same way.
        /// </summary>
        public void PersistObject(IDataServiceObject dataObject)
        {
            var obj = dataObject as DataServiceObject;
            if (obj == null)
            {
                throw new ArgumentException("Not a stored object", "dataObject");
            }

            if (obj.MarkForDeletion)
            {
                Remove(obj);
            }
            else if (obj.State == ObjectState.New)
            {
                Add(obj);
            }
            else
            {
                obj.RunValidate();
                Save(obj.ObjectKey, obj.ChangedValues(), true);
                obj.ClearChanged();
                obj.State = ObjectState.Persistent;
            }

            foreach (var contained in obj.Container.OfType<DataServiceObject>().ToList())
            {
                PersistObject(contained);
            }
        }

        /// <summary>Writes the values into the stored object and raises ObjectChanged with the ones that changed.</summary>
        public void UpdateObject(ObjectKey key, string[] properties, object[] values)
        {
            if (properties == null || values == null || properties.Length != values.Length)
            {
                throw new ArgumentException("One value is needed for each property");
            }

            var changes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < properties.Length; i++)
            {
                changes[properties[i]] = values[i];
            }

            Save(key, changes, false);
        }

        private void Add(DataServiceObject obj)
        {
            obj.RunValidate();
            DataServiceObject stored;
            lock (_lock)
            {
                var type = obj.GetType();
                int lastId;
                _lastIds.TryGetValue(type, out lastId);
                _lastIds[type] = ++lastId;
                obj.SetStored("ObjectID", lastId);
                foreach (var property in StoreValues.PersistentProperties(type))
                {
                    var attribute = property.Value.Value;
                    if (attribute.AutoGenerated && attribute.DbType == DbType.Guid && obj[property.Key] == null)
                    {
                        obj.SetStored(property.Key, Guid.NewGuid());
                    }
                }

                stored = obj.Copy();
                _store.Add(stored);
                obj.State = ObjectState.Persistent;
                obj.ClearChanged();
            }

            Notify(Load(stored.Copy(), false), new ObjectCreatedEventArgs());
        }

        private void Save(ObjectKey key, Dictionary<string, object> values, bool announceChanging)
        {
            DataServiceObject stored;
            var changes = new List<ChangedProperty>();
            lock (_lock)
            {
                stored = Stored(key);
                if (stored == null)
                {
                    Trace.WriteLine("Platform stand-in: no stored object " + key);
                    return;
                }

                foreach (var pair in values)
                {
                    var newValue = StoreValues.ToPropertyType(stored.GetType(), pair.Key, pair.Value);
                    var oldValue = stored[pair.Key];
                    if (!StoreValues.SameValue(oldValue, newValue, false))
                    {
                        changes.Add(new ChangedProperty(pair.Key, oldValue, newValue));
                    }
                }
            }

            if (changes.Count == 0)
            {
                return;
            }

            if (announceChanging)
            {
                var changing = stored.Copy();
                changes.ForEach(c => changing.SetStored(c.Property, c.NewValue));
                Notify(Load(changing, false), new ObjectChangingEventArgs(changes));
            }

            lock (_lock)
            {
                changes.ForEach(c => stored.SetStoredEverywhere(c.Property, c.NewValue));
            }

            Notify(Load(stored.Copy(), false), new ObjectChangedEventArgs(changes));
        }

        private void Remove(DataServiceObject obj)
        {
            if (obj.State == ObjectState.New)
            {
                return;
            }

            obj.RunDelete();
            DataServiceObject stored;
            lock (_lock)
            {
                stored = Stored(obj.ObjectKey);
            }

            if (stored == null)
            {
                return;
            }

            Notify(Load(stored.Copy(), false), new ObjectDeletingEventArgs());
            lock (_lock)
            {
                _store.Remove(stored);
            }

            Notify(Load(stored.Copy(), false), new ObjectDeletedEventArgs());
        }

        #endregion

        #region Notifications

        public void RegisterTypeClientCallback(Type argsType, string[] objectTypeNames, EventHandler callback, NotificationReturn notificationReturn)
        {
            lock (_registrations)
            {
                _registrations.Add(new Registration { ArgsType = argsType, ObjectTypeNames = objectTypeNames, Callback = callback });
            }
        }

        public void UnregisterClientCallback(Type argsType, EventHandler callback)
        {
            lock (_registrations)
            {
                _registrations.RemoveAll(r => r.ArgsType == argsType && r.Callback == callback);
            }
        }

        /// <summary>
        /// Only IClientInterfaceEngine's "Notify" is served: parameters (object, args, …) go to the
        /// callbacks registered for the args' type and the object's type. Returns null.
        /// </summary>
        public object ServiceRequest(string interfaceName, string methodName, params object[] parameters)
        {
            if (interfaceName != typeof(IClientInterfaceEngine).FullName || methodName != "Notify")
            {
                throw new NotSupportedException(interfaceName + "." + methodName);
            }

            if (parameters == null || parameters.Length < 2 || !(parameters[1] is EventArgs))
            {
                throw new ArgumentException("Notify takes the object and its EventArgs", "parameters");
            }

            Notify(parameters[0], (EventArgs)parameters[1]);
            return null;
        }

        private void Notify(object sender, EventArgs args)
        {
            if (sender == null)
            {
                return;
            }

            List<Registration> targets;
            lock (_registrations)
            {
                targets = _registrations.Where(r => r.ArgsType == args.GetType()
                    && r.ObjectTypeNames != null && r.ObjectTypeNames.Contains(sender.GetType().FullName)).ToList();
            }

            foreach (var target in targets)
            {
                try
                {
                    target.Callback(sender, args);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Platform stand-in: callback failed: " + ex);
                }
            }
        }

        #endregion

        #region Store

        private List<DataServiceObject> Select(Type type, Func<DataServiceObject, bool> where)
        {
            lock (_lock)
            {
                return _store.Where(o => type.IsInstanceOfType(o) && where(o)).Select(o => o.Copy()).ToList();
            }
        }

        private DataServiceObject Stored(ObjectKey key)
        {
            var id = key.Values == null || key.Values.Length == 0 ? null : key.Values[0];
            return _store.FirstOrDefault(o => key.ClassType.IsInstanceOfType(o) && StoreValues.SameValue(o["ObjectID"], id, false));
        }

        private static DataServiceObject Load(DataServiceObject copy, bool loadContainer)
        {
            if (copy != null)
            {
                copy.RunInitialize(loadContainer);
            }

            return copy;
        }

        #endregion
    }
}
