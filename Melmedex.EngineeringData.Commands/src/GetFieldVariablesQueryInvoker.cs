namespace Melmedex.EngineeringData.Commands {
  using System.Collections.Generic;
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetFieldVariablesQueryInvoker
        {        
            public static string Name = "GetFieldVariablesQuery";

    		public static Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, string DataReturn)
    		{ 
                var invoker = new GetFieldVariablesQueryInvoker(); 
                invoker.SetDataReturn(DataReturn);
                var FieldVariableColl = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, string>>();
                invoker.SetFieldVariableColl(FieldVariableColl);
                var task = context.InvokeAsync(GetFieldVariablesQueryInvoker.Name, invoker._args);
                return FieldVariableColl;
              }
              public static System.Collections.Generic.Dictionary<string, string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, string DataReturn)
              { 
                var invoker = new GetFieldVariablesQueryInvoker(); 
                invoker.SetDataReturn(DataReturn);
                var FieldVariableColl = new Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, string>>();
                invoker.SetFieldVariableColl(FieldVariableColl);
                context.InvokeAsync(GetFieldVariablesQueryInvoker.Name, invoker._args).Wait();
                return FieldVariableColl.Get();
              }
        
              public static GetFieldVariablesQueryInvoker Create()
                { return new GetFieldVariablesQueryInvoker(); }
        
                public GetFieldVariablesQueryInvoker SetDataReturn(string DataReturn)
                {
                    _args["DataReturn"] = DataReturn;
                    return this;
                }
                public GetFieldVariablesQueryInvoker SetFieldVariableColl(Melmedex.Core.Commands.Output<System.Collections.Generic.Dictionary<string, string>> FieldVariableColl)
                {
                    _args["FieldVariableColl"] = FieldVariableColl;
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
