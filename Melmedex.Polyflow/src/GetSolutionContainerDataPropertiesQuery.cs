using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Query that returns the PolyflowSolution object (as a data reference) stored in 
    /// the Polyflow Solution container
    /// </summary>
    [Query("GetSolutionContainerDataPropertiesQuery", Namespace = "Polyflow", Exposure = ExposureLevel.Public)]
    public class GetSolutionContainerDataPropertiesQuery : IQuery
    {
        /// <summary>
        /// Command argument giving the Polyflow Solution container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Returns the data reference of the PolyflowSolution object
        /// stored in the Polyflow Solution container
        /// </summary>
        [Parameter]
        public Output<DataReferenceSet> PropertiesEntities;

        #region IQuery Members
        /// <summary>
        /// Execute's the query.
        /// </summary>
        /// <param name="context">The context of the query.</param>
        public void Execute(IQueryContext context)
        {
            List<DataReference> dataReferenceList = new List<DataReference>();

            DataObjectContainer solutionContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey);

            // The read lock keeps the solution objects and the three settings references from
            // changing while they are gathered, so the set reflects one state of the container.
            using (context.ContainerReadLock(Container))
            {
                // Every PolyflowSolution object in the container is added, in the order the
                // project returns them, ahead of the settings references.
                foreach (DataReference dataReference in context.Project.GetDataReferencesByType(Container, "PolyflowSolution"))
                {
                    dataReferenceList.Add(dataReference);
                }

                dataReferenceList.Add(BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataReference(context, solutionContainer));
                // This lookup takes the container reference itself, while the solve settings and
                // expert properties lookups take the resolved container object.
                dataReferenceList.Add(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataReference(context, Container));
                dataReferenceList.Add(BaseGetExpertPropertiesQuery.GetExpertPropertiesDataReference(context, solutionContainer));
            }

            // Stays null when nothing was collected, so the output is set to null rather than to
            // an empty set.
            DataReferenceSet dataReferenceSet = null;

            if (dataReferenceList.Count > 0)
            {
                dataReferenceSet = new DataReferenceSet(dataReferenceList);
            }

            PropertiesEntities.Set(dataReferenceSet);
        }
        #endregion
    }
}
