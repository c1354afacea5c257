using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{

    /// <summary>
    /// Invoke the method ImportSnapshot
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportSnapshotInvoker
    {
        /// <summary>
        /// Invokes the ImportSnapshot command on the target object.
        /// Registers an existent temporary mesh or result file, as snapshot
            /// for the desired rom system.
        /// <para>
        /// No checks are made on the solution itself. Only files on disk.
        /// Mesh file has to be names as solver_system_id.cdb or .msh.
        /// Result files have to be named as solver_system_id.snapshot_name.rst, .ld and .rom
        /// or can be specified in the scalar_values dictionary.
        /// 
        /// </para>
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, Dictionary<object, double> ScalarValues, string SnapshotName)
    	{
    		ImportSnapshotInvoker invoker = new ImportSnapshotInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetScalarValues(ScalarValues);
    		invoker.SetSnapshotName(SnapshotName);
    		return context.InvokeAsync(Name, invoker._args);
    	}

        /// <summary>
        /// Invokes the ImportSnapshot command on the target object.
        /// Registers an existent temporary mesh or result file, as snapshot
            /// for the desired rom system.
        /// <para>
        /// No checks are made on the solution itself. Only files on disk.
        /// Mesh file has to be names as solver_system_id.cdb or .msh.
        /// Result files have to be named as solver_system_id.snapshot_name.rst, .ld and .rom
        /// or can be specified in the scalar_values dictionary.
        /// 
        /// </para>
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, Dictionary<object, double> ScalarValues, string SnapshotName)
        {
        	ImportSnapshotInvoker invoker = new ImportSnapshotInvoker();
    		invoker.SetSolverSystemId(SolverSystemId);
    		invoker.SetScalarValues(ScalarValues);
    		invoker.SetSnapshotName(SnapshotName);
    		context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static ImportSnapshotInvoker Create()
        {
            return new ImportSnapshotInvoker();
        }
        
        /// <summary>
        /// The id of the solver system
      
        /// </summary>
        public ImportSnapshotInvoker SetSolverSystemId(string SolverSystemId)
    	{
    		_args["SolverSystemId"] = SolverSystemId;
    		return this;
    	}
        /// <summary>
        /// The scalar inputs correponding to the Snapshot to register
    	
        /// </summary>
        public ImportSnapshotInvoker SetScalarValues(Dictionary<object, double> ScalarValues)
    	{
    		_args["ScalarValues"] = ScalarValues;
    		return this;
    	}
        /// <summary>
        /// Snapshot Name
    	
        /// </summary>
        public ImportSnapshotInvoker SetSnapshotName(string SnapshotName)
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
        public static string Name = "ImportSnapshot";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
