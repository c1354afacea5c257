using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using System.CodeDom.Compiler;
namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveResponseTestDataInvoker
    {
        public static string Name = "RemoveResponseTestData";
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            // ReSharper disable once InconsistentNaming
            DataReference ResponseFunction,
            // ReSharper disable once InconsistentNaming
            DataReference TestData)
        {
            var invoker = new RemoveResponseTestDataInvoker();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(
            IProtectedContext context,
            // ReSharper disable once InconsistentNaming
            DataReference ResponseFunction,
            // ReSharper disable once InconsistentNaming
            DataReference TestData)
        {
            var invoker = new RemoveResponseTestDataInvoker();
            invoker.SetResponseFunction(ResponseFunction);
            invoker.SetTestData(TestData);

            context.InvokeAsync(Name, invoker._args).Wait();
        }
        public static RemoveResponseTestDataInvoker Create()
        {
            return new RemoveResponseTestDataInvoker();
        }
        public RemoveResponseTestDataInvoker SetResponseFunction(DataReference ResponseFunction)
        {
            _args["ResponseFunction"] = ResponseFunction;

            return this;
        }

        public RemoveResponseTestDataInvoker SetTestData(DataReference TestData)
        {
            _args["TestData"] = TestData;

            return this;
        }



        public void InvokeAndWait(
                IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(
                IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
