namespace Melmedex.TurboSystem.TSBase.Commands {
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateTSBaseContainerInvoker {
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer) {
            DuplicateTSBaseContainerInvoker invoker = new DuplicateTSBaseContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            return context.InvokeAsync(DuplicateTSBaseContainerInvoker.Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap, object AllSystemProperties, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer) {
            DuplicateTSBaseContainerInvoker invoker = new DuplicateTSBaseContainerInvoker();
            invoker.SetName(Name);
            invoker.SetContainer(Container);
            invoker.SetUpstreamContainerMap(UpstreamContainerMap);
            invoker.SetAllSystemProperties(AllSystemProperties);
            invoker.SetCreatedContainer(CreatedContainer);
            context.InvokeAsync(DuplicateTSBaseContainerInvoker.Name, invoker._args).Wait();
        }
        
        public static DuplicateTSBaseContainerInvoker Create() {
            return new DuplicateTSBaseContainerInvoker();
        }
        
        public DuplicateTSBaseContainerInvoker SetName(string Name) {
            _args["Name"] = Name;
            return this;
        }
        
        public DuplicateTSBaseContainerInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container) {
            _args["Container"] = Container;
            return this;
        }
        
        public DuplicateTSBaseContainerInvoker SetUpstreamContainerMap(System.Collections.Generic.Dictionary<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> UpstreamContainerMap) {
            _args["UpstreamContainerMap"] = UpstreamContainerMap;
            return this;
        }
        
        public DuplicateTSBaseContainerInvoker SetAllSystemProperties(object AllSystemProperties) {
            _args["AllSystemProperties"] = AllSystemProperties;
            return this;
        }
        
        public DuplicateTSBaseContainerInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer) {
            _args["CreatedContainer"] = CreatedContainer;
            return this;
        }
        
        public static string Name = "DuplicateTSBaseContainer";
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(DuplicateTSBaseContainerInvoker.Name, _args).Wait();
        }
        
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(DuplicateTSBaseContainerInvoker.Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
