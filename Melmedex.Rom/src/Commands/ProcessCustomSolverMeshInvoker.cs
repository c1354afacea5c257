using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ProcessCustomSolverMeshInvoker
    {
        /// <summary>
        /// Process a mesh file to create a custom solver mesh.
        /// The mesh file must have the same extension as the rom system 
        /// solver and the same base name as the generated solver files.
        /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string InputMesh, string OutputMesh)
    	{
    		ProcessCustomSolverMeshInvoker invoker = new ProcessCustomSolverMeshInvoker();
    		invoker.SetInputMesh(InputMesh);
    		invoker.SetOutputMesh(OutputMesh);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, string InputMesh, string OutputMesh)
        {
        	ProcessCustomSolverMeshInvoker invoker = new ProcessCustomSolverMeshInvoker();
    		invoker.SetInputMesh(InputMesh);
    		invoker.SetOutputMesh(OutputMesh);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ProcessCustomSolverMeshInvoker Create()
        {
            return new ProcessCustomSolverMeshInvoker();
        }
        /// <summary>
        /// Identifier of the input file. 
      
        /// </summary>
        public ProcessCustomSolverMeshInvoker SetInputMesh(string InputMesh)
    	{
    		_args["InputMesh"] = InputMesh;
    		return this;
    	}
        /// <summary>
        /// Identifier of the output file. 
    	
        /// </summary>
        public ProcessCustomSolverMeshInvoker SetOutputMesh(string OutputMesh)
    	{
    		_args["OutputMesh"] = OutputMesh;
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
        public static string Name = "ProcessCustomSolverMesh";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
