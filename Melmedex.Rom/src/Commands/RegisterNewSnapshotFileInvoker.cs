using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method RegisterNewSnapshotFile
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RegisterNewSnapshotFileInvoker
    {
        /// <summary>
	    /// Add a new result file to the snapshot list. This function is called when a new file is available in the Transfer folder.
	    /// </summary>
    	public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, string SnapshotName)
    	{
    		RegisterNewSnapshotFileInvoker invoker = new RegisterNewSnapshotFileInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetSnapshotName(SnapshotName);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, string SnapshotName)
        {
        	RegisterNewSnapshotFileInvoker invoker = new RegisterNewSnapshotFileInvoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetSnapshotName(SnapshotName);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static RegisterNewSnapshotFileInvoker Create()
        {
            return new RegisterNewSnapshotFileInvoker();
        }
        
        /// <summary>
        /// Identifier of the rom system whose mesh is to be exported.
      
        /// </summary>
        public RegisterNewSnapshotFileInvoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// the name of the snapshot been processed
      
        /// </summary>
        public RegisterNewSnapshotFileInvoker SetSnapshotName(string SnapshotName)
    	{
    		_args["SnapshotName"] = SnapshotName;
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
        public static string Name = "RegisterNewSnapshotFile";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
