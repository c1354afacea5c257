namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveCurveFittingTestDataInvoker
    {
        public static string Name = "RemoveCurveFittingTestData";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference CurveFitting, Melmedex.Core.DataModel.DataReference TestData)
        {
            var that = new RemoveCurveFittingTestDataInvoker();
            that.SetCurveFitting(CurveFitting);
            that.SetTestData(TestData);
            return context.InvokeAsync(RemoveCurveFittingTestDataInvoker.Name, that._args);
        }

        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference CurveFitting, Melmedex.Core.DataModel.DataReference TestData)
        {
            var that = new RemoveCurveFittingTestDataInvoker();
            that.SetCurveFitting(CurveFitting);
            that.SetTestData(TestData);
            context.InvokeAsync(RemoveCurveFittingTestDataInvoker.Name, that._args).Wait();
        }
        public static RemoveCurveFittingTestDataInvoker Create()
        {
            return new RemoveCurveFittingTestDataInvoker();
        }

        public RemoveCurveFittingTestDataInvoker SetCurveFitting(Melmedex.Core.DataModel.DataReference CurveFitting)
        {
            _args["CurveFitting"] = CurveFitting;
            return this;
        }

        public RemoveCurveFittingTestDataInvoker SetTestData(Melmedex.Core.DataModel.DataReference TestData)
        {
            _args["TestData"] = TestData;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
