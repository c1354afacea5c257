using Melmedex.Core.Commands;
using Melmedex.Rom.Queries;
using Melmedex.Rom.Utilities;

namespace Melmedex.Rom.Queries
{
    /// <summary>
    /// Return an HTML string containing a summary of a ROM file.
    /// This HTML string is suitable for user friendly output.
    /// </summary>
    /// <see cref="GetFileSummaryJsonQuery">For json output.</see>
    [Query]
    public class GetFileSummaryHTMLQuery
    {
        /// <summary>
        /// Path to the file to inspect.
        /// The supported file types are:
        ///  - rommsh
        ///  - romsnp
        ///  - romcfg
        /// </summary>
        [Parameter]
        public string FilePath;

        /// <summary>
        /// Receives the HTML built from the JSON summary; nothing is written when the caller passes
        /// no output.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<string> HTMLSummary;

        public void Execute(IQueryContext context)
        {
            // The JSON query runs to completion first, so the HTML is always derived from that
            // same summary rather than reading the file again.
            var jsonSummary = GetFileSummaryJsonQuery.InvokeAndWait(context, FilePath);
            Output.SetIfNotNull(HTMLSummary, ConfigToHtmlConverter.BuildHtml(jsonSummary));
        }
    }
}
