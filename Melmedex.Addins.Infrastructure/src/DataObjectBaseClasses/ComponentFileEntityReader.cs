using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ComponentFileEntityReader
    {
        public const string TypeString = "ComponentFile";

        /// <summary>
        /// The underlying data reference.
        /// </summary>
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Construct a strongly typed entity from a generic Melmedex.Core.DataModel.DataReference object.
        /// </summary>
        /// <param name="entityReference">The generic entity reference.</param>
        /// <param name="project">The query-only data model of the project.</param>
        public ComponentFileEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "entityReference",
                    "Expected entity of type ComponentFile, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference File
        {
            get { return (DataReference)_project.GetProperty(_entity, "File"); }
        }

        public Dictionary<String, String> Properties
        {
            get { return (Dictionary<String, String>)_project.GetProperty(_entity, "Properties"); }
        }

        public static DataReference GetFile(DataReference entity, IReadDataModel project)
        {
            return new ComponentFileEntityReader(entity, project).File;
        }

        public static void SetFile(DataReference entity, DataReference File, Project project)
        {
            new ComponentFileEntityWriter(entity, project).File = File;
        }

        public static Dictionary<String, String> GetProperties(DataReference entity, IReadDataModel project)
        {
            return new ComponentFileEntityReader(entity, project).Properties;
        }

        public static void SetProperties(DataReference entity, Dictionary<String, String> Properties, Project project)
        {
            new ComponentFileEntityWriter(entity, project).Properties = Properties;
        }
    }

}
