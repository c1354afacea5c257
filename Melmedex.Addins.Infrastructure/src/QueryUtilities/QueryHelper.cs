using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.QueryUtilities
{
    /// <summary>
    /// Base of the standard queries, the query side of CommandHelper: the arguments are checked,
    /// then the query runs; an add-in user error reaches the user as a readable warning.
    /// </summary>
    public abstract class QueryHelper : IQuery
    {
        public abstract void ExecuteQuery(IQueryContext context);

        public abstract void ValidateArguments(IQueryContext context);

        public void Execute(IQueryContext context)
        {
            try
            {
                this.ValidateArguments(context);
                this.ExecuteQuery(context);
            }
            catch (AddinUserException addinUserException)
            {
                var userException = new UserReadableFailureException(addinUserException.Message, addinUserException.InnerException).OverrideVisibility(Core.Messaging.MessageType.Warning);
                if (addinUserException.AssociatedContainer != null)
                {
                    userException.SetDataContainerReference(addinUserException.AssociatedContainer);
                }
                throw userException;
            }
        }
    }
}
