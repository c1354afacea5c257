// Engineering Data stand-in: the material tree (material, property, property data, variable) with lookups
// by type name and qualifiers, tabular rows, suppression and copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Material
{
    public interface IMaterialVariable : IDataVariable { }

    public class MaterialVariableClass : EDObject, IMaterialVariable
    {
        public MaterialVariableClass() { }
        public MaterialVariableClass(string typeName, bool dependent, string quantityType) { TypeName = typeName; Dependent = dependent; QuantityType = quantityType; }
        public MaterialVariableClass(IDataVariable source) { CopyFrom(source); }

        public string QuantityType { get; set; } = string.Empty;
        public string DefaultUnits { get; set; } = string.Empty;
        public bool Dependent { get; set; }
        public IQualifierColl QualifierColl { get; private set; } = new QualifierCollClass();
        public IDatumColl DatumColl => Data;
        internal DatumCollClass Data { get; private set; } = new DatumCollClass();
        public IDatum Offset { get; set; }
        public IDatum Scale { get; set; }
        public IDatum LowerBound { get; set; }
        public IDatum UpperBound { get; set; }
        public int InitialOccurrences { get; set; }
        public int MinEntries { get; set; }
        public int MaxOccurrences { get; set; } = int.MaxValue;
        public IVariableDataIter Iterator => new VariableDataIter(Data.Select(d => (object)d?.Value).ToList());
        public IQualifier GetQualifierByName(string name) => QualifierColl.GetByName(name);
        public IDatum AddDatum() { var d = new DatumClass(0, DefaultUnits); Data.Add(d); return d; }
        public IDatum GetDatum(uint row, bool sorted) => Data.Get((int)row);
        public void SetDatum(int row, double value, string unit, bool sorted)
        {
            while (Data.Count <= row) Data.Add(new DatumClass(Util.UndefinedValue, unit));
            Data[row] = new DatumClass(value, unit);
        }
        public IDatum GetConvertedDatum(uint row, string unitSystem, bool sorted)
        {
            IDatum d = GetDatum(row, sorted);
            if (d == null) return null;
            string unit = string.IsNullOrEmpty(unitSystem) ? d.Unit : Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unitSystem, QuantityType);
            return d.GetConvertedDatum(unit, QuantityType);
        }
        public bool IsDatumValid(int row) => row >= 0 && row < Data.Count && Data[row] != null && !Util.IsUndefinedValue(Data[row].Value);
        public IDataVariable Clone() => (IDataVariable)Activator.CreateInstance(GetType(), (IDataVariable)this);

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

    /// <summary>A variable whose value is one of the options of its qualifier.</summary>
    public class OptionsVariableClass : MaterialVariableClass
    {
        public OptionsVariableClass() { }
        public OptionsVariableClass(IDataVariable source) : base(source) { }
        public void ChangeQualifier(string name, string value)
        {
            var q = QualifierColl.GetByName(name) as QualifierClass;
            if (q != null) q.Qualification = value; else ((QualifierCollClass)QualifierColl).Add(name, value);
        }
    }

    /// <summary>A field variable (e.g. temperature) with default value, unit and limits.</summary>
    public class FieldVariableClass : MaterialVariableClass
    {
        public FieldVariableClass() { }
        public FieldVariableClass(IDataVariable source) : base(source)
        {
            if (source is FieldVariableClass f) { DefaultData = f.DefaultData; FieldUnit = f.FieldUnit; UpperLimit = f.UpperLimit; LowerLimit = f.LowerLimit; }
        }
        public IDatum DefaultData { get; set; } = new DatumClass();
        public string FieldUnit { get; set; } = string.Empty;
        public IDatum UpperLimit { get; set; } = new DatumClass(double.MaxValue, string.Empty);
        public IDatum LowerLimit { get; set; } = new DatumClass(double.MinValue, string.Empty);
        public double DefaultDataValue => DefaultData?.Value ?? 0;
        public double UpperLimitValue => UpperLimit?.Value ?? double.MaxValue;
        public double LowerLimitValue => LowerLimit?.Value ?? double.MinValue;
        public string Unit => DefaultUnits;
        public bool EqualTo(FieldVariableClass other) => other != null && other.TypeName == TypeName && other.QuantityType == QuantityType && Util.DBL_Equal(other.DefaultDataValue, DefaultDataValue);
    }

    public class VariableCollClass : List<IDataVariable>, IVariableColl
    {
        public IDataVariable Get(int index) => index >= 0 && index < Count ? this[index] : null;
        public IDataVariable GetByType(string typeName) => this.FirstOrDefault(v => v.TypeName == typeName);
        public IDataVariable AddNew(string typeName, bool dependent, string quantityType) { var v = new MaterialVariableClass(typeName, dependent, quantityType); Add(v); return v; }
        public IEnumeratorCpp Iterator => new EnumeratorCpp<IDataVariable>(this);
    }

    public interface IMaterialPropertyData : IVariableTable
    {
        IMaterialVariable GetMaterialVariableByType(string typeName);
        void RemoveVariable(IDataVariable variable);
        void SetPrimaryIndependent(IDataVariable variable);
        bool IsUnderDefined { get; }
    }

    /// <summary>One table of a property: qualifiers plus columns of equal length.</summary>
    public class MaterialPropertyDataClass : EDObject, IMaterialPropertyData
    {
        IDataVariable _primary;
        public MaterialPropertyDataClass() { }
        public MaterialPropertyDataClass(string typeName) { TypeName = typeName; }
        public MaterialPropertyDataClass(IVariableTable source) { CopyFrom(source); }

        public string DefinitionMethod { get => Qual(QualifierCollHelper.DefinitionName); set => SetQual(QualifierCollHelper.DefinitionName, value); }
        public string Behavior { get => Qual(QualifierCollHelper.BehaviorName); set => SetQual(QualifierCollHelper.BehaviorName, value); }
        public string AppendFormat { get; set; } = " #";
        public int MinOccurrences { get; set; }
        public int MaxOccurrences { get; set; } = 1;
        public int InitialOccurrences { get; set; }
        public IQualifierColl QualifierColl { get; private set; } = new QualifierCollClass();
        public IQualifierIter QualifierList => QualifierColl.Iterator;
        public IVariableColl Variables => Vars;
        internal VariableCollClass Vars { get; private set; } = new VariableCollClass();
        public IVariableColl Independents { get { var c = new VariableCollClass(); c.AddRange(Vars.Where(v => !v.Dependent)); return c; } }
        public IVariableColl Dependents { get { var c = new VariableCollClass(); c.AddRange(Vars.Where(v => v.Dependent)); return c; } }
        public IDataVariable PrimaryIndependent => _primary ?? Vars.FirstOrDefault(v => !v.Dependent);
        public int RowsCount => Vars.Count == 0 ? 0 : Vars.Max(v => v.DatumColl.Count);
        public object AdaptedObject => this;
        public bool IsUnderDefined => Dependents.Any(v => v.DatumColl.Count == 0);

        public IQualifier GetQualifierByName(string name) => QualifierColl.GetByName(name);
        public string GetQualifierActiveOptionByName(string name) => QualifierColl.GetByName(name)?.Qualification ?? string.Empty;
        public IDataVariable GetVariableByType(string typeName) => Vars.GetByType(typeName);
        public IMaterialVariable GetMaterialVariableByType(string typeName) => Vars.GetByType(typeName) as IMaterialVariable;
        public void AddVariable(IDataVariable variable, bool atFront) { if (atFront) Vars.Insert(0, variable); else Vars.Add(variable); }
        public void RemoveVariable(IDataVariable variable) { Vars.Remove(variable); if (_primary == variable) _primary = null; }
        public void SetPrimaryIndependent(IDataVariable variable) { _primary = variable; }
        public void RefreshPropertyValues() { }

        public IDatumColl GetRow(uint row, bool sorted)
        {
            var c = new DatumCollClass();
            foreach (var v in Vars) c.Add(v.GetDatum(row, sorted));
            return c;
        }

        public void InsertRow(uint row)
        {
            foreach (MaterialVariableClass v in Vars.OfType<MaterialVariableClass>())
                v.Data.Insert((int)Math.Min(row, (uint)v.Data.Count), new DatumClass(Util.UndefinedValue, v.DefaultUnits));
        }

        public void RemoveRows(uint first, uint last, bool sorted)
        {
            foreach (MaterialVariableClass v in Vars.OfType<MaterialVariableClass>())
                for (int r = (int)Math.Min(last, (uint)v.Data.Count - 1); r >= (int)first && r >= 0; r--) v.Data.RemoveAt(r);
        }

        public ISortedVariableTable GetSortedRowSet(string variableType) => new SortedRows(this, variableType);

        public IVariableTable Clone() => new MaterialPropertyDataClass(this);

        void CopyFrom(IVariableTable s)
        {
            TypeName = s.TypeName; Glossary = s.Glossary; Suppressed = s.Suppressed; AppendFormat = s.AppendFormat;
            MinOccurrences = s.MinOccurrences; MaxOccurrences = s.MaxOccurrences; InitialOccurrences = s.InitialOccurrences;
            QualifierColl = QualifierCollHelper.CreateQualifierColl(s.QualifierColl);
            Vars = new VariableCollClass();
            foreach (IDataVariable v in s.Variables) Vars.Add(v.Clone());
        }

        string Qual(string name) => QualifierColl.GetByName(name)?.Qualification ?? string.Empty;
        void SetQual(string name, string value) { ((QualifierCollClass)QualifierColl).Add(name, value ?? string.Empty); }

        /// <summary>Rows ordered by one variable.</summary>
        class SortedRows : ISortedVariableTable
        {
            readonly MaterialPropertyDataClass _t; readonly List<int> _order;
            public SortedRows(MaterialPropertyDataClass t, string var)
            {
                _t = t;
                IDataVariable key = t.GetVariableByType(var);
                _order = Enumerable.Range(0, t.RowsCount).OrderBy(r => key?.GetDatum((uint)r, false)?.Value ?? 0).ToList();
                if (key != null && key.DatumColl.Count > 0) UniqueSet[var] = new Melmedex.Core.Units.Quantity(key.GetDatum((uint)_order[0], false).Value, key.GetDatum((uint)_order[0], false).Unit);
            }
            public Dictionary<string, Melmedex.Core.Units.Quantity> UniqueSet { get; } = new Dictionary<string, Melmedex.Core.Units.Quantity>();
            public IEnumerable<int> OrderBy => _order;
            public IDatum GetDatum(int row, string variableType, string unitSystem)
            {
                IDataVariable v = _t.GetVariableByType(variableType);
                if (v == null || row >= _order.Count) return null;
                return string.IsNullOrEmpty(unitSystem) ? v.GetDatum((uint)_order[row], false) : v.GetConvertedDatum((uint)_order[row], unitSystem, false);
            }
        }
    }

    public interface IMaterialPropertyDataColl : IEnumerable<IMaterialPropertyData>
    {
        int Count { get; }
        IMaterialPropertyData Get(int index);
        void Add(IMaterialPropertyData data);
        void Remove(IMaterialPropertyData data);
    }

    public class MaterialPropertyDataCollClass : List<IMaterialPropertyData>, IMaterialPropertyDataColl
    {
        public IMaterialPropertyData Get(int index) => index >= 0 && index < Count ? this[index] : null;
        void IMaterialPropertyDataColl.Remove(IMaterialPropertyData data) { Remove(data); }
    }

    public interface IMaterialProperty
    {
        uint ID { get; }
        string TypeName { get; set; }
        string Name { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        bool Suppressed { get; set; }
        string Glossary { get; set; }
        IQualifierColl QualifierColl { get; }
        IMaterialPropertyDataColl MaterialPropertyDatas { get; }
        IMaterialPropertyData GetMaterialPropertyDataByType(string typeName, string definitionMethod, string behavior);
        IMaterialPropertyData GetMaterialPropertyDataByQualifier(string typeName, IQualifierColl qualifiers);
        IDataVariable GetVariableByType(string typeName);
        void DoExcludeMaterialPropertyDatas();
        IMaterialProperty Clone();
        void Clone(IMaterialProperty source);
    }

    public class MaterialPropertyClass : EDObject, IMaterialProperty
    {
        public MaterialPropertyClass() { }
        public MaterialPropertyClass(string typeName) { TypeName = typeName; }
        public string DefinitionMethod { get; set; } = string.Empty;
        public string Behavior { get; set; } = string.Empty;
        public IQualifierColl QualifierColl { get; private set; } = new QualifierCollClass();
        public IMaterialPropertyDataColl MaterialPropertyDatas => Datas;
        internal MaterialPropertyDataCollClass Datas { get; private set; } = new MaterialPropertyDataCollClass();

        public IMaterialPropertyData GetMaterialPropertyDataByType(string typeName, string definitionMethod, string behavior)
            => Datas.FirstOrDefault(d => d.TypeName == typeName && (string.IsNullOrEmpty(definitionMethod) || d.DefinitionMethod == definitionMethod) && (string.IsNullOrEmpty(behavior) || d.Behavior == behavior))
               ?? Datas.FirstOrDefault(d => d.TypeName == typeName && string.IsNullOrEmpty(definitionMethod) && string.IsNullOrEmpty(behavior));

        /// <summary>The table of that type whose qualifiers include every given qualifier value.</summary>
        public IMaterialPropertyData GetMaterialPropertyDataByQualifier(string typeName, IQualifierColl qualifiers)
            => Datas.FirstOrDefault(d => d.TypeName == typeName && Matches(d.QualifierColl, qualifiers, true));

        public IMaterialPropertyData GetMaterialPropertyDataByQualifierWithoutOptions(string typeName, IQualifierColl qualifiers)
            => Datas.FirstOrDefault(d => d.TypeName == typeName && Matches(d.QualifierColl, qualifiers, false));

        static bool Matches(IQualifierColl have, IQualifierColl want, bool ignoreEmpty)
        {
            if (want == null) return true;
            foreach (IQualifier q in want)
            {
                IQualifier h = have.GetByName(q.Name);
                if (h == null) { if (ignoreEmpty && string.IsNullOrEmpty(q.Qualification)) continue; return false; }
                if (h.Qualification != q.Qualification) return false;
            }
            return true;
        }

        public IDataVariable GetVariableByType(string typeName) => Datas.Select(d => d.GetVariableByType(typeName)).FirstOrDefault(v => v != null);

        /// <summary>Marks as suppressed the tables whose definition or behavior differ from the property's.</summary>
        public void DoExcludeMaterialPropertyDatas()
        {
            foreach (var d in Datas)
                d.Suppressed = (!string.IsNullOrEmpty(d.DefinitionMethod) && d.DefinitionMethod != DefinitionMethod) || (!string.IsNullOrEmpty(d.Behavior) && d.Behavior != Behavior);
        }

        /// <summary>Makes the tables with the given qualifiers the active ones.</summary>
        public void SetActiveQualifierColl(IQualifierColl qualifiers)
        {
            var def = qualifiers?.GetByName(QualifierCollHelper.DefinitionName); var beh = qualifiers?.GetByName(QualifierCollHelper.BehaviorName);
            if (def != null) DefinitionMethod = def.Qualification;
            if (beh != null) Behavior = beh.Qualification;
        }

        public IMaterialProperty Clone() { var p = new MaterialPropertyClass(); p.Clone(this); return p; }

        public void Clone(IMaterialProperty s)
        {
            TypeName = s.TypeName; DefinitionMethod = s.DefinitionMethod; Behavior = s.Behavior; Suppressed = s.Suppressed; Glossary = s.Glossary;
            QualifierColl = QualifierCollHelper.CreateQualifierColl(s.QualifierColl);
            Datas = new MaterialPropertyDataCollClass();
            foreach (IMaterialPropertyData d in s.MaterialPropertyDatas) { var c = (MaterialPropertyDataClass)d.Clone(); c.Owner = this; Datas.Add(c); }
        }

        public MaterialPropertyDataClass AddPropertyData(string typeName)
        {
            var d = new MaterialPropertyDataClass(typeName) { Owner = this };
            Datas.Add(d);
            return d;
        }
    }

    public interface IMaterialPropertyColl : IEnumerable<IMaterialProperty>
    {
        int Count { get; }
        IMaterialProperty GetByType(string typeName);
        IMaterialProperty Get(int index);
        void Add(IMaterialProperty property);
        void Remove(IMaterialProperty property);
    }

    public class MaterialPropertyCollClass : List<IMaterialProperty>, IMaterialPropertyColl
    {
        public IMaterialProperty GetByType(string typeName) => this.FirstOrDefault(p => p.TypeName == typeName);
        public IMaterialProperty Get(int index) => index >= 0 && index < Count ? this[index] : null;
        void IMaterialPropertyColl.Remove(IMaterialProperty p) { Remove(p); }
    }
}
