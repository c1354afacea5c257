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
    /// Handles incrementality from Fluid Flow (CFD) to Polyflow mesh changes.
    /// </summary>
    /// <remarks>
    /// Mesh state is set to dirty when target container is connected and new project is loaded.
    /// </remarks>
    public class PolyflowMeshStateMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowMeshStateMigrationHandler"/> class.
        /// </summary>
        public PolyflowMeshStateMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {           
            // A setup without a mesh object is skipped.
            foreach (DataContainerReference container in context.Project.GetContainersByType(Addin.ContainerNamePolyflowSetup))
            {
                PolyflowMesh polyflowMesh = Utilities.GetPolyflowMshObject(container, context.CommandContext) as PolyflowMesh;                   

                if (polyflowMesh != null)
                {
                    SourceContainerDictionary meshConvertContainerDict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context.CommandContext, container);

                    // A setup fed by a mesh-convert source needs its mesh re-read, so its state
                    // becomes NeedsUpdate. A setup with no such source is marked up to date only
                    // when its mesh file still matches the SHA-1 hash stored with it; on a
                    // mismatch the state is left unchanged.
                    if (meshConvertContainerDict.Count > 0 &&  meshConvertContainerDict.ContainsKey(Addin.PolyflowMeshConvertObjectName))
                    {
                        polyflowMesh.State = State.NeedsUpdate;                        
                    }
                    else if (Utilities.compareFileAgainstSHA1HashCode(polyflowMesh.getMshFileName(context.CommandContext), polyflowMesh.OldMshHashCode))
                    {
                        polyflowMesh.State = State.UpToDate;
                    }
                }
            }
        }
    }
    #endregion
}
