// Host stand-in: the state of a component as its status query reports it.
namespace Melmedex.ProjectSchematic.Queries
{
    public class ComponentState
    {
        public ComponentState(State state) { State = state; }
        public State State { get; set; }
    }
}
