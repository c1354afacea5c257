// Host stand-in: the context-menu entries a component (or file) shows when selected, and those of them enabled.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Commands
{
    [Query("GetGuiOperations", Exposure = ExposureLevel.Public)]
    public class GetGuiOperationsQuery : IQuery
    {
        [Parameter] public object Component;
        [Parameter(IsReturnValue = true)] public Output<List<string>> Visible;
        [Parameter(IsReturnValue = true)] public Output<List<string>> Enabled;

        public void Execute(IQueryContext context)
        {
            var view = UIManager.Instance.Select(context, Component);
            var states = UIManager.Instance.Operations.ToList().Select(t => new { Name = UIManager.GetOperationName(t), State = UIManager.Instance.GetItemState(t, view, context) }).ToList();
            Visible.Set(states.Where(s => s.State.Visible).Select(s => s.Name).ToList());
            Enabled.Set(states.Where(s => s.State.Visible && s.State.Enabled).Select(s => s.Name).ToList());
        }
    }
}
