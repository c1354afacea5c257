using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This type is an entity writer that accesses data on an entity of type EDContainerPropertyDataObject.
    /// To access property data without changing it create an instance of the EDContainerPropertyDataObjectEntityReader
    /// type, or an invoker of a command that can supply the property. The property defined by the EDContainerPropertyDataObject entity
    /// type will be packaged when instances of EDContainerPropertyDataObject are created as command arguments or passed
    /// as parameters to component and plugin functions. The properties are also visible in the user interface (UI) 
    /// and can be accessed from scripts using their Name.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EDContainerPropertyDataObjectEntityWriter : EDContainerPropertyDataObjectEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        /// <summary>
        /// Create an entity writer that will set data on behalf of a specific entity of EDContainerPropertyDataObject
        /// </summary>
        public EDContainerPropertyDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
        
        /// <summary>
        /// Provides Get and Set access to the NumberOfMaterials property for an entity of type EDContainerPropertyDataObject
        /// </summary>
        public new int NumberOfMaterials
        {
            get
            {
                return base.NumberOfMaterials;
            }
            set
            {
                Dictionary<string,object> vals = new Dictionary<string, object>();
                vals.Add("NumberOfMaterials", value);
                _project.SetProperties(_entity, vals);
            }
        }
    }
}
