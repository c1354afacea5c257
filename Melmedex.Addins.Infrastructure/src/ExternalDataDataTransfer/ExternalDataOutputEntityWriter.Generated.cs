using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataOutputEntityWriter : ExternalDataOutputEntityReader
    {
        private readonly Project _project;
        public ExternalDataOutputEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference TransferFile
        {
            get
            {
                return base.TransferFile;
            }

            set
            {
                var properties = new Dictionary<string, object> { { @"TransferFile", value } };
                _project.SetProperties(_entity, properties);
            }
        }

        public new List<DataReference> InputFiles
        {
            get
            {
                return base.InputFiles;
            }

            set
            {
                var properties = new Dictionary<string, object> { { @"InputFiles", value } };
                _project.SetProperties(_entity, properties);
            }
        }

    }

}
