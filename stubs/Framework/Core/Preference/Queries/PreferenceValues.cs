// Host stand-in: the values of user preferences (their defaults unless set).
using System.Collections.Generic;

namespace Melmedex.Core.Preference.Queries
{
    public static class PreferenceValues
    {
        public static Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }
}
