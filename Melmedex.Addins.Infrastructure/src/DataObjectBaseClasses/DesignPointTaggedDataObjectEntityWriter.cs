using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DesignPointTaggedDataObjectEntityWriter : DesignPointTaggedDataObjectEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Construct a strongly typed entity from a generic Melmedex.Core.DataModel.DataReference object.
        /// </summary>
        /// <param name="entityReference">The generic entity reference.</param>
        /// <param name="project">The mutable object model of the project.</param>
        public DesignPointTaggedDataObjectEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference TaggedDesignPoint
        {
            get { return base.TaggedDesignPoint; }
            set
            {
                var propertyMap = new Dictionary<string, object>
                                  {
                                      {
                                          "TaggedDesignPoint",
                                          value
                                          }
                                  };
                _project.SetProperties(_entity, propertyMap);
            }
        }
    }
}
