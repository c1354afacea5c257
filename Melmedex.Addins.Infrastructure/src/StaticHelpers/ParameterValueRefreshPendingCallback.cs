/*
 * Delegate that takes an IProtectedContext and a DataContainerReference and returns a bool about a
 * pending parameter value refresh for that container.
 */
#region

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;

#endregion

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public delegate bool ParameterValueRefreshPendingCallback(IProtectedContext context,
        DataContainerReference container);
}
