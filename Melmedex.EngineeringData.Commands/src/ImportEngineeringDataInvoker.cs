namespace Melmedex.EngineeringData.Commands {
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class ImportEngineeringDataInvoker
        {        
            public static string Name = "ImportEngineeringData";

    		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
    		{ 
                var invoker = new ImportEngineeringDataInvoker(); 
                invoker.SetFilePath(FilePath);
                return context.InvokeAsync(ImportEngineeringDataInvoker.Name, invoker._args);
              }
              public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string FilePath)
              { 
                var invoker = new ImportEngineeringDataInvoker(); 
                invoker.SetFilePath(FilePath);
                context.InvokeAsync(ImportEngineeringDataInvoker.Name, invoker._args).Wait();
              }
        
              public static ImportEngineeringDataInvoker Create()
                { return new ImportEngineeringDataInvoker(); }
        
                public ImportEngineeringDataInvoker SetFilePath(string FilePath)
                {
                    _args["FilePath"] = FilePath;
                    return this;
                }
              public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
              {
                context.InvokeAsync(Name, _args).Wait();
              }
        
              public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
              {
                return context.InvokeAsync(Name, _args);
              }
              private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
              }
}
