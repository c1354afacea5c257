using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetPerformanceMapPropertiesInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetPerformanceMapPropertiesInvoker query asynchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static Output<DataReference > InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetPerformanceMapPropertiesInvoker();
            d.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference >();
            d.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, d._args);
            return PropertiesEntity;
        }
        /// <summary>
        /// Invokes the GetPerformanceMapPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static DataReference  InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetPerformanceMapPropertiesInvoker();
            d.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference >();
            d.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, d._args).Wait();
            return PropertiesEntity.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetPerformanceMapPropertiesInvoker object</returns>
        public static GetPerformanceMapPropertiesInvoker Create()
        {
            return new GetPerformanceMapPropertiesInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetPerformanceMapPropertiesInvoker
        /// </summary>
        public GetPerformanceMapPropertiesInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetPerformanceMapPropertiesInvoker SetContainer(DataContainerReference  Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'PropertiesEntity' argument
        /// </summary>
        /// <param name="PropertiesEntity">PropertiesEntity</param>
        /// <returns>This object for chaining calls</returns>
        public GetPerformanceMapPropertiesInvoker SetPropertiesEntity(Output<DataReference >  PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetPerformanceMapPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetPerformanceMapPropertiesInvoker query asynchronously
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
        public static string Name = "GetPerformanceMapProperties";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetPerformanceMapPropertiesInvoker
