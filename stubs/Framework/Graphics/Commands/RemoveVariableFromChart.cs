// Host stand-in: removes a curve from its chart.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    public static class RemoveVariableFromChart
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference variable)
        {
            var v = variable == null ? null : context.Project.TryBind<VariableXY>(variable);
            if (v == null) return;
            foreach (var chart in v.Container.GetDataObjectsByType<ChartXY>()) chart.Variables.Remove(variable);
            v.Container.DeleteDataObject(v);
        }
    }
}
