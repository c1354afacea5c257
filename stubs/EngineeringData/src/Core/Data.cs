// Engineering Data stand-in: values (datums), variables (columns) and variable tables (property data).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Core
{
    public interface IEnumeratorCpp : IEnumerator { }

    public class EnumeratorCpp<T> : IEnumeratorCpp
    {
        readonly IList<T> _items; int _pos = -1;
        public EnumeratorCpp(IList<T> items) { _items = items; }
        public object Current => _items[_pos];
        public bool MoveNext() => ++_pos < _items.Count;
        public void Reset() { _pos = -1; }
    }

    public interface IListCpp : IEnumerable
    {
        int Count { get; }
        new IEnumeratorCpp GetEnumerator();
    }

    /// <summary>A value with its unit.</summary>
    public interface IDatum
    {
        double Value { get; set; }
        string Unit { get; set; }
        IDatum SetValue(double value, string unit);
        IDatum GetConvertedDatum(string unit, string quantityType);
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

    /// <summary>Identity shared by every object of the material tree; ids are unique in the process.</summary>
    public abstract class EDObject
    {
        static uint _next = 1;
        static readonly Dictionary<uint, WeakReference> Registry = new Dictionary<uint, WeakReference>();
        protected EDObject() { lock (Registry) { ID = _next++; Registry[ID] = new WeakReference(this); } }
        public uint ID { get; }
        public string TypeName { get; set; } = string.Empty;
        public virtual string Name { get => TypeName; set => TypeName = value; }
        public string Glossary { get; set; } = string.Empty;
        public bool Suppressed { get; set; }
        public EDObject Owner { get; set; }

        /// <summary>Finds a live object of the tree by its id.</summary>
        public static EDObject Find(uint id)
        {
            lock (Registry) return Registry.TryGetValue(id, out var w) ? w.Target as EDObject : null;
        }
    }

    public interface IDataVariable
    {
        uint ID { get; }
        string TypeName { get; set; }
        string Name { get; set; }
        string QuantityType { get; set; }
        string DefaultUnits { get; set; }
        bool Dependent { get; set; }
        IQualifierColl QualifierColl { get; }
        IDatumColl DatumColl { get; }
        IDatum Offset { get; set; }
        IDatum Scale { get; set; }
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
        void SetDatum(int row, double value, string unit, bool sorted);
        IDatum GetConvertedDatum(uint row, string unitSystem, bool sorted);
        bool IsDatumValid(int row);
        IDataVariable Clone();
    }

    public interface IVariableColl : IEnumerable<IDataVariable>
    {
        int Count { get; }
        IDataVariable Get(int index);
        IDataVariable GetByType(string typeName);
        IDataVariable AddNew(string typeName, bool dependent, string quantityType);
        IEnumeratorCpp Iterator { get; }
    }

    public interface ISortedVariableTable
    {
        Dictionary<string, Melmedex.Core.Units.Quantity> UniqueSet { get; }
        IDatum GetDatum(int row, string variableType, string unitSystem);
        IEnumerable<int> OrderBy { get; }
    }

    public interface IVariableTable
    {
        uint ID { get; }
        string TypeName { get; set; }
        string Name { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        bool Suppressed { get; set; }
        string Glossary { get; set; }
        string AppendFormat { get; set; }
        int MinOccurrences { get; set; }
        int MaxOccurrences { get; set; }
        int InitialOccurrences { get; set; }
        IQualifierColl QualifierColl { get; }
        IQualifierIter QualifierList { get; }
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
        void RemoveRows(uint first, uint last, bool sorted);
        ISortedVariableTable GetSortedRowSet(string variableType);
        void AddVariable(IDataVariable variable, bool atFront);
        void RefreshPropertyValues();
        IVariableTable Clone();
    }
}
