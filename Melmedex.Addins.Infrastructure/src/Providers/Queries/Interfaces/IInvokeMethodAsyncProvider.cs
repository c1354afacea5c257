/*
 * Starts a named method on an IObjectReference with an ArgumentDictionary and hands back an
 * ICommandAsyncResultProvider for that call. The second overload also takes an IQueryContext to
 * run within.
 */
#region

using Melmedex.Core.DataModel;

using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Commands;

#endregion

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    public interface IInvokeMethodAsyncProvider
    {
        ICommandAsyncResultProvider InvokeAsync(IObjectReference objRef, string methodName,
            ArgumentDictionary args);

        ICommandAsyncResultProvider InvokeAsync(IQueryContext context, IObjectReference objRef, string methodName,
            ArgumentDictionary args);
    }
}
