// Engineering Data stand-in: MatML 3.1 reader and writer for the subset the add-in uses, plus the MixML 1.0 mixture list.
// Layout: EngineeringData/Materials/MatML_Doc with Material/BulkDetails (Name, Description, PropertyData) and
// Metadata (PropertyDetails = property type, ParameterDetails = variable with unit). A PropertyData is one table:
// its Data holds the table type name, its Qualifiers the table qualifiers, its ParameterValues the columns
// (comma separated values, qualifiers "Variable Type" and "Quantity Type"). Mixtures: EngineeringData/Mixtures/Mixture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;

namespace Melmedex.EngineeringData.MatMLReaderWriter
{
    public class MatMLReaderWriterClass : IReaderWriterItf
    {
        public const string MatMLFormat = "MatML31";
        public const string MixMLFormat = "MixML10";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static string PathOf(string source) => DataProviderManager.IsValidDataSourcePath(source) ? DataProviderManager.GetUniqueIDFromDataSourceStr(source) : source;

        public static string ReadTitle(string path)
        {
            try { var d = new XmlDocument(); d.Load(path); return d.SelectSingleNode("/EngineeringData/Notes")?.InnerText; } catch (Exception) { return null; }
        }

        #region read
        public void Load(string source, IMaterialColl materials, object arg, bool foundations, IMaterial master)
        {
            var doc = new XmlDocument();
            doc.Load(PathOf(source));
            string src = DataProviderManager.IsValidDataSourcePath(source) ? source : DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(source, true);
            foreach (MaterialClass m in ReadMaterials(doc))
            {
                m.Source = src;
                m.NameInSource = m.DisplayName;
                if (master != null)
                    foreach (IMaterialProperty p in m.MaterialProperties) MaterialClass.SetExtraMetaData(m, master.GetPropertyByType(p.TypeName) ?? p);
                materials.Add(m);
            }
        }

        /// <summary>Reads the material of that name from the source into the given material.</summary>
        public void Load(string source, IMaterial material, string name, bool foundations, IMaterial master)
        {
            var all = new MaterialCollClass();
            Load(source, all, null, foundations, master);
            IMaterial found = all.GetByName(name);
            if (found == null) throw new ArgumentException("No material \"" + name + "\" in " + source + ".");
            material.Clone(found);
            material.NameInSource = found.NameInSource;
        }

        public void Load(string source, IMixtureColl mixtures, object arg, bool foundations, object progressMon)
        {
            var doc = new XmlDocument();
            doc.Load(PathOf(source));
            var materials = new MaterialCollClass();
            foreach (var m in ReadMaterials(doc)) materials.Add(m);
            foreach (XmlNode x in doc.SelectNodes("/EngineeringData/Mixtures/Mixture"))
            {
                var mix = new MixtureClass { DisplayName = x.SelectSingleNode("Name")?.InnerText ?? string.Empty, Source = source };
                mix.NameInSource = mix.DisplayName;
                foreach (XmlNode mm in x.SelectNodes("Material"))
                {
                    IMaterial mat = materials.GetByName(mm.InnerText);
                    if (mat != null) mix.Add(mat);
                }
                mixtures.Add(mix);
            }
        }

