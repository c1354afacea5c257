// Host stand-in: the view of the project schematic.
namespace Melmedex.ProjectSchematic.View
{
    public class ProjectSchematicView : Melmedex.UI.Views.View
    {
    }
}
