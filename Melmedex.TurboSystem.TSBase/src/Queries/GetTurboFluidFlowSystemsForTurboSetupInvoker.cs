using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetTurboFluidFlowSystemsForTurboSetupInvoker
    {
        #region Static Methods
        /// <summary>
        /// Invokes the GetTurboFluidFlowSystemsForTurboSetupInvoker query asynchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static Output<List<DataReference >> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetTurboFluidFlowSystemsForTurboSetupInvoker();
            d.SetContainer(Container);
            var TFFsystems = new Output<List<DataReference >>();
            d.SetTFFsystems(TFFsystems);
            context.InvokeAsync(Name, d._args);
            return TFFsystems;
        }
        /// <summary>
        /// Invokes the GetTurboFluidFlowSystemsForTurboSetupInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        /// <param name="Container">Container</param>
        /// <returns>Output arguments</returns>
        public static List<DataReference > InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var d = new GetTurboFluidFlowSystemsForTurboSetupInvoker();
            d.SetContainer(Container);
            var TFFsystems = new Output<List<DataReference >>();
            d.SetTFFsystems(TFFsystems);
            context.InvokeAsync(Name, d._args).Wait();
            return TFFsystems.Get();
        }
        /// <summary>
        /// Creates new invoker object
        /// </summary>
        /// <returns>GetTurboFluidFlowSystemsForTurboSetupInvoker object</returns>
        public static GetTurboFluidFlowSystemsForTurboSetupInvoker Create()
        {
            return new GetTurboFluidFlowSystemsForTurboSetupInvoker();
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Creates new GetTurboFluidFlowSystemsForTurboSetupInvoker
        /// </summary>
        public GetTurboFluidFlowSystemsForTurboSetupInvoker()
        {
        }
        #endregion
        #region Set Arguments
        /// <summary>
        /// Sets 'Container' argument
        /// </summary>
        /// <param name="Container">Container</param>
        /// <returns>This object for chaining calls</returns>
        public GetTurboFluidFlowSystemsForTurboSetupInvoker SetContainer(DataContainerReference  Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// Sets 'TFFsystems' argument
        /// </summary>
        /// <param name="TFFsystems">TFFsystems</param>
        /// <returns>This object for chaining calls</returns>
        public GetTurboFluidFlowSystemsForTurboSetupInvoker SetTFFsystems(Output<List<DataReference >> TFFsystems)
        {
            _args["TFFsystems"] = TFFsystems;
            return this;
        }
        #endregion
        #region Invocation Methods
        /// <summary>
        /// Invokes the GetTurboFluidFlowSystemsForTurboSetupInvoker query synchronously
        /// </summary>
        /// <param name="context">IQueryContext used to invoke the query</param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Invokes the GetTurboFluidFlowSystemsForTurboSetupInvoker query asynchronously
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
        public static string Name = "GetTurboFluidFlowSystemsForTurboSetup";
        #endregion
    }
}// end of Melmedex.TurboSystem.TSBase.Queries.GetTurboFluidFlowSystemsForTurboSetupInvoker
