// Engineering Data stand-in: materials and material collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melviren.ComponentSystem;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Material
{
    public interface IMaterial
    {
        uint ID { get; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string NameInSource { get; set; }
        string Description { get; set; }
        string Source { get; set; }
        string DataTransferID { get; set; }
        IMaterialPropertyColl MaterialProperties { get; }
        IMaterialProperty GetPropertyByType(string typeName);
        string UniqueSource(object context);
        void UniqueSource(object context, string source);
        string UniqueSourceForResume(object context, string source);
        void AddLookUpData(string containerId, string fileId, string materialId);
        bool EqualsTo(IMaterial other);
        void Clone(IMaterial source);
        IMaterial Clone();
        IDisposable SuspendModificationEvents();
        void ResetPreviousTransferIds();
        IMaterialProperty IncludeProperty2(IMaterial master, string propertyName, IQualifierColl qualifiers, bool useDefinitionMethodInName);
    }

    public class MaterialClass : EDBaseClass, IMaterial
    {
        readonly List<string> _previousTransferIds = new List<string>();
        string _displayName = string.Empty;

        public MaterialClass() { }

        public override string Name { get => _displayName; set => _displayName = value ?? string.Empty; }
        public string DisplayName { get => _displayName; set => _displayName = value ?? string.Empty; }
        public string NameInSource { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string Source { get; set; } = string.Empty;
        public string DataTransferID { get; set; } = Guid.NewGuid().ToString();
        public bool WatchChildren { get; set; } = true;
        public HashSet<string> LookUpData { get; } = new HashSet<string>();
        public IMaterialPropertyColl MaterialProperties => Props;
        MaterialPropertyCollClass _props;
        internal MaterialPropertyCollClass Props { get => _props ?? (_props = new MaterialPropertyCollClass { Owner = this }); private set { _props = value; _props.Owner = this; } }

        public IMaterialProperty GetPropertyByType(string typeName) => Props.GetByType(typeName);

        public MaterialPropertyClass AddProperty(string typeName)
        {
            var p = new MaterialPropertyClass(typeName);
            Props.Add(p);
            return p;
        }

        /// <summary>The data-source string the material came from (its name there is NameInSource); the add-in records and reads it as a plain source.</summary>
        public string UniqueSource(object context) => Source ?? string.Empty;
        public void UniqueSource(object context, string source)
        {
            Source = source ?? string.Empty; if (string.IsNullOrEmpty(NameInSource)) NameInSource = DisplayName;
        }
        public string UniqueSourceForResume(object context, string source) => string.IsNullOrEmpty(source) ? UniqueSource(context) : source;

        public void AddLookUpData(string containerId, string fileId, string materialId) { LookUpData.Add(containerId + ":" + fileId + ":" + materialId); }

        public void AddPreviousTransferId(string id) { if (!string.IsNullOrEmpty(id) && !_previousTransferIds.Contains(id)) _previousTransferIds.Add(id); }
        public int GetPreviousTransferIDsCount() => _previousTransferIds.Count;
        public string GetPreviousTransferID(int i) => _previousTransferIds[i];
        public void ResetPreviousTransferIds() { _previousTransferIds.Clear(); }

        /// <summary>Same name and the same properties with the same table values.</summary>
        public bool EqualsTo(IMaterial other)
        {
            bool equal = Compare(other);
            _lastState = equal ? EnumEDChangedType.Identical : EnumEDChangedType.Changed;
            return equal;
        }

        bool Compare(IMaterial other)
        {
            if (other == null || other.DisplayName != DisplayName || other.MaterialProperties.Count != Props.Count) return false;
            foreach (IMaterialProperty p in Props)
            {
                IMaterialProperty o = other.GetPropertyByType(p.TypeName);
                if (o == null || o.MaterialPropertyDatas.Count != p.MaterialPropertyDatas.Count) return false;
                foreach (IMaterialPropertyData d in p.MaterialPropertyDatas)
                {
                    IMaterialPropertyData od = o.GetMaterialPropertyDataByQualifier(d.TypeName, d.QualifierColl);
                    if (od == null || od.RowsCount != d.RowsCount) return false;
                    foreach (IDataVariable v in d.Variables)
                    {
                        IDataVariable ov = od.GetVariableByType(v.TypeName);
                        if (ov == null || ov.DatumColl.Count != v.DatumColl.Count) return false;
                        for (int i = 0; i < v.DatumColl.Count; i++)
                            if (!Util.DBL_Equal(v.DatumColl.Get(i)?.Value ?? 0, ov.DatumColl.Get(i)?.Value ?? 0)) return false;
                    }
                }
            }
            return true;
        }

        public void Clone(IMaterial s)
        {
            DisplayName = s.DisplayName; NameInSource = s.NameInSource; Description = s.Description; Source = s.Source;
            Props = new MaterialPropertyCollClass();
            foreach (IMaterialProperty p in (IEnumerable<IMaterialProperty>)s.MaterialProperties) Props.Add(p.Clone());
        }

        public IMaterial Clone() { var m = new MaterialClass(); m.Clone(this); m.DataTransferID = DataTransferID; return m; }

        /// <summary>Copies in the properties of another material that this one lacks.</summary>
        /// <summary>
        /// Takes the other material's values into this one; tables and variables this one has and the other lacks are
        /// listed (not deleted). Returns whether anything changed.
        /// </summary>
        public bool MergeWithoutDelete(IMaterial other, ref List<VariableTable> tablesToRemove, ref List<Variable> variablesToRemove)
        {
            bool changed = !EqualsTo(other);
            foreach (IMaterialProperty p in (IEnumerable<IMaterialProperty>)Props)
            {
                IMaterialProperty o = other.GetPropertyByType(p.TypeName);
                foreach (IMaterialPropertyData d in (IEnumerable<IMaterialPropertyData>)p.MaterialPropertyDatas)
                {
                    IMaterialPropertyData od = o?.GetMaterialPropertyDataByQualifier(d.TypeName, d.QualifierColl);
                    if (od == null) { if (d is VariableTable vt) tablesToRemove.Add(vt); continue; }
                    foreach (IDataVariable v in (IEnumerable<IDataVariable>)d.Variables)
                    {
                        IDataVariable ov = od.GetVariableByType(v.TypeName);
                        if (ov == null) { if (v is Variable vv) variablesToRemove.Add(vv); continue; }
                        v.Clone(ov);
                    }
                }
            }
            MergeWithoutDelete(other);
            return changed;
        }

        public void MergeWithoutDelete(IMaterial other)
        {
            foreach (IMaterialProperty p in (IEnumerable<IMaterialProperty>)other.MaterialProperties)
                if (GetPropertyByType(p.TypeName) == null) Props.Add(p.Clone());
        }

        /// <summary>
        /// Adds the property of that name from the master material (its tables whose qualifiers hold the given
        /// definition and behavior), or returns the material's own property of that name when it has one; null when the
        /// master defines no property of that name.
        /// </summary>
        public IMaterialProperty IncludeProperty2(IMaterial master, string propertyName, IQualifierColl qualifiers, bool useDefinitionMethodInName)
        {
            IMaterialProperty existing = GetPropertyByType(propertyName);
            if (existing != null) return existing;
            IMaterialProperty source = master?.GetPropertyByType(propertyName);
            if (source == null) return null;
            var p = new MaterialPropertyClass(propertyName) { Glossary = source.Glossary };
            foreach (IMaterialPropertyData d in (IEnumerable<IMaterialPropertyData>)source.MaterialPropertyDatas)
                if (MaterialPropertyClass.Matches(d.QualifierColl, OnlyDefinitionAndBehavior(qualifiers), true)) p.MaterialPropertyDatas.Add(d.Clone());
            if (qualifiers != null) p.QualifierColl = QualifierCollHelper.CreateQualifierColl(qualifiers);
            p.DefinitionMethod = qualifiers?.GetByName(QualifierCollHelper.DefinitionName)?.Qualification ?? p.MaterialPropertyDatas.Select(d => d.DefinitionMethod).FirstOrDefault() ?? string.Empty;
            p.Behavior = qualifiers?.GetByName(QualifierCollHelper.BehaviorName)?.Qualification ?? p.MaterialPropertyDatas.Select(d => d.Behavior).FirstOrDefault() ?? string.Empty;
            Props.Add(p);
            return p;
        }

        static IQualifierColl OnlyDefinitionAndBehavior(IQualifierColl q)
        {
            var c = new QualifierCollClass();
            foreach (string n in new[] { QualifierCollHelper.DefinitionName, QualifierCollHelper.BehaviorName })
                if (!string.IsNullOrEmpty(q?.GetByName(n)?.Qualification)) c.Add(n, q.GetByName(n).Qualification);
            return c;
        }

        public IDisposable SuspendModificationEvents() => new Scope();
        public IDisposable BeginBatchUpdate() => new Scope();
        EnumEDChangedType _lastState = EnumEDChangedType.Changed;

        /// <summary>The result of the last EqualsTo call.</summary>
        public void GetLastState(ref EnumEDChangedType state, ref string lastState) { state = _lastState; lastState = _lastState.ToString(); }

        /// <summary>The qualifiers a new table of the property gets: the property's own plus definition and behavior.</summary>
        public static IQualifierColl QualifierConsolidation(IMaterialProperty property, string definition, string behavior, IQualifierColl qualifiers)
        {
            var c = (QualifierCollClass)QualifierCollHelper.CreateQualifierColl(qualifiers);
            if (!string.IsNullOrEmpty(definition)) c.Add(QualifierCollHelper.DefinitionName, definition);
            else if (property != null && !c.ContainsKey(QualifierCollHelper.DefinitionName) && !string.IsNullOrEmpty(property.DefinitionMethod)) c.Add(QualifierCollHelper.DefinitionName, property.DefinitionMethod);
            if (!string.IsNullOrEmpty(behavior)) c.Add(QualifierCollHelper.BehaviorName, behavior);
            else if (property != null && !c.ContainsKey(QualifierCollHelper.BehaviorName) && !string.IsNullOrEmpty(property.Behavior)) c.Add(QualifierCollHelper.BehaviorName, property.Behavior);
            return c;
        }

        /// <summary>Copies the metadata (glossary) of the master property to the material's property of that type.</summary>
        public static void SetExtraMetaData(IMaterial material, IMaterialProperty master)
        {
            IMaterialProperty p = material?.GetPropertyByType(master.TypeName);
            if (p != null && string.IsNullOrEmpty(p.Glossary)) p.Glossary = master.Glossary;
        }

        sealed class Scope : IDisposable { public void Dispose() { } }
    }

    public interface IMaterialColl : IListCpp, IEnumerable<IMaterial>
    {
        new IEnumeratorCpp GetEnumerator();
        IMaterial Get(int index);
        IMaterial GetByName(string name);
        IMaterial AddNew();
        void Add(IMaterial material);
        void Remove(IMaterial material);
        string GetUniqueName(string name);
        void SetDefault(string key, IMaterial material);
    }

    public class MaterialCollClass : IMaterialColl
    {
        readonly List<IMaterial> _items = new List<IMaterial>();
        public int Count => _items.Count;
        public Dictionary<string, IMaterial> Defaults { get; } = new Dictionary<string, IMaterial>();
        public IMaterial Get(int index) => index >= 0 && index < _items.Count ? _items[index] : null;
        public IMaterial GetByName(string name) => _items.FirstOrDefault(m => m.DisplayName == name);
        public IMaterial AddNew() { var m = new MaterialClass(); _items.Add(m); return m; }
        public void Add(IMaterial material) { if (material != null && !_items.Contains(material)) _items.Add(material); }
        public void Remove(IMaterial material) { _items.Remove(material); }
        public void SetDefault(string key, IMaterial material) { Defaults[key] = material; }

        /// <summary>The name itself when free, else the name followed by " 2", " 3", ...</summary>
        public string GetUniqueName(string name)
        {
            if (GetByName(name) == null) return name;
            string baseName = Util.GetTrimmedString(name, " #", out _);
            for (int i = 2; ; i++) if (GetByName(baseName + " " + i) == null) return baseName + " " + i;
        }

        public IDisposable BeginBatchUpdate() => new MaterialClass().BeginBatchUpdate();
        public IEnumeratorCpp GetEnumerator() => new EnumeratorCpp<IMaterial>(_items);
        IEnumerator<IMaterial> IEnumerable<IMaterial>.GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.ToList().GetEnumerator();
    }
}
