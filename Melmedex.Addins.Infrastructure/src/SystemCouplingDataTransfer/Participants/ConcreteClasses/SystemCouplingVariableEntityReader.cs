namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    
    
    /// <summary>Reads data from a SystemCouplingVariable entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingVariableEntityReader
    {
        
        /// <summary>
        /// The technical name of the type of entity (used in XML)
        /// </summary>
        public const string TypeString = "SystemCouplingVariable";
        
        /// <summary>
        /// The DataReference object referring to the data in a project
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingVariableEntityReader" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingVariableEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException("entityReference", ("Expected entity of type SystemCouplingVariable, got " 
                                + entityReference.DataIdentifier));
            }
            _entity = entityReference;
            _project = project;
        }
        
        /// <summary>
        /// Gets the InternalName property.
        /// </summary>
        public string InternalName
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "InternalName")));
            }
        }
        
        /// <summary>
        /// Gets the PhysicalType property.
        /// </summary>
        public string PhysicalType
        {
            get
            {
                return ((string)(_project.GetProperty(_entity, "PhysicalType")));
            }
        }
        
        /// <summary>
        /// Gets the DataType property.
        /// </summary>
        public object DataType
        {
            get
            {
                return _project.GetProperty(_entity, "DataType");
            }
        }
        
        /// <summary>
        /// Gets the Exposure property.
        /// </summary>
        public object Exposure
        {
            get
            {
                return _project.GetProperty(_entity, "Exposure");
            }
        }
        
        /// <summary>
        /// Gets the InternalName property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static string GetInternalName(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingVariableEntityReader(entity, project)).InternalName;
        }
        
        /// <summary>
        /// Sets the InternalName property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="InternalName">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetInternalName(DataReference entity, string InternalName, Project project)
        {
            ((SystemCouplingVariableEntityWriter)(new SystemCouplingVariableEntityWriter(entity, project))).InternalName = InternalName;
        }
        
        /// <summary>
        /// Gets the PhysicalType property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static string GetPhysicalType(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingVariableEntityReader(entity, project)).PhysicalType;
        }
        
        /// <summary>
        /// Sets the PhysicalType property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="PhysicalType">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetPhysicalType(DataReference entity, string PhysicalType, Project project)
        {
            ((SystemCouplingVariableEntityWriter)(new SystemCouplingVariableEntityWriter(entity, project))).PhysicalType = PhysicalType;
        }
        
        /// <summary>
        /// Gets the DataType property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static object GetDataType(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingVariableEntityReader(entity, project)).DataType;
        }
        
        /// <summary>
        /// Sets the DataType property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="DataType">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetDataType(DataReference entity, object DataType, Project project)
        {
            ((SystemCouplingVariableEntityWriter)(new SystemCouplingVariableEntityWriter(entity, project))).DataType = DataType;
        }
        
        /// <summary>
        /// Gets the Exposure property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static object GetExposure(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingVariableEntityReader(entity, project)).Exposure;
        }
        
        /// <summary>
        /// Sets the Exposure property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="Exposure">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetExposure(DataReference entity, object Exposure, Project project)
        {
            ((SystemCouplingVariableEntityWriter)(new SystemCouplingVariableEntityWriter(entity, project))).Exposure = Exposure;
        }
    }
}
