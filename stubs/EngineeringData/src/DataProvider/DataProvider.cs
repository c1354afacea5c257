// Engineering Data stand-in: data sources and providers. A source string reads "Provider:Company:location";
// the disk provider keeps material libraries as MatML 3.1 files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.MatMLReaderWriter;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataProvider
{
    public interface ICategoryItem
    {
        string DisplayName { get; }
        string Description { get; }
    }

    public interface IDataSource
    {
        string SourceString { get; }
        ICategoryItem DataItem { get; }
    }

    public class UnknownFormatException : Exception
    {
        public UnknownFormatException(string message) : base(message) { }
    }

    public class LibraryAttribute
    {
        public string Level { get; set; } = "Normal";
    }

    public class FormatInformation
    {
        public string FormatName { get; set; }
        public string FileTypeName { get; set; }
        public string FileExtension { get; set; }
        public string Description { get; set; }
        public bool IsInternal { get; set; }
    }

    /// <summary>Reads and writes material and mixture collections in one format.</summary>
    public interface IReaderWriterItf
    {
        void Load(string source, IMaterialColl materials, object arg, bool foundations, IMaterial master);
        void Load(string source, IMaterial material, string name, bool foundations, IMaterial master);
        void Load(string source, Mixture.IMixtureColl mixtures, object arg, bool foundations, object progressMon);
        void Save(IMaterialColl materials, string destination, bool replace, bool overwrite, bool applyScaleOffset, string unitSystem);
        void Save(Mixture.IMixtureColl mixtures, string destination, bool replace, bool overwrite, bool applyScaleOffset, string unitSystem);
    }

    class DiskSource : IDataSource, ICategoryItem
    {
        public DiskSource(string sourceString) { SourceString = sourceString; }
        public string SourceString { get; }
        public ICategoryItem DataItem => this;
        public string DisplayName
        {
            get
            {
                string path = DataProviderManager.GetUniqueIDFromDataSourceStr(SourceString);
                string title = File.Exists(path) ? MatMLReaderWriterClass.ReadTitle(path) : null;
                return string.IsNullOrEmpty(title) ? Path.GetFileNameWithoutExtension(path) : title;
            }
        }
        public string Description => string.Empty;
    }

    public static class DataProviderManager
    {
        public const string DiskProvider = "Disk";
        public const string DefaultCompany = "MELMEDEX";
        static readonly HashSet<string> Providers = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { DiskProvider, "LicensedMatML", "ExternalModel" };
        static readonly List<string> Libraries = new List<string>();
        public static string Language { get; private set; } = "en-us";

        /// <summary>Registers the libraries of the "Libraries" node of the configuration.</summary>
        public static void Initialize(string language, bool loadLibraries)
        {
            Language = language;
            if (!loadLibraries) return;
            XmlNode libs = Preference.Instance.ConfigureRoot?.SelectSingleNode("Libraries");
            if (libs == null) return;
            foreach (XmlNode n in libs.SelectNodes("Library[@enabled=\"true\"]"))
            {
                string src = n.Attributes?["source"]?.Value;
                if (string.IsNullOrEmpty(src)) continue;
                src = IsValidDataSourcePath(src) ? src : DiskUtil.CreateSourceStringForLocalFile(Util.CheckAbsoluteFilePath(src), true);
                if (!Libraries.Contains(src)) Libraries.Add(src);
            }
        }

        public static void ResetManager() { Libraries.Clear(); }
        public static void ClearContextCache() { }

        /// <summary>A relative disk location not found from the working folder names a library file shipped beside the add-in.</summary>
        public static string CreateSourceString(string company, string providerName, string location)
            => providerName + ":" + company + ":" + (providerName == DiskProvider && !string.IsNullOrEmpty(location) && !Path.IsPathRooted(location) && !File.Exists(location)
                && File.Exists(Util.CheckAbsoluteFilePath(location)) ? Util.CheckAbsoluteFilePath(location) : location);
        public static string CreateSourceString(IDataSource source) => source?.SourceString ?? string.Empty;

        static string[] Split(string source)
        {
            if (string.IsNullOrEmpty(source)) return null;
            string[] p = source.Split(new[] { ':' }, 3);
            return p.Length == 3 && Providers.Contains(p[0]) ? p : null;
        }

        public static bool IsValidDataSourcePath(string source) => Split(source) != null;
        public static string GetProviderNameFromSourceString(string source) => Split(source)?[0] ?? string.Empty;
        public static string GetCompanyFromSourceString(string source) => Split(source)?[1] ?? string.Empty;
        public static string GetUniqueIDFromDataSourceStr(string source) => Split(source)?[2] ?? source ?? string.Empty;
        public static string CreateProviderIDFromSourceString(string source) => GetProviderNameFromSourceString(source) + ":" + GetCompanyFromSourceString(source);

        public static bool DataSourceExists(string source) => File.Exists(GetUniqueIDFromDataSourceStr(source));

        public static bool DataSourceIsReadOnly(string source)
        {
            string path = GetUniqueIDFromDataSourceStr(source);
            return File.Exists(path) && new FileInfo(path).IsReadOnly;
        }

        public static IDataSource CreateDataSource(string source) => string.IsNullOrEmpty(source) ? null : new DiskSource(IsValidDataSourcePath(source) ? source : DiskUtil.CreateSourceStringForLocalFile(source, true));

        public static IReaderWriterItf GetDataSourceReader() => new MatMLReaderWriterClass();

        /// <summary>The format of a data source: the format recorded in the file, else MatML 3.1.</summary>
        public static string GetFormat(string source, EngineeringDataType type)
        {
            string format = null; Version version = null;
            GetFormatAndVersion(source, type, ref format, ref version);
            return format;
        }

        public static void GetFormatAndVersion(string source, EngineeringDataType type, ref string format, ref Version version)
        {
            bool mixture = type == EngineeringDataType.Mixture || type == EngineeringDataType.Mixtures;
            format = mixture ? MatMLReaderWriterClass.MixMLFormat : MatMLReaderWriterClass.MatMLFormat;
            version = mixture ? new Version(1, 0) : new Version(3, 1);
        }

        public static List<FormatInformation> GetFormatInformation(EngineeringDataType type)
        {
            bool mixture = type == EngineeringDataType.Mixture || type == EngineeringDataType.Mixtures;
            return new List<FormatInformation> { new FormatInformation { FormatName = mixture ? MatMLReaderWriterClass.MixMLFormat : MatMLReaderWriterClass.MatMLFormat, FileTypeName = "Engineering Data", FileExtension = mixture ? "xml" : "xml", Description = mixture ? "MixML 1.0" : "MatML 3.1" } };
        }

        public static List<IDataSource> GetLibraries() => Libraries.Select(CreateDataSource).ToList();
        public static LibraryAttribute GetLibraryInformation(ICategoryItem item) => new LibraryAttribute();

        public static class DiskUtil
        {
            public static string CreateSourceStringForLocalFile(string path, bool makeAbsolute = true)
            {
                if (string.IsNullOrEmpty(path)) return string.Empty;
                if (IsValidDataSourcePath(path)) return path;
                return CreateSourceString(DefaultCompany, DiskProvider, makeAbsolute ? Path.GetFullPath(path) : path);
            }
            public static bool DataSourceIsFromDiskProvider(string source) => string.Equals(GetProviderNameFromSourceString(source), DiskProvider, StringComparison.OrdinalIgnoreCase);
            public static void CheckAndAddToDiskProvider(string source) { }
            public static void RemoveFromDiskProviderByDataSourceString(string source) { Libraries.Remove(source); }
            public static string GetFullFilePathForDataSource(string source) => Path.GetFullPath(GetUniqueIDFromDataSourceStr(source));
            public static string GetFullFilePathForDataSource(IDataSource source) => GetFullFilePathForDataSource(source?.SourceString);
        }
    }
}
