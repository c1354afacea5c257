// Host stand-in: a component selected in the project schematic.
namespace Melmedex.ProjectSchematic
{
    public interface IComponentSelection
    {
        bool IsSharingSlave();
    }
}
