namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDeprecatedInvoker
    {
        public static string Name = "DeleteMaterialPropertyDeprecated";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var invoker = new DeleteMaterialPropertyDeprecatedInvoker();
            invoker.SetMaterialProperty(MaterialProperty);

            return context.InvokeAsync(DeleteMaterialPropertyDeprecatedInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
            var invoker = new DeleteMaterialPropertyDeprecatedInvoker();
            invoker.SetMaterialProperty(MaterialProperty);

            var result = context.InvokeAsync(DeleteMaterialPropertyDeprecatedInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialPropertyDeprecatedInvoker Create()
        {
            return new DeleteMaterialPropertyDeprecatedInvoker();
        }
        public DeleteMaterialPropertyDeprecatedInvoker SetMaterialProperty(Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
        
            this._args["MaterialProperty"] = MaterialProperty;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialPropertyDeprecatedInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialPropertyDeprecatedInvoker.Name, this._args);
        }
        
    }
}
