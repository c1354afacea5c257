// Host stand-in: the spec of a user preference; the stand-in has none.
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference.Queries
{
    public static partial class GetPreferenceValueSpecQuery
    {
        public static DataSpec InvokeAndWait(IQueryContext context, string name) { return null; }
    }
}
