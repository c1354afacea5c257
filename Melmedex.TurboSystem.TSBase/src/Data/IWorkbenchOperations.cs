using Melmedex.Core.DataModel;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Operations a Vista tools object offers to the project framework: its own data reference.
    /// </summary>
    public interface IWorkbenchOperations
    {
        DataReference GetDataReference();
    }
}
