namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateCurveFittingInvoker
    {
        public static string Name = "CreateCurveFitting";

        public static Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData, System.String Type, System.String Definition)
        {
            var that = new CreateCurveFittingInvoker();
            that.SetMaterialPropertyData(MaterialPropertyData);
            that.SetType(Type);
            that.SetDefinition(Definition);

            var curveFit = new Output<Melmedex.Core.DataModel.DataReference>();
            that.SetCurveFit(curveFit);
            context.InvokeAsync(CreateCurveFittingInvoker.Name, that._args);
            return curveFit;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData, System.String Type, System.String Definition)
        {
            var that = new CreateCurveFittingInvoker();
            that.SetMaterialPropertyData(MaterialPropertyData);
            that.SetType(Type);
            that.SetDefinition(Definition);

            var curveFit = new Output<Melmedex.Core.DataModel.DataReference>();
            that.SetCurveFit(curveFit);
            context.InvokeAsync(CreateCurveFittingInvoker.Name, that._args).Wait();
            return curveFit.Get();
        }
        public static CreateCurveFittingInvoker Create()
        {
            return new CreateCurveFittingInvoker();
        }

        public CreateCurveFittingInvoker SetMaterialPropertyData(Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            _args["MaterialPropertyData"] = MaterialPropertyData;
            return this;
        }

        public CreateCurveFittingInvoker SetType(System.String Type)
        {
            _args["Type"] = Type;
            return this;
        }

        public CreateCurveFittingInvoker SetDefinition(System.String Definition)
        {
            _args["Definition"] = Definition;
            return this;
        }

        public CreateCurveFittingInvoker SetCurveFit(Output<Melmedex.Core.DataModel.DataReference> CurveFit)
        {
            _args["CurveFit"] = CurveFit;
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
