using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Communication
{
    /// <summary>
    /// Contract for external solver adapters. Derived classes implement starting, saving,
    /// interrupting, aborting and stopping the application, each returning a success flag.
    /// </summary>
    public abstract class ApplicationAdapterBase
    {
        /// <summary>
        /// Base connection object that interacts with the application.
        /// </summary>
		protected ApplicationConnection _connection;

        /// <summary>
        /// Container associated with associated job manager
        /// </summary>
		protected DataContainerReference _container;

        /// <summary>
        /// Application connection object
        /// </summary>
		public ApplicationConnection Connection
        {
            // The base never assigns _connection or _container, so both stay null until a derived
            // class sets them.
            get { return _connection; }
        }

        /// <summary>
        /// Container associated with job manager
        /// </summary>
        public DataContainerReference Container
        {
            // Context is a separate settable property. Start receives its own context, and the
            // base links neither to the other.
            get { return _container; }
        }

        /// <summary>
        /// Gets or sets the calling context
        /// </summary>
        public IFullContext Context { get; set; }

        /// <summary>
        /// Gets path to working directory
        /// </summary>
        public abstract string WorkingDirectory { get; }

        /// <summary>
        /// Start application
        /// </summary>
        /// <param name="context">The Context.</param>
        /// <param name="background">Flag to run in background.</param>
        /// <returns>Success flag.</returns>
        public abstract bool Start(IFullContext context, bool background);

        /// <summary>
        /// Shut down application
        /// </summary>
        /// <returns>Success flag.</returns>
        public abstract bool Shutdown();

        /// <summary>
        /// Abort application
        /// </summary>
        /// <returns>Success flag.</returns>
        public abstract bool Abort();

        /// <summary>
        /// Interrupt application
        /// </summary>
        /// <returns>Success flag.</returns>
        public abstract bool Interrupt();

        /// <summary>
        /// Save as application
        /// </summary>
        /// <param name="fileName">Save file name.</param>
        /// <returns>Success flag.</returns>
        public abstract bool SaveAs(string fileName);

        /// <summary>
        /// Save application
        /// </summary>
        /// <returns>Success flag.</returns>
        public abstract bool Save();

        /// <summary>
        /// Determines whether application is running.
        /// </summary>
        /// <returns>True if running.</returns>
        public abstract bool IsRunning();
    }
}
