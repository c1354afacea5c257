namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    
    
    /// <summary>Reads data from a SystemCouplingTransientStaticDataParticipant entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingTransientStaticDataParticipantEntityReader
    {
        
        /// <summary>
        /// The technical name of the type of entity (used in XML)
        /// </summary>
        public const string TypeString = "SystemCouplingTransientStaticDataParticipant";
        
        /// <summary>
        /// The DataReference object referring to the data in a project
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingTransientStaticDataParticipantEntityReader" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingTransientStaticDataParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException("entityReference", ("Expected entity of type SystemCouplingTransientStaticDataParticipant" +
                                ", got " 
                                + entityReference.DataIdentifier));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
