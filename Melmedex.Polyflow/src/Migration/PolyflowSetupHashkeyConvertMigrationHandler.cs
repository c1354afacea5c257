/*
 * Replaces MD5 hashes stored with Polyflow setup files by newer hashes, only when an MD5 provider
 * is available and only for files that still match their stored MD5 value. It runs for each
 * PolyflowSetup container holding a mesh, a PolydataRc and a setup object. It covers the mesh
 * file, the secondary file of a converted mesh and the RC file. Through the linked solution it
 * also covers the result, restart and CSV files chosen by SolverRestartMode. Result, restart and
 * CSV hashes are written to both the solution and the setup, and a file whose content no longer
 * matches keeps its old hash.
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
    using Melmedex.JobManager.Data;
    using Melmedex.Polyflow.Data;
    using Melmedex.ProjectSchematic;
    using System;
    using System.IO;

    /// <summary>
    /// Handles Polyflow MD5 hash code migration.
    /// </summary>
    /// <remarks>
    /// Ensures backwards compatibility on projects saved pre 21.1 with mesh file,
    /// mesh convert file, result file, restart file, database and rc file.
    /// </remarks>
    public class PolyflowSetupHashkeyConvertMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowSetupHashkeyConvertMigrationHandler"/> class.
        /// </summary>
        public PolyflowSetupHashkeyConvertMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            :base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {           
            // Without an MD5 provider the step does nothing and every stored hash keeps its value.
            if (Utilities.hasMD5ServiceProvider())
            {
                foreach (DataContainerReference container in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup"))
                {
                    PolyflowMesh polyMeshObj = (PolyflowMesh)Utilities.GetPolyflowMshObject(container, context.CommandContext);
                    PolydataRc polyData = (PolydataRc)Utilities.GetPolydataRcObject(container, context.CommandContext);
                    PolyflowSetup polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(container, context.CommandContext);

                    // A setup missing any of the three objects is left untouched.
                    if (polyMeshObj != null && polyData != null && polyflowSetup != null)
                    {
                        // compute new hash code of Mesh file and its secondary file
                        string meshFileName = polyMeshObj.getMshFileName(context.CommandContext);

                        // The mesh hash is refreshed through UpdateHashCode only when the mesh
                        // file still matches the stored MD5 hash.
                        if (Utilities.compareFileAgainstMD5HashCode(meshFileName, polyMeshObj.OldMshHashCode))
                        {
                            polyMeshObj.UpdateHashCode(context.CommandContext);
                        }

                        SourceContainerDictionary meshConvertContainerDict = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context.CommandContext, container);

                        // The secondary hash is handled only when the setup has a source
                        // registered under "SimulationGeneratedMesh".
                        if (meshConvertContainerDict.Count > 0 && meshConvertContainerDict.ContainsKey("SimulationGeneratedMesh"))
                        {
                            // In Convert mode the secondary file is located through convert.cons
                            // in the mesh file's directory. In any other mode the secondary hash
                            // takes the mesh hash as it stands after the refresh above.
                            if (polyMeshObj.MeshReadingMode == PolyflowMesh.eMeshReading.Convert)
                            {
                                if (File.Exists(meshFileName))
                                {
                                    var directoryName = Path.GetDirectoryName(meshFileName);
                                    if (!string.IsNullOrEmpty(directoryName))
                                    {
                                        string consFile = Path.Combine(directoryName, "convert.cons");
                                        if (File.Exists(consFile))
                                        {
                                            StreamReader fileReader1 = new StreamReader(consFile);
                                            // The first two lines of convert.cons are skipped, and
                                            // the third is the secondary file name, resolved
                                            // against the mesh directory. For example, mesh
                                            // dir/a.msh with third line b.poly gives dir/b.poly.
                                            fileReader1.ReadLine();
                                            fileReader1.ReadLine();
                                            string secondaryFileName = fileReader1.ReadLine();
                                            string polySecondaryFile = Path.Combine(directoryName, secondaryFileName);
                                            fileReader1.Close();

                                            if (Utilities.compareFileAgainstMD5HashCode(polySecondaryFile, polyMeshObj.OldPolyHashCode))
                                            {
                                                // Unlike the mesh hash, the secondary hash is
                                                // recomputed directly with getSHA1Hash.
                                                polyMeshObj.OldPolyHashCode = Utilities.getSHA1Hash(polySecondaryFile);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                polyMeshObj.OldPolyHashCode = polyMeshObj.OldMshHashCode;
                            }
                        }

                        // compute new hash code of RC file
                        if (Utilities.compareFileAgainstMD5HashCode(polyData.getPA3RCFileName(context.CommandContext), polyData.OldHashCode))
                        {
                            // The RC file name comes from getPA3RCFileName, and its hash is
                            // refreshed the same way as the mesh hash.
                            polyData.UpdateHashCode(context.CommandContext);
                        }

                        // compute new hash code of Result, Csv and Restart file
                        PolyflowSolution polyflowSolutionObject = polyflowSetup.GetSolutionObject(context.CommandContext);

                        // Without a linked solution, the result, restart and CSV hashes stay as
                        // stored. The file groups follow SolverRestartMode:
                        // CombineResultRestartFiles refreshes result and restart, and
                        // CombineCsvRestartFiles refreshes restart and CSV. SingleResultFile or
                        // ManyResultFiles refresh only the result, and SingleCsvFile or
                        // ManyCsvFiles only the CSV.
                        if (polyflowSolutionObject != null)
                        {
                            if (polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleResultFile ||
                                polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                                polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyResultFiles)
                            {
                                string result = polyflowSolutionObject.getResultFileName(context.CommandContext);
                                if (Utilities.compareFileAgainstMD5HashCode(result, polyflowSolutionObject.OldResultHashCode))
                                {
                                    // One SHA-1 value is written to both the solution and the
                                    // setup, keeping their result hashes equal; the restart and
                                    // CSV blocks below follow the same pattern.
                                    string resultHash = Utilities.getSHA1Hash(result);
                                    polyflowSolutionObject.OldResultHashCode = resultHash;
                                    polyflowSetup.OldResultHashCode = resultHash;
                                }
                            }

                            if (polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                                polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles)
                            {
                                string restart = polyflowSolutionObject.getRestartFileName(context.CommandContext);
                                if (Utilities.compareFileAgainstMD5HashCode(restart, polyflowSolutionObject.OldRestartHashCode))
                                {
                                    string restartHash = Utilities.getSHA1Hash(restart);
                                    polyflowSolutionObject.OldRestartHashCode = restartHash;
                                    polyflowSetup.OldRestartHashCode = restartHash;
                                }
                            }

                            if (polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleCsvFile ||
                                polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles ||
                                polyflowSolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles)
                            {
                                string csv = polyflowSolutionObject.getCsvFileName(context.CommandContext);
                                if (Utilities.compareFileAgainstMD5HashCode(csv, polyflowSolutionObject.OldCsvHashCode))
                                {
                                    string csvHash = Utilities.getSHA1Hash(csv);
                                    polyflowSolutionObject.OldCsvHashCode = csvHash;
                                    polyflowSetup.OldCsvHashCode = csvHash;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
}
