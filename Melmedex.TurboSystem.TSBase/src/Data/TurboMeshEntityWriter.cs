using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboMeshEntityWriter : TurboMeshEntityReader
    {
        private readonly Project _project;
    
        public TurboMeshEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    
        public new Object CGNSFileTimeStamp
        {
            get { return base.CGNSFileTimeStamp; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("CGNSFileTimeStamp", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Object GTMFileTimeStamp
        {
            get { return base.GTMFileTimeStamp; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("GTMFileTimeStamp", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new DataReference MeshFile
        {
            get { return base.MeshFile; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("MeshFile", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new DataReference CGNSFile
        {
            get { return base.CGNSFile; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("CGNSFile", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new DataReference DEFFile
        {
            get { return base.DEFFile; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("DEFFile", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String VersionState
        {
            get { return base.VersionState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("VersionState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String GeneralState
        {
            get { return base.GeneralState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("GeneralState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String ExpressionState
        {
            get { return base.ExpressionState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("ExpressionState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String OutputParamsState
        {
            get { return base.OutputParamsState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("OutputParamsState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String TopologyState
        {
            get { return base.TopologyState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("TopologyState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String MeshState
        {
            get { return base.MeshState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("MeshState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new String ViewsState
        {
            get { return base.ViewsState; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("ViewsState", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Boolean IsMeshAvailable
        {
            get { return base.IsMeshAvailable; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("IsMeshAvailable", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Boolean BadVolumesExist
        {
            get { return base.BadVolumesExist; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("BadVolumesExist", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Boolean BadAnglesExist
        {
            get { return base.BadAnglesExist; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("BadAnglesExist", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    
        public new Boolean IsTopologySuspended
        {
            get { return base.IsTopologySuspended; }
            set
            {
                var propertyValues = new Dictionary<String, Object>();
                propertyValues.Add("IsTopologySuspended", value);
                _project.SetProperties(_entity, propertyValues);
            }
        }
    }

}
