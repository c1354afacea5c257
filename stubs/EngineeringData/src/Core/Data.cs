// Engineering Data stand-in: values (datums), variables (columns), variable tables (property data) and tabular helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    /// <summary>A value with its unit.</summary>
    public interface IDatum
    {
        double Value { get; set; }
        string Unit { get; set; }
        IDatum SetValue(double value, string unit);
        IDatum GetConvertedDatum(string unit, string quantityType);
        bool EqualsTo(IDatum other);
    }

    public class DatumClass : IDatum
    {
        public DatumClass() { }
        public DatumClass(double value, string unit) { Value = value; Unit = unit ?? string.Empty; }
        public double Value { get; set; }
        public string Unit { get; set; } = string.Empty;
        public IDatum SetValue(double value, string unit) { Value = value; Unit = unit ?? string.Empty; return this; }
        public IDatum GetConvertedDatum(string unit, string quantityType)
        {
            if (string.IsNullOrEmpty(unit)) return new DatumClass(Value, Unit);
            return new DatumClass(Util.UnitsManagerWrapper.Convert(Value, Unit, unit), unit);
        }
        public bool EqualsTo(IDatum other) => other != null && Util.DBL_Equal(Value, other.Value) && Unit == other.Unit;
        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + (string.IsNullOrEmpty(Unit) ? "" : " [" + Unit + "]");
    }

    public interface IDatumColl : IListCpp
    {
        IDatum Get(int index);
    }

    public class DatumCollClass : List<IDatum>, IDatumColl
    {
        public IDatum Get(int index) => index >= 0 && index < Count ? this[index] : null;
        IEnumeratorCpp IListCpp.GetEnumerator() => new EnumeratorCpp<IDatum>(this);
    }

    /// <summary>Base of every object of the material tree: a process-unique id, type name, glossary, suppression.</summary>
    public abstract class EDBaseClass
    {
        static uint _next = 1;
        static readonly Dictionary<uint, WeakReference> Registry = new Dictionary<uint, WeakReference>();
        protected EDBaseClass() { lock (Registry) { ID = _next++; Registry[ID] = new WeakReference(this); } }
        public uint ID { get; }
        public string TypeName { get; set; } = string.Empty;
        public virtual string Name { get => TypeName; set => TypeName = value; }
        public string Glossary { get; set; } = string.Empty;
        public bool Suppressed { get; set; }
        public EDBaseClass Owner { get; set; }
        public IDisposable BeginBatchUpdate() => new Scope();
        public IDisposable SuspendModificationEvents() => new Scope();

        /// <summary>Finds a live object of the tree by its id.</summary>
        public static EDBaseClass Find(uint id)
        {
            lock (Registry) return Registry.TryGetValue(id, out var w) ? w.Target as EDBaseClass : null;
        }

        sealed class Scope : IDisposable { public void Dispose() { } }
    }

    public interface IDataVariable
    {
        uint ID { get; }
        string TypeName { get; set; }
        string Name { get; set; }
        string QuantityType { get; set; }
        string DefaultUnits { get; set; }
        bool Dependent { get; set; }
        IQualifierColl QualifierColl { get; set; }
        IDatumColl DatumColl { get; }
        IDatum Offset { get; set; }
        double Scale { get; set; }
        IDatum LowerBound { get; set; }
        IDatum UpperBound { get; set; }
        int InitialOccurrences { get; set; }
        int MinEntries { get; set; }
        int MaxOccurrences { get; set; }
        string Glossary { get; set; }
        IVariableDataIter Iterator { get; }
        IQualifier GetQualifierByName(string name);
        IDatum AddDatum();
        IDatum GetDatum(uint row, bool sorted);
        void SetDatum(long row, double value, string unit, bool sorted);
        void SetDatum(long row, double value);
        IDatum GetConvertedDatum(uint row, string unitSystem, bool sorted);
        bool IsDatumValid(int row);
        IDataVariable Clone();
        void Clone(IDataVariable source);
    }

    /// <summary>A column of a table: values with units, a quantity type, qualifiers and limits.</summary>
    public class Variable : EDBaseClass, IDataVariable
    {
        public Variable() { }
        public Variable(string typeName, bool dependent, string quantityType) { TypeName = typeName; Dependent = dependent; QuantityType = quantityType; }
        public Variable(IDataVariable source) { CopyFrom(source); }

        public string QuantityType { get; set; } = string.Empty;
        public string DefaultUnits { get; set; } = string.Empty;
        public bool Dependent { get; set; }
        public IQualifierColl QualifierColl { get; set; } = new QualifierCollClass();
        public IDatumColl DatumColl => Data;
        internal DatumCollClass Data { get; private set; } = new DatumCollClass();
        public IDatum Offset { get; set; }
        public double Scale { get; set; } = 1.0;
        public IDatum LowerBound { get; set; }
        public IDatum UpperBound { get; set; }
        public int InitialOccurrences { get; set; }
        public int MinEntries { get; set; }
        public int MaxOccurrences { get; set; } = int.MaxValue;
        public IVariableDataIter Iterator => new VariableDataIter(Data.Select(d => (object)d?.Value).ToList());
        public IQualifier GetQualifierByName(string name) => QualifierColl.GetByName(name);
        public IDatum AddDatum() { var d = new DatumClass(0, DefaultUnits); Data.Add(d); return d; }
        public IDatum GetDatum(uint row, bool sorted) => Data.Get((int)row);
        public void SetDatum(long row, double value, string unit, bool sorted)
        {
            while (Data.Count <= row) Data.Add(new DatumClass(Util.UndefinedValue, unit));
            Data[(int)row] = new DatumClass(value, unit);
        }
        public void SetDatum(long row, double value) { SetDatum(row, value, DefaultUnits, false); }
        public IDatum GetConvertedDatum(uint row, string unitSystem, bool sorted)
        {
            IDatum d = GetDatum(row, sorted);
            if (d == null) return null;
            string unit = string.IsNullOrEmpty(unitSystem) ? d.Unit : Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unitSystem, QuantityType);
            return d.GetConvertedDatum(unit, QuantityType);
        }
        public bool IsDatumValid(int row) => row >= 0 && row < Data.Count && Data[row] != null && !Util.IsUndefinedValue(Data[row].Value);
        public IDataVariable Clone() => (IDataVariable)Activator.CreateInstance(GetType(), (IDataVariable)this);
        public void Clone(IDataVariable source) { CopyFrom(source); }
        internal void InsertRow(int row) { Data.Insert(Math.Min(row, Data.Count), new DatumClass(Util.UndefinedValue, DefaultUnits)); }
        internal void RemoveRow(int row) { if (row < Data.Count) Data.RemoveAt(row); }

        protected void CopyFrom(IDataVariable s)
        {
            TypeName = s.TypeName; QuantityType = s.QuantityType; DefaultUnits = s.DefaultUnits; Dependent = s.Dependent; Glossary = s.Glossary;
            QualifierColl = QualifierCollHelper.CreateQualifierColl(s.QualifierColl);
            Data = new DatumCollClass();
            foreach (IDatum d in s.DatumColl) Data.Add(d == null ? null : new DatumClass(d.Value, d.Unit));
            Offset = s.Offset; Scale = s.Scale; LowerBound = s.LowerBound; UpperBound = s.UpperBound;
            InitialOccurrences = s.InitialOccurrences; MinEntries = s.MinEntries; MaxOccurrences = s.MaxOccurrences;
        }
    }

    public interface IVariableColl : IListCpp, IEnumerable<IDataVariable>
    {
        IDataVariable Get(int index);
        IDataVariable GetByType(string typeName);
        IDataVariable AddNew(string typeName, bool dependent, string quantityType);
        void Remove(IDataVariable variable);
        IEnumeratorCpp Iterator { get; }
        new IEnumeratorCpp GetEnumerator();
    }

    public class VariableColl : List<IDataVariable>, IVariableColl
    {
        public IDataVariable Get(int index) => index >= 0 && index < Count ? this[index] : null;
        public IDataVariable GetByType(string typeName) => this.FirstOrDefault(v => v.TypeName == typeName);
        public IDataVariable GetByType(string typeName, IQualifierColl qualifiers) => this.FirstOrDefault(v => v.TypeName == typeName && ((QualifierCollClass)QualifierCollHelper.CreateQualifierColl(v.QualifierColl)).EqualsWithoutOptions(qualifiers, true)) ?? GetByType(typeName);
        public virtual IDataVariable AddNew(string typeName, bool dependent, string quantityType) { var v = new Variable(typeName, dependent, quantityType); Add(v); return v; }
        void IVariableColl.Remove(IDataVariable v) { Remove(v); }
        public IEnumeratorCpp Iterator => new EnumeratorCpp<IDataVariable>(this);
        public new IEnumeratorCpp GetEnumerator() => new EnumeratorCpp<IDataVariable>(this);
        IEnumerator<IDataVariable> IEnumerable<IDataVariable>.GetEnumerator() => ((List<IDataVariable>)this).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ((List<IDataVariable>)this).GetEnumerator();
    }

    /// <summary>A collection of variable tables.</summary>
    public interface IVariableTableColl : IListCpp
    {
        void Add(IVariableTable table);
        void Remove(IVariableTable table);
        IVariableTable GetByQualifier(string typeName, IQualifierColl qualifiers, bool ignoreOptions, bool ignoreEmpty = false);
    }

    public interface ISortedVariableTable
    {
        IList<ISortedVariableTable> UniqueSet { get; }
        IDatum GetDatum(int row, string variableType, string unitSystem);
        string OrderBy { get; set; }
    }

    public interface IVariableTable : ISheetInfo
    {
        uint ID { get; }
        string TypeName { get; set; }
        new string Name { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        bool Suppressed { get; set; }
        string Glossary { get; set; }
        string AppendFormat { get; set; }
        int MinOccurrences { get; set; }
        int MaxOccurrences { get; set; }
        int InitialOccurrences { get; set; }
        IQualifierColl QualifierColl { get; set; }
        IVariableColl Variables { get; }
        IVariableColl Independents { get; }
        IVariableColl Dependents { get; }
        IDataVariable PrimaryIndependent { get; }
        int RowsCount { get; }
        object AdaptedObject { get; }
        IQualifier GetQualifierByName(string name);
        string GetQualifierActiveOptionByName(string name);
        IDataVariable GetVariableByType(string typeName);
        IDatumColl GetRow(uint row, bool sorted);
        void InsertRow(uint row);
        void InsertRow(long row, IDatumColl values);
        void RemoveRows(uint first, uint last, bool sorted);
        ISortedVariableTable GetSortedRowSet(string variableType);
        void AddVariable(IDataVariable variable, bool atFront);
        void RefreshPropertyValues();
        IVariableTable Clone();
        void Clone(IVariableTable source);
    }

    /// <summary>Base of variable tables, with helpers on tables.</summary>
    public abstract class VariableTable : EDBaseClass
    {
        /// <summary>Every variable of the table.</summary>
        public abstract IEnumerable<IDataVariable> AllVariables { get; }
        public abstract IQualifierColl QualifierColl { get; set; }
        public abstract string DefinitionMethod { get; set; }
        public abstract string Behavior { get; set; }

        /// <summary>Same type name once the numbering suffix of the append format is stripped.</summary>
        public static bool IsSameTypeName(IVariableTable a, IVariableTable b) => b != null && IsSameTypeName(a, b.TypeName);
        public static bool IsSameTypeName(IVariableTable a, string typeName)
            => a != null && typeName != null && Util.GetTrimmedString(a.TypeName, a.AppendFormat, out _) == Util.GetTrimmedString(typeName, a.AppendFormat, out _);

        /// <summary>Writes the table's numbering into its type name when the append format asks for it (nothing to do without numbering).</summary>
        public static void ReplaceNumericFormat(IVariableTable table) { }
    }

    /// <summary>Access to sheets and columns of tabular data by name.</summary>
    public static class TabularDataHelper
    {
        public static ISheetInfo GetSheetInfo(ITabularData data, string name, IQualifierIter qualifiers) => Utils.GetSheetByQualifiers(data, name, qualifiers);

        public static IVariable GetVariable(ITabularDataWrite data, ISheetInfo sheet, string name, IQualifierIter qualifiers)
            => data?.GetSheet(sheet)?.GetVariable(name);

        public static IVariableDataIter GetVariableDataIter(ITabularData data, ISheetInfo sheet, string name, IQualifierIter qualifiers)
        {
            IVariable v = (data as ITabularDataWrite)?.GetSheet(sheet)?.GetVariable(name) ?? (sheet as ISheet)?.GetVariable(name);
            return v?.Iterator; // null when the sheet has no such column, as the callers test
        }

        public static int GetVariableSize(IVariableDataIter iter) => iter?.Count ?? 0;

        public static IQualifier GetQualifier(IQualifierIter qualifiers, string name)
        {
            if (qualifiers == null) return null;
            qualifiers.Reset();
            while (qualifiers.MoveNext()) if (qualifiers.Current.Name == name) return qualifiers.Current;
            return null;
        }
    }
}
