#region
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager.Queries;
#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries
{
    /// <summary>
    /// Gives the design point that is active now, asked of the parameter manager at each call.
    /// </summary>
    internal class CurrentDesignPointProvider : ICurrentDesignPointProvider
    {
        public DataReference GetCurrentDesignPoint()
        {
            return GetActiveDesignPointQuery.InvokeAndWait(CurrentContext.AsQueryContext);
        }

        public DataReference GetDesignPointDataReference()
        {
            return GetCurrentDesignPoint();
        }
    }
}
