using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboGeometryEntityWriter : TurboGeometryEntityReader
    {
        private readonly Project _project;
    
        public TurboGeometryEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    
        public new DataReference BGCaseFile
        {
            get { return base.BGCaseFile; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("BGCaseFile", value);
                _project.SetProperties(_entity, propertyValues);
            }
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
    
        public new DataReference NDFFile
        {
            get { return base.NDFFile; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("NDFFile", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String LastModified
        {
            get { return base.LastModified; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("LastModified", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    }

}
