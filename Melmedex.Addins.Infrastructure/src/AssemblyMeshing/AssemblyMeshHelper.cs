using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    /// <summary>
    /// Assembly Meshing Helper shared among multiple addins
    /// </summary>
    public static class AssemblyMeshHelper
    {
        /// <summary>
        /// Check whether input type is Meshing Mesh
        /// </summary>
        /// <param name="inputEntity"> Data Reference </param>
        /// <returns> True if it is a meshing mesh else false </returns>
        public static bool IsMeshingMesh(DataReference inputEntity)
        {
            // Both the entity type and the container type must match exactly; an entity of this
            // type in another kind of container does not count.
            return ((inputEntity.Type == "MeshingMesh") && (inputEntity.Container.Type == "Melmedex.Meshing.Core.Addin:SimulationModel"));
        }

        /// <summary>
        /// Check whether assembly meshing used in meshing
        /// </summary>
        /// <param name="inputEntity"> Data Reference </param>
        /// <param name="context"> Query context </param>
        /// <returns> True if used in meshing else false. </returns>
        public static bool IsAssemblyMeshingUsedInMeshing(DataReference inputEntity, IQueryContext context)
        {
            // The command writes its answer into this output slot; the argument keys must match
            // the names the command expects.
            Output<bool> isAssemblyMeshingUsedInMeshingOut = new Output<bool>();
            var isAssemblyMeshingUsedInMeshingCommand = new ArgumentDictionary
            {
                { "IsAssemblyMeshingUsedInMeshing", isAssemblyMeshingUsedInMeshingOut },
                { "Container", inputEntity.Container }
            };

            try
            {
                // Failures are written to the console and rethrown with the original stack trace.
                context.InvokeWithValidArgs("Meshing.IsAssemblyMeshing", isAssemblyMeshingUsedInMeshingCommand);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                throw;
            }

            // Reads the value the command stored in the output slot.
            return isAssemblyMeshingUsedInMeshingOut.Get() ;
        }

        /// <summary>
        /// Check whether Ploy flow is used in meshing
        /// </summary>
        /// <param name="inputEntity"> Data reference </param>
        /// <param name="context"> Query context </param>
        /// <returns> Boolean </returns>
        public static bool IsPloyFlowSolverUsedInMeshing(DataReference inputEntity, IQueryContext context)
        {
            Output<bool> isPloyflowSolverUsedInMeshingOut = new Output<bool>();
            var isPloyflowSolverUsedInMeshingOutCommand = new ArgumentDictionary
            {
                { "IsPloyflowSolverUsedInMeshing", isPloyflowSolverUsedInMeshingOut },
                { "Container", inputEntity.Container }
            };

            try
            {
                // Same pattern as the assembly meshing query: the answer comes back through the
                // output slot under the "IsPloyflowSolverUsedInMeshing" key.
                context.InvokeWithValidArgs("Meshing.IsPolyflowSolver", isPloyflowSolverUsedInMeshingOutCommand);
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                throw;
            }

            return isPloyflowSolverUsedInMeshingOut.Get();
        }
    }
}
