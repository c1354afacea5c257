// Host stand-in: a component selected in the project schematic; no component shares its data from another system here.
namespace Melmedex.ProjectSchematic
{
    public class ComponentSelection : IComponentSelection
    {
        public ComponentSelection(Melmedex.Core.DataModel.DataReference component) { Component = component; }
        public Melmedex.Core.DataModel.DataReference Component { get; private set; }
        public bool IsSharingSlave() { return false; }
    }
}
