using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method ProcessSolverMesh
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ProcessSolverMeshInvoker
    {
        /// <summary>
        /// Invokes the ProcessSolverMesh command on the target object.
        /// Write a mesh file for rom solvers.
        /// <para>
        /// Write the bdf file describing the uncompressed mesh of the given setup.
        /// Only specific elements are written, the one needed by the rom system. 
        /// This includes:
        /// - the mesh elements required for the evaluation of the reduced state vector.
        /// - the mesh elements required for the time integration (mass, stiffness and damping matrices)
        /// - the mesh elements required for standard excitations
        /// When force is true, the full and virgin bdf file is generated.
        /// This can take several minutes for large cases.
        /// 
        /// </para>
        /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, bool Force)
    	{
    		ProcessSolverMeshInvoker invoker = new ProcessSolverMeshInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetForce(Force);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        /// <summary>
        /// Invokes the ProcessSolverMesh command on the target object.
        /// Write a mesh file for rom solvers.
        /// <para>
        /// Write the bdf file describing the uncompressed mesh of the given setup.
        /// Only specific elements are written, the one needed by the rom system. 
        /// This includes:
        /// - the mesh elements required for the evaluation of the reduced state vector.
        /// - the mesh elements required for the time integration (mass, stiffness and damping matrices)
        /// - the mesh elements required for standard excitations
        /// When force is true, the full and virgin bdf file is generated.
        /// This can take several minutes for large cases.
        /// 
        /// </para>
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, bool Force)
        {
        	ProcessSolverMeshInvoker invoker = new ProcessSolverMeshInvoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetForce(Force);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ProcessSolverMeshInvoker Create()
        {
            return new ProcessSolverMeshInvoker();
        }
        /// <summary>
        /// Identifier of the rom system whose mesh is to be exported.
      
        /// </summary>
        public ProcessSolverMeshInvoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// if True, the full and virgin solver mesh will be written to the temp folder. This should be forced once, at least.
    	
        /// </summary>
        public ProcessSolverMeshInvoker SetForce(bool Force)
    	{
    		_args["Force"] = Force;
    		return this;
    	}
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
    	public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
    		return context.InvokeAsync(Name, _args);
		}

        /// <summary>
        /// Name of the command to invoke
        /// </summary>
        public static string Name = "ProcessSolverMesh";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
