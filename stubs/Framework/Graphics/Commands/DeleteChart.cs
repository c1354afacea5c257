// Host stand-in: deletes a chart with its axes and curves.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Graphics.Data;

namespace Melmedex.Graphics.Commands
{
    public static class DeleteChart
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference chart)
        {
            var c = chart == null ? null : context.Project.TryBind<ChartXY>(chart);
            if (c == null) return;
            foreach (var r in new[] { c.XAxis, c.YAxis }.Concat(c.Variables)) if (r != null) c.Container.DeleteDataObject(r);
            c.Container.DeleteDataObject(c);
        }
        public static void InvokeAndWait(DataReference chart) { InvokeAndWait(CurrentContext.AsCommandContext, chart); }
    }
}
