namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelReadMaterialsInvoker
    {
        public static string Name = "ExternalModelReadMaterials";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<List<DataReference>> InvokeAsync(IProtectedContext context,
            DataContainerReference Container,
            string Source,
            string ContainerId,
            string FileId,
            bool UseMatOrder,
            string Company,
            string ProviderName){
            var invoker = new ExternalModelReadMaterialsInvoker();
            invoker.SetContainer(Container);
            invoker.SetSource(Source);
            invoker.SetContainerId(ContainerId);
            invoker.SetFileId(FileId);
            invoker.SetUseMatOrder(UseMatOrder);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            Output<List<DataReference>> output = new Output<List<DataReference>>();
            invoker.SetMaterials(output);
            context.InvokeAsync(Name, invoker._args);

            return output;
        }

        public static List<DataReference> InvokeAndWait(IProtectedContext context,
            DataContainerReference Container,
            string Source,
            string ContainerId,
            string FileId,
            bool UseMatOrder,
            string Company,
            string ProviderName){
            var invoker = new ExternalModelReadMaterialsInvoker();
            invoker.SetContainer(Container);
            invoker.SetSource(Source);
            invoker.SetContainerId(ContainerId);
            invoker.SetFileId(FileId);
            invoker.SetUseMatOrder(UseMatOrder);
            invoker.SetCompany(Company);
            invoker.SetProviderName(ProviderName);
            Output<List<DataReference>> output = new Output<List<DataReference>>();
            invoker.SetMaterials(output);
            context.InvokeAsync(Name, invoker._args).Wait();

            return output.Get();
        }

        public static ExternalModelReadMaterialsInvoker Create(){
            return new ExternalModelReadMaterialsInvoker();
        }

        public ExternalModelReadMaterialsInvoker SetContainer(DataContainerReference Container){
            _args["Container"] = Container;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetSource(string Source){
            _args["Source"] = Source;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetContainerId(string ContainerId){
            _args["ContainerId"] = ContainerId;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetFileId(string FileId){
            _args["FileId"] = FileId;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetUseMatOrder(bool UseMatOrder){
            _args["UseMatOrder"] = UseMatOrder;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetCompany(string Company){
            _args["Company"] = Company;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetProviderName(string ProviderName){
            _args["ProviderName"] = ProviderName;
            return this;
        }

        public ExternalModelReadMaterialsInvoker SetMaterials(Output<List<DataReference>> Materials){
            _args["Materials"] = Materials;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context){
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context){
            return context.InvokeAsync(Name, _args);
        }
    }

}
