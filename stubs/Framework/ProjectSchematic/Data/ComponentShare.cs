// Host stand-in: how a component shares its data with components of other systems.
namespace Melmedex.ProjectSchematic.Data
{
    public enum ComponentShare { None }
}
