/*
 * Base contract for a design point DataReference, extended by both design point providers.
 */
using Melmedex.Core.DataModel;

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    internal interface IProvideDesignPointDataReference
    {
        DataReference GetDesignPointDataReference();
    }
}
