namespace Melmedex.EngineeringData.Commands {
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetMaterialStateInvoker
        {        
            public static string Name = "GetMaterialState";

    		public static Melmedex.Core.Commands.Output<Melmedex.EngineeringData.Core.EnumState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Material, Melmedex.Core.Commands.Output<string> Message)
    		{ 
                var invoker = new GetMaterialStateInvoker(); 
                invoker.SetMaterial(Material);
                invoker.SetMessage(Message);
                var state = new Melmedex.Core.Commands.Output<Melmedex.EngineeringData.Core.EnumState>();
                invoker.SetState(state);
                var task = context.InvokeAsync(GetMaterialStateInvoker.Name, invoker._args);
                return state;
              }
              public static Melmedex.EngineeringData.Core.EnumState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.DataReference Material, Melmedex.Core.Commands.Output<string> Message)
              { 
                var invoker = new GetMaterialStateInvoker(); 
                invoker.SetMaterial(Material);
                invoker.SetMessage(Message);
                var state = new Melmedex.Core.Commands.Output<Melmedex.EngineeringData.Core.EnumState>();
                invoker.SetState(state);
                context.InvokeAsync(GetMaterialStateInvoker.Name, invoker._args).Wait();
                return state.Get();
              }
        
              public static GetMaterialStateInvoker Create()
                { return new GetMaterialStateInvoker(); }
        
                public GetMaterialStateInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
                {
                    _args["Material"] = Material;
                    return this;
                }

                public GetMaterialStateInvoker SetMessage(Melmedex.Core.Commands.Output<string> Message)
                {
                    _args["Message"] = Message;
                    return this;
                }

                public GetMaterialStateInvoker SetState(object State)
                {
                    _args["State"] = State;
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
