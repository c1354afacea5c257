namespace Melmedex.EngineeringData.Commands {
  using System.Collections.Generic;
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetStorageFormatsInvoker
        {        
            public static string Name = "GetStorageFormats";

    		public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, string ResourceType, bool ForRead)
    		{ 
                var invoker = new GetStorageFormatsInvoker(); 
                invoker.SetResourceType(ResourceType);
                invoker.SetForRead(ForRead);
                var FormatColl = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
                invoker.SetFormatColl(FormatColl);
                var task = context.InvokeAsync(GetStorageFormatsInvoker.Name, invoker._args);
                return FormatColl;
              }
              public static System.Collections.Generic.List<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, string ResourceType, bool ForRead)
              { 
                var invoker = new GetStorageFormatsInvoker(); 
                invoker.SetResourceType(ResourceType);
                invoker.SetForRead(ForRead);
                var FormatColl = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
                invoker.SetFormatColl(FormatColl);
                context.InvokeAsync(GetStorageFormatsInvoker.Name, invoker._args).Wait();
                return FormatColl.Get();
              }
        
              public static GetStorageFormatsInvoker Create()
                { return new GetStorageFormatsInvoker(); }
        
                public GetStorageFormatsInvoker SetResourceType(string ResourceType)
                {
                    _args["ResourceType"] = ResourceType;
                    return this;
                }
                public GetStorageFormatsInvoker SetForRead(bool ForRead)
                {
                    _args["ForRead"] = ForRead;
                    return this;
                }
                public GetStorageFormatsInvoker SetFormatColl(Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> FormatColl)
                {
                    _args["FormatColl"] = FormatColl;
                    return this;
                }
              public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
              {
                context.InvokeAsync(Name, _args).Wait();
              }
        
              public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
              {
                return context.InvokeAsync(Name, _args);
              }
              private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
              }
}
