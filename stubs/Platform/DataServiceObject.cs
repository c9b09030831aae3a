// Stand-in for the platform's stored object base: plain in-memory replacement, not the real thing.
// Values live in a dictionary keyed by property name (any case); the store in
// ClientServerConnection keeps its own copies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoftwareHouse.CrossFire.Common.DataServiceLayer
{
    using SoftwareHouse.CrossFire.Common.Core;

    public enum ObjectState { New, Persistent, Update, Anonymous }

    public interface IDataServiceObject
    {
        object this[string name] { get; set; }
    }

    public class DataServiceException : Exception
    {
        public DataServiceException(string message)
            : base(message)
        {
        }
    }

    public abstract class DataServiceObject : IDataServiceObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Names set through the indexer since the object was loaded or last saved.</summary>
        private readonly HashSet<string> _changed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        protected DataServiceObject()
        {
            State = ObjectState.New;
            Container = new List<object>();
        }

        public object this[string name]
        {
            get
            {
                lock (_values)
                {
                    object value;
                    return _values.TryGetValue(name, out value) ? value : null;
                }
            }
            set
            {
                lock (_values)
                {
                    _values[name] = value;
                    _changed.Add(name);
                }
            }
        }

        public ObjectKey ObjectKey
        {
            get { return new ObjectKey(GetType(), this["ObjectID"]); }
        }

        public ObjectState State { get; set; }

        /// <summary>Set to have the next PersistObject delete the object (and its container's marked objects).</summary>
        public bool MarkForDeletion { get; set; }

        /// <summary>Related objects saved or deleted together with this one by PersistObject.</summary>
        public List<object> Container { get; private set; }

        protected virtual void Validate()
        {
        }

        protected virtual void Initialize(bool loadContainer)
        {
        }

        protected virtual void Delete()
        {
        }

        internal void RunValidate()
        {
            Validate();
        }

        internal void RunInitialize(bool loadContainer)
        {
            Initialize(loadContainer);
        }

        internal void RunDelete()
        {
            Delete();
        }

        /// <summary>Writes a value without marking it changed (the store's own writes).</summary>
        internal void SetStored(string name, object value)
        {
            lock (_values)
            {
                _values[name] = value;
            }
        }

        /// <summary>The values set since load, as the store should save them.</summary>
        internal Dictionary<string, object> ChangedValues()
        {
            lock (_values)
            {
                return _changed.ToDictionary(n => n, n => _values[n], StringComparer.OrdinalIgnoreCase);
            }
        }

        internal void ClearChanged()
        {
            lock (_values)
            {
                _changed.Clear();
            }
        }

        /// <summary>The loaded copies of this object, kept current when it is saved, as the platform keeps loaded objects.</summary>
        private readonly List<WeakReference> _copies = new List<WeakReference>();

        /// <summary>Writes a saved value into this object and its loaded copies.</summary>
        internal void SetStoredEverywhere(string name, object value)
        {
            SetStored(name, value);
            lock (_copies)
            {
                foreach (var copy in _copies.Select(r => r.Target).OfType<DataServiceObject>())
                {
                    copy.SetStored(name, value);
                }
            }
        }

        /// <summary>A fresh object of the same class with copies of the values, as a load gives.</summary>
        internal DataServiceObject Copy()
        {
            var copy = (DataServiceObject)Activator.CreateInstance(GetType(), true);
            lock (_copies)
            {
                _copies.RemoveAll(r => !r.IsAlive);
                _copies.Add(new WeakReference(copy));
            }
            lock (_values)
            {
                foreach (var pair in _values)
                {
                    var array = pair.Value as Array;
                    copy._values[pair.Key] = array != null ? array.Clone() : pair.Value;
                }
            }

            copy.State = ObjectState.Persistent;
            return copy;
        }
    }
}
