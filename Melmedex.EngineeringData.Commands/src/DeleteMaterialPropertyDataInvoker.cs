namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDataInvoker
    {
        public static string Name = "DeleteMaterialPropertyData";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            var invoker = new DeleteMaterialPropertyDataInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);

            return context.InvokeAsync(DeleteMaterialPropertyDataInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
            var invoker = new DeleteMaterialPropertyDataInvoker();
            invoker.SetMaterialPropertyData(MaterialPropertyData);

            var result = context.InvokeAsync(DeleteMaterialPropertyDataInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialPropertyDataInvoker Create()
        {
            return new DeleteMaterialPropertyDataInvoker();
        }
        public DeleteMaterialPropertyDataInvoker SetMaterialPropertyData(Melmedex.Core.DataModel.DataReference MaterialPropertyData)
        {
        
            this._args["MaterialPropertyData"] = MaterialPropertyData;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialPropertyDataInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialPropertyDataInvoker.Name, this._args);
        }
        
    }
}
