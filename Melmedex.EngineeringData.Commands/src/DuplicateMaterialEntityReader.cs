using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This type is an entity reader that is used to read properties of the 
    /// DuplicateMaterial entity type. This type is read-only - to change data, 
    /// use an entity writer instead.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateMaterialEntityReader
    {
        /// <summary>
        /// This value is the type string associated with the user facing type DuplicateMaterial 
        /// </summary>
        public const string TypeString = "DuplicateMaterial";
        
        /// <summary>
        /// The entity that this reader is reading data from.
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Create an entity reader that will read data on behalf of a specific entity of DuplicateMaterial
        /// </summary>
        public DuplicateMaterialEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type DuplicateMaterial, got " + entityReference.DataIdentifier.ToString());
                
            }
            
            _entity = entityReference;
            _project = project;
        }
    }
}
