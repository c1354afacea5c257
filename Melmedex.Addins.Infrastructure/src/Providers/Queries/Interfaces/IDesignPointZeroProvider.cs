/*
 * Returns a DataReference for design point zero, extending the shared design point contract.
 */
#region

using Melmedex.Core.DataModel;

#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    internal interface IDesignPointZeroProvider : IProvideDesignPointDataReference
    {
        DataReference GetDesignPointZero();
    }
}
