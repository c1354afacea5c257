using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetDataEntityQueryInfoInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetDataEntityQueryInfoInvoker query
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <param name="Entity">Entity</param>
        /// <param name="Query">Query</param>
        /// <param name="QueryArguments">QueryArguments</param>
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var d = new GetDataEntityQueryInfoInvoker();
            d.SetContainer(Container);
            d.SetEntity(Entity);
            d.SetQuery(Query);
            d.SetQueryArguments(QueryArguments);
            return context.InvokeAsync(Name, d._args);
        }
        /// <summary>
        /// Invokes the GetDataEntityQueryInfoInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <param name="Entity">Entity</param>
        /// <param name="Query">Query</param>
        /// <param name="QueryArguments">QueryArguments</param>
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, DataReference Entity, object Query, object QueryArguments)
        {
            var d = new GetDataEntityQueryInfoInvoker();
            d.SetContainer(Container);
            d.SetEntity(Entity);
            d.SetQuery(Query);
            d.SetQueryArguments(QueryArguments);
            context.InvokeAsync(Name, d._args).Wait();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetDataEntityQueryInfoInvoker object</returns>
        public static GetDataEntityQueryInfoInvoker Create()
        {
            return new GetDataEntityQueryInfoInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetDataEntityQueryInfoInvoker
        /// </summary>
        public GetDataEntityQueryInfoInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetDataEntityQueryInfoInvoker SetContainer(DataContainerReference  Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'Entity' argument
        /// </summary>
        /// <param name="Entity">Entity</param>
        /// <returns>This object for chaining calls</returns>
        public GetDataEntityQueryInfoInvoker SetEntity(DataReference  Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        /// <summary>
        /// Sets 'Query' argument
        /// </summary>
        /// <param name="Query">Query</param>
        /// <returns>This object for chaining calls</returns>
        public GetDataEntityQueryInfoInvoker SetQuery(object  Query)
        {
            _args["Query"] = Query;
            return this;
        }
        /// <summary>
        /// Sets 'QueryArguments' argument
        /// </summary>
        /// <param name="QueryArguments">QueryArguments</param>
        /// <returns>This object for chaining calls</returns>
        public GetDataEntityQueryInfoInvoker SetQueryArguments(object  QueryArguments)
        {
            _args["QueryArguments"] = QueryArguments;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetDataEntityQueryInfoInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetDataEntityQueryInfoInvoker query asynchronously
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
        public static string Name = "GetDataEntityQueryInfo";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetDataEntityQueryInfoInvoker
