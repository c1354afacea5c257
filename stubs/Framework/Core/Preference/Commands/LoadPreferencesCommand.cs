// Host stand-in: loads an add-in's preference system; the stand-in's preferences are the defaults
// GetPreferenceValueQuery holds, so there is nothing to read.
using Melmedex.Core.Commands;

namespace Melmedex.Core.Preference.Commands
{
    public static partial class LoadPreferencesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string preferenceSystemName) { }
    }
}
