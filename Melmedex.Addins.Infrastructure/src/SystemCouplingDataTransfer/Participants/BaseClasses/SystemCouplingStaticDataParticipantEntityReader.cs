using System;
using System.CodeDom.Compiler;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingStaticDataParticipantEntityReader
    {
		public const string TypeString = "SystemCouplingStaticDataParticipant";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public SystemCouplingStaticDataParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException($"Expected entity of type {TypeString}, got {entityReference.DataIdentifier}", $"{nameof(entityReference)}");
            }

            this._entity = entityReference;
			
            this._project = project;
        }

		public DataReference ResultsFile
		{			
			get 
			{
                return (DataReference)this._project.GetProperty(this._entity, "ResultsFile");
			}
		}

		public object ResultsFileType
		{			
			get 
			{
                return this._project.GetProperty(this._entity, "ResultsFileType");
			}
		}

		public  static DataReference GetResultsFile(DataReference entity, IReadDataModel project)
		{			
			return new SystemCouplingStaticDataParticipantEntityReader(entity, project).ResultsFile;
		}

		public  static void SetResultsFile(DataReference entity, DataReference ResultsFile, Project project)
		{			
			new SystemCouplingStaticDataParticipantEntityWriter(entity, project).ResultsFile = ResultsFile;
		}

		public  static object GetResultsFileType(DataReference entity, IReadDataModel project)
		{			
			return new SystemCouplingStaticDataParticipantEntityReader(entity, project).ResultsFileType;
		}

		public  static void SetResultsFileType(DataReference entity, object ResultsFileType, Project project)
		{			
			new SystemCouplingStaticDataParticipantEntityWriter(entity, project).ResultsFileType = ResultsFileType;
		}
    }
}
