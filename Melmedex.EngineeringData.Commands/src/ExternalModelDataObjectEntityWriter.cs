namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelDataObjectEntityWriter : ExternalModelDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalModelDataObjectEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference for the entity to modify.</param>
        /// <param name="project">The associated project.</param>
        public ExternalModelDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        /// <summary>
        /// Gets or sets the FileName of the ExternalModelDataObject.
        /// </summary>
        public new string FileName
        {
            get
            {
                return base.FileName;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "FileName", value } });
            }
        }

        /// <summary>
        /// Gets or sets the FileIdentifier of the ExternalModelDataObject.
        /// </summary>
        public new string FileIdentifier
        {
            get
            {
                return base.FileIdentifier;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "FileIdentifier", value } });
            }
        }

        /// <summary>
        /// Gets or sets the UniqueId of the ExternalModelDataObject.
        /// </summary>
        public new string UniqueId
        {
            get
            {
                return base.UniqueId;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "UniqueId", value } });
            }
        }

        /// <summary>
        /// Gets or sets the UnitSystem of the ExternalModelDataObject.
        /// </summary>
        public new string UnitSystem
        {
            get
            {
                return base.UnitSystem;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "UnitSystem", value } });
            }
        }

        /// <summary>
        /// Gets or sets the ApplicationSource of the ExternalModelDataObject.
        /// </summary>
        public new string ApplicationSource
        {
            get
            {
                return base.ApplicationSource;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "ApplicationSource", value } });
            }
        }

        /// <summary>
        /// Gets or sets the FileLastTimeChange of the ExternalModelDataObject.
        /// </summary>
        public new object FileLastTimeChange
        {
            get
            {
                return base.FileLastTimeChange;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "FileLastTimeChange", value } });
            }
        }

        /// <summary>
        /// Gets or sets the SourceFile of the ExternalModelDataObject.
        /// </summary>
        public new DataReference SourceFile
        {
            get
            {
                return base.SourceFile;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "SourceFile", value } });
            }
        }

        /// <summary>
        /// Gets or sets the HasChanged of the ExternalModelDataObject.
        /// </summary>
        public new bool HasChanged
        {
            get
            {
                return base.HasChanged;
            }

            set
            {
                _project.SetProperties(_entity,
                    new Dictionary<string, object> { { "HasChanged", value } });
            }
        }
    }
}
