namespace Melmedex.EngineeringData.Commands {
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class ImportDelimitedTextInvoker
        {        
            public static string Name = "ImportDelimitedText";

    		public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DelimitedText)
    		{ 
                var invoker = new ImportDelimitedTextInvoker(); 
                invoker.SetDelimitedText(DelimitedText);
                return context.InvokeAsync(ImportDelimitedTextInvoker.Name, invoker._args);
              }
              public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DelimitedText)
              { 
                var invoker = new ImportDelimitedTextInvoker(); 
                invoker.SetDelimitedText(DelimitedText);
                context.InvokeAsync(ImportDelimitedTextInvoker.Name, invoker._args).Wait();
              }
        
              public static ImportDelimitedTextInvoker Create()
                { return new ImportDelimitedTextInvoker(); }
        
                public ImportDelimitedTextInvoker SetDelimitedText(Melmedex.Core.DataModel.DataReference DelimitedText)
                {
                    _args["DelimitedText"] = DelimitedText;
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
