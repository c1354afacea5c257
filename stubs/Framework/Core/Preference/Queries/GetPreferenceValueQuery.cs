// Host stand-in: reads a user preference; the stand-in holds the defaults the parts rely on, and a
// value set in Values (e.g. by a journal) replaces a default.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    [Query("GetPreferenceValue")]
    public partial class GetPreferenceValueQuery : IQuery
    {
        public static readonly Dictionary<string, object> Values = new Dictionary<string, object>
        {
            { "ShowBetaOptions", false },
            { "ProjectPermanentFilesFolder", System.IO.Path.GetTempPath() },
            { "BladeGenDataTransferTypeOption", new[] { "BGD" } },
            { "TurboGridOpeningBlocks", true },
        };

        [Parameter] public string PreferenceName;
        [Parameter(IsReturnValue = true)] public Output<object> Value;

        public void Execute(IQueryContext context)
        {
            object value;
            Value.Set(Values.TryGetValue(PreferenceName, out value) ? value : null);
        }

        public static object InvokeAndWait(IQueryContext context, string PreferenceName)
        {
            var query = new GetPreferenceValueQuery { PreferenceName = PreferenceName, Value = new Output<object>() };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
