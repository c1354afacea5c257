// Host stand-in: an importer of a non-static container's content from another project.
namespace Melmedex.Core.Persistence.ProjectImport
{
    public partial interface INonStaticContainerContentImporter { }
}
