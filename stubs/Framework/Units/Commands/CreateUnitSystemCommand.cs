// Host stand-in: making a unit system known to the project; the units manager knows the systems the code names.
using Melmedex.Core.Commands;

namespace Melmedex.Units.Commands
{
    public static partial class CreateUnitSystemCommand
    {
        public static void InvokeAndWait(IProtectedContext context, string unitSystemName) { }
    }
}
