namespace Melmedex.Addins.Infrastructure.Migration
{
    #region Using Directives

    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;

    #endregion

    /// <summary>
    /// Helper files that require very specifically coded migration logic derive 
    /// from this class
    /// This has common functions and members that helps in managing multiple migrators
    /// </summary>
    public abstract class AddinMigratorBase
    {
        #region Fields
        
        /// <summary>
        /// The handlers run in the order they were added to this list.
        /// </summary>
        private List<IPostMigrationStep> migrationHandlers;
        
        #endregion

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the AddinMigratorBase class
        /// </summary>
        protected AddinMigratorBase()
        {
            // Initialize the member variables 
            migrationHandlers = new List<IPostMigrationStep>();
        }
        
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Registration methods creates handlers for specific migration steps
        /// </summary>
        /// <param name="context">
        /// Addin load context supplying additional details for migration
        /// </param>
        public abstract void RegisterMigrationHandlers(AddinLoadContext context);

        /// <summary>
        /// Performs custom migration for an addin. Iterates over every migrator previously registered
        /// and performs the required migration. 
        /// </summary>
        /// <param name="context">
        /// Holder of persistence related data and functions, also providing basic functionalities for interacting
        /// with the project system
        /// </param>
        /// <param name="scope">
        /// Indicates the persistence scope
        /// </param>
        /// <param name="persistableAddin">
        /// Indicates the persistable addin that is being migrated
        /// </param>
        /// <param name="containerKey">
        /// Container key of the containers
        /// </param>
        public void PostStepMigration(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Iterate through every migration step and perform the required operation 
            foreach (IPostMigrationStep migrationStep in MigrationHandlers)
            {
                // Steps run one after another; an exception stops the steps that follow.
                migrationStep.Migrate(context, scope, persistableAddin, containerKey);
            }
        }
        
        #endregion

        #region Properties
        
        /// <summary>
        /// Gets the migration handlers
        /// </summary>
        protected List<IPostMigrationStep> MigrationHandlers
        {
            get
            {
                // Derived migrators add steps through this list, usually in
                // RegisterMigrationHandlers.
                return migrationHandlers;
            }
        }
        #endregion
    }
}
