namespace Melmedex.Polyflow.Migration
{
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using Melmedex.JobManager.Data;
    using Melmedex.Polyflow.Data;
    using Melmedex.ProjectSchematic;
    using System;

    /// <summary>
    /// Handles Polyflow MD5 hash code migration.
    /// </summary>
    /// <remarks>
    /// Ensures backwards compatibility on projects saved pre 21.1 with mesh file,
    /// mesh convert file, result file, restart file, database and rc file.
    /// </remarks>
    public class PolyflowSolutionHashkeyConvertMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowSolutionHashkeyConvertMigrationHandler"/> class.
        /// </summary>
        public PolyflowSolutionHashkeyConvertMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {           
            // Without an MD5 provider the old hashes cannot be verified, so nothing is converted.
            if (Utilities.hasMD5ServiceProvider())
            {
                foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution"))
                {
                    PolyflowRc polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(container, context.CommandContext);

                    // A solution container without a PolyflowRc object is skipped.
                    if (polyflowRc != null)
                    {
                        // compute new rc hash code
                        if (Utilities.compareFileAgainstMD5HashCode(polyflowRc.getP3RCFileName(context.CommandContext), polyflowRc.OldHashCode))
                        {
                            polyflowRc.UpdateHashCode(context.CommandContext);
                        }
                    }
                }
            }
        }
    }
    #endregion
}
