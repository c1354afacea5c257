// Engineering Data stand-in: tabular data (sheets of named columns with qualifiers) and the C++-style list interfaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melviren.ComponentSystem
{
    public interface IEnumeratorCpp : IEnumerator { }

    public interface IListCpp : IEnumerable
    {
        int Count { get; }
        new IEnumeratorCpp GetEnumerator();
    }

    public class EnumeratorCpp<T> : IEnumeratorCpp
    {
        readonly IList<T> _items; int _pos = -1;
        public EnumeratorCpp(IList<T> items) { _items = items.ToList(); }
        public object Current => _items[_pos];
        public bool MoveNext() => ++_pos < _items.Count;
        public void Reset() { _pos = -1; }
    }

    /// <summary>A list seen through IListCpp.</summary>
    public class ListCpp<T> : List<T>, IListCpp
    {
        public ListCpp() { }
        public ListCpp(IEnumerable<T> items) : base(items) { }
        IEnumeratorCpp IListCpp.GetEnumerator() => new EnumeratorCpp<T>(this);
    }
}

namespace Melviren.TabularData
{
    public enum DatamType { DatamTypeDouble, DatamTypeString, DatamTypeInteger, DatamTypeBool }

    public interface IQualifier
    {
        string Name { get; }
        string Qualification { get; }
        List<string> QualificationOptions { get; }
    }

    public interface IQualifierIter : IEnumerator
    {
        new IQualifier Current { get; }
    }

    public interface IVariableDataIter : IEnumerator
    {
        int Count { get; }
        int GetAsInteger();
        double GetAsDouble();
        string GetAsString();
    }

    public interface IVariable
    {
        string Name { get; }
        IList<object> Values { get; }
        bool Dependent { get; }
        void SetDependent(bool dependent);
        void SetStringData(long row, string value);
        void SetDoubleData(long row, double value);
        void SetIntegerData(long row, int value);
        void SetBooleanData(long row, bool value);
        IVariableDataIter Iterator { get; }
    }

    public interface ISheetInfo
    {
        string Name { get; }
        IQualifierIter QualifierList { get; }
    }

    public interface ISheetIndexedInfo : ISheetInfo
    {
        int Index { get; }
        int Height { get; }
    }

    public interface ISheetInfoIter : IEnumerator
    {
        new ISheetInfo Current { get; }
    }

    public interface ISheet : ISheetIndexedInfo
    {
        IVariable AddVariable(string name, IQualifierIter qualifiers);
        IVariable GetVariable(string name);
        void AddQualifier(IQualifier qualifier);
        void AddRow(int position);
        void RemoveRow(uint row);
    }

    public interface ITabularData
    {
        string Name { get; }
        ISheetInfoIter GetSheetInfoIter();
    }

    public interface IFilterTabularData : ITabularData { }

    public interface ITabularDataWrite : IFilterTabularData
    {
        void SetName(string name);
        ISheet AddSheet(string name, IQualifierIter qualifiers);
        ISheet GetSheet(ISheetInfo info);
        void Clear();
    }

    public class ListIter<T> : IEnumerator
    {
        readonly IList<T> _items; int _pos = -1;
        public ListIter(IList<T> items) { _items = items.ToList(); }
        public T Current => _items[_pos];
        object IEnumerator.Current => Current;
        public int Count => _items.Count;
        public bool MoveNext() => ++_pos < _items.Count;
        public void Reset() { _pos = -1; }
    }

    public class QualifierIter : ListIter<IQualifier>, IQualifierIter { public QualifierIter(IEnumerable<IQualifier> q) : base(q.ToList()) { } }
    public class SheetInfoIter : ListIter<ISheetInfo>, ISheetInfoIter { public SheetInfoIter(IEnumerable<ISheetInfo> s) : base(s.ToList()) { } }

    public class VariableDataIter : ListIter<object>, IVariableDataIter
    {
        public VariableDataIter(IList<object> v) : base(v) { }
        public int GetAsInteger() => Convert.ToInt32(Current, CultureInfo.InvariantCulture);
        public double GetAsDouble() => Convert.ToDouble(Current, CultureInfo.InvariantCulture);
        public string GetAsString() => Convert.ToString(Current, CultureInfo.InvariantCulture);
    }

