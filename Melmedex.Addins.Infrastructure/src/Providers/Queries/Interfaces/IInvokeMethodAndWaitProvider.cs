/*
 * Invokes a named method on an IObjectReference with an ArgumentDictionary and returns nothing;
 * the second overload runs the call within a caller-supplied IQueryContext.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces
{
    public interface IInvokeMethodAndWaitProvider
    {
        void InvokeAndWait(IObjectReference objRef, string methodName, ArgumentDictionary args);

        void InvokeAndWait(IQueryContext context, IObjectReference objRef, string methodName,
            ArgumentDictionary args);
    }
}
