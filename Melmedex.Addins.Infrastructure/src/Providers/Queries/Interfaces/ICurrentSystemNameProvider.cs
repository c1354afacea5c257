/*
 * Gets the current system's name from a DataContainerReference, either without a context or inside
 * a caller-supplied IQueryContext.
 */
#region

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    public interface ICurrentSystemNameProvider
    {
        string GetCurrentSystemName(DataContainerReference dataContainerReference);
        string GetCurrentSystemName(IQueryContext context, DataContainerReference dataContainerReference);
    }
}
