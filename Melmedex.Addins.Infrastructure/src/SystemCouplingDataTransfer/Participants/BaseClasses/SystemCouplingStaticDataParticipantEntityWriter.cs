using System.CodeDom.Compiler;
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingStaticDataParticipantEntityWriter : SystemCouplingStaticDataParticipantEntityReader
    {

        private readonly Project _project;
        
        public SystemCouplingStaticDataParticipantEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            this._project = project;
        }

		public new DataReference ResultsFile
		{			
			get 
			{
                return base.ResultsFile;
			}
			set
			{
                this._project.SetProperties(this._entity, new Dictionary<string, object> { { "ResultsFile", value}});
			}
		}

		public new object ResultsFileType
		{			
			get 
			{
                return base.ResultsFileType;
			}
			set
			{
                this._project.SetProperties(this._entity, new Dictionary<string, object> { { "ResultsFileType", value}});
			}
		}
    }
}
