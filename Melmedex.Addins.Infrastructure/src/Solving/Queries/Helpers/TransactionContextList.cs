using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// This class is a helper class for the RsmStatus overseer.  Lots of management
    /// can be done just with passing around two lists.  This class just allows that
    /// management to be put in a single place for better encapsulation.
    /// </summary>
    internal class TransactionContextList : List<KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction>>
    {
        /// <summary>
        /// Each entry pairs a handed-out context with the transaction behind it; contexts are
        /// matched by reference.
        /// </summary>
        internal TransactionContextList()
        {}

        internal TransactionContextList(IEnumerable<KeyValuePair<TransactionOverseerContextBase,
                                                                 IRsmQueryTransaction>> other) :
            base(other)
        {}

        /// <summary>
        /// Gets the transactions.
        /// </summary>
        internal IEnumerable<IRsmQueryTransaction> Transactions
        {
            get
            {
                // Lazy view over the pairs; reflects later changes to the list.
                return FunctionalOperations.MapWithTypeChange<KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction>,
                                                              IRsmQueryTransaction>(pair => pair.Value, this);
            }
        }


        /// <summary>
        /// Gets the transaction contexts.
        /// </summary>
        internal IEnumerable<TransactionOverseerContextBase> TransactionContexts
        {
            get
            {
                return FunctionalOperations.MapWithTypeChange<KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction>,
                                                              TransactionOverseerContextBase>(pair => pair.Key, this);
            }
        }

        /// <summary>
        /// Adds a transaction context with its transaction.
        /// </summary>
        /// <param name="transactionContext">The transaction context.</param>
        /// <param name="queryTransaction">The query transaction.</param>
        internal void Add(TransactionOverseerContextBase transactionContext, IRsmQueryTransaction queryTransaction)
        {
            if (transactionContext == null) { throw new ArgumentNullException("transactionContext"); }
            if (queryTransaction == null) { throw new ArgumentNullException("queryTransaction"); }
            Add(new KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction>(transactionContext,
                                                                                       queryTransaction));
        }

        /// <summary>
        /// Removes the entry of a transaction context.
        /// </summary>
        /// <param name="transactionContext">The transaction context.</param>
        internal void Remove(TransactionOverseerContextBase transactionContext)
        {
            // Single throws if the context is absent or appears more than once, so each context
            // must be added exactly once.
            KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction> objectToRemove = this.Single((item) => item.Key == transactionContext);
            Remove(objectToRemove);
        }

        /// <summary>
        /// Removes the entry of a transaction context and returns its transaction.
        /// </summary>
        /// <param name="transactionContext">The transaction context.</param>
        internal IRsmQueryTransaction RemoveAndReturnTransaction(TransactionOverseerContextBase transactionContext)
        {
            // Throws when the context is not in this list, so callers check Contains first or know
            // the context is active.
            KeyValuePair<TransactionOverseerContextBase, IRsmQueryTransaction> objectToRemove = this.Single((item) => item.Key == transactionContext);
            Remove(objectToRemove);
            return objectToRemove.Value;
        }

        /// <summary>
        /// Determines whether [contains] [the specified transaction context].
        /// </summary>
        /// <param name="transactionContext">The transaction context.</param>
        /// <returns>
        /// 	<c>true</c> if [contains] [the specified transaction context]; otherwise, <c>false</c>.
        /// </returns>
        internal bool Contains(TransactionOverseerContextBase transactionContext)
        {
            // Matches by reference; counts all entries rather than stopping at the first.
            return this.Count((item) => item.Key == transactionContext) > 0;
        }
    }
}
