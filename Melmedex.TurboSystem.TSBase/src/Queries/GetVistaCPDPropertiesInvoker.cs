using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetVistaCPDPropertiesInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetVistaCPDPropertiesInvoker query asynchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static Output<DataReference > InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetVistaCPDPropertiesInvoker();
            d.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference >();
            d.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, d._args);
            return PropertiesEntity;
        }
        /// <summary>
        /// Invokes the GetVistaCPDPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static DataReference  InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetVistaCPDPropertiesInvoker();
            d.SetContainer(Container);
            var PropertiesEntity = new Output<DataReference >();
            d.SetPropertiesEntity(PropertiesEntity);
            context.InvokeAsync(Name, d._args).Wait();
            return PropertiesEntity.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetVistaCPDPropertiesInvoker object</returns>
        public static GetVistaCPDPropertiesInvoker Create()
        {
            return new GetVistaCPDPropertiesInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetVistaCPDPropertiesInvoker
        /// </summary>
        public GetVistaCPDPropertiesInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetVistaCPDPropertiesInvoker SetContainer(DataContainerReference  Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'PropertiesEntity' argument
        /// </summary>
        /// <param name="PropertiesEntity">PropertiesEntity</param>
        /// <returns>This object for chaining calls</returns>
        public GetVistaCPDPropertiesInvoker SetPropertiesEntity(Output<DataReference >  PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetVistaCPDPropertiesInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetVistaCPDPropertiesInvoker query asynchronously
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
        public static string Name = "GetVistaCPDProperties";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetVistaCPDPropertiesInvoker
