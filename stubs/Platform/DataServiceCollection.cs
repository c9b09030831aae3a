// Stand-in for the platform's result collection: plain in-memory replacement, not the real thing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SoftwareHouse.CrossFire.Common.DataServiceLayer
{
    public interface IDataServiceCollection : IEnumerable, IDisposable
    {
        int Count { get; }

        IDataServiceObject this[int index] { get; }

        bool LoadContainerOnEnumeration { get; set; }
    }

    /// <summary>
    /// The objects a find returned (fresh copies). Each is initialized when first read, loading
    /// its container when LoadContainerOnEnumeration is set (the default).
    /// </summary>
    public class DataServiceCollection : IDataServiceCollection
    {
        private readonly List<DataServiceObject> _objects;
        private readonly bool[] _initialized;

        internal DataServiceCollection(IEnumerable<DataServiceObject> objects)
        {
            _objects = objects.ToList();
            _initialized = new bool[_objects.Count];
            LoadContainerOnEnumeration = true;
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        public bool LoadContainerOnEnumeration { get; set; }

        public IDataServiceObject this[int index]
        {
            get
            {
                if (!_initialized[index])
                {
                    _initialized[index] = true;
                    _objects[index].RunInitialize(LoadContainerOnEnumeration);
                }

                return _objects[index];
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (var i = 0; i < _objects.Count; i++)
            {
                yield return this[i];
            }
        }

        public void Dispose()
        {
            _objects.Clear();
        }
    }
}
