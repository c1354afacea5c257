/*
 * Brings Polyflow setups up to the PolyflowInputs model after loading. For each PolyflowSetup
 * container it makes sure a PolyflowInputs object exists and calls SetSetupConnection on the
 * solution linked to the setup. When the setup is up to date, it marks the inputs up to date as
 * well.
 */
namespace Melmedex.Polyflow.Migration
{
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using Melmedex.Polyflow.Data;
    using Melmedex.ProjectSchematic;
    using System;

    /// <summary>
    /// Handles migration of link between two solution objects and its corresponding externalization/parametrization handler.
    /// </summary>
    /// <remarks>
    /// Ensures backwards compatibility on projects saved pre 14.0 with link between Polyflow Setup (PolyflowDatObject) 
    /// - Polyflow External Data (PolyflowOutput) and its corresponding data transfer providers for external data mechanism;
    /// </remarks>
    public class PolyflowInputsMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowInputsMigrationHandler"/> class.
        /// </summary>
        public PolyflowInputsMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // The container type is fixed here instead of coming from the constructor's target
            // type, which AddinMigrator sets to PolyflowSolution.
            foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup"))
            {
                // The container object is fetched with Addin.polyflowDatContainerKey rather than
                // the containerKey argument.
                DataObjectContainer refContainer = (DataObjectContainer)context.Project.GetContainerObject(container, Addin.polyflowDatContainerKey);

                PolyflowInputs polyFlowInputs = (PolyflowInputs)Utilities.GetPolyflowInputsObject(container, context.CommandContext);

                // Inputs are created only when missing, under a write lock on the container, so a
                // second run adds no second inputs object.
                if (polyFlowInputs == null)
                {
                    using (context.CommandContext.ContainerWriteLock(refContainer.ContainerReference))
                    {
                        polyFlowInputs = new PolyflowInputs(refContainer);
                    }
                }

                PolyflowSetup polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(container, context.CommandContext);
                if (polyflowSetup != null)
                {
                    // A setup without a linked solution skips the connection call but still gets
                    // the state check below.
                    PolyflowSolution polyflowSolution = polyflowSetup.GetSolutionObject(context.CommandContext);                   
                    if (polyflowSolution != null)
                    {
                        polyflowSolution.SetSetupConnection(context.CommandContext);
                    }

                    if (polyflowSetup.State == State.UpToDate)
                    {
                        // The old post value is set equal to the current one before the inputs are
                        // marked UpToDate; a setup in any other state leaves both unchanged.
                        polyFlowInputs._oldpolyflowPost = polyFlowInputs._polyflowPost;
                        polyFlowInputs.State = State.UpToDate;
                    }
                }
            }
        }
    }
    #endregion
}
