namespace Melmedex.EngineeringData.Commands {
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetFieldVariableDataObjectQueryInvoker
        {        
            public static string Name = "GetFieldVariableDataObjectQuery";

    		public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parent, string Name)
    		{ 
                var invoker = new GetFieldVariableDataObjectQueryInvoker(); 
                invoker.SetParent(Parent);
                invoker.SetName(Name);
                var FieldVariableData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
                invoker.SetFieldVariableData(FieldVariableData);
                var task = context.InvokeAsync(GetFieldVariableDataObjectQueryInvoker.Name, invoker._args);
                return FieldVariableData;
              }
              public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Parent, string Name)
              { 
                var invoker = new GetFieldVariableDataObjectQueryInvoker(); 
                invoker.SetParent(Parent);
                invoker.SetName(Name);
                var FieldVariableData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
                invoker.SetFieldVariableData(FieldVariableData);
                context.InvokeAsync(GetFieldVariableDataObjectQueryInvoker.Name, invoker._args).Wait();
                return FieldVariableData.Get();
              }
        
              public static GetFieldVariableDataObjectQueryInvoker Create()
                { return new GetFieldVariableDataObjectQueryInvoker(); }
        
                public GetFieldVariableDataObjectQueryInvoker SetParent(Melmedex.Core.DataModel.DataReference Parent)
                {
                    _args["Parent"] = Parent;
                    return this;
                }
                public GetFieldVariableDataObjectQueryInvoker SetName(string Name)
                {
                    _args["Name"] = Name;
                    return this;
                }
                public GetFieldVariableDataObjectQueryInvoker SetFieldVariableData(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FieldVariableData)
                {
                    _args["FieldVariableData"] = FieldVariableData;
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
