/*
 * Exposes the Rom.ExportTBLearningData command, which passes the command context and the
 * DestinationFolder parameter to TBExport.Export.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Rom.Utilities;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace Melmedex.Rom.Commands
{
    [Command(Feature = "Rom.ExportTBLearningData")]
    public class ExportTBLearningDataCommand : ICommand
    {
        /// <summary>
        /// Declared with a file path spec and a string? type override, and handed to
        /// TBExport.Export unchanged.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        [ParameterTypeOverrideCS("string?")]
        public string DestinationFolder;

        public void Execute(IFullContext context) 
        {
            TBExport.Export(context, DestinationFolder);
        }
    }
}
