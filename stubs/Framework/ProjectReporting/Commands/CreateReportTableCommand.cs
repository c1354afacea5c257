// Host stand-in: adds a table to the project report.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectReporting.Data;

namespace Melmedex.ProjectReporting.Commands
{
    public static class CreateReportTableCommand
    {
        public const string ReportContainer = "ProjectReport";
        public static DataReference InvokeAndWait(IProtectedContext context, object source)
        {
            var c = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer(ReportContainer), ReportContainer);
            var table = new ReportTable(null, c) { Source = source as DataReference };
            return table.GetDataReference();
        }
    }
}
