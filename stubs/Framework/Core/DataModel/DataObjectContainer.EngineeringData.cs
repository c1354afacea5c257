// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {

        public DataObject GetDataObject(string name) { lock (_objects) return _objects.FirstOrDefault(o => o.Name == name); }
        public T GetDataObject<T>(string name) where T : class { lock (_objects) return _objects.OfType<T>().FirstOrDefault(o => ((DataObject)(object)o).Name == name); }

        public bool TryGetDataObject<T>(DataReference reference, ref T dataObject) where T : class
        {
            dataObject = GetDataObject<T>(reference);
            return dataObject != null;
        }

        public void DeleteDataObjects(IEnumerable<DataObject> dataObjects) { foreach (var o in dataObjects.ToList()) DeleteDataObject(o); }

        /// <summary>Puts a deleted data object back under its old reference.</summary>
        public void UndoDeleteDataObject(DataObject dataObject, DataReference reference)
        {
            if (reference != null) dataObject.Name = reference.Name;
            dataObject.Container = this;
            lock (_objects) if (!_objects.Contains(dataObject)) _objects.Add(dataObject);
        }

    }
}
