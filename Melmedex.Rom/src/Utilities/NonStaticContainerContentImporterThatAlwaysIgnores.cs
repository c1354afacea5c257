using Melmedex.Core.Persistence.ProjectImport;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// This importer never imports the content of the add-in's registration container from another
    /// project: the registered solver systems belong to the project that registered them.
    /// </summary>
    public class NonStaticContainerContentImporterThatAlwaysIgnores : INonStaticContainerContentImporter
    {
    }
}
