namespace Melmedex.Rom.Queries
{
    using System.Collections;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using DM = Melmedex.Core.DataModel;
    /// <summary>
    /// Auto-generated/maintained invoker class for query:
    /// <code>GetSolverSystemsWithOutdatedData</code>
    /// 
    /// This class contains methods for each version of the Invoke(context, ...) method. This can be used to execute
    /// the script in a consistent way.  As a convenience these methods are also used by the
    /// command examples shown on the Schema References in the ScriptInvokers documentation, and guarantee that examples are
    /// up-to-date and correct usage.
    /// 
    /// The Output object returned by the InvokeAsync methods can be awaited or used as a Task to wait for web service responses or script completion. 
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolverSystemsWithOutdatedDataInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        
        /// <summary>
        /// Gets the name of this query, as defined in the schema.
        /// </summary>
        public static string Name = "GetSolverSystemsWithOutdatedData";
        
        public GetSolverSystemsWithOutdatedDataInvoker()
        {
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SolverSystemIds.
        /// </summary>
        public static Output<IEnumerable<string>> InvokeAsync(IQueryContext context)
        {
            GetSolverSystemsWithOutdatedDataInvoker commandInvoker = new GetSolverSystemsWithOutdatedDataInvoker();
            
            Output<IEnumerable<string>> solverSystemIdsResult = new Output<IEnumerable<string>>();
            commandInvoker.SetSolverSystemIds(solverSystemIdsResult);
            
            context.InvokeAsync(Name, commandInvoker._args);
            return solverSystemIdsResult;
        }
        
        /// <summary>
        /// Invoke the method, where the return value is specified with an output value with name SolverSystemIds.
        /// This method will block until finished.
        /// </summary>
        public static IEnumerable<string> InvokeAndWait(IQueryContext context)
        {
            GetSolverSystemsWithOutdatedDataInvoker commandInvoker = new GetSolverSystemsWithOutdatedDataInvoker();
            
            Output<IEnumerable<string>> solverSystemIdsResult = new Output<IEnumerable<string>>();
            commandInvoker.SetSolverSystemIds(solverSystemIdsResult);
            
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return solverSystemIdsResult.Get();
        }
        
        /// <summary>
        /// Creates an instance of the invoker that can be used to specify arguments separately from execution.
        /// </summary>
        public static GetSolverSystemsWithOutdatedDataInvoker Create()
        {
            return new GetSolverSystemsWithOutdatedDataInvoker();
        }
        
        public GetSolverSystemsWithOutdatedDataInvoker SetSolverSystemIds(object SolverSystemIds)
        {
            _args["SolverSystemIds"] = SolverSystemIds;
            return this;
        }
    }
}
