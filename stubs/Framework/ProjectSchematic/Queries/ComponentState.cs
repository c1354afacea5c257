// Host stand-in: the state of a component as its status query reports it.
namespace Melmedex.ProjectSchematic.Queries
{
    public class ComponentState
    {
        public ComponentState(State state) { State = state; }
        public ComponentState(State state, string helpId) { State = state; HelpId = helpId; }
        public string HelpId { get; set; }
        public State State { get; set; }
    }
}
