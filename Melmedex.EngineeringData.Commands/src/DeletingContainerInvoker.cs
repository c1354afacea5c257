namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;






    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletingContainerInvoker
    {
        public static string Name = "DeletingContainer";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new DeletingContainerInvoker();
            invoker.SetContainer(Container);

            return context.InvokeAsync(DeletingContainerInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var invoker = new DeletingContainerInvoker();
            invoker.SetContainer(Container);

            var result = context.InvokeAsync(DeletingContainerInvoker.Name, invoker._args);
            result.Wait();
        }
        public static DeletingContainerInvoker Create()
        {
            return new DeletingContainerInvoker();
        }
        public DeletingContainerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
        
            this._args["Container"] = Container;

            return this;
        }
    
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            var result = context.InvokeAsync(DeletingContainerInvoker.Name, this._args);
            result.Wait();
        }
    
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(DeletingContainerInvoker.Name, this._args);
        }
        
    }
}
