using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents a mutable data model object.
    /// </summary>
    public interface IDataModelObject
    {
        /// <summary>
        /// used to get the container of the data object.
        /// </summary>
        DataObjectContainer Container { get; }
        /// <summary>
        /// Used to get the data reference of the data object.
        /// </summary>
        DataReference GetDataReference();
    }
}
