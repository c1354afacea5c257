// Host stand-in: names the quantity a parameter holds (the stand-in keeps the expression's unit only).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Commands
{
    public static partial class SetParameterQuantityNameCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, string quantityName) { }
    }
}
