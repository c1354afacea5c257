using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// This type is an entity reader that is used to read properties of the 
    /// ExternalModelDataObject entity type. This type is read-only - to change data, 
    /// use an entity writer instead.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelDataObjectEntityReader
    {
        /// <summary>
        /// This value is the type string associated with the user facing type ExternalModelDataObject 
        /// </summary>
        public const string TypeString = "ExternalModelDataObject";
        
        /// <summary>
        /// The entity that this reader is reading data from.
        /// </summary>
        protected readonly DataReference _entity;
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        
        /// <summary>
        /// Create an entity reader that will read data on behalf of a specific entity of ExternalModelDataObject
        /// </summary>
        public ExternalModelDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type ExternalModelDataObject, got " + entityReference.DataIdentifier.ToString());
                
            }
            
            _entity = entityReference;
            _project = project;
        }
        
        /// <summary>
        /// Provides Get access to the FileName property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.String FileName
        {
            get
            {
                return ((System.String)(_project.GetProperty(_entity,"FileName")));
            }
        }
        
        /// <summary>
        /// Static helper to access the FileName property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.String GetFileName(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.FileName;
        }
        
        /// <summary>
        /// Static helper to set the FileName property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetFileName(DataReference entity, System.String FileName, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.FileName = FileName;
        }
        
        /// <summary>
        /// Provides Get access to the FileIdentifier property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.String FileIdentifier
        {
            get
            {
                return ((System.String)(_project.GetProperty(_entity,"FileIdentifier")));
            }
        }
        
        /// <summary>
        /// Static helper to access the FileIdentifier property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.String GetFileIdentifier(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.FileIdentifier;
        }
        
        /// <summary>
        /// Static helper to set the FileIdentifier property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetFileIdentifier(DataReference entity, System.String FileIdentifier, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.FileIdentifier = FileIdentifier;
        }
        
        /// <summary>
        /// Provides Get access to the UniqueId property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.String UniqueId
        {
            get
            {
                return ((System.String)(_project.GetProperty(_entity,"UniqueId")));
            }
        }
        
        /// <summary>
        /// Static helper to access the UniqueId property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.String GetUniqueId(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.UniqueId;
        }
        
        /// <summary>
        /// Static helper to set the UniqueId property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetUniqueId(DataReference entity, System.String UniqueId, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.UniqueId = UniqueId;
        }
        
        /// <summary>
        /// Provides Get access to the UnitSystem property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.String UnitSystem
        {
            get
            {
                return ((System.String)(_project.GetProperty(_entity,"UnitSystem")));
            }
        }
        
        /// <summary>
        /// Static helper to access the UnitSystem property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.String GetUnitSystem(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.UnitSystem;
        }
        
        /// <summary>
        /// Static helper to set the UnitSystem property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetUnitSystem(DataReference entity, System.String UnitSystem, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.UnitSystem = UnitSystem;
        }
        
        /// <summary>
        /// Provides Get access to the ApplicationSource property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.String ApplicationSource
        {
            get
            {
                return ((System.String)(_project.GetProperty(_entity,"ApplicationSource")));
            }
        }
        
        /// <summary>
        /// Static helper to access the ApplicationSource property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.String GetApplicationSource(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.ApplicationSource;
        }
        
        /// <summary>
        /// Static helper to set the ApplicationSource property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetApplicationSource(DataReference entity, System.String ApplicationSource, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.ApplicationSource = ApplicationSource;
        }
        
        /// <summary>
        /// Provides Get access to the FileLastTimeChange property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.Object FileLastTimeChange
        {
            get
            {
                return _project.GetProperty(_entity,"FileLastTimeChange");
            }
        }
        
        /// <summary>
        /// Static helper to access the FileLastTimeChange property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.Object GetFileLastTimeChange(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.FileLastTimeChange;
        }
        
        /// <summary>
        /// Static helper to set the FileLastTimeChange property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetFileLastTimeChange(DataReference entity, System.Object FileLastTimeChange, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.FileLastTimeChange = FileLastTimeChange;
        }
        
        /// <summary>
        /// Provides Get access to the SourceFile property for an entity of type ExternalModelDataObject
        /// </summary>
        public Melmedex.Core.DataModel.DataReference /*ExternalFileReference*/ SourceFile
        {
            get
            {
                return ((Melmedex.Core.DataModel.DataReference)(_project.GetProperty(_entity,"SourceFile")));
            }
        }
        
        /// <summary>
        /// Static helper to access the SourceFile property for an entity of type ExternalModelDataObject
        /// </summary>
        public static Melmedex.Core.DataModel.DataReference GetSourceFile(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.SourceFile;
        }
        
        /// <summary>
        /// Static helper to set the SourceFile property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetSourceFile(DataReference entity, Melmedex.Core.DataModel.DataReference SourceFile, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.SourceFile = SourceFile;
        }
        
        /// <summary>
        /// Provides Get access to the HasChanged property for an entity of type ExternalModelDataObject
        /// </summary>
        public System.Boolean HasChanged
        {
            get
            {
                return ((System.Boolean)(_project.GetProperty(_entity,"HasChanged")));
            }
        }
        
        /// <summary>
        /// Static helper to access the HasChanged property for an entity of type ExternalModelDataObject
        /// </summary>
        public static System.Boolean GetHasChanged(DataReference entity, IReadDataModel project)
        {
            ExternalModelDataObjectEntityReader helper = new ExternalModelDataObjectEntityReader(entity, project);
            return helper.HasChanged;
        }
        
        /// <summary>
        /// Static helper to set the HasChanged property for an entity of type ExternalModelDataObject
        /// </summary>
        public static void SetHasChanged(DataReference entity, System.Boolean HasChanged, Project project)
        {
            ExternalModelDataObjectEntityWriter helper = new ExternalModelDataObjectEntityWriter(entity, project);
            helper.HasChanged = HasChanged;
        }
    }
}
