namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    
    /// <summary>Writes data to a SystemCouplingRegion entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingRegionEntityWriter : SystemCouplingRegionEntityReader
    {
        
        private readonly Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingRegionEntityWriter" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingRegionEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
        
        /// <summary>
        /// Gets or sets the InternalName property.
        /// </summary>
        public new string InternalName
        {
            get
            {
                return base.InternalName;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"InternalName", value}
                            });
            }
        }
        
        /// <summary>
        /// Gets or sets the Topology property.
        /// </summary>
        public new object Topology
        {
            get
            {
                return base.Topology;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"Topology", value}
                            });
            }
        }
        
        /// <summary>
        /// Gets or sets the OutputVariableNames property.
        /// </summary>
        public new System.Collections.Generic.List<string> OutputVariableNames
        {
            get
            {
                return base.OutputVariableNames;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"OutputVariableNames", value}
                            });
            }
        }
        
        /// <summary>
        /// Gets or sets the InputVariableNames property.
        /// </summary>
        public new System.Collections.Generic.List<string> InputVariableNames
        {
            get
            {
                return base.InputVariableNames;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"InputVariableNames", value}
                            });
            }
        }
    }
}
