// Host stand-in: the project's storage tree (named objects holding string values and sub-objects), kept as XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Persistence
{
    public partial interface IStorageObjectReader
    {
        string Name { get; }
        string SubName { get; }
        Melmedex.Utilities.MethodResult<string> TryReadString(string key);
        string ReadString(string key);
        Melmedex.Utilities.MethodResult<System.Collections.ObjectModel.ReadOnlyCollection<string>> TryReadStringCollection(string key);
        IEnumerable<IStorageObjectReader> Objects { get; }
    }

    public partial interface IStorageObjectWriter
    {
        string Name { get; }
        string SubName { get; }
        Melmedex.Utilities.MethodResult<string> TryReadString(string key);
        string ReadString(string key);
        Melmedex.Utilities.MethodResult<System.Collections.ObjectModel.ReadOnlyCollection<string>> TryReadStringCollection(string key);
        void WriteString(string key, string value);
        void WriteStringCollection(string key, IEnumerable<string> values);
        void DeleteValue(string key);
        IEnumerable<IStorageObjectWriter> Objects { get; }
        IStorageObjectWriter ReadSubObjectForWrites(string name, string subName);
        void RenameSubObject(string name, string oldSubName, string newSubName);
    }

    public partial class StorageObject : IStorageObjectWriter, IStorageObjectReader
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly List<StorageObject> _children = new List<StorageObject>();

        public StorageObject(string name, string subName) { Name = name; SubName = subName; }

        public string Name { get; private set; }
        public string SubName { get; private set; }
        public List<StorageObject> Children { get { return _children; } }

        public Melmedex.Utilities.MethodResult<string> TryReadString(string key) { string v; bool ok = _values.TryGetValue(key, out v); return new Melmedex.Utilities.MethodResult<string>(ok, v); }

        public string ReadString(string key)
        {
            string value = TryReadString(key);
            if (value == null) throw new KeyNotFoundException(string.Format("'{0}' has no value '{1}'.", Name, key));
            return value;
        }

        public Melmedex.Utilities.MethodResult<System.Collections.ObjectModel.ReadOnlyCollection<string>> TryReadStringCollection(string key)
        {
            string value = TryReadString(key);
            return new Melmedex.Utilities.MethodResult<System.Collections.ObjectModel.ReadOnlyCollection<string>>(value != null, value == null ? null : value.Split('\n').Where(v => v.Length > 0).Select(v => v.Replace("\\n", "\n")).ToList().AsReadOnly());
        }

        public void WriteString(string key, string value) { _values[key] = value; }

        public void WriteStringCollection(string key, IEnumerable<string> values)
        {
            _values[key] = string.Join("\n", values.Select(v => v.Replace("\n", "\\n")));
        }

        public void DeleteValue(string key) { _values.Remove(key); }

        IEnumerable<IStorageObjectWriter> IStorageObjectWriter.Objects { get { return _children.ToList(); } }
        IEnumerable<IStorageObjectReader> IStorageObjectReader.Objects { get { return _children.ToList(); } }
        public IEnumerable<StorageObject> Objects { get { return _children.ToList(); } }

        public StorageObject Add(string name, string subName)
        {
            var child = new StorageObject(name, subName);
            _children.Add(child);
            return child;
        }

        public IStorageObjectWriter ReadSubObjectForWrites(string name, string subName)
        {
            return _children.FirstOrDefault(c => c.Name == name && c.SubName == subName) ?? Add(name, subName);
        }

        public void RenameSubObject(string name, string oldSubName, string newSubName)
        {
            foreach (var child in _children.Where(c => c.Name == name && c.SubName == oldSubName)) child.SubName = newSubName;
        }

        /// <summary>Visits this object and then its sub-objects, depth first.</summary>
        public IEnumerable<StorageObject> DescendantsAndSelf()
        {
            yield return this;
            foreach (var descendant in _children.ToList().SelectMany(c => c.DescendantsAndSelf())) yield return descendant;
        }

        public XElement ToXml()
        {
            return new XElement(Name,
                SubName == null ? null : new XAttribute("sub-name", SubName),
                _values.Select(v => new XElement("value", new XAttribute("key", v.Key), v.Value)),
                _children.Select(c => c.ToXml()));
        }

        public static StorageObject FromXml(XElement element)
        {
            var storage = new StorageObject(element.Name.LocalName, (string)element.Attribute("sub-name"));
            foreach (var child in element.Elements())
            {
                if (child.Name == "value") storage._values[(string)child.Attribute("key")] = child.Value;
                else storage._children.Add(FromXml(child));
            }
            return storage;
        }
    }

    /// <summary>Values of data-object members as text: plain text where a type reads it back from text, else serialized.</summary>
    public static class ValueText
    {
        private const string SerializedPrefix = "serialized:";

        public static bool TryWrite(object value, out string text)
        {
            text = null;
            if (value == null) return false;
            var type = value.GetType();
            if (value is string || type.IsEnum || type.IsPrimitive || value is decimal || value is DateTime
                || type.GetMethod("Parse", new[] { typeof(string) }) != null)
            {
                text = value is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : value.ToString();
                return true;
            }
            if (TypeSpecText.Handles(type)) { text = TypeSpecText.Write(value); return true; }
            if (!type.IsSerializable) return false;
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                text = SerializedPrefix + Convert.ToBase64String(stream.ToArray());
            }
            return true;
        }

        public static object Read(string text, Type type)
        {
            if (TypeSpecText.Handles(type)) return TypeSpecText.Read(text, type);
            if (text.StartsWith(SerializedPrefix) && type != typeof(string))
                using (var stream = new MemoryStream(Convert.FromBase64String(text.Substring(SerializedPrefix.Length))))
                    return new BinaryFormatter().Deserialize(stream);
            return ValueConverter.Convert(text, type);
        }
    }
}
