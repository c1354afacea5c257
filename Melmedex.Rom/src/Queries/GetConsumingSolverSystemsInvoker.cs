using Melmedex.Core.Commands;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetConsumingSolverSystemsInvoker
    {
        public static Output<IEnumerable<string>> InvokeAsync(IQueryContext context)
        {
            var invoker = new GetConsumingSolverSystemsInvoker();
            var _result_SolverSystemIds = new Output<IEnumerable<string>>();
            invoker.SetSolverSystemIds(_result_SolverSystemIds);
            context.InvokeAsync(GetConsumingSolverSystemsInvoker.Name, invoker._args);
            return _result_SolverSystemIds;
        }

        public static IEnumerable<string> InvokeAndWait(IQueryContext context)
        {
            var invoker = new GetConsumingSolverSystemsInvoker();
            var _result_SolverSystemIds = new Output<IEnumerable<string>>();
            invoker.SetSolverSystemIds(_result_SolverSystemIds);
            context.InvokeAsync(GetConsumingSolverSystemsInvoker.Name, invoker._args).Wait();
            return _result_SolverSystemIds.Get();
        }

        public static GetConsumingSolverSystemsInvoker Create()
        {
            return new GetConsumingSolverSystemsInvoker();
        }

        public GetConsumingSolverSystemsInvoker SetSolverSystemIds(object SolverSystemIds)
        {
            _args["SolverSystemIds"] = SolverSystemIds;
            return this;
        }


        private ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "GetConsumingSolverSystems";
    }


}
