/*
 * Supplies the current design point's final character and the current system name by delegating to
 * two injected provider objects. When the caller says the container is locked, each query runs
 * inside a using block around the object returned by SuspendContainerLock for that container,
 * which is disposed when the query returns or throws. The internal constructor uses the
 * current-context providers, and derived types can pass their own.
 */
using System;
using Melmedex.Addins.Infrastructure.Providers.Queries;
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    #region Internal classes

    /// <summary>
    /// Helper class to provide design point and system name.
    /// </summary>
    internal class DesignPointSystemProvider
    {
        #region Constructors

        internal DesignPointSystemProvider()
            : this(new CurrentDesignPointProvider(), new CurrentSystemNameProvider())
        {
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Create a new instance of DesignPointSystemProvider type.
        /// </summary>
        protected DesignPointSystemProvider(ICurrentDesignPointProvider currentDesignPointProvider,
            ICurrentSystemNameProvider currentSystemNameProvider)
        {
            // Both providers are required, so a null fails here at construction rather than at the
            // first query.
            if (currentDesignPointProvider == null)
            {
                throw new ArgumentNullException("currentDesignPointProvider");
            }
            if (currentSystemNameProvider == null)
            {
                throw new ArgumentNullException("currentSystemNameProvider");
            }

            this.currentDesignPointProvider = currentDesignPointProvider;
            this.currentSystemNameProvider = currentSystemNameProvider;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Obtain the last character of design point
        /// </summary>
        public string GetDesignPointNumber(DataContainerReference containerReference, bool containerLocked)
        {
            if (containerLocked)
            {
                // The cast throws InvalidCastException if the query context does not implement
                // IReadLockContainer.
                using (((IReadLockContainer)(CurrentContext.AsQueryContext)).SuspendContainerLock(containerReference))
                {
                    var result = currentDesignPointProvider.GetCurrentDesignPoint().ToString();
                    // Only the last character is kept: for example, a design point whose ToString
                    // gives "DP3" yields "3". An empty string would index -1 and throw.
                    return result[result.Length - 1].ToString();
                }
            }
            // This is the same extraction as above, run without suspending anything when the
            // caller holds no lock.
            var designPoint = currentDesignPointProvider.GetCurrentDesignPoint().ToString();
            return designPoint[designPoint.Length - 1].ToString();
        }

        /// <summary>
        /// Obtain system name
        /// </summary>
        public string GetSystemName(DataContainerReference containerReference, bool containerLocked)
        {
            if (containerLocked)
            {
                // Unlike the design point lookup, the system name lookup is given the container
                // reference.
                using (((IReadLockContainer)(CurrentContext.AsQueryContext)).SuspendContainerLock(containerReference))
                {
                    return currentSystemNameProvider.GetCurrentSystemName(containerReference);
                }
            }
            return currentSystemNameProvider.GetCurrentSystemName(containerReference);
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Both fields are set once in the constructor and are never null afterwards.
        /// </summary>
        private readonly ICurrentDesignPointProvider currentDesignPointProvider;

        private readonly ICurrentSystemNameProvider currentSystemNameProvider;

        #endregion
    }

    #endregion
}
