namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    
    /// <summary>
    /// Provides strongly typed access to get and set properties on entities of the schema
    /// type ExternalModelOutputProvider.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelOutputProviderEntityWriter
        : ExternalModelOutputProviderEntityReader
    {
        private readonly Project _project;
    
        /// <summary>
        /// Creates an accessor instance.
        /// </summary>
        /// <param name="entityReference">This <see cref="Entity" /> must refer to an
        /// entity of the correct type.</param>
        /// <param name="project"></param>
        public ExternalModelOutputProviderEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            this._project = project;
        }

        /// <summary>
        ///  Gets or sets whether upon acquiring external data, the design point should be marked
        /// as modified since last save.
        /// </summary>
        public new bool SignalModifiedDuringAcquire
        {
            get
            {
                return base.SignalModifiedDuringAcquire;
            }
            set
            {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("SignalModifiedDuringAcquire", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
