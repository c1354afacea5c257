// ROM interop stand-in: file extensions, temporary folder, file inspection and validation.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melmedex.Rom.Interop.Common
{
    public static class Constants
    {
        public const string MeshFileExtension = "rommsh";
        public const string ProjectFileExtension = "romprj";
        public const string RomFileExtension = "romdat";
        public const string SnapshotFileExtension = "romsnp";
        public const string SnapshotCacheFileExtension = "romcache";
        public const string ConfigurationFileExtension = "romcfg";
        public const string RomArchiveFileExtension = "romzip";
    }

    public enum FileValidationStatus { None, Valid, Warning, Error }

    public enum SelectableState { SS_Enabled, SS_Disabled }

    public static class RomObject
    {
        public static string TemporaryFolder { get; private set; } = Path.GetTempPath();

        public static void SetTemporaryFolder(string folder)
        {
            Directory.CreateDirectory(folder);
            TemporaryFolder = folder;
        }

        internal static JsonSerializerSettings Settings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace, Formatting = Formatting.Indented };

        internal static void Write(string path, object o) => File.WriteAllText(path, JsonConvert.SerializeObject(o, Settings));

        internal static void Read(string path, object o) => JsonConvert.PopulateObject(File.ReadAllText(path), o, Settings);

        /// <summary>Summary of a mesh, snapshot or project file: its JSON without the bulk data, plus their sizes.</summary>
        public static string InspectBinaryFile(string path)
        {
            var json = JObject.Parse(File.ReadAllText(path));
            var summary = new JObject();
            foreach (var property in json.Properties())
            {
                if (property.Value is JObject bulk && (property.Name == "data" || property.Name == "nodes" || property.Name == "edges" || property.Name == "faces" || property.Name == "elements"))
                    summary[property.Name + "Count"] = bulk.Count;
                else if (property.Name == "supports" && property.Value is JArray supports)
                    summary[property.Name] = new JArray(supports.Select(t => { var o = (JObject)t.DeepClone(); if (o["ids"] is JArray ids) { o.Remove("ids"); o["count"] = ids.Count; } return o; }));
                else if (property.Name == "AllSnapshots")
                    summary[property.Name] = new JArray(((JArray)property.Value).Select(s => s["point"]));
                else
                    summary[property.Name] = property.Value;
            }
            return summary.ToString();
        }

        /// <summary>Error when the file cannot be read, warning when a value is not finite.</summary>
        public static string ValidateBinaryFile(string path, ref FileValidationStatus status)
        {
            try
            {
                var snapshot = new Snapshot.Snapshot();
                snapshot.Resume(path);
                var bad = snapshot.Data.Where(kv => kv.Value.Values.Any(v => double.IsNaN(v) || double.IsInfinity(v))).Select(kv => kv.Key).ToList();
                status = bad.Any() ? FileValidationStatus.Warning : FileValidationStatus.Valid;
                return bad.Any() ? "Values that are not finite in " + string.Join(", ", bad) : string.Empty;
            }
            catch (Exception e)
            {
                status = FileValidationStatus.Error;
                return e.Message;
            }
        }
    }
}
