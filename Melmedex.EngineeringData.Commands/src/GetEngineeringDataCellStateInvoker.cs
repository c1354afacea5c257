namespace Melmedex.EngineeringData.Commands {
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetEngineeringDataCellStateInvoker
        {        
            public static string Name = "GetEngineeringDataCellState";

    		public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
    		{ 
                var invoker = new GetEngineeringDataCellStateInvoker(); 
                invoker.SetContainer(Container);
                var state = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
                invoker.SetState(state);
                invoker.SetDefaultState(DefaultState);
                var task = context.InvokeAsync(GetEngineeringDataCellStateInvoker.Name, invoker._args);
                return state;
              }
              public static Melmedex.ProjectSchematic.Queries.ComponentState InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object DefaultState)
              { 
                var invoker = new GetEngineeringDataCellStateInvoker(); 
                invoker.SetContainer(Container);
                var state = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.Queries.ComponentState>();
                invoker.SetState(state);
                invoker.SetDefaultState(DefaultState);
                context.InvokeAsync(GetEngineeringDataCellStateInvoker.Name, invoker._args).Wait();
                return state.Get();
              }
        
              public static GetEngineeringDataCellStateInvoker Create()
                { return new GetEngineeringDataCellStateInvoker(); }
        
                public GetEngineeringDataCellStateInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
                {
                    _args["Container"] = Container;
                    return this;
                }

                public GetEngineeringDataCellStateInvoker SetState(object State)
                {
                    _args["State"] = State;
                    return this;
                }

                public GetEngineeringDataCellStateInvoker SetDefaultState(object DefaultState)
                {
                    _args["DefaultState"] = DefaultState;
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
