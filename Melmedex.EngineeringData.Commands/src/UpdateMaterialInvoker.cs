using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateMaterialInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, string Source, string Company, string ProviderName) {
            var invoker = new Melmedex.EngineeringData.Commands.UpdateMaterialInvoker();
            invoker.SetMaterial(Material);
            invoker.SetSource(Source);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            return context.InvokeAsync(UpdateMaterialInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material, string Source, string Company, string ProviderName) {
            var invoker = new Melmedex.EngineeringData.Commands.UpdateMaterialInvoker();
            invoker.SetMaterial(Material);
            invoker.SetSource(Source);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            context.InvokeAsync(UpdateMaterialInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.UpdateMaterialInvoker Create() {
            return new Melmedex.EngineeringData.Commands.UpdateMaterialInvoker(); 
        }
        public static string Name = "UpdateMaterial";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.UpdateMaterialInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material) {
            _args["Material"] = Material;
            return this;
        }
        public Melmedex.EngineeringData.Commands.UpdateMaterialInvoker SetSource(string Source) {
            _args["Source"] = Source;
            return this;
        }
        public Melmedex.EngineeringData.Commands.UpdateMaterialInvoker SetCompany(string Company) {
            _args["Company"] = Company;
            return this;
        }
        public Melmedex.EngineeringData.Commands.UpdateMaterialInvoker SetProviderName(string ProviderName) {
            _args["ProviderName"] = ProviderName;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(UpdateMaterialInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(UpdateMaterialInvoker.Name, _args);
        }
    }
}
