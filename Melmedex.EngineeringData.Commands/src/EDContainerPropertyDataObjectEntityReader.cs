using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This type is an entity reader that is used to read properties of the 
    /// EDContainerPropertyDataObject entity type. This type is read-only - to change data, 
    /// use an entity writer instead.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EDContainerPropertyDataObjectEntityReader
    {
        /// <summary>
        /// This value is the type string associated with the user facing type EDContainerPropertyDataObject 
        /// </summary>
        public const string TypeString = "EngineeringDataContainerProperty";
        
        /// <summary>
        /// The entity that this reader is reading data from.
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Create an entity reader that will read data on behalf of a specific entity of EDContainerPropertyDataObject
        /// </summary>
        public EDContainerPropertyDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type EDContainerPropertyDataObject, got " + entityReference.DataIdentifier.ToString());
                
            }
            
            _entity = entityReference;
            _project = project;
        }
        
        /// <summary>
        /// Provides Get access to the NumberOfMaterials property for an entity of type EDContainerPropertyDataObject
        /// </summary>
        public int NumberOfMaterials
        {
            get
            {
                return ((int)(_project.GetProperty(_entity,"NumberOfMaterials")));
            }
        }
        
        /// <summary>
        /// Static helper to access the NumberOfMaterials property for an entity of type EDContainerPropertyDataObject
        /// </summary>
        public static int GetNumberOfMaterials(DataReference entity, IReadDataModel project)
        {
            EDContainerPropertyDataObjectEntityReader helper = new EDContainerPropertyDataObjectEntityReader(entity, project);
            return helper.NumberOfMaterials;
        }
        
        /// <summary>
        /// Static helper to set the NumberOfMaterials property for an entity of type EDContainerPropertyDataObject
        /// </summary>
        public static void SetNumberOfMaterials(DataReference entity, int NumberOfMaterials, Project project)
        {
            EDContainerPropertyDataObjectEntityWriter helper = new EDContainerPropertyDataObjectEntityWriter(entity, project);
            helper.NumberOfMaterials = NumberOfMaterials;
        }
    }
}
