namespace Melmedex.Polyflow.Migration
{
    using Melmedex.Addins.Infrastructure.DataTransfer;
    using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using System;

    /// <summary>
    /// Handles migration of link between two solution objects and its corresponding externalization/parametrization handler.
    /// </summary>
    /// <remarks>
    /// Ensures backwards compatibility on projects saved pre 14.0 with link between Polyflow Setup (PolyflowDatObject) 
    /// - Polyflow External Data (PolyflowOutput) and its corresponding data transfer providers for external data mechanism;
    /// link between Polyflow Solution (PolyflowRc) and Polyflow External Data (PolyflowOutput) 
    /// and its corresponding data transfer providers for external data mechanism.
    /// </remarks>
    public class PolyflowExternalDataMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// This is kept so that Migrate can enumerate containers of the same type that was passed
        /// to the base class.
        /// </summary>
        private string targetContainerType;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowExternalDataMigrationHandler"/> class.
        /// </summary>
        public PolyflowExternalDataMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
            this.targetContainerType = targetContainerType;
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Create ExternalDataOutput object and its associated transfer providers
            foreach (DataContainerReference container in context.Project.GetContainersByType(this.targetContainerType))
            {
                // The cast throws if the container object is not a DataObjectContainer.
                DataObjectContainer refContainer = (DataObjectContainer)context.Project.GetContainerObject(container, containerKey);

                // Retrieve output object (PolyflowOutput) 
                ExternalDataOutput outputObj = (ExternalDataOutput)Utilities.GetExternalDataOutputObject(container, context.CommandContext);
                // The output object is created only when it is missing, so running this again does
                // not duplicate it.
                if (outputObj == null)
                {
                    using (context.CommandContext.ContainerWriteLock(refContainer.ContainerReference))
                    {
                        // Creating the output first matters, because the transfer provider below
                        // links to it.
                        outputObj = new ExternalDataOutput("ExternalDataOutput", refContainer);
                    }
                }

                // Retrieve output transfer object (ExternalDataSetupDataTransferProvider) 
                ExternalDataSetupDataTransferProvider outputTransfer = (ExternalDataSetupDataTransferProvider)Utilities.GetExternalDataSetupObject(container, context.CommandContext);
                // When a provider already exists, its TransferDataObject link is left unchanged.
                if (outputTransfer == null)
                {
                    using (context.CommandContext.ContainerWriteLock(refContainer.ContainerReference))
                    {
                        outputTransfer = new ExternalDataSetupDataTransferProvider("ExternalDataSetup", refContainer);
                        // Links the provider to the output object, which by this point always
                        // exists.
                        outputTransfer.TransferDataObject = outputObj.GetDataReference();
                    }
                }
            }
        }
    }
    #endregion
}
