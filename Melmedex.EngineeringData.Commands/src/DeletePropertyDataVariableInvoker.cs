namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletePropertyDataVariableInvoker
    {
        public static string Name = "DeletePropertyDataVariable";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Variable)
        {
            var invoker = new DeletePropertyDataVariableInvoker();
            invoker.SetVariable(Variable);

            return context.InvokeAsync(DeletePropertyDataVariableInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Variable)
        {
            var invoker = new DeletePropertyDataVariableInvoker();
            invoker.SetVariable(Variable);

            var result = context.InvokeAsync(DeletePropertyDataVariableInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeletePropertyDataVariableInvoker Create()
        {
            return new DeletePropertyDataVariableInvoker();
        }
        public DeletePropertyDataVariableInvoker SetVariable(Melmedex.Core.DataModel.DataReference Variable)
        {
        
            this._args["Variable"] = Variable;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeletePropertyDataVariableInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeletePropertyDataVariableInvoker.Name, this._args);
        }
        
    }
}
