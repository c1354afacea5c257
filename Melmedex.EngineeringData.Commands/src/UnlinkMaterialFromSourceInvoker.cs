using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UnlinkMaterialFromSourceInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material) {
            var invoker = new Melmedex.EngineeringData.Commands.UnlinkMaterialFromSourceInvoker();
            invoker.SetMaterial(Material);
            return context.InvokeAsync(UnlinkMaterialFromSourceInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material) {
            var invoker = new Melmedex.EngineeringData.Commands.UnlinkMaterialFromSourceInvoker();
            invoker.SetMaterial(Material);
            context.InvokeAsync(UnlinkMaterialFromSourceInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.UnlinkMaterialFromSourceInvoker Create() {
            return new Melmedex.EngineeringData.Commands.UnlinkMaterialFromSourceInvoker(); 
        }
        public static string Name = "UnlinkMaterialFromSource";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.UnlinkMaterialFromSourceInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material) {
            _args["Material"] = Material;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(UnlinkMaterialFromSourceInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(UnlinkMaterialFromSourceInvoker.Name, _args);
        }
    }
}
