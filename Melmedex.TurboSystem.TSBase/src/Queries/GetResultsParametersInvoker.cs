using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetResultsParametersInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetResultsParametersInvoker query asynchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="ResultsContainer">ResultsContainer</param>
        /// <returns>Output arguments</returns>
        public static Output<DataReferenceSet> InvokeAsync(IQueryContext context, DataContainerReference ResultsContainer)
        {
            var d = new GetResultsParametersInvoker();
            d.SetResultsContainer(ResultsContainer);
            var ResultsParameterRefs = new Output<DataReferenceSet>();
            d.SetResultsParameterRefs(ResultsParameterRefs);
            context.InvokeAsync(Name, d._args);
            return ResultsParameterRefs;
        }
        /// <summary>
        /// Invokes the GetResultsParametersInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="ResultsContainer">ResultsContainer</param>
        /// <returns>Output arguments</returns>
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference ResultsContainer)
        {
            var d = new GetResultsParametersInvoker();
            d.SetResultsContainer(ResultsContainer);
            var ResultsParameterRefs = new Output<DataReferenceSet>();
            d.SetResultsParameterRefs(ResultsParameterRefs);
            context.InvokeAsync(Name, d._args).Wait();
            return ResultsParameterRefs.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetResultsParametersInvoker object</returns>
        public static GetResultsParametersInvoker Create()
        {
            return new GetResultsParametersInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetResultsParametersInvoker
        /// </summary>
        public GetResultsParametersInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'ResultsContainer' argument
        /// </summary>
        /// <param name="ResultsContainer">ResultsContainer</param>
        /// <returns>This object for chaining calls</returns>
        public GetResultsParametersInvoker SetResultsContainer(DataContainerReference  ResultsContainer)
        {
            _args["ResultsContainer"] = ResultsContainer;
            return this;
        }
        /// <summary>
        /// Sets 'ResultsParameterRefs' argument
        /// </summary>
        /// <param name="ResultsParameterRefs">ResultsParameterRefs</param>
        /// <returns>This object for chaining calls</returns>
        public GetResultsParametersInvoker SetResultsParameterRefs(Output<DataReferenceSet> ResultsParameterRefs)
        {
            _args["ResultsParameterRefs"] = ResultsParameterRefs;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetResultsParametersInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetResultsParametersInvoker query asynchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        #endregion
        #region Private Fields
        private ArgumentDictionary _args = new ArgumentDictionary();
        #endregion
        #region Public Constants
        /// <summary>
        /// QueryInvoker identifying name
        /// </summary>
        public static string Name = "GetResultsParameters";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetResultsParametersInvoker
