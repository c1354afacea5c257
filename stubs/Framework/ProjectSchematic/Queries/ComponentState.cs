// Host stand-in: the state of a component as its status query reports it, with its tip text.
using System;

namespace Melmedex.ProjectSchematic.Queries
{
    [Serializable]
    public class ComponentState
    {
        public ComponentState(State state) { State = state; }
        public ComponentState(State state, string helpId) { State = state; HelpId = helpId; }
        public State State { get; set; }
        public string HelpId { get; set; }
        public override string ToString() { return State.ToString(); }
    }
}
