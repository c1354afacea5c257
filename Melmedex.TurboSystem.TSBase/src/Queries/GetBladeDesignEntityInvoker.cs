using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetBladeDesignEntityInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetBladeDesignEntityInvoker query
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetBladeDesignEntityInvoker();
            d.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            d.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, d._args);
            return DataEntity;
        }
        /// <summary>
        /// Invokes the GetBladeDesignEntityInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetBladeDesignEntityInvoker();
            d.SetContainer(Container);
            var DataEntity = new Output<DataReference>();
            d.SetDataEntity(DataEntity);
            context.InvokeAsync(Name, d._args).Wait();
            return DataEntity.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetBladeDesignEntityInvoker object</returns>
        public static GetBladeDesignEntityInvoker Create()
        {
            return new GetBladeDesignEntityInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetBladeDesignEntityInvoker
        /// </summary>
        public GetBladeDesignEntityInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetBladeDesignEntityInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'DataEntity' argument
        /// </summary>
        /// <param name="DataEntity">DataEntity</param>
        /// <returns>This object for chaining calls</returns>
        public GetBladeDesignEntityInvoker SetDataEntity(Output<DataReference> DataEntity)
        {
            _args["DataEntity"] = DataEntity;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetBladeDesignEntityInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetBladeDesignEntityInvoker query asynchronously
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
        public static string Name = "GetBladeDesignEntity";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetBladeDesignEntityInvoker
