namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialInvoker
    {
        public static string Name = "DeleteMaterial";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            var invoker = new DeleteMaterialInvoker();
            invoker.SetMaterial(Material);

            return context.InvokeAsync(DeleteMaterialInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            var invoker = new DeleteMaterialInvoker();
            invoker.SetMaterial(Material);

            var result = context.InvokeAsync(DeleteMaterialInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialInvoker Create()
        {
            return new DeleteMaterialInvoker();
        }
        public DeleteMaterialInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
        
            this._args["Material"] = Material;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialInvoker.Name, this._args);
        }
        
    }
}
