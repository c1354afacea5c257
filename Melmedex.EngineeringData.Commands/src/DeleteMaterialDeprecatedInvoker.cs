namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialDeprecatedInvoker
    {
        public static string Name = "DeleteMaterialDeprecated";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            var invoker = new DeleteMaterialDeprecatedInvoker();
            invoker.SetMaterial(Material);

            return context.InvokeAsync(DeleteMaterialDeprecatedInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            var invoker = new DeleteMaterialDeprecatedInvoker();
            invoker.SetMaterial(Material);

            var result = context.InvokeAsync(DeleteMaterialDeprecatedInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialDeprecatedInvoker Create()
        {
            return new DeleteMaterialDeprecatedInvoker();
        }
        public DeleteMaterialDeprecatedInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
        
            this._args["Material"] = Material;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialDeprecatedInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialDeprecatedInvoker.Name, this._args);
        }
        
    }
}
