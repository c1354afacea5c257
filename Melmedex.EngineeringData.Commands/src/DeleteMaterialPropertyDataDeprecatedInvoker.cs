namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDataDeprecatedInvoker
    {
        public static string Name = "DeleteMaterialPropertyDataDeprecated";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            var invoker = new DeleteMaterialPropertyDataDeprecatedInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);

            return context.InvokeAsync(DeleteMaterialPropertyDataDeprecatedInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            var invoker = new DeleteMaterialPropertyDataDeprecatedInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);

            var result = context.InvokeAsync(DeleteMaterialPropertyDataDeprecatedInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialPropertyDataDeprecatedInvoker Create()
        {
            return new DeleteMaterialPropertyDataDeprecatedInvoker();
        }
        public DeleteMaterialPropertyDataDeprecatedInvoker SetMaterialPropertyData(Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
        
            this._args["MaterialPropertyData"] = MaterialPropertyData;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialPropertyDataDeprecatedInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialPropertyDataDeprecatedInvoker.Name, this._args);
        }
        
    }
}
