using Melmedex.Core.Commands;

using Melmedex.Rom.Utilities;


namespace Melmedex.Rom.Commands
{
    /// <summary>
    /// Apply necessary post-processing to a custom mesh file.
    /// This post-processing includes indexing of its data and creating of the exterior mesh for display purpose.
    /// </summary>
    /// <code>
    /// ROM.ProcessCustomSolverMesh(r'C:\path\to\raw\mesh.rommsh', r'C:\path\to\full\mesh.rommsh')
    /// </code>
    [Command]
    public class ProcessCustomSolverMeshCommand : ICommand
    {
        /// <summary>
        /// Full path to the mesh to process.
        /// </summary>
        [Parameter]
        public string InputMesh;
        /// <summary>
        /// Full path to the destination where to write the processed mesh.
        /// If the file exists, it will be overwritten.
        /// </summary>
        [Parameter]
        public string OutputMesh;

        /// <summary>
        /// Processing writes the result to OutputMesh and leaves InputMesh as its source, so both
        /// paths are needed.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The using block disposes the launcher even when Run throws, so whatever it holds is
            // released on failure too.
            using (MeshProcessingLauncher launcher = new MeshProcessingLauncher(context, InputMesh, OutputMesh))
            {
                launcher.Run();
            }
        }
    }
}
