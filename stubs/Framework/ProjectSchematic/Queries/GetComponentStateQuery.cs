// Host stand-in: a component's state, from its template's status query, else from what the host knows of it (ComponentStates).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    [Query("GetComponentState", Exposure = ExposureLevel.Public)]
    public partial class GetComponentStateQuery : IQuery
    {
        [Parameter] public DataReference Component;
        [Parameter(IsReturnValue = true)] public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
            var component = context.Project.Bind<ComponentEntity>(Component);
            var template = Schematic.Template(component.TemplateName);
            if (template == null || template.StatusQuery == null || component.Container == null)
            {
                State.Set(new ComponentState(component.Container == null ? Melmedex.ProjectSchematic.State.Unknown : ComponentStates.Of(context, component.Container), null));
                return;
            }
            var query = Activator.CreateInstance(template.StatusQuery, true);
            var parameters = CommandManager.GetParameters(template.StatusQuery).ToList();
            var output = new Output<ComponentState>();
            CommandManager.SetValue(parameters.First(p => p.Name == "Container"), query, component.Container);
            CommandManager.SetValue(parameters.First(p => CommandManager.MemberType(p) == typeof(Output<ComponentState>)), query, output);
            var defaultState = parameters.FirstOrDefault(p => p.Name == "DefaultState");
            if (defaultState != null) CommandManager.SetValue(defaultState, query, new Dictionary<string, object> { { "State", ComponentStates.Of(context, component.Container) } });
            context.InvokeAsync(query).Wait();
            State.Set(output.Get());
        }

        public static Result InvokeAndWait(IQueryContext context, DataReference Component)
        {
            var query = new GetComponentStateQuery { Component = Component, State = new Output<ComponentState>() };
            context.InvokeAsync(query).Wait();
            return new Result(query.State.Get());
        }
    }
}
