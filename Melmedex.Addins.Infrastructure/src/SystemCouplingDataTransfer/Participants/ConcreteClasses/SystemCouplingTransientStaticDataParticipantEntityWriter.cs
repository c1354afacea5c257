namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Generated data entity writer for System Coupling Transient Static Data Participant Entity entity.
    /// </summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingTransientStaticDataParticipantEntityWriter : SystemCouplingTransientStaticDataParticipantEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        /// <summary>
        /// Initializes a new instance of the SystemCouplingTransientStaticDataParticipantEntityWriter class.
        /// </summary>
        /// <param name="entityReference">The entity reference.</param>
        /// <param name="project">The project containing the entity.</param>
        public SystemCouplingTransientStaticDataParticipantEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            this._project = project;
        }
    }
}
