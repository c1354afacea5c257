// Host stand-in: members part 006 calls.
namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentStateQuery
    {
        /// <summary>What InvokeAndWait gives back: the component's state.</summary>
        public class Result : ComponentState
        {
            public Result(ComponentState state) : base(state.State, state.HelpId) { }
        }
    }
}
