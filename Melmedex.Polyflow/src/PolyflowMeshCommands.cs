using System;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Units;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Allows to store the mesh file path (Polyflow Mesh format)
    /// </summary>
    [Command(Namespace="Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "SetMeshFile")]
    public partial class SetMeshFile
    {
        // ***************************   PARAMETERS ************************************

        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        [Parameter]
        public DataContainerReference SetupContainer;

        /// <param name="FilePath">Input : Polyflow mesh (*.msh) filepath</param>
        [Parameter]
        public string FilePath;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Check if SetupContainer is pointing on a polyflow setup dat object
            context.Project.GetContainerObject(SetupContainer, Addin.polyflowDatContainerKey);

            // A missing mesh or rc object ends the command silently, before any file is touched.
            PolyflowMesh polyflowMeshObj = (PolyflowMesh)Utilities.GetPolyflowMshObject(SetupContainer, context);
            if (polyflowMeshObj == null)
                return;

            PolydataRc polydataRcObj = (PolydataRc)Utilities.GetPolydataRcObject(SetupContainer, context);
            if (polydataRcObj == null)
                return;

            // Read setup preferences (i.e. job name, double prec., n proc)
            InitSetupPreferences.InvokeAndWait(context, SetupContainer);

            // Transfer specified mesh file path into the root working directory
            string rootWorkingDirectory = polydataRcObj.GetWorkingDirectory(context);
            // Only the file name is kept. The target folder always comes from the rc object, never
            // from FilePath.
            string meshFileName = Path.GetFileName(FilePath);

            // If mesh file name contains spaces, we replace them by underscores
            const string old_string = " ";
            const string new_string = "_";
            if (meshFileName.Contains(old_string))
            {
                // Only spaces are replaced. For example "my mesh 2.msh" becomes "my_mesh_2.msh"
                // before it is placed in the working directory.
                meshFileName = meshFileName.Replace(old_string, new_string);

                // Path of the renamed mesh file in the target directory
                string newPath = Path.Combine(rootWorkingDirectory, meshFileName);

                // To move a file or folder to a new location:
                if (FilePath.Contains(rootWorkingDirectory))
                {
                    // Only this branch renames a file the working directory already holds, so
                    // after it the original name is gone. The test is a substring match on the
                    // full path, so a path that merely contains the directory text also counts as
                    // inside.
                    System.IO.File.Move(FilePath, newPath);
                }
                else
                {
                    System.IO.File.Copy(FilePath, newPath, true);
                }

                // Updates the file path with the new name of the mesh!
                FilePath = newPath;
            }
            // Path to mesh file in root working directory (referenced by this container)
            string meshFilePath_RootWorkingDirectory = Path.Combine(rootWorkingDirectory,
                                                       meshFileName);

            // If necessary (if mesh file is not just on top of the
            // polyflow root working directory which is the case typically 
            // for upstream mesh) copy the mesh file from the specified path to
            // the polyflow root working directory 
            if (!Utilities.FileContentEquals(FilePath, meshFilePath_RootWorkingDirectory))
            {
                // The renamed file already sits at this target, so the content comparison skips a
                // copy onto itself. A name without spaces comes from FilePath as given and is
                // copied over any existing file of that name.
                System.IO.File.Copy(FilePath, meshFilePath_RootWorkingDirectory, true);
            }

            // Permissions are set whether the file was moved, copied or already present, so the
            // solver can use a file left over from an earlier run.
            Utilities.PutAllPermissions(meshFilePath_RootWorkingDirectory);

            // Let Polyflow mesh object know its file(s)
            // : match mesh result file name with the one in the root directory!
            polyflowMeshObj.SetFile(meshFilePath_RootWorkingDirectory, context);

            // Compute hashcode
            polyflowMeshObj.UpdateHashCode(context);

            // Defined is set only after the file, its copy and its hash are in place. An exception
            // in a move or copy leaves the previous state untouched.
            polyflowMeshObj.State = Melmedex.ProjectSchematic.State.Defined;
        }
    }

    /// <summary>
    /// Allows to specify which mesh of upstream polyflow system will be used
    /// in the current polyflow system :  one does not provide a mesh file name, 
    /// but a specific key to the corresponding mesh.  The Mesh restart 
    /// mode can take two values :
    ///     "NoUpstreamMeshFile" or "SingleMeshFile"
    /// <example> 
    /// <code>
    ///     setup1.SetMeshPreferences(
    ///     meshRestartMode="SingleMeshFile", 
    ///     meshKey="mesh (t=0.5000000E+00)[formatted]"))
    /// </code>
    ///     This command will take the mesh generated by the upstream polyflow system 
    ///     at time t=0.5 (and that is formatted) 
    /// </example>
    /// Note :  the mesh keys can be found in the "last_result.pub" file generated 
    /// by the Polyflow solver in the upstream system!
    /// </summary>
    [Command(Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Beta)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "SetMeshPreferences")]
    public partial class SetMeshPreferences
    {
        // ***************************   PARAMETERS ************************************

        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        [Parameter]
        public DataContainerReference SetupContainer;

        /// <param name="meshRestartMode">Mesh restart mode</param>
        [Parameter]
        public PolyflowMesh.MeshRestartModeEnum meshRestartMode;

        /// <param name="meshKey">Mesh key (among the list of available meshes created by an upstream polyflow system)</param>
        [Parameter]
        public string meshKey;

        // ************************** DO *******************************

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            PolyflowMesh polyflowMeshObj = (PolyflowMesh)Utilities.GetPolyflowMshObject(SetupContainer, context);
            if (polyflowMeshObj == null)
                return;

            bool modified = false;

            // Update mesh restart mode
            if (polyflowMeshObj.MeshRestartMode != meshRestartMode)
            {
                modified = true;
            }
            // Assigned unconditionally, but the comparison above has already recorded whether the
            // value changed.
            polyflowMeshObj.MeshRestartMode = meshRestartMode;

            // Update mesh key
            if (polyflowMeshObj.MeshRestartMode == PolyflowMesh.MeshRestartModeEnum.SingleMeshFile)
            {
                // In single-file mode a null or empty key is stored as given and compared by plain
                // string equality.
                if (polyflowMeshObj.OldMeshFileKey != meshKey)
                {
                    modified = true;
                }
                polyflowMeshObj.OldMeshFileKey = meshKey;
            }
            else
            {
                // In other modes the key is cleared. A change is reported only if a non-empty key
                // was actually dropped, so repeated calls with the same input do not mark the
                // project modified.
                if (!String.IsNullOrEmpty(polyflowMeshObj.OldMeshFileKey))
                {
                    modified = true;
                }
                polyflowMeshObj.OldMeshFileKey = null;
            }

            // Signal the modification to the schematic
            if (modified)
            {
                // The write lock is taken only when something changed and is held just for the
                // signal. The mesh object's fields above are set without it.
                using (context.ContainerWriteLock(SetupContainer))
                {
                    context.Project.SignalModified(SetupContainer);
                }
            }
        }
    }
}
