// Host stand-in: whether a user preference exists; the stand-in has none.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    public static partial class DoesPreferenceExistQuery
    {
        public static bool InvokeAndWait(IQueryContext context, string name) { return false; }
    }
}
