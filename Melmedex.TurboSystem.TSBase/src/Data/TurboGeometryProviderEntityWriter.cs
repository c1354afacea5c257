using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboGeometryProviderEntityWriter : TurboGeometryProviderEntityReader
    {
        private readonly Project _project;
    
        public TurboGeometryProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    
        public new DataReference INFFilename
        {
            get { return base.INFFilename; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("INFFilename", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new DataReference GeometryFilename
        {
            get { return base.GeometryFilename; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("GeometryFilename", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Dictionary<String, String> ImportOptions
        {
            get { return base.ImportOptions; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("ImportOptions", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    }

}
