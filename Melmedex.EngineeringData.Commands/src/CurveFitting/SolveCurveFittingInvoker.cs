namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolveCurveFittingInvoker
    {
        public static string Name = "SolveCurveFitting";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference CurveFitting)
        {
            var that = new SolveCurveFittingInvoker();
            that.SetCurveFitting(CurveFitting);
            return context.InvokeAsync(SolveCurveFittingInvoker.Name, that._args);
        }

        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference CurveFitting)
        {
            var that = new SolveCurveFittingInvoker();
            that.SetCurveFitting(CurveFitting);
            context.InvokeAsync(SolveCurveFittingInvoker.Name, that._args).Wait();
        }
        public static SolveCurveFittingInvoker Create()
        {
            return new SolveCurveFittingInvoker();
        }

        public SolveCurveFittingInvoker SetCurveFitting(Melmedex.Core.DataModel.DataReference CurveFitting)
        {
            _args["CurveFitting"] = CurveFitting;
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