    /// <summary>A sheet: qualifiers and columns of equal height in a filter tabular data.</summary>
    public class Sheet : ISheet
    {
        readonly List<IQualifier> _qualifiers = new List<IQualifier>();
        public Sheet(string name, int index, IQualifierIter qualifiers)
        {
            Name = name; Index = index;
            if (qualifiers != null) { qualifiers.Reset(); while (qualifiers.MoveNext()) _qualifiers.Add(qualifiers.Current); }
        }
        public string Name { get; }
        public int Index { get; }
        public int Height => Variables.Count == 0 ? 0 : Variables.Max(v => v.Values.Count);
        public IQualifierIter QualifierList => new QualifierIter(_qualifiers);
        public List<IVariable> Variables { get; } = new List<IVariable>();
        public IVariable AddVariable(string name, IQualifierIter qualifiers) { var v = new Data.Implementation.Variable(name); Variables.Add(v); return v; }
        public IVariable GetVariable(string name) => Variables.FirstOrDefault(v => v.Name == name);
        public void AddQualifier(IQualifier qualifier) { _qualifiers.RemoveAll(q => q.Name == qualifier.Name); _qualifiers.Add(qualifier); }
        public void AddRow(int position)
        {
            foreach (var v in Variables) { if (position < 0 || position >= v.Values.Count) v.Values.Add(null); else v.Values.Insert(position, null); }
        }
        public void RemoveRow(uint row) { foreach (var v in Variables) if (row < v.Values.Count) v.Values.RemoveAt((int)row); }
    }

    /// <summary>In-memory tabular data of sheets.</summary>
    public class FilterTabularData : ITabularDataWrite
    {
        readonly List<Sheet> _sheets = new List<Sheet>();
        public string Name { get; private set; }
        public void SetName(string name) { Name = name; }
        public ISheetInfoIter GetSheetInfoIter() => new SheetInfoIter(_sheets.Cast<ISheetInfo>());
        public ISheet AddSheet(string name, IQualifierIter qualifiers) { var s = new Sheet(name, _sheets.Count, qualifiers); _sheets.Add(s); return s; }
        public ISheet GetSheet(ISheetInfo info) => info as ISheet ?? _sheets.FirstOrDefault(s => s.Name == info?.Name);
        public void Clear() { _sheets.Clear(); }
    }

    /// <summary>Qualifier names renamed or dropped across versions, applied to stored tables.</summary>
    public static class DeprecatedQualifierMap
    {
        public static Dictionary<string, string> Renames { get; } = new Dictionary<string, string>();
        public static void DeprecateQualifierName(object context, string containerType, string oldName, string newName) { Renames[oldName] = newName; }
    }

    public static class Utils
    {
        /// <summary>The variable of that name among the ones an iterator walks over.</summary>
        public static object GetVariableInfoByName(System.Collections.IEnumerator variables, string name)
        {
            variables.Reset();
            while (variables.MoveNext())
            {
                object v = variables.Current;
                var n = v?.GetType().GetProperty("TypeName")?.GetValue(v) as string ?? (v as IVariable)?.Name;
                if (n == name) return v;
            }
            return null;
        }

        public static ISheetInfo GetSheetByQualifiers<T>(ITabularData data, string name, T qualifiers) where T : IDictionary<string, string>
            => GetSheetByQualifiers(data, name, qualifiers == null ? null : new QualifierIter(qualifiers.Select(kv => (IQualifier)new Data.Implementation.Qualifier(kv.Key, kv.Value))));

        /// <summary>The first sheet with the given name (any sheet for an empty name) whose qualifiers include the given ones.</summary>
        public static ISheetInfo GetSheetByQualifiers(ITabularData data, string name, IQualifierIter qualifiers)
        {
            var wanted = new List<IQualifier>();
            if (qualifiers != null) { qualifiers.Reset(); while (qualifiers.MoveNext()) wanted.Add(qualifiers.Current); }
            ISheetInfoIter it = data?.GetSheetInfoIter();
            while (it != null && it.MoveNext())
            {
                ISheetInfo s = it.Current;
                if (!string.IsNullOrEmpty(name) && s.Name != name) continue;
                var have = new List<IQualifier>();
                IQualifierIter q = s.QualifierList; q.Reset(); while (q.MoveNext()) have.Add(q.Current);
                if (wanted.All(w => have.Any(h => h.Name == w.Name && h.Qualification == w.Qualification))) return s;
            }
            return null;
        }
    }
}

namespace Melviren.TabularData.Data.Implementation
{
    public class Qualifier : IQualifier
    {
        public Qualifier() { }
        public Qualifier(string name, string qualification) { Name = name; Qualification = qualification; }
        public string Name { get; set; } = string.Empty;
        public string Qualification { get; set; } = string.Empty;
        public List<string> QualificationOptions { get; } = new List<string>();
    }

    /// <summary>A column of values of one data type.</summary>
    public class Variable : IVariable
    {
        public Variable(string name) { Name = name; }
        public string Name { get; }
        public DatamType DataType { get; set; }
        public bool Dependent { get; private set; } = true;
        public IList<object> Values { get; } = new List<object>();
        public void SetDependent(bool dependent) { Dependent = dependent; }
        void Set(long row, object value) { while (Values.Count <= row) Values.Add(null); Values[(int)row] = value; }
        public void SetStringData(long row, string value) { Set(row, value); }
        public void SetDoubleData(long row, double value) { Set(row, value); }
        public void SetIntegerData(long row, int value) { Set(row, value); }
        public void SetBooleanData(long row, bool value) { Set(row, value); }
        public IVariableDataIter Iterator => new VariableDataIter(Values);
    }
}
