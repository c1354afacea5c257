// Engineering Data stand-in: the material tree (material, property, property data, variable) with lookups
// by type name and qualifiers, tabular rows, suppression and copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Material
{
    /// <summary>
    /// Models a material's properties, where each property owns a list of tables and each table
    /// holds qualifiers (definition, behavior and others) plus variables whose datum columns form
    /// its rows; RowsCount is the length of the longest column. Lookups on a property scan its
    /// tables in list order and return the first table whose type name and qualifiers match.
    /// Qualifiers match when every wanted value equals the table's; with ignoreEmpty, an empty
    /// wanted value also passes when the table lacks that qualifier. Cloning rebuilds the qualifier
    /// collection and clones each variable or table into new collections.
    /// </summary>
    public interface IMaterialVariable : IDataVariable { }

    public class MaterialVariableClass : Variable, IMaterialVariable
    {
        public MaterialVariableClass() { }
        public MaterialVariableClass(string typeName, bool dependent, string quantityType) : base(typeName, dependent, quantityType) { }
        public MaterialVariableClass(IDataVariable source) : base(source) { }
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
        public string Unit { get => DefaultUnits; set => DefaultUnits = value; }
        public bool EqualTo(FieldVariableClass other) => other != null && other.TypeName == TypeName && other.QuantityType == QuantityType && Util.DBL_Equal(other.DefaultDataValue, DefaultDataValue);
    }

    public class MaterialVariableColl : VariableColl
    {
        public override IDataVariable AddNew(string typeName, bool dependent, string quantityType) { var v = new MaterialVariableClass(typeName, dependent, quantityType); Add(v); return v; }
    }

    public interface IMaterialPropertyData : IVariableTable
    {
        IMaterialVariable GetMaterialVariableByType(string typeName);
        void RemoveVariable(IDataVariable variable);
        void SetPrimaryIndependent(IDataVariable variable);
        void SetPrimaryIndependent(string typeName);
        bool IsUnderDefined { get; }
    }

    /// <summary>One table of a property: qualifiers plus columns of equal length.</summary>
    public class MaterialPropertyDataClass : VariableTable, IMaterialPropertyData, ISheet
    {
        IDataVariable _primary;
        public MaterialPropertyDataClass() { }
        public MaterialPropertyDataClass(string typeName) { TypeName = typeName; }
        public MaterialPropertyDataClass(IVariableTable source) { CopyFrom(source); }

        public override string DefinitionMethod { get => Qual(QualifierCollHelper.DefinitionName); set => SetQual(QualifierCollHelper.DefinitionName, value); }
        public override string Behavior { get => Qual(QualifierCollHelper.BehaviorName); set => SetQual(QualifierCollHelper.BehaviorName, value); }
        public string AppendFormat { get; set; } = " #";
        public int MinOccurrences { get; set; }
        public int MaxOccurrences { get; set; } = 1;
        public int InitialOccurrences { get; set; }
        public override IQualifierColl QualifierColl { get; set; } = new QualifierCollClass();
        public IQualifierIter QualifierList => QualifierColl.Iterator;
        public IVariableColl Variables => Vars;
        internal VariableColl Vars { get; private set; } = new MaterialVariableColl();
        public IVariableColl Independents { get { var c = new VariableColl(); c.AddRange(Vars.Where(v => !v.Dependent)); return c; } }
        public IVariableColl Dependents { get { var c = new VariableColl(); c.AddRange(Vars.Where(v => v.Dependent)); return c; } }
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
        public void SetPrimaryIndependent(string typeName) { _primary = Vars.GetByType(typeName); }
        public void InsertRow(long row, IDatumColl values)
        {
            InsertRow((uint)row);
            for (int i = 0; i < Vars.Count && values != null && i < values.Count; i++)
                if (values.Get(i) != null) Vars[i].SetDatum(row, values.Get(i).Value, values.Get(i).Unit, false);
        }
        public void RefreshPropertyValues() { }

        public IDatumColl GetRow(uint row, bool sorted)
        {
            var c = new DatumCollClass();
            foreach (IDataVariable v in (IEnumerable<IDataVariable>)Vars) c.Add(v.GetDatum(row, sorted));
            return c;
        }

        public void InsertRow(uint row)
        {
            foreach (Variable v in Vars.OfType<Variable>()) v.InsertRow((int)row);
        }

        public void RemoveRows(uint first, uint last, bool sorted)
        {
            foreach (Variable v in Vars.OfType<Variable>())
                for (long r = Math.Min((long)last, v.DatumColl.Count - 1); r >= first; r--) v.RemoveRow((int)r);
        }

        public ISortedVariableTable GetSortedRowSet(string variableType) => new SortedRows(this, variableType);

        public IVariableTable Clone() => new MaterialPropertyDataClass(this);
        public void Clone(IVariableTable source) { CopyFrom(source); }
        public override IEnumerable<IDataVariable> AllVariables => Vars;

        // The table seen as a sheet of tabular data: its columns hold the values of its variables.
        int ISheetIndexedInfo.Index => 0;
        int ISheetIndexedInfo.Height => RowsCount;
        IVariable ISheet.AddVariable(string name, IQualifierIter qualifiers) { var v = Vars.AddNew(name, true, string.Empty); return new VariableView(v); }
        IVariable ISheet.GetVariable(string name) { var v = Vars.GetByType(name); return v == null ? null : new VariableView(v); }
        public void AddQualifier(IQualifier qualifier) { ((QualifierCollClass)QualifierColl).Add(qualifier); }
        void ISheet.AddRow(int position) { InsertRow(position < 0 ? (uint)RowsCount : (uint)position); }
        void ISheet.RemoveRow(uint row) { RemoveRows(row, row, false); }

        /// <summary>A variable of the table seen as a column of tabular data.</summary>
        class VariableView : IVariable
        {
            readonly IDataVariable _v;
            public VariableView(IDataVariable v) { _v = v; }
            public string Name => _v.TypeName;
            public IList<object> Values => _v.DatumColl.Cast<IDatum>().Select(d => (object)d?.Value).ToList();
            public bool Dependent => _v.Dependent;
            public void SetDependent(bool dependent) { _v.Dependent = dependent; }
            public void SetStringData(long row, string value) { double d; if (double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) SetDoubleData(row, d); }
            public void SetDoubleData(long row, double value) { _v.SetDatum((int)row, value, _v.DefaultUnits, false); }
            public void SetIntegerData(long row, int value) { SetDoubleData(row, value); }
            public void SetBooleanData(long row, bool value) { SetDoubleData(row, value ? 1 : 0); }
            public IVariableDataIter Iterator => _v.Iterator;
        }

        void CopyFrom(IVariableTable s)
        {
            TypeName = s.TypeName; Glossary = s.Glossary; Suppressed = s.Suppressed; AppendFormat = s.AppendFormat;
            MinOccurrences = s.MinOccurrences; MaxOccurrences = s.MaxOccurrences; InitialOccurrences = s.InitialOccurrences;
            QualifierColl = QualifierCollHelper.CreateQualifierColl(s.QualifierColl);
            Vars = new MaterialVariableColl();
            foreach (IDataVariable v in s.Variables) Vars.Add(v.Clone());
        }

        string Qual(string name) => QualifierColl.GetByName(name)?.Qualification ?? string.Empty;
        void SetQual(string name, string value) { ((QualifierCollClass)QualifierColl).Add(name, value ?? string.Empty); }

        /// <summary>Rows ordered by one variable.</summary>
        class SortedRows : ISortedVariableTable
        {
            readonly MaterialPropertyDataClass _t; readonly List<int> _order; readonly string _var;
            public SortedRows(MaterialPropertyDataClass t, string var) : this(t, var, null) { }
            SortedRows(MaterialPropertyDataClass t, string var, List<int> rows)
            {
                _t = t; _var = var;
                IDataVariable key = t.GetVariableByType(var);
                _order = rows ?? Enumerable.Range(0, t.RowsCount).OrderBy(r => key?.GetDatum((uint)r, false)?.Value ?? 0).ToList();
            }
            /// <summary>One sorted row per distinct value of the sort variable.</summary>
            public IList<ISortedVariableTable> UniqueSet
            {
                get
                {
                    IDataVariable key = _t.GetVariableByType(_var);
                    return _order.GroupBy(r => key?.GetDatum((uint)r, false)?.Value ?? 0).Select(g => (ISortedVariableTable)new SortedRows(_t, _var, new List<int> { g.First() })).ToList();
                }
            }
            /// <summary>The variables the rows are ordered by (first is the key).</summary>
            public string OrderBy { get => _var; set { } }
            public IDatum GetDatum(int row, string variableType, string unitSystem)
            {
                IDataVariable v = _t.GetVariableByType(variableType);
                if (v == null || row >= _order.Count) return null;
                return string.IsNullOrEmpty(unitSystem) ? v.GetDatum((uint)_order[row], false) : v.GetConvertedDatum((uint)_order[row], unitSystem, false);
            }
        }
    }

    public interface IMaterialPropertyDataColl : IVariableTableColl, IEnumerable<IMaterialPropertyData>
    {
        IMaterialPropertyData Get(int index);
        IMaterialPropertyData AddNew();
        void Add(VariableTable data);
        void RemoveAll();
        new IEnumeratorCpp GetEnumerator();
    }

    public class MaterialPropertyDataCollClass : List<IMaterialPropertyData>, IMaterialPropertyDataColl
    {
        internal MaterialPropertyClass Owner { get; set; }
        public IMaterialPropertyData Get(int index) => index >= 0 && index < Count ? this[index] : null;
        public void Add(IVariableTable data) { if (data is MaterialPropertyDataClass d) d.Owner = Owner; base.Add((IMaterialPropertyData)data); }
        public void Remove(IVariableTable data) { base.Remove(data as IMaterialPropertyData); }
        public IMaterialPropertyData AddNew() { var d = new MaterialPropertyDataClass { Owner = Owner }; base.Add(d); return d; }
        void IMaterialPropertyDataColl.Add(VariableTable data) { Add((IVariableTable)data); }
        public void RemoveAll() { Clear(); }

        /// <summary>The table of that type whose qualifiers hold the given values (options ignored; with ignoreEmpty, empty given values match anything).</summary>
        public IVariableTable GetByQualifier(string typeName, IQualifierColl qualifiers, bool ignoreOptions, bool ignoreEmpty = false)
            => this.FirstOrDefault(d => d.TypeName == typeName && MaterialPropertyClass.Matches(d.QualifierColl, qualifiers, ignoreEmpty));

        /// <summary>The tables of that type (numbered siblings included) whose qualifiers hold the given values.</summary>
        public List<IMaterialPropertyData> GetSheetCollByType(string typeName, IQualifierColl qualifiers, string appendFormat, bool ignoreOptions, bool ignoreEmpty)
            => this.Where(d => VariableTable.IsSameTypeName(d, typeName) && MaterialPropertyClass.Matches(d.QualifierColl, qualifiers, true)).ToList();

        public new IEnumeratorCpp GetEnumerator() => new EnumeratorCpp<IMaterialPropertyData>(this);
        IEnumerator<IMaterialPropertyData> IEnumerable<IMaterialPropertyData>.GetEnumerator() => ((List<IMaterialPropertyData>)this).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ((List<IMaterialPropertyData>)this).GetEnumerator();
    }

    public interface IMaterialProperty : ITabularData
    {
        uint ID { get; }
        string TypeName { get; set; }
        string Name { get; set; }
        string DefinitionMethod { get; set; }
        string Behavior { get; set; }
        bool Suppressed { get; set; }
        string Glossary { get; set; }
        IQualifierColl QualifierColl { get; set; }
        IMaterialPropertyDataColl MaterialPropertyDatas { get; }
        IMaterialPropertyData GetMaterialPropertyDataByType(string typeName, string definitionMethod = "", string behavior = "");
        IMaterialPropertyData GetMaterialPropertyDataByQualifier(string typeName, IQualifierColl qualifiers);
        IDataVariable GetVariableByType(string typeName);
        void DoExcludeMaterialPropertyDatas();
        IMaterialProperty Clone();
        void Clone(IMaterialProperty source);
    }

    public class MaterialPropertyClass : EDBaseClass, IMaterialProperty
    {
        public MaterialPropertyClass() { }
        public MaterialPropertyClass(string typeName) { TypeName = typeName; }
        public string DefinitionMethod { get; set; } = string.Empty;
        public string Behavior { get; set; } = string.Empty;
        public IQualifierColl QualifierColl { get; set; } = new QualifierCollClass();
        public IMaterialPropertyDataColl MaterialPropertyDatas => Datas;
        MaterialPropertyDataCollClass _datas;
        internal MaterialPropertyDataCollClass Datas { get => _datas ?? (_datas = new MaterialPropertyDataCollClass { Owner = this }); private set { _datas = value; _datas.Owner = this; } }

        // The property seen as tabular data: one sheet per table.
        public ISheetInfoIter GetSheetInfoIter() => new SheetInfoIter(Datas.Cast<ISheetInfo>());

        public IMaterialPropertyData GetMaterialPropertyDataByType(string typeName, string definitionMethod = "", string behavior = "")
            => Datas.FirstOrDefault(d => d.TypeName == typeName && (string.IsNullOrEmpty(definitionMethod) || d.DefinitionMethod == definitionMethod) && (string.IsNullOrEmpty(behavior) || d.Behavior == behavior))
               ?? Datas.FirstOrDefault(d => d.TypeName == typeName && string.IsNullOrEmpty(definitionMethod) && string.IsNullOrEmpty(behavior));

        /// <summary>The table of that type whose qualifiers include every given qualifier value.</summary>
        public IMaterialPropertyData GetMaterialPropertyDataByQualifier(string typeName, IQualifierColl qualifiers)
            => Datas.FirstOrDefault(d => d.TypeName == typeName && Matches(d.QualifierColl, qualifiers, true));

        public IMaterialPropertyData GetMaterialPropertyDataByQualifierWithoutOptions(string typeName, IQualifierColl qualifiers)
            => Datas.FirstOrDefault(d => d.TypeName == typeName && Matches(d.QualifierColl, qualifiers, false));

        internal static bool Matches(IQualifierColl have, IQualifierColl want, bool ignoreEmpty)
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
            foreach (IMaterialPropertyData d in Datas)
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
            foreach (IMaterialPropertyData d in (IEnumerable<IMaterialPropertyData>)s.MaterialPropertyDatas) Datas.Add(d.Clone());
        }

        public MaterialPropertyDataClass AddPropertyData(string typeName)
        {
            var d = new MaterialPropertyDataClass(typeName);
            Datas.Add(d);
            return d;
        }
    }

    public interface IMaterialPropertyColl : IListCpp, IEnumerable<IMaterialProperty>
    {
        IMaterialProperty GetByType(string typeName);
        IMaterialProperty Get(int index);
        void Add(IMaterialProperty property);
        void Remove(IMaterialProperty property);
        IMaterialProperty AddNew();
        new IEnumeratorCpp GetEnumerator();
    }

    public class MaterialPropertyCollClass : List<IMaterialProperty>, IMaterialPropertyColl
    {
        internal MaterialClass Owner { get; set; }
        public IMaterialProperty GetByType(string typeName) => this.FirstOrDefault(p => p.TypeName == typeName);
        public IMaterialProperty Get(int index) => index >= 0 && index < Count ? this[index] : null;
        public new void Add(IMaterialProperty p) { if (p is MaterialPropertyClass c) c.Owner = Owner; base.Add(p); }
        void IMaterialPropertyColl.Remove(IMaterialProperty p) { Remove(p); }
        public IMaterialProperty AddNew() { var p = new MaterialPropertyClass(); Add(p); return p; }
        public new IEnumeratorCpp GetEnumerator() => new EnumeratorCpp<IMaterialProperty>(this);
        IEnumerator<IMaterialProperty> IEnumerable<IMaterialProperty>.GetEnumerator() => ((List<IMaterialProperty>)this).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => ((List<IMaterialProperty>)this).GetEnumerator();
    }
}
