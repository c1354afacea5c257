namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyInvoker
    {
        public static string Name = "DeleteMaterialProperty";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty, string Definition, string Behavior)
        {
            var invoker = new DeleteMaterialPropertyInvoker();
            invoker.SetMaterialProperty(MaterialProperty);
            invoker.SetDefinition(Definition);
            invoker.SetBehavior(Behavior);

            return context.InvokeAsync(DeleteMaterialPropertyInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference MaterialProperty, string Definition, string Behavior)
        {
            var invoker = new DeleteMaterialPropertyInvoker();
            invoker.SetMaterialProperty(MaterialProperty);
            invoker.SetDefinition(Definition);
            invoker.SetBehavior(Behavior);

            var result = context.InvokeAsync(DeleteMaterialPropertyInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeleteMaterialPropertyInvoker Create()
        {
            return new DeleteMaterialPropertyInvoker();
        }
        public DeleteMaterialPropertyInvoker SetMaterialProperty(Melmedex.Core.DataModel.DataReference MaterialProperty)
        {
        
            this._args["MaterialProperty"] = MaterialProperty;

            return this;
        }
    
        public DeleteMaterialPropertyInvoker SetDefinition(string Definition)
        {
        
            this._args["Definition"] = Definition;

            return this;
        }
    
        public DeleteMaterialPropertyInvoker SetBehavior(string Behavior)
        {
        
            this._args["Behavior"] = Behavior;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeleteMaterialPropertyInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeleteMaterialPropertyInvoker.Name, this._args);
        }
        
    }
}
