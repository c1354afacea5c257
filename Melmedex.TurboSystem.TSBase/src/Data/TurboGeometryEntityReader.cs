using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboGeometryEntityReader
    {
        public const String TypeString = "TurboGeometry";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public TurboGeometryEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TurboGeometry, got " +
                                            entityReference.DataIdentifier,
                                            "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        public DataReference BGCaseFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "BGCaseFile"); }
        }
    
        public DataReference FileName
        {
            get { return (DataReference)_project.GetProperty(_entity, "FileName"); }
        }
    
        public DataReference NDFFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "NDFFile"); }
        }
    
        public String LastModified
        {
            get { return (String)_project.GetProperty(_entity, "LastModified"); }
        }
    
        public static DataReference GetBGCaseFile(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryEntityReader(entity, project).BGCaseFile;
        }
    
        public static void SetBGCaseFile(DataReference entity, DataReference BGCaseFile, Project project)
        {
            new TurboGeometryEntityWriter(entity, project).BGCaseFile = BGCaseFile;
        }
    
        public static DataReference GetFileName(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryEntityReader(entity, project).FileName;
        }
    
        public static void SetFileName(DataReference entity, DataReference FileName, Project project)
        {
            new TurboGeometryEntityWriter(entity, project).FileName = FileName;
        }
    
        public static DataReference GetNDFFile(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryEntityReader(entity, project).NDFFile;
        }
    
        public static void SetNDFFile(DataReference entity, DataReference NDFFile, Project project)
        {
            new TurboGeometryEntityWriter(entity, project).NDFFile = NDFFile;
        }
    
        public static String GetLastModified(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryEntityReader(entity, project).LastModified;
        }
    
        public static void SetLastModified(DataReference entity, String LastModified, Project project)
        {
            new TurboGeometryEntityWriter(entity, project).LastModified = LastModified;
        }

    }
}
