#region
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Queries;
#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries
{
    /// <summary>
    /// Gives design point 0, the design point of the project itself, whichever one is active.
    /// </summary>
    internal class DesignPointZeroProvider : IDesignPointZeroProvider
    {
        public DataReference GetDesignPointZero()
        {
            return GetDesignPointZeroQuery.InvokeAndWait(CurrentContext.AsQueryContext);
        }

        public DataReference GetDesignPointDataReference()
        {
            return GetDesignPointZero();
        }
    }
}
