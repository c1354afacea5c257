using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Rom.Interop.Common;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Return a Json string containing a summary of a ROM file.
    /// This Json string is suitable for automatic treatment.
    /// </summary>
    /// <see cref="GetFileSummaryHTMLQuery">For user friendly HTML output.</see>
    [Query]
    public partial class GetFileSummaryJsonQuery
    {
        /// <summary>
        /// Path to the file to inspect.
        /// The supported file types are:
        ///  - rommsh
        ///  - romsnp
        ///  - romcfg
        /// </summary>
        [Parameter]
        public string FilePath = default;

        /// <summary>
        /// Summary text for the file; left unset when the reader returns null, since SetIfNotNull
        /// only assigns a non-null value.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> JsonSummary = default;

        public void Execute(IQueryContext context)
        {
            // Matching is exact and case-sensitive on the extension including its dot, so an
            // upper-case extension falls through to the unsupported case.
            var extension = Path.GetExtension(FilePath);

            // Mesh file, Project file, Snapshot file
            if (extension == "." + Constants.MeshFileExtension ||
                extension == "." + Constants.ProjectFileExtension ||
                extension == "." + Constants.SnapshotFileExtension)
            {
                // Binary formats are summarized by the ROM reader rather than read as text.
                JsonSummary.SetIfNotNull(RomObject.InspectBinaryFile(FilePath));
            }
            
            else if (extension == "." + Constants.ConfigurationFileExtension)
            {
                // A configuration file is already text and is returned unchanged as the summary.
                JsonSummary.SetIfNotNull(File.ReadAllText(FilePath));
            }
            else
            {
                // The path is passed as the parameter name, so it appears in the exception
                // message.
                throw new ArgumentException("Unsupported file type.", FilePath);
            }
        }
    }
}
