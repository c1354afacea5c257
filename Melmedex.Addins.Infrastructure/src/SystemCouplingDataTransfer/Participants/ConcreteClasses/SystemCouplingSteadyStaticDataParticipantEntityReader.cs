namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    
    
    /// <summary>Reads data from a SystemCouplingSteadyStaticDataParticipant entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingSteadyStaticDataParticipantEntityReader
    {
        
        /// <summary>
        /// The technical name of the type of entity (used in XML)
        /// </summary>
        public const string TypeString = "SystemCouplingSteadyStaticDataParticipant";
        
        /// <summary>
        /// The DataReference object referring to the data in a project
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingSteadyStaticDataParticipantEntityReader" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingSteadyStaticDataParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException("entityReference", ("Expected entity of type SystemCouplingSteadyStaticDataParticipant," +
                                " got " 
                                + entityReference.DataIdentifier));
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
