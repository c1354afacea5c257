using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboMeshEntityReader
    {
        public const String TypeString = "TurboMesh";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public TurboMeshEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TurboMesh, got " +
                                            entityReference.DataIdentifier,
                                            "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        public Object CGNSFileTimeStamp
        {
            get { return _project.GetProperty(_entity, "CGNSFileTimeStamp"); }
        }
    
        public Object GTMFileTimeStamp
        {
            get { return _project.GetProperty(_entity, "GTMFileTimeStamp"); }
        }
    
        public DataReference MeshFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "MeshFile"); }
        }
    
        public DataReference CGNSFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "CGNSFile"); }
        }
    
        public DataReference DEFFile
        {
            get { return (DataReference)_project.GetProperty(_entity, "DEFFile"); }
        }
    
        public String VersionState
        {
            get { return (String)_project.GetProperty(_entity, "VersionState"); }
        }
    
        public String GeneralState
        {
            get { return (String)_project.GetProperty(_entity, "GeneralState"); }
        }
    
        public String ExpressionState
        {
            get { return (String)_project.GetProperty(_entity, "ExpressionState"); }
        }
    
        public String OutputParamsState
        {
            get { return (String)_project.GetProperty(_entity, "OutputParamsState"); }
        }
    
        public String TopologyState
        {
            get { return (String)_project.GetProperty(_entity, "TopologyState"); }
        }
    
        public String MeshState
        {
            get { return (String)_project.GetProperty(_entity, "MeshState"); }
        }
    
        public String ViewsState
        {
            get { return (String)_project.GetProperty(_entity, "ViewsState"); }
        }
    
        public Boolean IsMeshAvailable
        {
            get { return (Boolean)_project.GetProperty(_entity, "IsMeshAvailable"); }
        }
    
        public Boolean BadVolumesExist
        {
            get { return (Boolean)_project.GetProperty(_entity, "BadVolumesExist"); }
        }
    
        public Boolean BadAnglesExist
        {
            get { return (Boolean)_project.GetProperty(_entity, "BadAnglesExist"); }
        }
    
        public Boolean IsTopologySuspended
        {
            get { return (Boolean)_project.GetProperty(_entity, "IsTopologySuspended"); }
        }
    
        public static Object GetCGNSFileTimeStamp(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).CGNSFileTimeStamp;
        }
    
        public static void SetCGNSFileTimeStamp(DataReference entity, Object CGNSFileTimeStamp, Project project)
        {
            new TurboMeshEntityWriter(entity, project).CGNSFileTimeStamp = CGNSFileTimeStamp;
        }
    
        public static Object GetGTMFileTimeStamp(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).GTMFileTimeStamp;
        }
    
        public static void SetGTMFileTimeStamp(DataReference entity, Object GTMFileTimeStamp, Project project)
        {
            new TurboMeshEntityWriter(entity, project).GTMFileTimeStamp = GTMFileTimeStamp;
        }
    
        public static DataReference GetMeshFile(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).MeshFile;
        }
    
        public static void SetMeshFile(DataReference entity, DataReference MeshFile, Project project)
        {
            new TurboMeshEntityWriter(entity, project).MeshFile = MeshFile;
        }
    
        public static DataReference GetCGNSFile(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).CGNSFile;
        }
    
        public static void SetCGNSFile(DataReference entity, DataReference CGNSFile, Project project)
        {
            new TurboMeshEntityWriter(entity, project).CGNSFile = CGNSFile;
        }
    
        public static DataReference GetDEFFile(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).DEFFile;
        }
    
        public static void SetDEFFile(DataReference entity, DataReference DEFFile, Project project)
        {
            new TurboMeshEntityWriter(entity, project).DEFFile = DEFFile;
        }
    
        public static String GetVersionState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).VersionState;
        }
    
        public static void SetVersionState(DataReference entity, String VersionState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).VersionState = VersionState;
        }
    
        public static String GetGeneralState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).GeneralState;
        }
    
        public static void SetGeneralState(DataReference entity, String GeneralState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).GeneralState = GeneralState;
        }
    
        public static String GetExpressionState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).ExpressionState;
        }
    
        public static void SetExpressionState(DataReference entity, String ExpressionState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).ExpressionState = ExpressionState;
        }
    
        public static String GetOutputParamsState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).OutputParamsState;
        }
    
        public static void SetOutputParamsState(DataReference entity, String OutputParamsState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).OutputParamsState = OutputParamsState;
        }
    
        public static String GetTopologyState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).TopologyState;
        }
    
        public static void SetTopologyState(DataReference entity, String TopologyState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).TopologyState = TopologyState;
        }
    
        public static String GetMeshState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).MeshState;
        }
    
        public static void SetMeshState(DataReference entity, String MeshState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).MeshState = MeshState;
        }
    
        public static String GetViewsState(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).ViewsState;
        }
    
        public static void SetViewsState(DataReference entity, String ViewsState, Project project)
        {
            new TurboMeshEntityWriter(entity, project).ViewsState = ViewsState;
        }
    
        public static Boolean GetIsMeshAvailable(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).IsMeshAvailable;
        }
    
        public static void SetIsMeshAvailable(DataReference entity, Boolean IsMeshAvailable, Project project)
        {
            new TurboMeshEntityWriter(entity, project).IsMeshAvailable = IsMeshAvailable;
        }
    
        public static Boolean GetBadVolumesExist(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).BadVolumesExist;
        }
    
        public static void SetBadVolumesExist(DataReference entity, Boolean BadVolumesExist, Project project)
        {
            new TurboMeshEntityWriter(entity, project).BadVolumesExist = BadVolumesExist;
        }
    
        public static Boolean GetBadAnglesExist(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).BadAnglesExist;
        }
    
        public static void SetBadAnglesExist(DataReference entity, Boolean BadAnglesExist, Project project)
        {
            new TurboMeshEntityWriter(entity, project).BadAnglesExist = BadAnglesExist;
        }
    
        public static Boolean GetIsTopologySuspended(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshEntityReader(entity, project).IsTopologySuspended;
        }
    
        public static void SetIsTopologySuspended(DataReference entity, Boolean IsTopologySuspended, Project project)
        {
            new TurboMeshEntityWriter(entity, project).IsTopologySuspended = IsTopologySuspended;
        }

    }
}
