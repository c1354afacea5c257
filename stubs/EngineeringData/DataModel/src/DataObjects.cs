// Engineering Data data-model stand-in: data objects adapting the material tree (material, property, table, variable,
// mixture), addressed by the id of the object they adapt, with parent relations between them.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>Base of the data objects that adapt an object of the material tree.</summary>
    public abstract class AdapterDataObject<T> : TypedAdapterDataObject<T> where T : class
    {
        protected AdapterDataObject() { }
        protected AdapterDataObject(string name, DataObjectContainer container) : base(name, container) { }
        /// <summary>Named after the adapted object's type name (when it has one) and its id, e.g. "Density#115", so that the
        /// reference's BaseName is the type name.</summary>
        protected AdapterDataObject(T adapted, uint id, DataObjectContainer container, string baseName = null)
            : base(string.IsNullOrEmpty(baseName) ? id.ToString() : baseName + "#" + id, container)
        {
            // A new adapter of an object replaces the one made earlier in the same container.
            var earlier = Addin.GetRegistered(id);
            if (earlier != null && earlier != this && earlier.Container == container && container != null
                && container.GetDataObject(earlier.GetDataReference()) == earlier)
                container.DeleteDataObject(earlier);
            AdaptedObject = adapted;
            Addin.Register(id, this);
            if (container != null) CreateChildAdapters(container);
        }

        /// <summary>Gives the children of the adapted object (properties, their data, variables) their adapters,
        /// unless they have live ones in the container already, with parent relations to this one.</summary>
        protected virtual void CreateChildAdapters(DataObjectContainer container) { }

        internal static void EnsureChild<TChild>(DataObject parent, uint childId, DataObjectContainer container, System.Func<TChild> make) where TChild : DataObject
        {
            var existing = Addin.GetRegistered(childId);
            bool alive = existing != null && existing.Container == container && container.GetDataObject(existing.GetDataReference()) == existing;
            var child = alive ? existing : make();
            Addin.AddParentRelation(child.GetDataReference(), parent.GetDataReference());
        }

        protected void Reassign(T adapted, uint id) { AdaptedObject = adapted; Addin.Register(id, this); }

        public new void RefreshPropertyValues() { base.RefreshPropertyValues(); }
        /// <summary>Whether changes of the adapted object are signalled as changes of this data object.</summary>
        public bool SignalAdaptedObjectModification { get; set; } = true;
        public void SignalPropertyChanges(params string[] names) { }
        public void PrepareForDeletion(DataObjectContainer container) { }
        public void DeleteUnrestoredAdapter() { if (Container != null && AdaptedObject == null) Container.DeleteDataObject(this); }
    }

    [DataEntity("Material")]
    public class MaterialDataObject : AdapterDataObject<IMaterial>
    {
        public MaterialDataObject() { }
        public MaterialDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public MaterialDataObject(IMaterial material, DataObjectContainer container) : base(material, material.ID, container) { }
        protected override void CreateChildAdapters(DataObjectContainer container)
        {
            foreach (IMaterialProperty p in AdaptedObject.MaterialProperties)
                EnsureChild(this, p.ID, container, () => new MaterialPropertyDataObject(p, container));
        }
        public void ReassignMaterial(IMaterial material) { Reassign(material, material.ID); }
        public void ReassignMixture(IMixture mixture) { }

        [Spec] public string DisplayName { get => AdaptedObject?.DisplayName; set { if (AdaptedObject != null) AdaptedObject.DisplayName = value; } }
        [Spec] public string Description { get => AdaptedObject?.Description; set { if (AdaptedObject != null) AdaptedObject.Description = value; } }
        [Spec] public string Source { get => AdaptedObject?.Source; set { if (AdaptedObject != null) AdaptedObject.Source = value; } }
        [Spec] public string NameInSource { get => AdaptedObject?.NameInSource; set { if (AdaptedObject != null) AdaptedObject.NameInSource = value; } }
        [Spec] public bool Suppressed { get; set; }
        [Spec] public DataReference SourceFileReference { get; set; }
        [Spec(IsPersistent = false)] public DataReferenceSet MaterialProperties => new DataReferenceSet(AdaptedObject?.MaterialProperties.Select(p => Addin.GetPropertyDataReference(p.ID)).Where(r => r != null));
    }

    [DataEntity("MaterialProperty")]
    public class MaterialPropertyDataObject : AdapterDataObject<IMaterialProperty>
    {
        public MaterialPropertyDataObject() { }
        public MaterialPropertyDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public MaterialPropertyDataObject(IMaterialProperty property, DataObjectContainer container) : base(property, property.ID, container, property.TypeName) { }
        protected override void CreateChildAdapters(DataObjectContainer container)
        {
            foreach (IMaterialPropertyData d in AdaptedObject.MaterialPropertyDatas)
                EnsureChild(this, d.ID, container, () => new MaterialPropertyDataDataObject(d, container));
        }
        public void ReassignProperty(IMaterialProperty property) { Reassign(property, property.ID); }

        [Spec(IsPersistent = false)] public string TypeName => AdaptedObject?.TypeName;
        [Spec] public bool Suppressed { get => AdaptedObject != null && AdaptedObject.Suppressed; set { if (AdaptedObject != null) AdaptedObject.Suppressed = value; } }
        [Spec] public string Definition { get => AdaptedObject?.DefinitionMethod; set { if (AdaptedObject != null) AdaptedObject.DefinitionMethod = value; } }
        [Spec] public string Behavior { get => AdaptedObject?.Behavior; set { if (AdaptedObject != null) AdaptedObject.Behavior = value; } }
        [Spec(IsPersistent = false)] public DataReferenceSet PropertyDatas => new DataReferenceSet(AdaptedObject?.MaterialPropertyDatas.Select(d => Addin.GetPropertyDataDataReference(d.ID)).Where(r => r != null));
    }

    /// <summary>Base of the data objects that adapt a variable table.</summary>
    [DataEntity("VariableTable")]
    public class VariableTableDataObject : AdapterDataObject<IVariableTable>
    {
        public VariableTableDataObject() { }
        public VariableTableDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public VariableTableDataObject(IVariableTable table, DataObjectContainer container) : base(table, table.ID, container, table.TypeName) { }
        protected override void CreateChildAdapters(DataObjectContainer container)
        {
            if (AdaptedObject.Variables == null) return;
            foreach (IDataVariable v in AdaptedObject.Variables)
                if (v is IMaterialVariable mv) EnsureChild(this, mv.ID, container, () => new MaterialVariableDataObject(mv, container));
        }
        public void ReassignVariableTable(IVariableTable table) { Reassign(table, table.ID); }
        [Spec(IsPersistent = false)] public string TypeName => AdaptedObject?.TypeName;
        [Spec] public bool Suppressed { get => AdaptedObject != null && AdaptedObject.Suppressed; set { if (AdaptedObject != null) AdaptedObject.Suppressed = value; } }
        [Spec(IsPersistent = false)] public string Definition => AdaptedObject?.DefinitionMethod;
        [Spec(IsPersistent = false)] public string Behavior => AdaptedObject?.Behavior;
        [Spec(IsPersistent = false)] public int RowsCount => AdaptedObject?.RowsCount ?? 0;
    }

    [DataEntity("MaterialPropertyData")]
    public class MaterialPropertyDataDataObject : VariableTableDataObject
    {
        public MaterialPropertyDataDataObject() { }
        public MaterialPropertyDataDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public MaterialPropertyDataDataObject(IMaterialPropertyData data, DataObjectContainer container) : base(data, container) { }
        public new IMaterialPropertyData AdaptedObject => base.AdaptedObject as IMaterialPropertyData;
    }

    [DataEntity("MaterialVariable")]
    public class MaterialVariableDataObject : VariableDataObject
    {
        public MaterialVariableDataObject() { }
        public MaterialVariableDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public MaterialVariableDataObject(IMaterialVariable variable, DataObjectContainer container) : base(variable, container) { }
        public MaterialVariableDataObject(IDataVariable variable, DataObjectContainer container) : this(variable as IMaterialVariable, container) { }
        public void ReassignVariable(IDataVariable variable) { Reassign(variable as IMaterialVariable, variable.ID); }

        [Spec(IsPersistent = false)] public string TypeName => AdaptedObject?.TypeName;
        /// <summary>How the variable's value shows and whether it can be a parameter.</summary>
        public SpecAttribute TypeSpec { get; } = new SpecAttribute();
        [Spec(IsPersistent = false)] public string QuantityType => AdaptedObject?.QuantityType;
        [Spec(IsPersistent = false)] public string Unit => AdaptedObject?.DefaultUnits;
    }

    [DataEntity("Mixture")]
    public class MixtureDataObject : AdapterDataObject<IMixture>
    {
        public MixtureDataObject() { }
        public MixtureDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public MixtureDataObject(IMixture mixture, DataObjectContainer container) : base(mixture, mixture.ID, container) { }
        public void ReassignMixture(IMixture mixture) { Reassign(mixture, mixture.ID); }
        public void ReassignMaterial(IMaterial material) { }

        [Spec] public string DisplayName { get => AdaptedObject?.DisplayName; set { if (AdaptedObject != null) AdaptedObject.DisplayName = value; } }
        [Spec] public string NameInSource { get => AdaptedObject?.NameInSource; set { if (AdaptedObject != null) AdaptedObject.NameInSource = value; } }
        [Spec(IsPersistent = false)] public DataReferenceSet MaterialList => new DataReferenceSet(AdaptedObject?.MaterialList.Select(m => Addin.GetMaterialDataReference(m)).Where(r => r != null));
    }

    /// <summary>A field variable (e.g. Temperature) of a material, by name.</summary>
    [DataEntity("FieldVariableDataObject")]
    public class FieldVariableDataObject : DataObject
    {
        public FieldVariableDataObject() { }
        public FieldVariableDataObject(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public DataReference Material { get; set; }
        [Spec] public string QuantityType { get; set; }
        [Spec] public string Unit { get; set; }
        [Spec] public string DataString { get; set; }
        [Spec] public string LowerLimitString { get; set; }
        [Spec] public string UpperLimitString { get; set; }
    }

    /// <summary>Connections of a container to its upstream sources and the material files read from them.</summary>
    [DataEntity("ContainerConnections")]
    public class ContainerConnectionsDataObject : DataObject
    {
        public ContainerConnectionsDataObject() { }
        public ContainerConnectionsDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public Dictionary<DataReference, Guid> Connections { get; } = new Dictionary<DataReference, Guid>();
        public Dictionary<DataReference, string> MaterialFiles { get; } = new Dictionary<DataReference, string>();
        public void AddConnection(DataReference source, Guid key) { Connections[source] = key; }
    }
}
