using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ComponentFileEntityWriter : ComponentFileEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Construct a strongly typed entity from a generic Melmedex.Core.DataModel.DataReference object.
        /// </summary>
        /// <param name="entityReference">The generic entity reference.</param>
        /// <param name="project">The mutable object model of the project.</param>
        public ComponentFileEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference File
        {
            get { return base.File; }
            set
            {
                var propertyMap = new Dictionary<string, object>
                                  {
                                      {
                                          "File",
                                          value
                                          }
                                  };
                _project.SetProperties(_entity, propertyMap);
            }
        }

        public new Dictionary<String, String> Properties
        {
            get { return base.Properties; }
            set
            {
                var propertyMap = new Dictionary<string, object>
                                  {
                                      {
                                          "Properties",
                                          value
                                          }
                                  };
                _project.SetProperties(_entity, propertyMap);
            }
        }
    }

}
