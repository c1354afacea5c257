namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    
    /// <summary>Writes data to a SystemCouplingVariable entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingVariableEntityWriter : SystemCouplingVariableEntityReader
    {
        
        private readonly Project _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingVariableEntityWriter" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingVariableEntityWriter(DataReference entityReference, Project project) : 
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
        /// Gets or sets the PhysicalType property.
        /// </summary>
        public new string PhysicalType
        {
            get
            {
                return base.PhysicalType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"PhysicalType", value}
                            });
            }
        }
        
        /// <summary>
        /// Gets or sets the DataType property.
        /// </summary>
        public new object DataType
        {
            get
            {
                return base.DataType;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"DataType", value}
                            });
            }
        }
        
        /// <summary>
        /// Gets or sets the Exposure property.
        /// </summary>
        public new object Exposure
        {
            get
            {
                return base.Exposure;
            }
            set
            {
                _project.SetProperties(_entity, new Dictionary<string, object>
                            {
                                {"Exposure", value}
                            });
            }
        }
    }
}
