namespace Melmedex.EngineeringData.Commands {
  using System.Collections.Generic;
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetValuesInvoker
        {        
            public static string Name = "GetValues";

    		public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<double>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> unitList)
    		{ 
                var invoker = new GetValuesInvoker(); 
                invoker.SetthisObject(thisObject);
                invoker.SetrowIndex(rowIndex);
                invoker.SetuseSortedIndex(useSortedIndex);
                invoker.SetvariableOutputs(variableOutputs);
                invoker.SetunitList(unitList);
                var values = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<double>>();
                invoker.Setvalues(values);
                var task = context.InvokeAsync(GetValuesInvoker.Name, invoker._args);
                return values;
              }
              public static System.Collections.Generic.List<double> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference thisObject, string rowIndex, bool useSortedIndex, string variableOutputs, Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> unitList)
              { 
                var invoker = new GetValuesInvoker(); 
                invoker.SetthisObject(thisObject);
                invoker.SetrowIndex(rowIndex);
                invoker.SetuseSortedIndex(useSortedIndex);
                invoker.SetvariableOutputs(variableOutputs);
                invoker.SetunitList(unitList);
                var values = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<double>>();
                invoker.Setvalues(values);
                context.InvokeAsync(GetValuesInvoker.Name, invoker._args).Wait();
                return values.Get();
              }
        
              public static GetValuesInvoker Create()
                { return new GetValuesInvoker(); }
        
                public GetValuesInvoker SetthisObject(Melmedex.Core.DataModel.DataReference thisObject)
                {
                    _args["thisObject"] = thisObject;
                    return this;
                }

                public GetValuesInvoker SetrowIndex(string rowIndex)
                {
                    _args["rowIndex"] = rowIndex;
                    return this;
                }
                public GetValuesInvoker SetuseSortedIndex(bool useSortedIndex)
                {
                    _args["useSortedIndex"] = useSortedIndex;
                    return this;
                }
                public GetValuesInvoker SetvariableOutputs(string variableOutputs)
                {
                    _args["variableOutputs"] = variableOutputs;
                    return this;
                }
                public GetValuesInvoker SetunitList(Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> unitList)
                {
                    _args["unitList"] = unitList;
                    return this;
                }

                public GetValuesInvoker Setvalues(Melmedex.Core.Commands.Output<System.Collections.Generic.List<double>> values)
                {
                    _args["values"] = values;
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
