// Engineering Data data-model stand-in: registries of field variables and custom models, schema names, batch updates,
// variable data objects and the delimited-text import source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>A field variable offered in the toolbox (e.g. Temperature) with its default and limits.</summary>
    public class FieldVariableData
    {
        public string Name { get; set; }
        public string VariableName { get => Name; set => Name = value; }
        public string QuantityType { get; set; }
        public string Unit { get; set; }
        public double Data { get; set; }
        public double LowerLimit { get; set; } = double.MinValue;
        public double UpperLimit { get; set; } = double.MaxValue;
    }

    public class FieldVariableRegistry
    {
        static readonly FieldVariableRegistry _instance = new FieldVariableRegistry();
        public static FieldVariableRegistry Instance() => _instance;
        public List<FieldVariableData> ToolboxFieldVariables { get; } = new List<FieldVariableData>
        {
            new FieldVariableData { Name = "Temperature", QuantityType = "Temperature", Unit = "C", Data = 22 },
        };
        public void Save() { }
    }

    /// <summary>User-defined material models (properties named "User Material ...").</summary>
    public class CustomModelRegistry
    {
        static readonly CustomModelRegistry _instance = new CustomModelRegistry();
        public static CustomModelRegistry Instance() => _instance;
        public List<IMaterialProperty> CustomModels { get; } = new List<IMaterialProperty>();
        public void AddCustomModel(IMaterialProperty property, bool fromMetaData) { if (!CustomModels.Any(p => p.TypeName == property.TypeName)) CustomModels.Add(property); }
        public void Save() { }
    }

    /// <summary>Entity type names of the data model.</summary>
    public static class ModuleSystemSchema
    {
        public const string Material = "Material";
        public const string MaterialProperty = "MaterialProperty";
        public const string MaterialPropertyData = "MaterialPropertyData";
        public const string MaterialVariable = "MaterialVariable";
    }

    /// <summary>Brackets many changes to one data object so they signal once.</summary>
    public static class BatchUpdate
    {
        sealed class Scope : IDisposable { public void Dispose() { } }
        public static IDisposable BeginBatchUpdate(DataObject dataObject) => new Scope();
    }

    public class DataModifiedEventArgs : EventArgs
    {
        public DataModifiedEventArgs(string propertyName, DataModifiedEventArgs inner, bool isBatch) { PropertyName = propertyName; Inner = inner; IsBatch = isBatch; }
        public string PropertyName { get; }
        public DataModifiedEventArgs Inner { get; }
        public bool IsBatch { get; }
        public bool IsUnderlyingDataModified { get; set; } = true;
    }

    /// <summary>Base of data objects that stand for a variable of a table.</summary>
    public abstract class VariableDataObject : AdapterDataObject<IMaterialVariable>
    {
        protected VariableDataObject() { }
        protected VariableDataObject(string name, DataObjectContainer container) : base(name, container) { }
        protected VariableDataObject(IMaterialVariable variable, DataObjectContainer container) : base(variable, variable?.ID ?? 0, container, variable?.TypeName) { }
        /// <summary>Reacts to a change of the variable's data (values shown again).</summary>
        public void VariableDataObject_DataModified(object sender, DataModifiedEventArgs e) { RefreshPropertyValues(); }
    }

    /// <summary>
    /// A delimited text file to import into a property table: FileName, Delimiter, the first line to read (Readline)
    /// and the column names (Columns; else the file's first line). Values may carry a unit in brackets in the header.
    /// </summary>
    [DataEntity("DelimitedDataObject")]
    public class DelimitedDataObject : DataObject
    {
        public DelimitedDataObject() { }
        public DelimitedDataObject(IQueryContext context, DataReference materialPropertyData, object unitSystem) : base(null, null)
        {
            MaterialPropDataRef = materialPropertyData; UnitSystem = unitSystem as string ?? (unitSystem as DataReference)?.Name;
        }
        [Spec] public DataReference MaterialPropDataRef { get; set; }
        [Spec] public string UnitSystem { get; set; }
        [Spec] public string FileName { get; set; }
        [Spec] public string Delimiter { get; set; } = ",";
        [Spec] public int Readline { get; set; }
        [Spec] public List<string> Columns { get; set; }
        public Dictionary<string, List<double>> Data { get; } = new Dictionary<string, List<double>>();
        public Dictionary<string, string> Units { get; } = new Dictionary<string, string>();

        public void ReadFile()
        {
            Data.Clear(); Units.Clear();
            string[] delim = { string.IsNullOrEmpty(Delimiter) ? "," : Delimiter.Replace("\\t", "\t") };
            var lines = File.ReadAllLines(FileName).Skip(Math.Max(0, Readline)).Where(l => l.Trim().Length > 0).ToList();
            List<string> header = Columns != null && Columns.Count > 0 ? Columns : lines.First().Split(delim, StringSplitOptions.None).Select(h => h.Trim()).ToList();
            if (Columns == null || Columns.Count == 0) lines.RemoveAt(0);
            var names = new List<string>();
            foreach (string h in header)
            {
                int b = h.IndexOf('[');
                string name = b < 0 ? h : h.Substring(0, b).Trim();
                Units[name] = b < 0 ? string.Empty : h.Substring(b + 1).TrimEnd(']').Trim();
                Data[name] = new List<double>();
                names.Add(name);
            }
            foreach (string line in lines)
            {
                string[] cells = line.Split(delim, StringSplitOptions.None);
                for (int i = 0; i < names.Count && i < cells.Length; i++) Data[names[i]].Add(double.Parse(cells[i].Trim(), CultureInfo.InvariantCulture));
            }
        }
    }
}
