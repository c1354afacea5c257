using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboMeshProviderEntityWriter : TurboMeshProviderEntityReader
    {
        private readonly Project _project;
    
        public TurboMeshProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    
        public new DataReference FileName
        {
            get { return base.FileName; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("FileName", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    }

}
