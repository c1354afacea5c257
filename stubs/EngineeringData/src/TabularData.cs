// Engineering Data stand-in: the tabular data interfaces (sheets of named variables with qualifiers).
using System.Collections;
using System.Collections.Generic;

namespace Melviren.TabularData
{
    public enum DatamType { Double, String, Int, Bool }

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
    }

    public interface IVariable
    {
        string Name { get; }
        IList<object> Values { get; }
        void SetValue(int row, object value);
        IVariableDataIter Iterator { get; }
    }

    public interface ISheetInfo
    {
        string Name { get; }
        IQualifierIter QualifierList { get; }
    }

    public interface ISheetIndexedInfo : ISheetInfo { int Index { get; } }

    public interface ISheetInfoIter : IEnumerator
    {
        new ISheetInfo Current { get; }
    }

    public interface ISheet : ISheetIndexedInfo
    {
        IVariable AddVariable(string name, IQualifierIter qualifiers);
        IVariable GetVariable(string name);
        void AddQualifier(string name, string value);
        IList<IVariable> Variables { get; }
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

    /// <summary>List-backed iterator used by the stand-in's tabular data and qualifier lists.</summary>
    public class ListIter<T> : IEnumerator
    {
        readonly IList<T> _items; int _pos = -1;
        public ListIter(IList<T> items) { _items = items; }
        public T Current => _items[_pos];
        object IEnumerator.Current => Current;
        public int Count => _items.Count;
        public bool MoveNext() => ++_pos < _items.Count;
        public void Reset() { _pos = -1; }
    }

    public class QualifierIter : ListIter<IQualifier>, IQualifierIter { public QualifierIter(IList<IQualifier> q) : base(q) { } }
    public class VariableDataIter : ListIter<object>, IVariableDataIter { public VariableDataIter(IList<object> v) : base(v) { } }
    public class SheetInfoIter : ListIter<ISheetInfo>, ISheetInfoIter { public SheetInfoIter(IList<ISheetInfo> s) : base(s) { } }

    /// <summary>A column of values.</summary>
    public class Variable : IVariable
    {
        public Variable(string name) { Name = name; }
        public string Name { get; }
        public IList<object> Values { get; } = new List<object>();
        public void SetValue(int row, object value) { while (Values.Count <= row) Values.Add(null); Values[row] = value; }
        public IVariableDataIter Iterator => new VariableDataIter(Values);
    }

    /// <summary>A sheet: qualifiers and columns.</summary>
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
        public IQualifierIter QualifierList => new QualifierIter(_qualifiers);
        public IList<IVariable> Variables { get; } = new List<IVariable>();
        public IVariable AddVariable(string name, IQualifierIter qualifiers) { var v = new Variable(name); Variables.Add(v); return v; }
        public IVariable GetVariable(string name) { foreach (var v in Variables) if (v.Name == name) return v; return null; }
        public void AddQualifier(string name, string value) { _qualifiers.Add(new Melmedex.EngineeringData.Core.QualifierClass(name, value)); }
    }

    /// <summary>In-memory tabular data.</summary>
    public class TabularDataClass : ITabularDataWrite
    {
        readonly List<ISheetInfo> _sheets = new List<ISheetInfo>();
        public string Name { get; private set; }
        public void SetName(string name) { Name = name; }
        public ISheetInfoIter GetSheetInfoIter() => new SheetInfoIter(_sheets);
        public ISheet AddSheet(string name, IQualifierIter qualifiers) { var s = new Sheet(name, _sheets.Count, qualifiers); _sheets.Add(s); return s; }
        public ISheet GetSheet(ISheetInfo info) => info as ISheet;
        public void Clear() { _sheets.Clear(); }
    }
}
