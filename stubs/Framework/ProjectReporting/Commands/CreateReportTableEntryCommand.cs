// Host stand-in: adds a cell to a report table.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectReporting.Data;

namespace Melmedex.ProjectReporting.Commands
{
    public static class CreateReportTableEntryCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference table)
        {
            var t = context.Project.Bind<ReportTable>(table);
            var entry = new ReportTableEntry(null, t.Container);
            t.Entries.Add(entry.GetDataReference());
            return entry.GetDataReference();
        }
    }
}
