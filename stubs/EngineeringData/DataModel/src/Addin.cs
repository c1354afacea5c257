// Engineering Data data-model stand-in: lookups from objects of the material tree to their data objects, and the
// parent relations between data objects.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.DataModel
{
    public static class Addin
    {
        static readonly Dictionary<uint, DataObject> ById = new Dictionary<uint, DataObject>();
        static readonly Dictionary<DataReference, DataReference> Parents = new Dictionary<DataReference, DataReference>();
        static readonly Dictionary<string, DataReference> FieldVariables = new Dictionary<string, DataReference>();

        internal static void Register(uint id, DataObject dataObject) { lock (ById) ById[id] = dataObject; }
        internal static DataObject GetRegistered(uint id) { lock (ById) return ById.TryGetValue(id, out var o) ? o : null; }

        static DataReference Get(uint id)
        {
            lock (ById) return ById.TryGetValue(id, out var o) && o.Container != null && o.Container.GetDataObject(o.GetDataReference()) == o ? o.GetDataReference() : null;
        }

        public static DataReference GetMaterialDataReference(this uint id) => Get(id);
        public static DataReference GetMaterialDataReference(this IMaterial material) => material == null ? null : Get(material.ID);
        public static DataReference GetPropertyDataReference(this uint id) => Get(id);
        public static DataReference GetPropertyDataReference(this IMaterialProperty property) => property == null ? null : Get(property.ID);
        public static DataReference GetPropertyDataDataReference(this uint id) => Get(id);
        public static DataReference GetPropertyDataDataReference(this IVariableTable table) => table == null ? null : Get(table.ID);
        public static DataReference GetPropertyDataDataReference(VariableTable table) => table == null ? null : Get(table.ID);
        public static DataReference GetVariableDataReference(this uint id) => Get(id);
        public static DataReference GetVariableDataReference(this IDataVariable variable) => variable == null ? null : Get(variable.ID);

        /// <summary>Registers a data object (again), e.g. after an undo restored it.</summary>
        public static void AddDataReference(DataObject dataObject)
        {
            if (dataObject?.GetAdaptedObject() is EDBaseClass o) Register(o.ID, dataObject);
        }

        public static void AddParentRelation(DataReference child, DataReference parent) { if (child != null) lock (Parents) Parents[child] = parent; }
        public static DataReference GetParentRelation(DataReference child) { lock (Parents) return child != null && Parents.TryGetValue(child, out var p) ? p : null; }

        /// <summary>The data object of a material's field variable, made on first request.</summary>
        public static FieldVariableDataObject GetFieldVariableDataObject(DataReference material, string name)
        {
            var project = Melmedex.Core.DataModel.ProjectSystem.ProjectHolder.Current;
            if (material == null || project == null) return null;
            if (FieldVariables.TryGetValue(material + "|" + name, out var r) && project.TryBind<FieldVariableDataObject>(r) is FieldVariableDataObject existing) return existing;
            var container = project.GetContainerObjects(material.Container).OfType<DataObjectContainer>().FirstOrDefault();
            if (container == null) return null;
            var created = new FieldVariableDataObject(name, container) { Material = material };
            FieldVariables[material + "|" + name] = created.GetDataReference();
            return created;
        }

        public static void AddFieldVariableDataReference(DataReference material, FieldVariableClass fieldVariable, DataObjectContainer container)
        {
            var dataObject = GetFieldVariableDataObject(material, fieldVariable.TypeName);
            if (dataObject != null) { dataObject.QuantityType = fieldVariable.QuantityType; dataObject.Unit = fieldVariable.DefaultUnits; }
        }

        public static void RemoveFieldVariable(DataReference material, string name) { FieldVariables.Remove(material + "|" + name); }
        public static void RemoveFieldVariable(FieldVariableClass fieldVariable) { foreach (var k in FieldVariables.Keys.Where(k => k.EndsWith("|" + fieldVariable.TypeName)).ToList()) FieldVariables.Remove(k); }
    }

    /// <summary>Names the data model uses for geometry sources.</summary>
    public static class GeometryDataModel
    {
        public const string GeometryRootEntity = "GeometryRoot";
        public const string GeometryImportMaterialPropertiesAttribute = "ImportMaterialProperties";
        public static class SourceKeys { public const string EngineeringData = "EngineeringData"; }
    }

    /// <summary>Container type names of other add-ins the Engineering Data add-in reacts to.</summary>
    public static class ContainerType
    {
        public const string Geometry = "Geometry";
    }
}
