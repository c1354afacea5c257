// Host stand-in: the registered templates of one kind: enumerated as records, found by name.
using System.Collections.ObjectModel;

namespace Melmedex.ProjectSchematic
{
    public class TemplateCollection<T> : KeyedCollection<string, T> where T : TemplateRecord<T>
    {
        protected override string GetKeyForItem(T item) { return item.Name; }

        /// <summary>Adds the record, replacing one of the same name.</summary>
        public T Put(T record)
        {
            Remove(record.Name);
            Add(record);
            return record;
        }

        public bool TryGetValue(string name, out T record)
        {
            record = Contains(name) ? this[name] : null;
            return record != null;
        }
    }
}
