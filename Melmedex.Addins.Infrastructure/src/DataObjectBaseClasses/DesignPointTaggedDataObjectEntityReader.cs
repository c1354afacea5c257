using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointTaggedDataObjectEntityReader
    {
        public const string TypeString = "DesignPointTaggedDataObject";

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
        public DesignPointTaggedDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException(
                    "entityReference",
                    "Expected entity of type DesignPointTaggedDataObject, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference TaggedDesignPoint
        {
            get { return (DataReference)_project.GetProperty(_entity, "TaggedDesignPoint"); }
        }

        public static DataReference GetTaggedDesignPoint(DataReference entity, IReadDataModel project)
        {
            return new DesignPointTaggedDataObjectEntityReader(entity, project).TaggedDesignPoint;
        }

        public static void SetTaggedDesignPoint(DataReference entity, DataReference TaggedDesignPoint, Project project)
        {
            new DesignPointTaggedDataObjectEntityWriter(entity, project).TaggedDesignPoint = TaggedDesignPoint;
        }
    }
}
