namespace Melmedex.Rom.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using DM = Melmedex.Core.DataModel;
    /// <summary>
    /// Auto-generated/maintained invoker class for query:
    /// <code>PullSnapshotForDesignPoint</code>
    /// 
    /// This class contains methods for each version of the Invoke(context, ...) method. This can be used to execute
    /// the script in a consistent way.  As a convenience these methods are also used by the
    /// command examples shown on the Schema References in the ScriptInvokers documentation, and guarantee that examples are
    /// up-to-date and correct usage.
    /// 
    /// The Output object returned by the InvokeAsync methods can be awaited or used as a Task to wait for web service responses or script completion. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PullSnapshotForDesignPointInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        
        /// <summary>
        /// Gets the name of this query, as defined in the schema.
        /// </summary>
        public static string Name = "PullSnapshotForDesignPoint";
        
        public PullSnapshotForDesignPointInvoker()
        {
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SnapshotFileName.
        /// </summary>
        public static Output<string> InvokeAsync(IQueryContext context, string SolverSystemId, DataReference DesignPoint)
        {
            PullSnapshotForDesignPointInvoker commandInvoker = new PullSnapshotForDesignPointInvoker();
            
            commandInvoker.SetSolverSystemId(SolverSystemId);
            
            commandInvoker.SetDesignPoint(DesignPoint);
            
            Output<string> snapshotFileNameResult = new Output<string>();
            commandInvoker.SetSnapshotFileName(snapshotFileNameResult);
            
            context.InvokeAsync(Name, commandInvoker._args);
            return snapshotFileNameResult;
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SnapshotFileName.
        /// This method will block until finished.
        /// </summary>
        public static string InvokeAndWait(IQueryContext context, string SolverSystemId, DataReference DesignPoint)
        {
            PullSnapshotForDesignPointInvoker commandInvoker = new PullSnapshotForDesignPointInvoker();
            
            commandInvoker.SetSolverSystemId(SolverSystemId);
            
            commandInvoker.SetDesignPoint(DesignPoint);
            
            Output<string> snapshotFileNameResult = new Output<string>();
            commandInvoker.SetSnapshotFileName(snapshotFileNameResult);
            
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return snapshotFileNameResult.Get();
        }
        
        /// <summary>
        /// Creates an instance of the invoker that can be used to specify arguments separately from execution.
        /// </summary>
        public static PullSnapshotForDesignPointInvoker Create()
        {
            return new PullSnapshotForDesignPointInvoker();
        }
        
        public PullSnapshotForDesignPointInvoker SetSolverSystemId(string SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        
        public PullSnapshotForDesignPointInvoker SetDesignPoint(DataReference DesignPoint)
        {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }
        
        public PullSnapshotForDesignPointInvoker SetSnapshotFileName(Output<string> SnapshotFileName)
        {
            _args["SnapshotFileName"] = SnapshotFileName;
            return this;
        }
        
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
