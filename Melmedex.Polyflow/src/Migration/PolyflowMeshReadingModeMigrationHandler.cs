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
    /// Handles introduction to Mesh Reading Mode property within Polyflow Mesh object.
    /// </summary>
    /// <remarks>
    /// Ensures default Mesh Reading Mode to Native, and if present in the same container,
    /// sets it to Convert for backwards compatibility.
    /// </remarks>
    public class PolyflowMeshReadingModeMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowMeshReadingModeMigrationHandler"/> class.
        /// </summary>
        public PolyflowMeshReadingModeMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {           
            // Runs on every PolyflowSetup container that has a mesh object.
            foreach (DataContainerReference container in context.Project.GetContainersByType(Addin.ContainerNamePolyflowSetup))
            {
                PolyflowMesh polyflowMesh = Utilities.GetPolyflowMshObject(container, context.CommandContext) as PolyflowMesh;                   

                if (polyflowMesh != null)
                {
                    // Native (Direct) reading is the default. It is overwritten just below only when a mesh-convert
                    // source is connected.
                    polyflowMesh.MeshReadingMode = PolyflowMesh.eMeshReading.Direct;

                    SourceContainerDictionary meshConvertContainerDict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context.CommandContext, container);

                    // A connected mesh-convert source means the old project read its mesh by
                    // conversion, so Convert is kept.
                    if (meshConvertContainerDict.Count > 0 && meshConvertContainerDict.ContainsKey(Addin.PolyflowMeshConvertObjectName))
                    {                        
                        polyflowMesh.MeshReadingMode = PolyflowMesh.eMeshReading.Convert;
                    }

                    // The old reading mode follows the migrated one, so the mode is not seen as
                    // changed on the next update.
                    polyflowMesh.OldMeshReadingMode = polyflowMesh.MeshReadingMode;
                }
            }
        }
    }
    #endregion
}