        internal static List<MaterialClass> ReadMaterials(XmlDocument doc)
        {
            var result = new List<MaterialClass>();
            foreach (XmlNode matDoc in doc.SelectNodes("//MatML_Doc"))
            {
                var props = new Dictionary<string, string>(); var pars = new Dictionary<string, XmlNode>();
                foreach (XmlNode n in matDoc.SelectNodes("Metadata/PropertyDetails")) props[n.Attributes["id"].Value] = n.SelectSingleNode("Name")?.InnerText;
                foreach (XmlNode n in matDoc.SelectNodes("Metadata/ParameterDetails")) pars[n.Attributes["id"].Value] = n;
                foreach (XmlNode xm in matDoc.SelectNodes("Material"))
                {
                    var m = new MaterialClass { DisplayName = xm.SelectSingleNode("BulkDetails/Name")?.InnerText ?? string.Empty, Description = xm.SelectSingleNode("BulkDetails/Description")?.InnerText ?? string.Empty };
                    foreach (XmlNode pd in xm.SelectNodes("BulkDetails/PropertyData"))
                    {
                        string propName = props.TryGetValue(pd.Attributes["property"]?.Value ?? "", out var pn) ? pn : "Property";
                        var prop = (MaterialPropertyClass)m.GetPropertyByType(propName) ?? m.AddProperty(propName);
                        var table = prop.AddPropertyData(pd.SelectSingleNode("Data")?.InnerText ?? propName);
                        ReadQualifiers(pd, (QualifierCollClass)table.QualifierColl);
                        if (pd.Attributes["suppressed"]?.Value == "true") table.Suppressed = true;
                        foreach (XmlNode pv in pd.SelectNodes("ParameterValue"))
                        {
                            XmlNode det = pars.TryGetValue(pv.Attributes["parameter"]?.Value ?? "", out var d) ? d : null;
                            // a variable whose qualifiers offer options (e.g. the interpolation options) is an options variable
                            MaterialVariableClass v = pv.SelectSingleNode("Qualifier[@options]") == null ? new MaterialVariableClass() : new OptionsVariableClass();
                            v.TypeName = det?.SelectSingleNode("Name")?.InnerText ?? string.Empty; v.DefaultUnits = det?.SelectSingleNode("Units/Unit/Name")?.InnerText ?? string.Empty; v.Owner = table;
                            ReadQualifiers(pv, (QualifierCollClass)v.QualifierColl);
                            v.Dependent = v.QualifierColl.GetByName("Variable Type")?.Qualification != "Independent";
                            v.QuantityType = v.QualifierColl.GetByName("Quantity Type")?.Qualification ?? string.Empty;
                            string data = pv.SelectSingleNode("Data")?.InnerText ?? string.Empty;
                            int row = 0;
                            foreach (string s in data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                v.SetDatum(row++, s.Trim() == "*" ? Util.UndefinedValue : double.Parse(s, Inv), v.DefaultUnits, false);
                            table.AddVariable(v, false);
                        }
                        prop.DefinitionMethod = table.DefinitionMethod;
                        prop.Behavior = table.Behavior;
                    }
                    result.Add(m);
                }
            }
            return result;
        }

        static void ReadQualifiers(XmlNode parent, QualifierCollClass into)
        {
            foreach (XmlNode q in parent.SelectNodes("Qualifier"))
            {
                var qc = new QualifierClass(q.Attributes["name"]?.Value ?? string.Empty, q.InnerText);
                string opts = q.Attributes["options"]?.Value;
                if (!string.IsNullOrEmpty(opts)) qc.QualificationOptions.AddRange(opts.Split(new[] { ",," }, StringSplitOptions.RemoveEmptyEntries));
                into.Add(qc);
            }
        }
        #endregion

        #region write
        public void Save(IMaterialColl materials, string destination, bool replace, bool overwrite, bool applyScaleOffset, string unitSystem)
        {
            Write(materials, null, destination, replace, overwrite, unitSystem);
        }

        public void Save(IMixtureColl mixtures, string destination, bool replace, bool overwrite, bool applyScaleOffset, string unitSystem)
        {
            var materials = new MaterialCollClass();
            foreach (IMixture mix in mixtures) foreach (IMaterial m in mix.MaterialList) materials.Add(m);
            Write(materials, mixtures, destination, replace, overwrite, unitSystem);
        }

        public void ProjectSave(IMaterialColl materials, string destination, string unitSystem) => Write(materials, null, destination, true, true, unitSystem);

        public void SaveForTransfer(IMaterialColl materials, string destination, bool replace, bool overwrite, bool applyScaleOffset, bool writeIds, string unitSystem)
            => Write(materials, null, destination, replace, overwrite, unitSystem);

        /// <summary>Writes the materials; without overwrite, materials already in the file are kept unless replaced by name.</summary>
        void Write(IMaterialColl materials, IMixtureColl mixtures, string destination, bool replace, bool overwrite, string unitSystem)
        {
            string path = PathOf(destination);
            var all = new List<IMaterial>();
            if (!overwrite && File.Exists(path))
            {
                var old = new XmlDocument(); old.Load(path);
                foreach (var m in ReadMaterials(old))
                    if (!replace || materials.GetByName(m.DisplayName) == null) all.Add(m);
            }
            all.AddRange(materials);
            var doc = new XmlDocument();
            XmlElement root = El(doc, doc, "EngineeringData");
            root.SetAttribute("version", "3.1");
            El(doc, root, "Notes");
            XmlElement matDoc = El(doc, El(doc, root, "Materials"), "MatML_Doc");
            var propIds = new Dictionary<string, string>(); var parIds = new Dictionary<string, string>();
            var rows = new List<XmlElement>();
            foreach (IMaterial m in all)
            {
                XmlElement bulk = El(doc, El(doc, matDoc, "Material"), "BulkDetails");
                El(doc, bulk, "Name").InnerText = m.DisplayName;
                if (!string.IsNullOrEmpty(m.Description)) El(doc, bulk, "Description").InnerText = m.Description;
                foreach (IMaterialProperty p in m.MaterialProperties)
                    foreach (IMaterialPropertyData t in p.MaterialPropertyDatas)
                    {
                        XmlElement pd = El(doc, bulk, "PropertyData");
                        pd.SetAttribute("property", Id(propIds, p.TypeName, "pr"));
                        if (t.Suppressed || p.Suppressed) pd.SetAttribute("suppressed", "true");
                        XmlElement data = El(doc, pd, "Data"); data.SetAttribute("format", "string"); data.InnerText = t.TypeName;
                        WriteQualifiers(doc, pd, t.QualifierColl);
                        foreach (IDataVariable v in t.Variables)
                        {
                            string unit = string.IsNullOrEmpty(unitSystem) ? v.DefaultUnits : Util.UnitsManagerWrapper.GetQuantityUnitForUnitSystem(unitSystem, v.QuantityType);
                            if (string.IsNullOrEmpty(unit)) unit = v.DefaultUnits;
                            XmlElement pv = El(doc, pd, "ParameterValue");
                            pv.SetAttribute("parameter", Id(parIds, v.TypeName + "\u0001" + unit, "pa"));
                            pv.SetAttribute("format", "float");
                            El(doc, pv, "Data").InnerText = string.Join(",", v.DatumColl.Cast<IDatum>().Select(d => d == null || Util.IsUndefinedValue(d.Value) ? "*" : d.GetConvertedDatum(unit, v.QuantityType).Value.ToString("R", Inv)));
                            var q = (QualifierCollClass)QualifierCollHelper.CreateQualifierColl(v.QualifierColl);
                            q.Add("Variable Type", v.Dependent ? "Dependent" : "Independent");
                            if (!string.IsNullOrEmpty(v.QuantityType)) q.Add("Quantity Type", v.QuantityType);
                            WriteQualifiers(doc, pv, q);
                        }
                    }
            }
            XmlElement meta = El(doc, matDoc, "Metadata");
            foreach (var kv in parIds)
            {
                XmlElement d = El(doc, meta, "ParameterDetails"); d.SetAttribute("id", kv.Value);
                string[] nu = kv.Key.Split('\u0001');
                El(doc, d, "Name").InnerText = nu[0];
                if (nu[1].Length > 0) El(doc, El(doc, El(doc, d, "Units"), "Unit"), "Name").InnerText = nu[1]; else El(doc, d, "Unitless");
            }
            foreach (var kv in propIds) { XmlElement d = El(doc, meta, "PropertyDetails"); d.SetAttribute("id", kv.Value); El(doc, d, "Name").InnerText = kv.Key; }
            if (mixtures != null)
            {
                XmlElement mixes = El(doc, root, "Mixtures");
                foreach (IMixture mix in mixtures)
                {
                    XmlElement x = El(doc, mixes, "Mixture");
                    El(doc, x, "Name").InnerText = mix.DisplayName;
                    foreach (IMaterial m in mix.MaterialList) El(doc, x, "Material").InnerText = m.DisplayName;
                }
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            doc.Save(path);
        }

        static void WriteQualifiers(XmlDocument doc, XmlElement parent, IQualifierColl q)
        {
            foreach (var item in q)
            {
                XmlElement e = El(doc, parent, "Qualifier");
                e.SetAttribute("name", item.Name);
                if (item.QualificationOptions.Count > 0) e.SetAttribute("options", string.Join(",,", item.QualificationOptions));
                e.InnerText = item.Qualification ?? string.Empty;
            }
        }

        static string Id(Dictionary<string, string> ids, string key, string prefix)
        {
            if (!ids.TryGetValue(key, out string id)) ids[key] = id = prefix + ids.Count;
            return id;
        }

        static XmlElement El(XmlDocument doc, XmlNode parent, string name) => (XmlElement)parent.AppendChild(doc.CreateElement(name));
        #endregion
    }

    /// <summary>Reads metadata files (MatML) into a material that defines every known property.</summary>
    public class MatMLXmlTextReader
    {
        public void LoadMetaFile(string path, MaterialClass into, string materialName, ref Dictionary<string, string> glossary)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            foreach (MaterialClass m in MatMLReaderWriterClass.ReadMaterials(doc))
            {
                if (!string.IsNullOrEmpty(materialName) && m.DisplayName != materialName) continue;
                foreach (IMaterialProperty p in m.MaterialProperties) into.MaterialProperties.Add(p);
            }
            foreach (XmlNode n in doc.SelectNodes("//Metadata/*[Notes]"))
            {
                string name = n.SelectSingleNode("Name")?.InnerText;
                if (!string.IsNullOrEmpty(name) && !glossary.ContainsKey(name)) glossary[name] = n.SelectSingleNode("Notes").InnerText;
            }
        }
    }
}
