/*
 * Finds the system id of a data container through ProjectHierarchyHelper, using either the current
 * query context or one the caller passes.
 */
#region
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries
{
    /// <summary>
    /// Gives the id (directory name) of the system a container belongs to.
    /// </summary>
    public class CurrentSystemNameProvider : ICurrentSystemNameProvider
    {
        public string GetCurrentSystemName(DataContainerReference dataContainerReference)
        {
            return GetCurrentSystemName(CurrentContext.AsQueryContext, dataContainerReference);
        }

        /// <summary>
        /// The one-argument overload ends here as well, so both give the same id for the same
        /// context.
        /// </summary>
        public string GetCurrentSystemName(IQueryContext context, DataContainerReference dataContainerReference)
        {
            return ProjectHierarchyHelper.GetSystemIdForContainer(context, dataContainerReference);
        }
    }
}
