// Host stand-in: the value of a user preference; the stand-in has the defaults only, so none is set.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Queries
{
    public static partial class GetPreferenceValueQuery
    {
        public static object InvokeAndWait(IQueryContext context, string name) { return null; }
    }
}
