// Host stand-in: the release of the host that saved a project file, as its major and minor digits (e.g. "145").
using System.IO;
using System.Xml.Linq;

namespace Melmedex.Core.Persistence.Queries
{
    public static class GetPersistedProjectVersionCommand
    {
        /// <summary>The release of this stand-in, which a project it saved has.</summary>
        public const string CurrentVersion = "252";

        /// <summary>The "project-version" a project file records; a file without one, or not yet saved, is of this release.</summary>
        public static string InvokeAndWait(string projectFilePath)
        {
            if (string.IsNullOrEmpty(projectFilePath) || !File.Exists(projectFilePath)) return CurrentVersion;
            var version = StorageObject.FromXml(XDocument.Load(projectFilePath).Root).TryReadString("project-version");
            return version.Success ? version.ResultObject : CurrentVersion;
        }
    }
}
