// Host stand-in: the state a component's status query reports, with its help topic.
namespace Melmedex.ProjectSchematic.Queries
{
    public class ComponentState
    {
        public ComponentState(State state, string helpId)
        {
            State = state;
            HelpId = helpId;
        }

        public State State { get; private set; }
        public string HelpId { get; private set; }
    }
}
