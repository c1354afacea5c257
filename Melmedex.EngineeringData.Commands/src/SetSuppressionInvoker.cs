using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSuppressionInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, bool Suppressed) {
            var invoker = new Melmedex.EngineeringData.Commands.SetSuppressionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetSuppressed(Suppressed);
            return context.InvokeAsync(SetSuppressionInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Entity, bool Suppressed) {
            var invoker = new Melmedex.EngineeringData.Commands.SetSuppressionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetSuppressed(Suppressed);
            context.InvokeAsync(SetSuppressionInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.SetSuppressionInvoker Create() {
            return new Melmedex.EngineeringData.Commands.SetSuppressionInvoker(); 
        }
        public static string Name = "SetSuppression";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.SetSuppressionInvoker SetEntity(Melmedex.Core.DataModel.DataReference Entity) {
            _args["Entity"] = Entity;
            return this;
        }
        public Melmedex.EngineeringData.Commands.SetSuppressionInvoker SetSuppressed(bool Suppressed) {
            _args["Suppressed"] = Suppressed;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(SetSuppressionInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(SetSuppressionInvoker.Name, _args);
        }
    }
}
