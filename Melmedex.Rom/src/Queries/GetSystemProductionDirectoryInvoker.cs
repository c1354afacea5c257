namespace Melmedex.Rom.Queries
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using DM = Melmedex.Core.DataModel;
    /// <summary>
    /// Auto-generated/maintained invoker class for query:
    /// <code>GetSystemProductionDirectory</code>
    /// 
    /// This class contains methods for each version of the Invoke(context, ...) method. This can be used to execute
    /// the script in a consistent way.  As a convenience these methods are also used by the
    /// command examples shown on the Schema References in the ScriptInvokers documentation, and guarantee that examples are
    /// up-to-date and correct usage.
    /// 
    /// The Output object returned by the InvokeAsync methods can be awaited or used as a Task to wait for web service responses or script completion. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSystemProductionDirectoryInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        
        /// <summary>
        /// Gets the name of this query, as defined in the schema.
        /// </summary>
        public static string Name = "GetSystemProductionDirectory";
        
        public GetSystemProductionDirectoryInvoker()
        {
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SystemProductionDirectory.
        /// </summary>
        public static Output<string> InvokeAsync(IQueryContext context, string SolverSystemId)
        {
            GetSystemProductionDirectoryInvoker commandInvoker = new GetSystemProductionDirectoryInvoker();
            
            commandInvoker.SetSolverSystemId(SolverSystemId);
            
            Output<string> systemProductionDirectoryResult = new Output<string>();
            commandInvoker.SetSystemProductionDirectory(systemProductionDirectoryResult);
            
            context.InvokeAsync(Name, commandInvoker._args);
            return systemProductionDirectoryResult;
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SystemProductionDirectory.
        /// This method will block until finished.
        /// </summary>
        public static string InvokeAndWait(IQueryContext context, string SolverSystemId)
        {
            GetSystemProductionDirectoryInvoker commandInvoker = new GetSystemProductionDirectoryInvoker();
            
            commandInvoker.SetSolverSystemId(SolverSystemId);
            
            Output<string> systemProductionDirectoryResult = new Output<string>();
            commandInvoker.SetSystemProductionDirectory(systemProductionDirectoryResult);
            
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return systemProductionDirectoryResult.Get();
        }
        
        /// <summary>
        /// Creates an instance of the invoker that can be used to specify arguments separately from execution.
        /// </summary>
        public static GetSystemProductionDirectoryInvoker Create()
        {
            return new GetSystemProductionDirectoryInvoker();
        }
        
        public GetSystemProductionDirectoryInvoker SetSolverSystemId(string SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        
        public GetSystemProductionDirectoryInvoker SetSystemProductionDirectory(Output<string> SystemProductionDirectory)
        {
            _args["SystemProductionDirectory"] = SystemProductionDirectory;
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
