using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetTurboGeometryPropertiesInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetTurboGeometryPropertiesInvoker query
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetTurboGeometryPropertiesInvoker();
            d.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            d.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, d._args);
            return DataEntity;
        }
        /// <summary>
        /// Invokes the GetTurboGeometryPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetTurboGeometryPropertiesInvoker();
            d.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            d.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, d._args).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetTurboGeometryPropertiesInvoker object</returns>
        public static GetTurboGeometryPropertiesInvoker Create()
        {
            return new GetTurboGeometryPropertiesInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetTurboGeometryPropertiesInvoker
        /// </summary>
        public GetTurboGeometryPropertiesInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetTurboGeometryPropertiesInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'DataEntity' argument
        /// </summary>
        /// <param name="DataEntity">DataEntity</param>
        /// <returns>This object for chaining calls</returns>
        public GetTurboGeometryPropertiesInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetTurboGeometryPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetTurboGeometryPropertiesInvoker query asynchronously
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
        public static string Name = "GetTurboGeometryProperties";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetTurboGeometryPropertiesInvoker
