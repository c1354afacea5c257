namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    
    
    /// <summary>Reads data from a SystemCouplingRegion entity in a project.</summary>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingRegionEntityReader
    {
        
        /// <summary>
        /// The technical name of the type of entity (used in XML)
        /// </summary>
        public const string TypeString = "SystemCouplingRegion";
        
        /// <summary>
        /// The DataReference object referring to the data in a project
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingRegionEntityReader" /> class.
        /// </summary>
        /// <param name="entityReference">Reference to the entity in the project.</param>
        /// <param name="project">Project containing the entity.</param>
        public SystemCouplingRegionEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException("entityReference", ("Expected entity of type SystemCouplingRegion, got " 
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
        /// Gets the Topology property.
        /// </summary>
        public object Topology
        {
            get
            {
                return _project.GetProperty(_entity, "Topology");
            }
        }
        
        /// <summary>
        /// Gets the OutputVariableNames property.
        /// </summary>
        public System.Collections.Generic.List<string> OutputVariableNames
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(_project.GetProperty(_entity, "OutputVariableNames")));
            }
        }
        
        /// <summary>
        /// Gets the InputVariableNames property.
        /// </summary>
        public System.Collections.Generic.List<string> InputVariableNames
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(_project.GetProperty(_entity, "InputVariableNames")));
            }
        }
        
        /// <summary>
        /// Gets the InternalName property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static string GetInternalName(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingRegionEntityReader(entity, project)).InternalName;
        }
        
        /// <summary>
        /// Sets the InternalName property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="InternalName">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetInternalName(DataReference entity, string InternalName, Project project)
        {
            ((SystemCouplingRegionEntityWriter)(new SystemCouplingRegionEntityWriter(entity, project))).InternalName = InternalName;
        }
        
        /// <summary>
        /// Gets the Topology property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static object GetTopology(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingRegionEntityReader(entity, project)).Topology;
        }
        
        /// <summary>
        /// Sets the Topology property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="Topology">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetTopology(DataReference entity, object Topology, Project project)
        {
            ((SystemCouplingRegionEntityWriter)(new SystemCouplingRegionEntityWriter(entity, project))).Topology = Topology;
        }
        
        /// <summary>
        /// Gets the OutputVariableNames property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static System.Collections.Generic.List<string> GetOutputVariableNames(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingRegionEntityReader(entity, project)).OutputVariableNames;
        }
        
        /// <summary>
        /// Sets the OutputVariableNames property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="OutputVariableNames">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetOutputVariableNames(DataReference entity, System.Collections.Generic.List<string> OutputVariableNames, Project project)
        {
            ((SystemCouplingRegionEntityWriter)(new SystemCouplingRegionEntityWriter(entity, project))).OutputVariableNames = OutputVariableNames;
        }
        
        /// <summary>
        /// Gets the InputVariableNames property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to read from.</param>
        /// <param name="project">Project containing the reference.</param>
        public static System.Collections.Generic.List<string> GetInputVariableNames(DataReference entity, IReadDataModel project)
        {
            return (new SystemCouplingRegionEntityReader(entity, project)).InputVariableNames;
        }
        
        /// <summary>
        /// Sets the InputVariableNames property for the specified DataReference and project.
        /// </summary>
        /// <param name="entity">DataReference to write to.</param>
        /// <param name="InputVariableNames">Property value to set.</param>
        /// <param name="project">Project containing the reference.</param>
        public static void SetInputVariableNames(DataReference entity, System.Collections.Generic.List<string> InputVariableNames, Project project)
        {
            ((SystemCouplingRegionEntityWriter)(new SystemCouplingRegionEntityWriter(entity, project))).InputVariableNames = InputVariableNames;
        }
    }
}
