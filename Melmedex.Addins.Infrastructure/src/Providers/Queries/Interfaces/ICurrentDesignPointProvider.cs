/*
 * Returns a DataReference for the current design point, extending the shared design point
 * contract.
 */
#region

using Melmedex.Core.DataModel;

#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    internal interface ICurrentDesignPointProvider : IProvideDesignPointDataReference
    {
        DataReference GetCurrentDesignPoint();
    }
}
