using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method RemoveSnapshots
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveSnapshotsInvoker
    {
        /// <summary>
        /// Invokes the RemoveSnapshots command on the target object.
        /// Remove snapshots from the basis vectors.
        /// <para>
        /// This is used in classes derived form RomSystem that combine coefficients with snapshots 
        /// (aka basis vectors). If such object does not exist yet, this method will succeed. This is useful
        /// when fixing missing snapshots without breaking reproducibility on the main reference.
        /// 
        /// </para>
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId, object Snapshots)
        {
            RemoveSnapshotsInvoker invoker = new RemoveSnapshotsInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            invoker.SetSnapshots(Snapshots);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the RemoveSnapshots command on the target object.
        /// Remove snapshots from the basis vectors.
        /// <para>
        /// This is used in classes derived form RomSystem that combine coefficients with snapshots 
        /// (aka basis vectors). If such object does not exist yet, this method will succeed. This is useful
        /// when fixing missing snapshots without breaking reproducibility on the main reference.
        /// 
        /// </para>
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId, object Snapshots)
        {
            RemoveSnapshotsInvoker invoker = new RemoveSnapshotsInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            invoker.SetSnapshots(Snapshots);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static RemoveSnapshotsInvoker Create()
        {
            return new RemoveSnapshotsInvoker();
        }

        /// <summary>
        /// The id of the RomSystem containing the snapshots to remove
      
        /// </summary>
        public RemoveSnapshotsInvoker SetSolverSystemId(string SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        /// <summary>
        /// the name of the snapshot or a list of snapshot names. 
    	
        /// </summary>
        public RemoveSnapshotsInvoker SetSnapshots(object Snapshots)
        {
            _args["Snapshots"] = Snapshots;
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
        public static string Name = "RemoveSnapshots";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
